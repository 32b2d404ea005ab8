<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_Team" %>
<!DOCTYPE html>
<html>
<head><title>班级</title></head>
<body>
    <h1>班级</h1>
    <form method="get" action="SOLLAZO_Team/SOLLAZO_Team_DataView.aspx">
        年级ID <input name="tm_gid" /> 名称 <input name="tm_name" />
        排序列 <select name="sort"><option>tm_sort</option><option>tm_name</option><option>tm_cdate</option></select>
        <select name="order"><option>asc</option><option>desc</option></select>
        每页 <input name="rows" value="20" /> 页 <input name="page" value="1" />
        <input type="submit" value="查询" />
    </form>
</body>
</html>

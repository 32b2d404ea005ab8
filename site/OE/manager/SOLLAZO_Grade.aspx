<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_Grade" %>
<!DOCTYPE html>
<html>
<head><title>年级</title></head>
<body>
    <h1>年级</h1>
    <form method="get" action="SOLLAZO_Grade/SOLLAZO_Grade_DataView.aspx">
        名称 <input name="g_name" />
        排序列 <select name="sort"><option>g_sort</option><option>g_name</option><option>g_cdate</option></select>
        <select name="order"><option>asc</option><option>desc</option></select>
        每页 <input name="rows" value="20" /> 页 <input name="page" value="1" />
        <input type="submit" value="查询" />
    </form>
</body>
</html>

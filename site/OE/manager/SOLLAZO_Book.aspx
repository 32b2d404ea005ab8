<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_Book" %>
<!DOCTYPE html>
<html>
<head><title>课本</title></head>
<body>
    <h1>课本</h1>
    <form method="get" action="SOLLAZO_Book/SOLLAZO_Book_DataView.aspx">
        班级 <select name="b_tid"><%= bindTermData() %></select> 名称 <input name="b_name" />
        排序列 <select name="sort"><option>b_sort</option><option>b_name</option><option>b_cdate</option></select>
        <select name="order"><option>asc</option><option>desc</option></select>
        每页 <input name="rows" value="20" /> 页 <input name="page" value="1" />
        <input type="submit" value="查询" />
    </form>
    <form method="get" action="SOLLAZO_Book/SOLLAZO_Book_Edit.aspx" target="_blank">
        课本ID <input name="id" /> <input type="submit" value="编辑" />
    </form>
</body>
</html>

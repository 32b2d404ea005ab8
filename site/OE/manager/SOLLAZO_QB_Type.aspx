<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_QB_Type" %>
<!DOCTYPE html>
<html>
<head><title>章节</title></head>
<body>
    <h1>章节</h1>
    年级 <select name="grade"><%= bindGrade() %></select>
    <form method="get" action="SOLLAZO_QB_Type/SOLLAZO_QB_Type_dataview.aspx">
        课本ID <input name="t_bid" /> 名称 <input name="t_name" />
        每页 <input name="rows" value="20" /> 页 <input name="page" value="1" />
        <input type="submit" value="查询" />
    </form>
    <a href="SOLLAZO_QB_Type/SOLLAZO_QB_Type_Insert.aspx" target="_blank">添加章节</a>
    <form method="get" action="SOLLAZO_QB_Type/SOLLAZO_QB_Type_Edit.aspx" target="_blank">
        章节ID <input name="id" /> <input type="submit" value="编辑" />
    </form>
    <form method="post" action="SOLLAZO_QB_Type/SOLLAZO_QB_Type_Delete.aspx">
        章节ID <input name="deleteKey" /> <input type="submit" value="删除" />
    </form>
    <form method="post" action="SOLLAZO_QB_Type/SOLLAZO_QB_Type_Delete.aspx">
        章节ID（逗号分隔） <input name="deleteList" /> <input type="submit" value="批量删除" />
    </form>
</body>
</html>

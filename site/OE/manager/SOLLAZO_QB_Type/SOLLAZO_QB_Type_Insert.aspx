<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_QB_Type_SOLLAZO_QB_Type_Insert" %>
<!DOCTYPE html>
<html>
<head><title>添加章节</title></head>
<body>
    <form method="post" action="SOLLAZO_QB_Type_Insert.aspx">
        年级 <select name="grade"><%= bindGrade() %></select>
        课本ID <input name="book" />
        名称 <input name="t_name" maxlength="50" />
        备注 <input name="t_note" maxlength="100" />
        <input type="submit" value="添加" />
    </form>
</body>
</html>

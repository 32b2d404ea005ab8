<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_index_index" %>
<!DOCTYPE html>
<html>
<head><title>后台管理</title></head>
<body>
    <h1>后台管理</h1>
    <ul>
        <li><a href="../SOLLAZO_Grade.aspx">年级</a></li>
        <li><a href="../SOLLAZO_Team.aspx">班级</a></li>
        <li><a href="../SOLLAZO_Book.aspx">课本</a></li>
        <li><a href="../SOLLAZO_QB_Type.aspx">章节</a></li>
        <li><a href="../SOLLAZO_QB_ChoiceQuestion.aspx">题库</a></li>
        <li><a href="../SOLLAZO_TestUser.aspx">测试用户</a></li>
        <li><a href="UpdatePassword.aspx">修改密码</a></li>
        <li><a href="Exit.aspx">退出</a></li>
    </ul>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_QB_ChoiceQuestion" %>
<!DOCTYPE html>
<html>
<head><title>题库</title></head>
<body>
    <h1>题库</h1>
    年级 <select name="grade"><%= bindGrade() %></select>
    <a href="SOLLAZO_QB_ChoiceQuestion/SOLLAZO_QB_ChoiceQuestion_Insert.aspx" target="_blank">添加题目</a>
    <form method="get" action="SOLLAZO_QB_ChoiceQuestion/SOLLAZO_QB_ChoiceQuestion_Edit.aspx" target="_blank">
        题目ID <input name="id" value="<%: id %>" /> <input type="submit" value="编辑" />
    </form>
    <form method="get" action="SOLLAZO_QB_ChoiceQuestion/SOLLAZO_QB_ChoiceQuestion_Select.aspx" target="_blank">
        试卷ID <input name="tpid" /> <input type="submit" value="选题" />
    </form>
    <form method="get" action="SOLLAZO_QB_ChoiceQuestion/SOLLAZO_GenerationTestPaper.aspx" target="_blank">
        试卷ID <input name="tpid" /> <input type="submit" value="随机生成" />
    </form>
</body>
</html>

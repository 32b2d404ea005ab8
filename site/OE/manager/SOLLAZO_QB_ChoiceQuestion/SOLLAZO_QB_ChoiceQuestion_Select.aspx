<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_QB_ChoiceQuestion_SOLLAZO_QB_ChoiceQuestion_Select" %>
<!DOCTYPE html>
<html>
<head><title>选题</title></head>
<body>
    <form method="post" action="SOLLAZO_QB_ChoiceQuestion_SelectCopy.aspx">
        <input type="hidden" name="tpid" value="<%: tpid %>" />
        章节 <select name="chapter"><%= bindType() %></select>
        题目ID（逗号分隔） <input name="list" />
        <input type="submit" value="复制到试卷" />
    </form>
</body>
</html>

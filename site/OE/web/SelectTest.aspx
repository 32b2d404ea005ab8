<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_web_SelectTest" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="OE_BLL" %>
<!DOCTYPE html>
<html>
<head><title>选择测评</title></head>
<body>
    <form method="get" action="SelectTest.aspx">
        年级 <select name="grade"><%= bindGrade() %></select>
        <input type="submit" value="选择年级" />
    </form>
    <% Guid grade;
       if (Guid.TryParse(Request["grade"], out grade)) { %>
    <form method="get" action="Test.aspx">
        课本 <select name="book">
        <% foreach (DataRow team in new SOLLAZO_Team_BLL().GetOption(grade).Rows) { %>
            <optgroup label="<%: team["tm_name"] %>">
            <% foreach (DataRow book in new SOLLAZO_Book_BLL().GetOption((Guid)team["tm_id"]).Rows) { %>
                <option value="<%: book["b_id"] %>"><%: book["b_name"] %></option>
            <% } %>
            </optgroup>
        <% } %>
        </select>
        姓名 <input name="studentName" />
        <input type="submit" value="开始测评" />
    </form>
    <% } %>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SysLogin.aspx.cs" Inherits="OE_login_SysLogin" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>管理员登录</title></head>
<body>
    <form id="form1" runat="server">
        用户名 <asp:TextBox ID="txtUserName" runat="server" />
        密码 <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
        <asp:Button ID="btnSubmit" runat="server" Text="登录" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>

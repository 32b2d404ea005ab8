<%@ Page Language="C#" AutoEventWireup="true" Inherits="e_emp_login" %>
<!DOCTYPE html>
<html>
<head><title>考生登录</title></head>
<body>
    <form id="form" runat="server">
        准考证号 <asp:TextBox ID="txtzkzhm" runat="server" />
        验证码 <asp:TextBox ID="txtVCode" runat="server" /> <img src="CheckCode.aspx" alt="验证码" />
        <asp:ImageButton ID="ibSubmit" runat="server" AlternateText="登录" OnClick="ibSubmit_Click" />
    </form>
</body>
</html>

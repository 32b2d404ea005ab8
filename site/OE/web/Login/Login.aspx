<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="login_Login" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
</head>
<body>
    <form id="from" runat="server">
        <div>
            <asp:TextBox ID="txtUserName" runat="server"></asp:TextBox>
            <asp:TextBox ID="txtPassword" runat="server" TextMode="Password"></asp:TextBox>
            <asp:CheckBox ID="cbRemember" runat="server" />
            <asp:Button ID="btnSubmit" runat="server" OnClick="btnSubmit_Click" />
        </div>
    </form>
</body>
</html>

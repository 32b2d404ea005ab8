<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pass" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>加密</title></head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="txtPass" runat="server" />
        <asp:Button ID="btnSubmit" runat="server" Text="默认密钥" OnClick="btnSubmit_Click" />
        <asp:Button ID="Button1" runat="server" Text="密码密钥" OnClick="Button1_Click" />
        <asp:Label ID="labText" runat="server" />
    </form>
</body>
</html>

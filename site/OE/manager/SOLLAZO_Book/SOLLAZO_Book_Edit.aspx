<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_Book_SOLLAZO_Book_Edit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>编辑课本</title></head>
<body>
    <form id="form1" runat="server">
        班级 <asp:DropDownList ID="ddlb_tid" runat="server" />
        名称 <asp:TextBox ID="txtb_name" runat="server" />
        <asp:RequiredFieldValidator ID="rfvb_name" runat="server" ControlToValidate="txtb_name" ErrorMessage="请填写名称" />
        排序 <asp:TextBox ID="txtb_sort" runat="server" />
        <asp:RequiredFieldValidator ID="rfvb_sort" runat="server" ControlToValidate="txtb_sort" ErrorMessage="请填写排序" />
        <asp:RegularExpressionValidator ID="revb_sort" runat="server" ControlToValidate="txtb_sort" ValidationExpression="-?\d+" ErrorMessage="排序须为整数" />
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>

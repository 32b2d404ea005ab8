<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_QB_Type_SOLLAZO_QB_Type_Edit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>编辑章节</title></head>
<body>
    <form id="form1" runat="server">
        名称 <asp:TextBox ID="txtt_name" runat="server" />
        <asp:RequiredFieldValidator ID="rfvt_name" runat="server" ControlToValidate="txtt_name" ErrorMessage="请填写名称" />
        备注 <asp:TextBox ID="txtt_note" runat="server" />
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_QB_ChoiceQuestion_SOLLAZO_GenerationTestPaper" %>
<!DOCTYPE html>
<html>
<head><title>随机生成试卷</title></head>
<body>
    <form id="form1" runat="server">
        章节 <asp:DropDownList ID="selectQBType" runat="server" />
        题型 <asp:DropDownList ID="selectType" runat="server">
            <asp:ListItem Value="">选择</asp:ListItem>
            <asp:ListItem Value="1">判断题</asp:ListItem>
            <asp:ListItem Value="2">单项选择题</asp:ListItem>
            <asp:ListItem Value="3">多项选择题</asp:ListItem>
            <asp:ListItem Value="4">不定项选择题</asp:ListItem>
        </asp:DropDownList>
        数量 <asp:TextBox ID="txtNumber" runat="server" />
        <asp:RequiredFieldValidator ID="rfvtp_name" runat="server" ControlToValidate="txtNumber" ErrorMessage="请填写数量" />
        <asp:RegularExpressionValidator ID="revcq_sort" runat="server" ControlToValidate="txtNumber" ValidationExpression="\d+" ErrorMessage="数量须为整数" />
        <asp:Button ID="btnSubmit" runat="server" Text="生成" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>

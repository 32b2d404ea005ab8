<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="OE_manager_SOLLAZO_QB_ChoiceQuestion_SOLLAZO_QB_ChoiceQuestion_Edit" %>
<%@ Register Assembly="CKEditor" Namespace="CKEditor.NET" TagPrefix="CKEditor" %>
<!DOCTYPE html>
<html>
<head><title>编辑题目</title><script src="options.js"></script></head>
<body>
    <form id="form1" runat="server" onsubmit="collectOptions(this)">
        年级 <select name="grade"><%= grade %></select>
        班级 <select name="term"><%= term %></select>
        课本 <select name="book"><%= book %></select>
        章节 <select name="chpater"><%= chapter %></select><br />
        题型 <asp:DropDownList ID="ddlType" runat="server">
            <asp:ListItem Value="1">判断题</asp:ListItem>
            <asp:ListItem Value="2">单项选择题</asp:ListItem>
            <asp:ListItem Value="3">多项选择题</asp:ListItem>
            <asp:ListItem Value="4">不定项选择题</asp:ListItem>
        </asp:DropDownList>
        排序 <asp:TextBox ID="txtcq_sort" runat="server" /><br />
        题目 <CKEditor:CKEditorControl ID="txtcq_title" runat="server" /><br />
        <asp:Repeater ID="rptOption" runat="server">
            <ItemTemplate>
                选项 <input class="opt" value="<%# HttpUtility.HtmlAttributeEncode(Eval("qo_option").ToString()) %>" />
                <input type="checkbox" class="ans" <%# (bool)Eval("qo_answer") ? "checked=\"checked\"" : "" %> />正确<br />
            </ItemTemplate>
        </asp:Repeater>
        选项 <input class="opt" /> <input type="checkbox" class="ans" />正确<br />
        选项 <input class="opt" /> <input type="checkbox" class="ans" />正确<br />
        <asp:HiddenField ID="hfoption" runat="server" />
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>

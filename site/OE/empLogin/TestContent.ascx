<%@ Control Language="C#" AutoEventWireup="true" Inherits="OE_empLogin_TestContent" %>
<asp:Repeater ID="rptChoiceQuestion" runat="server" OnItemDataBound="rptChoiceQuestion_ItemDataBound">
    <ItemTemplate>
        <div class="question" data-cq="<%# Eval("cqc_id") %>">
            <h3><asp:Literal ID="litType" runat="server" /></h3>
            <p><%# Container.ItemIndex + 1 %>. <%# Eval("cqc_title") %></p>
            <asp:Repeater ID="rptOption" runat="server">
                <ItemTemplate>
                    <label><input type="<%# (int)Eval("cqc_type") <= 2 ? "radio" : "checkbox" %>" name="o<%# Eval("oc_cpid") %>" value="<%# Eval("oc_id") %>" /><%# HttpUtility.HtmlEncode(Eval("oc_option").ToString()) %></label><br />
                </ItemTemplate>
            </asp:Repeater>
        </div>
    </ItemTemplate>
</asp:Repeater>

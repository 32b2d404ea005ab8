<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_web_Test" %>
<!DOCTYPE html>
<html>
<head><title>知识点测评</title></head>
<body>
    <h1><asp:Literal ID="litTitle" runat="server" /></h1>
    <asp:Repeater ID="rptChapter" runat="server" OnItemDataBound="rptChapter_ItemDataBound">
        <ItemTemplate>
            <h2><%# HttpUtility.HtmlEncode(Eval("t_name").ToString()) %></h2>
            <asp:Repeater ID="rptcq" runat="server" OnItemDataBound="rptcq_ItemDataBound">
                <ItemTemplate>
                    <div class="question"><%# Eval("cq_index") %>. <%# Eval("cq_title") %>
                        <asp:Repeater ID="rptav" runat="server">
                            <ItemTemplate>
                                <label><input type="<%# (int)Eval("cq_type") == 2 || (int)Eval("cq_type") == 1 ? "radio" : "checkbox" %>" name="<%# Eval("qo_cpid") %>" value="<%# Eval("qo_id") %>" /><%# HttpUtility.HtmlEncode(Eval("qo_option").ToString()) %></label>
                            </ItemTemplate>
                        </asp:Repeater>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
        </ItemTemplate>
    </asp:Repeater>
</body>
</html>

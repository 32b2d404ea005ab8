<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_empLogin_Test" %>
<%@ Register Src="TestContent.ascx" TagName="TestContent" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>考试</title>
    <script type="text/javascript">
        // Writes the chosen options into Result as [{"cq":id,"ol":[{"o":id,"a":true|false}]}].
        function collectResult() {
            var result = [], questions = document.querySelectorAll('.question');
            for (var i = 0; i < questions.length; i++) {
                var inputs = questions[i].querySelectorAll('input'), ol = [];
                for (var j = 0; j < inputs.length; j++)
                    ol.push({ o: inputs[j].value, a: inputs[j].checked });
                result.push({ cq: questions[i].getAttribute('data-cq'), ol: ol });
            }
            document.getElementById('Result').value = JSON.stringify(result);
        }
    </script>
</head>
<body>
    <form id="form" runat="server">
        <h1><asp:Label ID="txtTestName" runat="server" /></h1>
        考生 <asp:Label ID="labempName" runat="server" /> 准考证号 <asp:Label ID="labtr_tnumber" runat="server" />
        总分 <asp:Label ID="labSum" runat="server" /> 及格 <asp:Label ID="labti_pass" runat="server" />
        时间 <asp:Label ID="labti_time" runat="server" /> 分钟
        <uc1:TestContent ID="TestContent1" runat="server" />
        <asp:HiddenField ID="Result" runat="server" />
        <asp:Button ID="btnSubmit" runat="server" Text="交卷" OnClientClick="collectResult()" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnback" runat="server" Text="返回" OnClick="btnback_Click" />
    </form>
</body>
</html>

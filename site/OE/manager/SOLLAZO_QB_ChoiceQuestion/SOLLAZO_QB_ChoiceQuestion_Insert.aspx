<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="OE_manager_SOLLAZO_QB_ChoiceQuestion_SOLLAZO_QB_ChoiceQuestion_Insert" %>
<!DOCTYPE html>
<html>
<head><title>添加题目</title><script src="options.js"></script></head>
<body>
    <form method="post" action="SOLLAZO_QB_ChoiceQuestion_Insert.aspx" onsubmit="collectOptions(this)">
        年级 <select name="grade"><%= bindGrade() %></select>
        章节ID <input name="chpater" />
        题型 <select name="type"><option value="1">判断题</option><option value="2">单项选择题</option><option value="3">多项选择题</option><option value="4">不定项选择题</option></select>
        排序 <input name="cq_sort" value="1000" /><br />
        题目 <textarea name="title"></textarea><br />
        选项 <input class="opt" /> <input type="checkbox" class="ans" />正确<br />
        选项 <input class="opt" /> <input type="checkbox" class="ans" />正确<br />
        选项 <input class="opt" /> <input type="checkbox" class="ans" />正确<br />
        选项 <input class="opt" /> <input type="checkbox" class="ans" />正确<br />
        <input type="hidden" name="hfoption" />
        <input type="submit" value="保存" />
    </form>
</body>
</html>

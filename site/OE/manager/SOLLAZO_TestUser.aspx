<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_TestUser" %>
<!DOCTYPE html>
<html>
<head><title>测试用户</title></head>
<body>
    <h1>测试用户</h1>
    <form method="get" action="SOLLAZO_TestUser/SOLLAZO_TestUser_DataView.aspx">
        姓名 <input name="tu_name" /> 用户名 <input name="tu_user" />
        每页 <input name="rows" value="20" /> 页 <input name="page" value="1" />
        <input type="submit" value="查询" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="_manager_index_UpdatePassword" %>
<!DOCTYPE html>
<html>
<head><title>修改密码</title></head>
<body>
    <form method="post" action="UpdatePassword.aspx">
        原用户名 <input name="oldName" />
        原密码 <input name="oldPassword" type="password" />
        新用户名 <input name="newName" />
        新密码 <input name="newPassword" type="password" />
        确认新密码 <input name="newPasswordTow" type="password" />
        <input type="submit" value="修改" />
    </form>
</body>
</html>

using System;
using System.Web.UI.WebControls;
using OE_BLL;
using OE_Common;
using OE_Model;

public partial class OE_login_SysLogin : System.Web.UI.Page
{
    protected TextBox txtUserName;
    protected TextBox txtPassword;

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // The user name is trimmed but the password is passed as typed, so spaces around it count.
        SOLLAZO_User_Model user = new SOLLAZO_User_BLL().Login(txtUserName.Text.Trim(), txtPassword.Text);
        if (user == null)
        {
            MessageBox.Show(this, "用户名或密码错误！");
            return;
        }
        // The user id is stored in an encrypted cookie named by SOLLAZO_User_BLL.Admin.
        CookieEncrypt.SetEncryptedCookie(SOLLAZO_User_BLL.Admin, user.u_id.ToString());
        Response.Redirect("~/OE/manager/index/index.aspx");
    }
}

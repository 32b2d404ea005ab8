/*
 * Runs a login form that can prefill remembered credentials from cookies, authenticates through
 * the business layer and sets cookies before redirecting. On first load, the password cookie's raw
 * value is also saved in ViewState, so submit can tell an unchanged prefilled password from a
 * typed one. A successful login writes an identity cookie, then renews or expires the remember
 * cookies.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using OE_BLL;
using OE_Common;

public partial class login_Login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Prefill only on the first request, so a postback keeps what the user typed.
        if (!IsPostBack)
        {
            string password = CookieEncrypt.GetCookieValue("password");
            string userName = CookieEncrypt.GetEncryptedCookieValue("user");
            if (!string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(userName))
            {
                txtPassword.Attributes["value"] = password;
                ViewState["password"] = password;
                txtUserName.Text = userName;
                cbRemember.Checked = true;
            }
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string password = txtPassword.Text.Trim();
        string userName = txtUserName.Text.Trim();

        if (password == string.Empty || userName == string.Empty)
        {
            MessageBox.Show(this, "用户名和密码不能为空！");
            return;
        }

        // A match means the field still holds the cookie value, which is decrypted before login; a
        // typed password is used as entered.
        if (ViewState["password"] != null && ViewState["password"].ToString() == password)
        {
            password = EncryptString.Decrypt(password);
        }

        SOLLAZO_TestUser_BLL bll = new SOLLAZO_TestUser_BLL();
        OE_Model.SOLLAZO_TestUser_Model user = bll.Login(userName, password);

        if (user != null)
        {
            CookieEncrypt.SetEncryptedCookie(SOLLAZO_TestUser_BLL.Admin, user.tu_id.ToString());
            if (cbRemember.Checked)
            {
                CookieEncrypt.SetEncryptedCookie("password", password, DateTime.Now.AddYears(1));
                CookieEncrypt.SetEncryptedCookie("user", user.tu_user, DateTime.Now.AddYears(1));
            }
            else
            {
                // An expiry in the past makes the browser delete both remember cookies.
                CookieEncrypt.SetEncryptedCookie("user", string.Empty, DateTime.Now.AddDays(-1));
                CookieEncrypt.SetEncryptedCookie("password", string.Empty, DateTime.Now.AddDays(-1));
            }
            // Passing true ends the response, so nothing after the redirect runs.
            Response.Redirect("../SelectTest.aspx", true);
        }
        else
            MessageBox.Show(this, "用户登录失败！");
    }
}

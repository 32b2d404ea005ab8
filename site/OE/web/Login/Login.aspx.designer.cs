public partial class login_Login
{
    protected global::System.Web.UI.WebControls.TextBox txtUserName;

    protected global::System.Web.UI.WebControls.TextBox txtPassword;

    protected global::System.Web.UI.WebControls.CheckBox cbRemember;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}

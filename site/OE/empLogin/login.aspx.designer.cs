public partial class e_emp_login
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form;

    protected global::System.Web.UI.WebControls.TextBox txtzkzhm;

    protected global::System.Web.UI.WebControls.TextBox txtVCode;

    protected global::System.Web.UI.WebControls.ImageButton ibSubmit;
}

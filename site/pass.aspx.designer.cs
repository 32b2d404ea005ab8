public partial class Pass
{
    protected global::System.Web.UI.WebControls.TextBox txtPass;

    protected global::System.Web.UI.WebControls.Label labText;

    protected global::System.Web.UI.WebControls.Button btnSubmit;

    protected global::System.Web.UI.WebControls.Button Button1;
}

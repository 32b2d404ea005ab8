public partial class OE_manager_SOLLAZO_QB_ChoiceQuestion_SOLLAZO_GenerationTestPaper
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.DropDownList selectQBType;

    protected global::System.Web.UI.WebControls.DropDownList selectType;

    protected global::System.Web.UI.WebControls.TextBox txtNumber;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtp_name;

    protected global::System.Web.UI.WebControls.RegularExpressionValidator revcq_sort;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}

public partial class OE_manager_SOLLAZO_QB_ChoiceQuestion_SOLLAZO_QB_ChoiceQuestion_Edit
{
    protected global::CKEditor.NET.CKEditorControl txtcq_title;

    protected global::System.Web.UI.WebControls.DropDownList ddlType;

    protected global::System.Web.UI.WebControls.TextBox txtcq_sort;

    protected global::System.Web.UI.WebControls.Repeater rptOption;

    protected global::System.Web.UI.WebControls.HiddenField hfoption;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}

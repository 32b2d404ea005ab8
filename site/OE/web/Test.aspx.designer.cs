public partial class OE_web_Test
{
    protected global::System.Web.UI.WebControls.Literal litTitle;

    protected global::System.Web.UI.WebControls.Repeater rptChapter;
}

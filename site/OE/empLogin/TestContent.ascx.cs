/*
 * Shows a test paper's choice questions on first page load, using the "id" query value as the
 * paper's Guid. The outer repeater is bound to the paper's questions, and each question row then
 * binds its own nested repeater of options. The row's type code also chooses the heading text
 * shown in litType.
 */
using OE_BLL;
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class OE_empLogin_TestContent : System.Web.UI.UserControl
{
    protected Repeater rptChoiceQuestion;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding only when not a postback keeps the repeaters' view state. A malformed id makes
        // the Guid constructor throw.
        if (!IsPostBack && Request["id"] != null)
        {
            bindTestPapers(new Guid(Request["id"].ToString()));
        }
    }
    private void bindTestPapers(Guid tiid)
    {
        SOLLAZO_ChoiceQuestion_Copy_BLL bll = new SOLLAZO_ChoiceQuestion_Copy_BLL();
        rptChoiceQuestion.DataSource = bll.GetChoiceQuestion(tiid);
        rptChoiceQuestion.DataBind();
    }
    protected void rptChoiceQuestion_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Header, footer and separator rows have no DataItem, so only data rows are handled.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            DataRowView drv = (DataRowView)e.Item.DataItem;
            int cqc_type = Convert.ToInt16(drv["cqc_type"].ToString());
            Literal litType = (Literal)e.Item.FindControl("litType");
            // Codes 1 to 4 select true/false, single, multiple or indefinite-choice headings. Any
            // other code leaves litType unset.
            switch (cqc_type)
            {
                case 1:
                    litType.Text = "判断题(不选、错选均不得分。)";
                    break;
                case 2:
                    litType.Text = "单项选择题(下列各题,只有一个正确答案。不选、错选均不得分。)";
                    break;
                case 3:
                    litType.Text = "多项选择题(下列各题,有两个或两个以上正确答案。不选、少选、多选或错选均不得分。)";
                    break;
                case 4:
                    litType.Text = "不定项选择题(下列各题,有一个或一个以上正确答案。不选、少选、多选或错选均不得分。)";
                    break;
            }
            Repeater rptOption = (Repeater)e.Item.FindControl("rptOption");
            // Options are fetched with one query per question, keyed by that row's cqc_id.
            Guid cq_id = new Guid(drv["cqc_id"].ToString());
            SOLLAZO_Option_Copy_BLL bllOption = new SOLLAZO_Option_Copy_BLL();
            rptOption.DataSource = bllOption.GetOption(cq_id);
            rptOption.DataBind();
        }
    }
}

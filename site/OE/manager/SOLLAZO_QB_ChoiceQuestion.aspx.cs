/*
 * Page code-behind that runs the admin login check on each load, keeps the request's "id" value on
 * first load for the markup, and builds grade options through bindGrade.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OE_Common;
using OE_BLL;
public partial class OE_manager_SOLLAZO_QB_ChoiceQuestion : System.Web.UI.Page
{
    public string id = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_User_BLL.AdminNotLoginBack();

        if (!IsPostBack)
        {
            // On postbacks id stays empty, because the field is reset with each new page instance.
            if (Request["id"] != null)
                id = Request["id"].ToString();

        }

    }

    #region gradeId
    public string bindGrade()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();


        SOLLAZO_Grade_BLL g = new SOLLAZO_Grade_BLL();
        DataTable dt = g.GetOption();

        StaticOper.FillSBDWList(dt, sb, "选择");

        return sb.ToString();
    }
    #endregion gradeId
}

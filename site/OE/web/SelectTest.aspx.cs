/*
 * Page that runs a static check from SOLLAZO_TestUser_BLL on each load and offers bindGrade, which
 * turns the grade table from GetOption into text built by StaticOper.FillSBDWList.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using OE_BLL;
using OE_Common;
using System.Data;
using System.Text;
public partial class OE_web_SelectTest : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included.
        SOLLAZO_TestUser_BLL.AdminNotLoginBack();
    }
    public string bindGrade()
    {
        StringBuilder strOption = new StringBuilder();
        SOLLAZO_Grade_BLL ob = new SOLLAZO_Grade_BLL();
        DataTable dt = ob.GetOption();
        // The result is whatever FillSBDWList appends to strOption, together with the label "选择".
        StaticOper.FillSBDWList(dt, strOption, "选择");
        return strOption.ToString();
    }
}

/*
 * Web page class that calls SOLLAZO_User_BLL.AdminNotLoginBack on every load and exposes
 * bindGrade, which returns grade option text built from a business-layer table.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using OE_BLL;
using OE_Model;
using OE_Common;
using System.Text;
public class OE_manager_SOLLAZO_QB_Type : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_User_BLL.AdminNotLoginBack();
    }
    public string bindGrade()
    {
        StringBuilder sb = new StringBuilder();
        SOLLAZO_Grade_BLL bll = new SOLLAZO_Grade_BLL();
        DataTable dt = bll.GetOption();
        // FillSBDWList writes into sb, passing "选择" along, so the string returned below holds only
        // what it appended.
        StaticOper.FillSBDWList(dt, sb, "选择");
        return sb.ToString();
    }
}

/*
 * Code-behind page whose only logic calls SOLLAZO_User_BLL.AdminNotLoginBack on every load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using OE_BLL;


public partial class OE_manager_SOLLAZO_Grade : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // There is no IsPostBack check, so this call runs on postbacks as well as on the first
        // request.
        SOLLAZO_User_BLL.AdminNotLoginBack();
    }
}

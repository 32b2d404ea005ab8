/*
 * ASP.NET page code-behind whose only work, on each load, is calling
 * SOLLAZO_User_BLL.AdminNotLoginBack.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using OE_BLL;
using OE_Model;

public partial class OE_manager_SOLLAZO_TestUser : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // No IsPostBack check, so this runs on postbacks too.
        SOLLAZO_User_BLL.AdminNotLoginBack();
    }
}

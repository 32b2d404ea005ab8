/*
 * The page's load handler only calls SOLLAZO_User_BLL.AdminNotLoginBack, with no other page logic.
 */
using OE_BLL;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class OE_manager_SOLLAZO_Team : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
       SOLLAZO_User_BLL.AdminNotLoginBack();

    }
}

/*
 * Every request to this page, postbacks included, calls SOLLAZO_User_BLL.AdminExit and nothing
 * else.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using OE_BLL;

public partial class OE_manager_index_Exit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_User_BLL.AdminExit();
    }

}

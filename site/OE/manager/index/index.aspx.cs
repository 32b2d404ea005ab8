using System;

public partial class OE_manager_index_index : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs this admin check on every request, postbacks included, before anything else.
        OE_BLL.SOLLAZO_User_BLL.AdminNotLoginBack();
    }
}

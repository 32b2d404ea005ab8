/*
 * Prints four newly generated GUIDs, each wrapped in braces, on every request. Two buttons encrypt
 * the text box input with EncryptString.Encrypt, using defaultKey or passKey, and show the input
 * and the result in the label.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using OE_Common;
public partial class Pass : System.Web.UI.Page
{ 
    protected void Page_Load(object sender, EventArgs e)
    {
        // IsPostBack is not checked, so a button click also writes four fresh GUIDs.
        for (int i = 0; i < 4; i++)
        {
            Response.Write("{" + Guid.NewGuid() + "}");
            Response.Write("<br/>");

        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Input and result are HTML-encoded because a Label emits its Text as raw markup. Only the
        // key differs from Button1_Click.
        labText.Text = string .Format ( "{0} 加密码 = {1} <Br/>", HttpUtility.HtmlEncode(txtPass.Text), HttpUtility.HtmlEncode(EncryptString.Encrypt(txtPass.Text ,EncryptString .defaultKey)));
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        labText.Text = string.Format("{0} 加密码 = {1} <Br/>", HttpUtility.HtmlEncode(txtPass.Text), HttpUtility.HtmlEncode(EncryptString.Encrypt(txtPass.Text, EncryptString.passKey)));
    }
}

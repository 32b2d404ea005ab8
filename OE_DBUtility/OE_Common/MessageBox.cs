using System.Web;
using System.Web.UI;

namespace OE_Common
{
    public static class MessageBox
    {
        public static void Show(Page page, string msg)
        {
            // The fixed key allows one alert per page type and request; later calls with the same
            // key are ignored.
            page.ClientScript.RegisterStartupScript(page.GetType(), "MessageBox", "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');", true);
        }

        public static void ResponseScript(Page page, string script)
        {
            page.Response.Write("<script type=\"text/javascript\">" + script + "</script>");
        }

        public static void ShowAndRedirect(Page page, string msg, string url)
        {
            // Both values are JavaScript-string-encoded so quotes cannot end the string literals.
            page.Response.Write("<script type=\"text/javascript\">alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');window.location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';</script>");
        }
    }
}

using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace OE_Common
{
    public static class StaticOper
    {
        /// <summary>
        /// Shows msg in an alert when the page loads.
        /// </summary>
        public static void MessagePop(Page page, string msg)
        {
            page.ClientScript.RegisterStartupScript(page.GetType(), "MessagePop", "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');", true);
        }

        /// <summary>
        /// An application-relative url (~/...) as a path from the site root.
        /// </summary>
        public static string ResolveUrl(string url)
        {
            return VirtualPathUtility.ToAbsolute(url);
        }

        /// <summary>
        /// Column 0 is each item's value, column 1 its text.
        /// </summary>
        public static void FillDwList(DataTable dt, DropDownList ddl, bool addChoose)
        {
            ddl.Items.Clear();
            if (addChoose)
                ddl.Items.Add(new ListItem("选择", ""));
            foreach (DataRow dr in dt.Rows)
                ddl.Items.Add(new ListItem(dr[1].ToString(), dr[0].ToString()));
        }

        public static void FillSBDWList(DataTable dt, StringBuilder sb, bool addChoose)
        {
            FillSBDWList(dt, sb, addChoose ? "选择" : null);
        }

        /// <summary>
        /// Appends an option for each row, after a first empty-valued option chooseText when given.
        /// </summary>
        public static void FillSBDWList(DataTable dt, StringBuilder sb, string chooseText)
        {
            if (chooseText != null)
                sb.AppendFormat("<option value=\"\">{0}</option>", HttpUtility.HtmlEncode(chooseText));
            foreach (DataRow dr in dt.Rows)
                sb.AppendFormat("<option value=\"{0}\">{1}</option>", HttpUtility.HtmlAttributeEncode(dr[0].ToString()), HttpUtility.HtmlEncode(dr[1].ToString()));
        }
    }
}

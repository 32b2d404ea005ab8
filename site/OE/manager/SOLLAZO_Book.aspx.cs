/*
 * Builds an HTML option list of teams joined to their grades, ordered by tm_sort then tm_index;
 * Page_Load runs SOLLAZO_User_BLL.AdminNotLoginBack on every request.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using OE_BLL;
using OE_Common;
using OE_Model;
using OE_DBUtility;
using OE_DAL;
using System.Data.SqlClient;

public partial class OE_manager_SOLLAZO_Book : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        SOLLAZO_User_BLL.AdminNotLoginBack();
    }

    //绑定班级数据
    /// <summary>
    /// 班级下拉数据
    /// </summary>
    public string bindTermData()
    {
        MyFrom from = new MyFrom(SOLLAZO_Team_DAL.TableName);
        from.InnerJoin(SOLLAZO_Team_DAL.TableName, SOLLAZO_Grade_DAL.TableName, SOLLAZO_Team_DAL.tm_gid, SOLLAZO_Grade_DAL.g_id);

        MyQuery query = new MyQuery(from);
        query.AddColumn(SOLLAZO_Team_DAL.tm_id);
        query.AddColumn(SOLLAZO_Grade_DAL.g_name, SOLLAZO_Team_DAL.tm_gid);
        query.AddColumn(SOLLAZO_Team_DAL.tm_name);

        query.AddOrder(SOLLAZO_Team_DAL.tm_sort);
        // tm_index only orders teams whose tm_sort values tie.
        query.AddOrder(SOLLAZO_Team_DAL.tm_index);

        DataTable dt = new SOLLAZO_Team_BLL().Query(query);
        StringBuilder sb = new StringBuilder();

        foreach (DataRow dr in dt.Rows)
        {
            // Columns are read by position, so the AddColumn order sets the mapping: team id
            // becomes the value, and the text reads grade(team name).
            sb.Append(string.Format("<option value='{0}'>{1}({2})</option>", dr[0].ToString(), dr[1].ToString(), dr[2].ToString()));
        }
        // The empty-valued placeholder is appended last but marked selected, so it shows by
        // default while sitting at the list's end.
        sb.Append("<option value='' selected='selected'>选择</option>");
        return sb.ToString();
    }
}

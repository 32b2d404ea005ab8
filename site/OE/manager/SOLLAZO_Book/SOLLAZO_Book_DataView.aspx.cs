/*
 * Serves a paged JSON listing of book records for an admin data grid. Page_Load runs the admin
 * login check, then, only when both rows and page are in the request, builds a query joining books
 * to teams and teams to grades, adds any client sort plus the filters from BuildQuery, runs the
 * paged query and writes total and rows as JSON before ending the response. Requests without rows
 * and page fall through to normal page rendering.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OE_DAL;
using OE_BLL;
using System.Data.SqlClient;
using System.Data.Common;
using OE_DBUtility;
using Jayrock.Json;

public partial class OE_manager_SOLLAZO_Book_SOLLAZO_Book_DataView : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, before the paging branch is reached.
        SOLLAZO_User_BLL.AdminNotLoginBack();
         
        if (Request["rows"] != null && Request["page"] != null)
        {
            #region data
            // int.Parse throws on non-numeric rows or page, and there is no range check, so zero
            // or negative values go to PageingQuery unchanged.
            int rows = int.Parse(Request["rows"].ToString());
            int page = int.Parse(Request["page"].ToString());
            JsonObject body = new JsonObject();
            int total = 0;
            MyFrom from = new MyFrom(SOLLAZO_Book_DAL.TableName);
            from.InnerJoin(SOLLAZO_Book_DAL.TableName,SOLLAZO_Team_DAL.TableName, SOLLAZO_Book_DAL.b_tid, SOLLAZO_Team_DAL.tm_id);
            from.InnerJoin(SOLLAZO_Team_DAL.TableName, SOLLAZO_Grade_DAL.TableName, SOLLAZO_Team_DAL.tm_gid, SOLLAZO_Grade_DAL.g_id);
            MyQuery query = new MyQuery(from);
            query.AddColumn(SOLLAZO_Book_DAL.b_id);
            query.AddColumn(SOLLAZO_Grade_DAL.g_name);
            query.AddColumn(SOLLAZO_Team_DAL.tm_name, SOLLAZO_Book_DAL.b_tid); 
            query.AddColumn(SOLLAZO_Book_DAL.b_name);
            query.AddColumn(SOLLAZO_Book_DAL.b_index);
            query.AddColumn(SOLLAZO_Book_DAL.b_sort);
            query.AddColumn(SOLLAZO_Book_DAL.b_cdate);
            query.AddColumn(SOLLAZO_Book_DAL.b_udate);

            if (Request["sort"] != null && Request["order"] != null && Request["sort"].ToString() != string.Empty)
            {
                string sort = Request["sort"].ToString();
                // Any order value other than "desc", in any letter case, gives ascending, e.g.
                // "ASC", "foo" or an empty string.
                bool order = Request["order"].ToString().ToLower() == "desc";
                // Only identifier-like names with optional dots pass, e.g. "b_name" or "t.b_name";
                // a sort value with spaces, commas or brackets is dropped silently and only the
                // b_index order applies.
                if (Regex.IsMatch(sort, @"^[A-Za-z_][A-Za-z0-9_.]*$"))
                {
                    query.AddOrder(sort, order);
                }
            }
            // Added after any client sort, so b_index is the secondary key, or the only key when
            // no valid sort was given.
            query.AddOrder(SOLLAZO_Book_DAL.b_index);
            BuildQuery(query);
            DataTable dt = new SOLLAZO_Book_BLL().PageingQuery(page, rows, query, out total);
            body.Accumulate("total", total);
            JsonArray dg = new JsonArray();

            // Walks rows from last to first, so the JSON array is the reverse of the query's
            // order: rows returned as A, B, C are sent as C, B, A.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow dr = dt.Rows[i];
                JsonObject item = new JsonObject();
                // b_id is sent under the key "id"; every other field keeps its column name.
                item.Accumulate("id", dr[SOLLAZO_Book_DAL.b_id].ToString());
                item.Accumulate("g_name", dr[SOLLAZO_Grade_DAL.g_name].ToString());
                item.Accumulate("b_tid", dr[SOLLAZO_Book_DAL.b_tid].ToString());
                item.Accumulate("b_name", dr[SOLLAZO_Book_DAL.b_name].ToString());
                item.Accumulate("b_index", dr[SOLLAZO_Book_DAL.b_index].ToString());
                item.Accumulate("b_sort", dr[SOLLAZO_Book_DAL.b_sort].ToString());
                item.Accumulate("b_cdate", dr[SOLLAZO_Book_DAL.b_cdate].ToString());
                item.Accumulate("b_udate", dr[SOLLAZO_Book_DAL.b_udate].ToString());
                dg.Add(item);
            }
            body.Accumulate("rows", dg);
            Response.Write(body);
            // Ends the response here so no page markup is appended after the JSON.
            Response.End();
            #endregion
        }
    }

    /// <summary>
    /// Adds one filter per request value that is non-empty after trimming; all compare with Equal
    /// except b_name, which uses BLike. Values are parsed without checks, so a malformed Guid,
    /// integer or date throws instead of being skipped.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {

        if (Request["b_id"] != null && Request["b_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Book_DAL.b_idParam(), new Guid(Request["b_id"].ToString().Trim()), OperType.Equal);

        }
        if (Request["b_tid"] != null && Request["b_tid"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Book_DAL.b_tidParam(), new Guid(Request["b_tid"].ToString().Trim()), OperType.Equal);

        }
        if (Request["b_name"] != null && Request["b_name"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Book_DAL.b_nameParam(), Request["b_name"].ToString().Trim(), OperType.BLike);

        }
        if (Request["b_index"] != null && Request["b_index"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Book_DAL.b_indexParam(), Convert.ToInt32(Request["b_index"].ToString().Trim()), OperType.Equal);

        }
        if (Request["b_sort"] != null && Request["b_sort"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Book_DAL.b_sortParam(), Convert.ToInt32(Request["b_sort"].ToString().Trim()), OperType.Equal);

        }
        if (Request["b_cdate"] != null && Request["b_cdate"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Book_DAL.b_cdateParam(), DateTime.Parse(Request["b_cdate"].ToString().Trim()), OperType.Equal);

        }
        if (Request["b_udate"] != null && Request["b_udate"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_Book_DAL.b_udateParam(), DateTime.Parse(Request["b_udate"].ToString().Trim()), OperType.Equal);

        }
    }

}

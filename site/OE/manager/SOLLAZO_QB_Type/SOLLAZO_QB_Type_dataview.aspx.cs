/*
 * Serves one page of question-bank type rows as JSON, each joined through its book and team to a
 * grade, for a grid that posts "rows" and "page". Page_Load calls AdminNotLoginBack first, builds
 * the join chain and column list, and lets BuildQuery add filters from other request fields. It
 * then runs a paged query through the BLL and writes {"total", "rows"} before ending the response.
 * A request missing either paging field writes no JSON.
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

using OE_DBUtility;
using OE_BLL;
using OE_DAL;
using Jayrock;
using Jayrock.Json;
using Jayrock.Json.Conversion;

public partial class OE_manager_SOLLAZO_QB_Type_SOLLAZO_QB_Type_dataview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before any request value is read, so the query code is reached only if this call
        // returns.
        SOLLAZO_User_BLL.AdminNotLoginBack();
        if (Request["rows"] != null && Request["page"] != null)
        {
            SOLLAZO_QB_Type_BLL t_bll = new SOLLAZO_QB_Type_BLL();
            // int.Parse has no fallback, so a non-numeric "rows" or "page" throws a
            // FormatException.
            int pagerow = int.Parse(Request["rows"].ToString());
            int page = int.Parse(Request["page"].ToString());
            JsonObject jsonobj = new JsonObject();
            int total = 0;
            // The joins chain t_bid to b_id, b_tid to tm_id and tm_gid to g_id. Being inner joins,
            // they drop a type whose book, team or grade has no matching row.
            MyFrom from = new MyFrom(SOLLAZO_QB_Type_DAL.TableName);
            from.InnerJoin(SOLLAZO_QB_Type_DAL.TableName, SOLLAZO_Book_DAL.TableName, SOLLAZO_QB_Type_DAL.t_bid, SOLLAZO_Book_DAL.b_id);
            from.InnerJoin(SOLLAZO_Book_DAL.TableName, SOLLAZO_Team_DAL.TableName, SOLLAZO_Book_DAL.b_tid, SOLLAZO_Team_DAL.tm_id);
            from.InnerJoin(SOLLAZO_Team_DAL.TableName, SOLLAZO_Grade_DAL.TableName, SOLLAZO_Team_DAL.tm_gid, SOLLAZO_Grade_DAL.g_id);

            MyQuery query = new MyQuery(from);
            query.AddColumn(SOLLAZO_QB_Type_DAL.t_id);
            query.AddColumn(SOLLAZO_Grade_DAL.g_name);
            query.AddColumn(SOLLAZO_Team_DAL.tm_name);
            query.AddColumn(SOLLAZO_Book_DAL.b_name);
            query.AddColumn(SOLLAZO_QB_Type_DAL.t_name);
            query.AddColumn(SOLLAZO_QB_Type_DAL.t_index);
            query.AddColumn(SOLLAZO_QB_Type_DAL.t_note);
            query.AddOrder(SOLLAZO_QB_Type_DAL.t_index);
            // t_id breaks ties between types that share a t_index, so the row order is fixed.
            query.AddOrder(SOLLAZO_QB_Type_DAL.t_id);
            BuildQuery(query);
            DataTable dt = t_bll.PageingQuery(page, pagerow, query, out total);
            jsonobj.Accumulate("total", total);
            JsonArray jsonarr = new JsonArray();
            // PageInfo returns the page in reverse of the query order, so walking its rows from
            // last to first lists them in query order: lowest index first.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow dr = dt.Rows[i];
                JsonObject jb = new JsonObject();
                jb.Accumulate("g_name", dr[SOLLAZO_Grade_DAL.g_name].ToString());
                jb.Accumulate("tm_name", dr[SOLLAZO_Team_DAL.tm_name].ToString());
                jb.Accumulate("b_name", dr[SOLLAZO_Book_DAL.b_name].ToString());

                // The client receives the key "id" here, not "t_id".
                jb.Accumulate("id", dr[SOLLAZO_QB_Type_DAL.t_id].ToString());
                jb.Accumulate("t_name", dr[SOLLAZO_QB_Type_DAL.t_name].ToString());
                jb.Accumulate("t_index", dr[SOLLAZO_QB_Type_DAL.t_index].ToString());
                jb.Accumulate("t_note", dr[SOLLAZO_QB_Type_DAL.t_note].ToString());
                jsonarr.Add(jb);
            }
            jsonobj.Accumulate("rows", jsonarr);
            // Response.End stops the page here, so no page markup follows the JSON.
            Response.Write(jsonobj);
            Response.End();
        }
    }

    /// <summary>
    /// Each filter is added only when its field is present and non-blank after trimming. For
    /// example, a t_index of " 3 " becomes an Equal filter on 3.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
        // The Guid constructor throws a FormatException on a malformed t_bid.
        if (Request["t_bid"] != null && Request["t_bid"].ToString().Trim() != string.Empty)
            query.AddParam(
                SOLLAZO_QB_Type_DAL.t_bidParam(),
                new Guid(Request["t_bid"].ToString().Trim()),
                OperType.Equal);
        if (Request["t_name"] != null && Request["t_name"].ToString().Trim() != string.Empty)
            query.AddParam(SOLLAZO_QB_Type_DAL.t_nameParam(), Request["t_name"].ToString().Trim(), OperType.Like);
        // Convert.ToInt32 throws on text that is not an integer.
        if (Request["t_index"] != null && Request["t_index"].ToString().Trim() != string.Empty)
            query.AddParam(
                SOLLAZO_QB_Type_DAL.t_indexParam(),
                Convert.ToInt32(Request["t_index"].ToString().Trim()),
                OperType.Equal);
        // Unlike t_name, which uses Like, t_note must match exactly.
        if (Request["t_note"] != null && Request["t_note"].ToString().Trim() != string.Empty)
            query.AddParam(SOLLAZO_QB_Type_DAL.t_noteParam(), Request["t_note"].ToString().Trim(), OperType.Equal);
    }
}

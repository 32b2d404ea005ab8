/*
 * Serves one page of test-user rows as JSON for a paged grid, and only does so when both "rows"
 * (page size) and "page" (page index) are sent. Page_Load builds a query over the test-user table,
 * lets BuildQuery add optional filters from the request, runs a paged query through the business
 * layer, and writes {"total", "rows"} straight to the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OE_DAL;
using OE_DBUtility;
using OE_BLL;
using Jayrock.Json;

public partial class OE_manager_SOLLAZO_TestUser_SOLLAZO_TestUser_DataView : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Called first, before any request parameter is read or any query is built.
        SOLLAZO_User_BLL.AdminNotLoginBack();
        //获取表格数据
        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse throws if "rows" or "page" is empty or not numeric.
            int pageSize = int.Parse(Request["rows"].ToString());
            int pageIndex = int.Parse(Request["page"].ToString());

            JsonObject jo = new JsonObject();
            int recordCount = 0;

            SOLLAZO_TestUser_BLL bll = new SOLLAZO_TestUser_BLL();
            MyQuery query = new MyQuery(new MyFrom(SOLLAZO_TestUser_DAL.TableName));
            query.AddColumn(SOLLAZO_TestUser_DAL.tu_id);
            query.AddColumn(SOLLAZO_TestUser_DAL.tu_name);
            query.AddColumn(SOLLAZO_TestUser_DAL.tu_index);
            query.AddColumn(SOLLAZO_TestUser_DAL.tu_pass);
            query.AddColumn(SOLLAZO_TestUser_DAL.tu_user);
            query.AddColumn(SOLLAZO_TestUser_DAL.tu_cdate);
            query.AddColumn(SOLLAZO_TestUser_DAL.tu_udate);

            // tu_id is the second sort key, so rows with the same tu_index still keep a fixed
            // order.
            query.AddOrder(SOLLAZO_TestUser_DAL.tu_index);
            query.AddOrder(SOLLAZO_TestUser_DAL.tu_id);
            //加上查询的条件
            BuildQuery(query);

            // recordCount comes back through the out parameter and becomes "total"; dt holds the
            // rows returned for the requested page.
            DataTable dt = bll.PageingQuery(pageIndex, pageSize, query, out recordCount);

            jo.Accumulate("total", recordCount);

            JsonArray ja = new JsonArray();

            // Walks dt from last to first, so the JSON rows are reversed: dt rows A, B, C become
            // [C, B, A].
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow dr = dt.Rows[i];

                JsonObject item = new JsonObject();
                // The key is "id", not "tu_id"; every value is sent as a string.
                item.Accumulate("id", dr[SOLLAZO_TestUser_DAL.tu_id].ToString());
                item.Accumulate("tu_name", dr[SOLLAZO_TestUser_DAL.tu_name].ToString());
                item.Accumulate("tu_index", dr[SOLLAZO_TestUser_DAL.tu_index].ToString());
                item.Accumulate("tu_pass", dr[SOLLAZO_TestUser_DAL.tu_pass].ToString());
                item.Accumulate("tu_user", dr[SOLLAZO_TestUser_DAL.tu_user].ToString());
                item.Accumulate("tu_cdate", dr[SOLLAZO_TestUser_DAL.tu_cdate].ToString());
                item.Accumulate("tu_udate", dr[SOLLAZO_TestUser_DAL.tu_udate].ToString());
                ja.Add(item);
            }
            jo.Accumulate("rows", ja);
            Response.Write(jo);
            // Ends the response here, so only the JSON is sent.
            Response.End();
        }
    }

    /// <summary>
    /// Adds one condition per non-blank request field; blank or absent fields add nothing, so no
    /// filters means all rows.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {

        if (Request["tu_id"] != null && Request["tu_id"].ToString().Trim() != string.Empty)
        {
            // A malformed GUID makes new Guid throw a FormatException.
            query.AddParam(SOLLAZO_TestUser_DAL.tu_idParam(), new Guid(Request["tu_id"].ToString().Trim()), OperType.Equal);
        }

        if (Request["tu_name"] != null && Request["tu_name"].ToString().Trim() != string.Empty)
        {
            // tu_name alone uses Like; every other field must match exactly.
            query.AddParam(SOLLAZO_TestUser_DAL.tu_nameParam(), Request["tu_name"].ToString().Trim(), OperType.Like);
        }

        if (Request["tu_index"] != null && Request["tu_index"].ToString().Trim() != string.Empty)
        {
            // Convert.ToInt32 throws on text that is not a whole number.
            query.AddParam(SOLLAZO_TestUser_DAL.tu_indexParam(), Convert.ToInt32(Request["tu_index"].ToString().Trim()), OperType.Equal);
        }

        if (Request["tu_pass"] != null && Request["tu_pass"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_TestUser_DAL.tu_passParam(), Request["tu_pass"].ToString().Trim(), OperType.Equal);
        }

        if (Request["tu_user"] != null && Request["tu_user"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_TestUser_DAL.tu_userParam(), Request["tu_user"].ToString().Trim(), OperType.Equal);
        }

        if (Request["tu_cdate"] != null && Request["tu_cdate"].ToString().Trim() != string.Empty)
        {
            // DateTime.Parse throws on text it cannot read as a date.
            query.AddParam(SOLLAZO_TestUser_DAL.tu_cdateParam(), DateTime.Parse(Request["tu_cdate"].ToString().Trim()), OperType.Equal);
        }

        if (Request["tu_udate"] != null && Request["tu_udate"].ToString().Trim() != string.Empty)
        {
            query.AddParam(SOLLAZO_TestUser_DAL.tu_udateParam(), DateTime.Parse(Request["tu_udate"].ToString().Trim()), OperType.Equal);
        }
    }
}

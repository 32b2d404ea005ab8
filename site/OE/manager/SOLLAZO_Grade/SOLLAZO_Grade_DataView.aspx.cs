/*
 * Returns one page of grade records as JSON for a paged grid. Page_Load runs the login check,
 * then, only when both rows and page are in the request, selects six columns, applies an optional
 * whitelisted sort, and lets BuildQuery add filters from other request fields. It then runs the
 * paged query and writes an object holding the overall total and the page's rows.
 */
using System;
using System.Data.Common;
using MyTable = OE_DAL.SOLLAZO_Grade_DAL;
using My_BLL = OE_BLL.SOLLAZO_Grade_BLL;
using OE_DBUtility;
using System.Data;
using OE_BLL;
using Jayrock.Json;

public partial class OE_manager_SOLLAZO_Grade_SOLLAZO_Grade_DataView : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs before any request value is read, so each later step happens after the check.
        SOLLAZO_User_BLL.AdminNotLoginBack();

        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse throws on a missing-digit or non-numeric value; no default page size or
            // page number is used.
            int rows = int.Parse(Request["rows"].ToString());
            int page = int.Parse(Request["page"].ToString());

            JsonObject json = new JsonObject();
            int totalCount = 0;
            My_BLL bll = new My_BLL();

            MyQuery query = new MyQuery(new MyFrom(MyTable.TableName));
            #region
            query.AddColumn(MyTable.g_id);
            query.AddColumn(MyTable.g_name);
            query.AddColumn(MyTable.g_index);
            query.AddColumn(MyTable.g_sort);
            query.AddColumn(MyTable.g_cdate);
            query.AddColumn(MyTable.g_udate);
            #endregion
            // The sort column is used only if it matches one of the six column names exactly, so
            // request text never reaches the order clause unchecked; any order other than "desc"
            // (case-insensitive) sorts ascending.
            if (Request["sort"] != null && Request["order"] != null && Request["sort"].ToString() != string.Empty)
            {
                string column = Request["sort"].ToString();
                bool order_desc = Request["order"].ToString().ToLower() == "desc";
                string[] sortColumns = { MyTable.g_id, MyTable.g_name, MyTable.g_index, MyTable.g_sort, MyTable.g_cdate, MyTable.g_udate };
                if (Array.IndexOf(sortColumns, column) >= 0)
                    query.AddOrder(column, order_desc);
            }

            // Added after the requested order, g_index breaks ties or is the only order; e.g.
            // sort=g_name&order=DESC orders by g_name descending, then g_index.
            query.AddOrder(MyTable.g_index);
            BuildQuery(query);

            // totalCount receives the count over all pages, while dt holds only the requested
            // page.
            DataTable dt = bll.PageingQuery(page, rows, query, out totalCount);

            json.Accumulate("total", totalCount);

            JsonArray jarray = new JsonArray();
            // PageInfo returns the page in reverse of the query order, so walking its rows from
            // last to first lists them in query order.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                #region DataRow
                DataRow dr = dt.Rows[i];

                JsonObject json2 = new JsonObject();
                #region
                // The key id differs from the other keys, which repeat the column names; every
                // value is sent as a string.
                json2.Accumulate("id", dr[MyTable.g_id].ToString());
                json2.Accumulate("g_name", dr[MyTable.g_name].ToString());
                json2.Accumulate("g_index", dr[MyTable.g_index].ToString());
                json2.Accumulate("g_sort", dr[MyTable.g_sort].ToString());
                json2.Accumulate("g_cdate", dr[MyTable.g_cdate].ToString());
                json2.Accumulate("g_udate", dr[MyTable.g_udate].ToString());
                #endregion
                jarray.Add(json2);
                #endregion
            }
            json.Accumulate("rows", jarray);

            Response.Write(json);
            // Ends the response here so no page markup follows the JSON.
            Response.End();
        }
    }

    /// <summary>
    /// Each field is trimmed and a blank one adds no condition; g_name matches with Like, the
    /// others with Equal.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
        if (Request["g_id"] != null && Request["g_id"].ToString().Trim() != string.Empty)
            query.AddParam(MyTable.g_idParam(), new Guid(Request["g_id"].ToString().Trim()), OperType.Equal);

        if (Request["g_name"] != null && Request["g_name"].ToString().Trim() != string.Empty)
            query.AddParam(MyTable.g_nameParam(), Request["g_name"].ToString().Trim(), OperType.Like);

        if (Request["g_index"] != null && Request["g_index"].ToString().Trim() != string.Empty)
            query.AddParam(MyTable.g_indexParam(), Convert.ToInt32(Request["g_index"].ToString().Trim()), OperType.Equal);

        if (Request["g_sort"] != null && Request["g_sort"].ToString().Trim() != string.Empty)
            query.AddParam(MyTable.g_sortParam(), Convert.ToInt32(Request["g_sort"].ToString().Trim()), OperType.Equal);

        if (Request["g_cdate"] != null && Request["g_cdate"].ToString().Trim() != string.Empty)
            query.AddParam(MyTable.g_cdateParam(), DateTime.Parse(Request["g_cdate"].ToString().Trim()), OperType.Equal);

        if (Request["g_udate"] != null && Request["g_udate"].ToString().Trim() != string.Empty)
            query.AddParam(MyTable.g_udateParam(), DateTime.Parse(Request["g_udate"].ToString().Trim()), OperType.Equal);
    }
}

/*
 * Serves one page of team rows, each with its grade, as JSON for a paged grid. When the request
 * carries both rows and page, Page_Load builds a query over the team table joined to the grade
 * table and adds a client sort only if the column is on a fixed list, then always orders by
 * tm_index. BuildQuery then adds one condition for each filled-in filter field. The paged result
 * is written as an object with total and rows, and the response is ended. Requests without rows or
 * page get no JSON from this code.
 */
#pragma warning disable 1591

using System;

namespace ASP {
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class OE_manager_SOLLAZO_Team_SOLLAZO_Team_DataView : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// Column names a client may sort by. A sort value not in this array is dropped, so request
        /// text never reaches AddOrder unchecked.
        /// </summary>
        private static readonly string[] SortColumns = new string[] {
            OE_DAL.SOLLAZO_Team_DAL.tm_id,
            OE_DAL.SOLLAZO_Team_DAL.tm_gid,
            OE_DAL.SOLLAZO_Team_DAL.tm_name,
            OE_DAL.SOLLAZO_Team_DAL.tm_index,
            OE_DAL.SOLLAZO_Team_DAL.tm_sort,
            OE_DAL.SOLLAZO_Team_DAL.tm_cdate,
            OE_DAL.SOLLAZO_Team_DAL.tm_udate
        };
        
        /// <summary>
        /// Profile 属性。
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance 属性。
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

		protected void Page_Load(object sender, EventArgs e)
		{
		
// Runs on every request before the paging parameters are read, including requests that carry no
// paging parameters.
OE_BLL.SOLLAZO_User_BLL.AdminNotLoginBack();
if (Request["rows"] != null && Request["page"] != null)
{


    // int.Parse throws FormatException on non-numeric input, and nothing here checks the range, so
    // zero or negative values go straight to PageingQuery.
    int pageSize = int.Parse(Request["rows"].ToString());
    int pageIndex = int.Parse(Request["page"].ToString());
    Jayrock.Json.JsonObject jsonObj = new Jayrock.Json.JsonObject();

    int totalCount = 0;
    OE_BLL.SOLLAZO_Team_BLL _bll = new OE_BLL.SOLLAZO_Team_BLL();

    
    OE_DBUtility.MyFrom from = new OE_DBUtility.MyFrom(OE_DAL.SOLLAZO_Team_DAL.TableName);
        // An inner join on tm_gid = g_id, so a team whose tm_gid matches no grade row is not
        // returned.
        from.InnerJoin(OE_DAL.SOLLAZO_Team_DAL.TableName, OE_DAL.SOLLAZO_Grade_DAL.TableName,
                   OE_DAL.SOLLAZO_Team_DAL.tm_gid,
                   OE_DAL.SOLLAZO_Grade_DAL.g_id
                );
    OE_DBUtility.MyQuery query = new OE_DBUtility.MyQuery(from);
    
        query.AddColumn(OE_DAL.SOLLAZO_Team_DAL.tm_id);
        query.AddColumn(OE_DAL.SOLLAZO_Grade_DAL.g_name,OE_DAL.SOLLAZO_Team_DAL.tm_gid);
        query.AddColumn(OE_DAL.SOLLAZO_Team_DAL.tm_name);
        query.AddColumn(OE_DAL.SOLLAZO_Team_DAL.tm_index);
        query.AddColumn(OE_DAL.SOLLAZO_Team_DAL.tm_sort);
        query.AddColumn(OE_DAL.SOLLAZO_Team_DAL.tm_cdate);
        query.AddColumn(OE_DAL.SOLLAZO_Team_DAL.tm_udate);
            if (Request["sort"] != null && Request["order"] != null && Request["sort"].ToString() != string.Empty)
            {
    	        string _sortname = Request["sort"].ToString();
    	        // The comparison ignores case, so "DESC" or "Desc" sorts descending and any other
    	        // order value, including "asc", sorts ascending.
    	        bool desc = Request["order"].ToString().ToLower() == "desc";
    	        if (Array.IndexOf(SortColumns, _sortname) >= 0)
    	        {
    	            query.AddOrder(_sortname, desc);
    	        }
            }
            // Added after any client sort, so when sort is missing, empty or not on the list,
            // tm_index is the only order given.
            query.AddOrder(OE_DAL.SOLLAZO_Team_DAL.tm_index);
        // Filters are added after the ordering and before the query runs. One bad filter value
        // throws here, before any output is written.
        BuildQuery(query);

        System.Data.DataTable dt = new OE_BLL.SOLLAZO_Team_BLL().PageingQuery(pageIndex, pageSize, query, out totalCount);
        // total is the count reported by PageingQuery, not dt.Rows.Count. The grid needs the full
        // match count to work out how many pages there are.
        jsonObj.Accumulate("total", totalCount);
        Jayrock.Json.JsonArray dataArr = new Jayrock.Json.JsonArray();
        // PageInfo returns the page in reverse of the query order, so walking its rows from last
        // to first lists them in query order.
        for (int i = dt.Rows.Count - 1; i >= 0; i--)
        {
        	System.Data.DataRow dr = dt.Rows[i];
        	Jayrock.Json.JsonObject jsonObjItem = new Jayrock.Json.JsonObject();
            // The key is "id" rather than tm_id, while every other field keeps its column name.
            jsonObjItem.Accumulate("id", dr[OE_DAL.SOLLAZO_Team_DAL.tm_id].ToString());
            jsonObjItem.Accumulate("tm_gid", dr[OE_DAL.SOLLAZO_Team_DAL.tm_gid].ToString());
            jsonObjItem.Accumulate("tm_name", dr[OE_DAL.SOLLAZO_Team_DAL.tm_name].ToString());
            jsonObjItem.Accumulate("tm_index", dr[OE_DAL.SOLLAZO_Team_DAL.tm_index].ToString());
            jsonObjItem.Accumulate("tm_sort", dr[OE_DAL.SOLLAZO_Team_DAL.tm_sort].ToString());
            jsonObjItem.Accumulate("tm_cdate", dr[OE_DAL.SOLLAZO_Team_DAL.tm_cdate].ToString());
            jsonObjItem.Accumulate("tm_udate", dr[OE_DAL.SOLLAZO_Team_DAL.tm_udate].ToString());
            dataArr.Add(jsonObjItem);
        }
        jsonObj.Accumulate("rows",dataArr);
        Response.Write(jsonObj);
        // Stops the rest of the page pipeline so that only the JSON reaches the client.
        Response.End();
}
        }

/// <summary>
/// Each request field that is present and non-blank after trimming adds one condition, and missing
/// or blank fields add none. tm_name uses Like and all the others use Equal. The Guid constructor,
/// Convert.ToInt32 and DateTime.Parse each throw on text they cannot read.
/// </summary>
public void BuildQuery(OE_DBUtility.MyQuery query)
{
    
        if (Request["tm_id"] != null && Request["tm_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(OE_DAL.SOLLAZO_Team_DAL.tm_idParam(), new Guid(Request["tm_id"].ToString().Trim()), OE_DBUtility.OperType.Equal);
        }
        if (Request["tm_gid"] != null && Request["tm_gid"].ToString().Trim() != string.Empty)
        {
            query.AddParam(OE_DAL.SOLLAZO_Team_DAL.tm_gidParam(), new Guid(Request["tm_gid"].ToString().Trim()), OE_DBUtility.OperType.Equal);
        }
        if (Request["tm_name"] != null && Request["tm_name"].ToString().Trim() != string.Empty)
        {
            query.AddParam(OE_DAL.SOLLAZO_Team_DAL.tm_nameParam(), Request["tm_name"].ToString().Trim(), OE_DBUtility.OperType.Like);
        }
        if (Request["tm_index"] != null && Request["tm_index"].ToString().Trim() != string.Empty)
        {
            query.AddParam(OE_DAL.SOLLAZO_Team_DAL.tm_indexParam(), Convert.ToInt32(Request["tm_index"].ToString().Trim()), OE_DBUtility.OperType.Equal);
        }
        if (Request["tm_sort"] != null && Request["tm_sort"].ToString().Trim() != string.Empty)
        {
            query.AddParam(OE_DAL.SOLLAZO_Team_DAL.tm_sortParam(), Convert.ToInt32(Request["tm_sort"].ToString().Trim()), OE_DBUtility.OperType.Equal);
        }
        if (Request["tm_cdate"] != null && Request["tm_cdate"].ToString().Trim() != string.Empty)
        {
            // DateTime.Parse uses the server culture, and the match is exact. A date given without
            // a time parses to midnight, so it only matches rows stored at exactly that moment.
            query.AddParam(OE_DAL.SOLLAZO_Team_DAL.tm_cdateParam(), DateTime.Parse(Request["tm_cdate"].ToString().Trim()), OE_DBUtility.OperType.Equal);
        }
        if (Request["tm_udate"] != null && Request["tm_udate"].ToString().Trim() != string.Empty)
        {
            query.AddParam(OE_DAL.SOLLAZO_Team_DAL.tm_udateParam(), DateTime.Parse(Request["tm_udate"].ToString().Trim()), OE_DBUtility.OperType.Equal);
        }
}
    

}
}

#pragma warning restore 1591

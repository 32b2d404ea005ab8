/*
 * Reads and writes rows of the SOLLAZO_Grade table through SQLServerHelper. Every statement is
 * built as SQL text, and its values are passed as SqlParameters. Add, Update and DeleteItem take
 * an optional SqlTransaction: with null they run on a new connection from
 * WebConnection.ConnectionString, otherwise on the transaction's connection, and committing is
 * left to the caller. DeleteList opens its own transaction and drives DeleteItem through it, so a
 * batch of deletes succeeds or fails as a whole. The static column-name strings and parameter
 * factories feed isExist and the GetWhere methods, which filter on one column from the parameter
 * they are given.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OE_DBUtility;
namespace OE_DAL
{
	/// <summary>
	/// 数据访问类:SOLLAZO_Grade
	/// </summary>
	public class SOLLAZO_Grade_DAL : SqlPagingHandler
	{   
	

		/// <summary>
		/// TableName is spliced into every SQL string in this class with string.Format, so changing
		/// it redirects every query here.
		/// </summary>
		public static string TableName = "SOLLAZO_Grade";
		/// <summary>
		/// Each column-name constant pairs with the ...Param factory after it. Each factory call
		/// returns a new SqlParameter named "@" plus the column, with SourceColumn set to the
		/// column name. That is the shape isExist and the GetWhere methods rely on.
		/// </summary>
		public static  string g_id="g_id";
        public static SqlParameter g_idParam()
        {
            // The factory sets only name, type, size and SourceColumn; the query method that
            // receives the parameter assigns Value.
            SqlParameter param = new SqlParameter("@g_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "g_id";
            return param;
        }
		public static  string g_name="g_name";
        public static SqlParameter g_nameParam()
        {
            SqlParameter param = new SqlParameter("@g_name", SqlDbType.NVarChar, 50);
            param.SourceColumn = "g_name";
            return param;
        }
		public static  string g_index="g_index";
        public static SqlParameter g_indexParam()
        {
            SqlParameter param = new SqlParameter("@g_index", SqlDbType.Int, 4);
            param.SourceColumn = "g_index";
            return param;
        }
		public static  string g_sort="g_sort";
        public static SqlParameter g_sortParam()
        {
            SqlParameter param = new SqlParameter("@g_sort", SqlDbType.Int, 4);
            param.SourceColumn = "g_sort";
            return param;
        }
		public static  string g_cdate="g_cdate";
        public static SqlParameter g_cdateParam()
        {
            SqlParameter param = new SqlParameter("@g_cdate", SqlDbType.DateTime);
            param.SourceColumn = "g_cdate";
            return param;
        }
		public static  string g_udate="g_udate";
        public static SqlParameter g_udateParam()
        {
            SqlParameter param = new SqlParameter("@g_udate", SqlDbType.DateTime);
            param.SourceColumn = "g_udate";
            return param;
        }
        
        #region  BasicMethod


        #region 增加一条记录
        /// <summary>
        /// 是否添加成功
        /// </summary>
        /// <returns>返回BOOL</returns>
        public bool Add(OE_Model.SOLLAZO_Grade_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            // The insert writes g_id, g_name, g_sort and both dates only; g_index is not written
            // here, although GetDataItem reads it and GetOption sorts on it.
            strSql.Append(string.Format("insert into {0}(",TableName));
            strSql.Append("g_id,g_name,g_sort,g_cdate,g_udate");
            strSql.Append(") values (");
            strSql.Append("@g_id,@g_name,@g_sort,@g_cdate,@g_udate");
            strSql.Append(") ");

            SqlParameter[] parameters = {
					new SqlParameter("@g_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@g_name", SqlDbType.NVarChar,50),
					new SqlParameter("@g_sort", SqlDbType.Int,4),
					new SqlParameter("@g_cdate", SqlDbType.DateTime),
					new SqlParameter("@g_udate", SqlDbType.DateTime)};
            // Sentinel values become SQL NULL: Guid.Empty for the key and DateTime.MinValue for
            // either date. A model whose g_cdate was never set stores NULL instead of 0001-01-01,
            // which lies below the 1753 lower bound of SQL Server's datetime type.
            parameters[0].Value = model.g_id == Guid.Empty ? System.Convert.DBNull : (object)model.g_id;
            parameters[1].Value = model.g_name;
            parameters[2].Value = model.g_sort;
            parameters[3].Value = model.g_cdate == System.DateTime.MinValue ? System.Convert.DBNull : (object)model.g_cdate;
            parameters[4].Value = model.g_udate == System.DateTime.MinValue ? System.Convert.DBNull : (object)model.g_udate;

            int rows = 0;
            // With no transaction the helper is handed the connection string; with one, the insert
            // runs on tran's connection and stays uncommitted until the caller commits.
            if (tran == null)
                rows = OE_DBUtility.SQLServerHelper.ExecuteNonQuery(OE_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = OE_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);

            // The affected-row count decides the result; for this single-row insert it is 1 when
            // the row was written.
            if (rows > 0)
            {
                return true;
            }
            else
                return false;
        }
        #endregion
        #region   分页查询
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="pageindex">当前索引</param>
        /// <param name="pagesize">页大小</param>
        /// <returns>返回Datatable</returns>
        public DataTable PageingQuery(int pageindex, int pagesize, OE_DBUtility.MyQuery query, out int count)
        {
            // The inherited PageInfo does the paging. It receives the FROM, column list, order,
            // reverse order, WHERE text and parameters from the MyQuery object, and it reports the
            // total match count through count.
            DataTable dt = base.PageInfo(OE_DBUtility.WebConnection.ConnectionString
                 , query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(),out count);


           
            // Setting DefaultView.Sort reorders only the view, not dt.Rows, so callers that want
            // the query's order must read through DefaultView; an empty page skips this step.
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();              
            }
           
            return dt;
        }
        #endregion
        #region   根据条件查询
        /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <returns>返回DataTable</returns>
        public DataTable QueryData(OE_DBUtility.MyQuery query)
        {
            // The statement text and the parameter list both come from the same query object, so
            // their parameter names must agree.
            string strSql =query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());
        }
        #endregion

        #region 根据实体进行修改(请注意Where条件)
        /// <summary>
        /// 修改一条数据
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_Grade_Model model, SqlTransaction tran)
        {

            StringBuilder strSql = new StringBuilder();
            // Every non-key column is overwritten, including g_cdate, so a model with an unset
            // creation date resets that column to NULL through the MinValue mapping. g_index is
            // left untouched.
            strSql.Append(string.Format("update {0} set ",TableName));
            strSql.Append(" g_name = @g_name , ");
            strSql.Append(" g_sort = @g_sort , ");
            strSql.Append(" g_cdate = @g_cdate , ");
            strSql.Append(" g_udate = @g_udate  ");
            strSql.Append(" where g_id=@g_id  ");

            SqlParameter[] parameters = {
					new SqlParameter("@g_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@g_name", SqlDbType.NVarChar,50),
					new SqlParameter("@g_sort", SqlDbType.Int,4),
					new SqlParameter("@g_cdate", SqlDbType.DateTime),
					new SqlParameter("@g_udate", SqlDbType.DateTime)};
            // If g_id is Guid.Empty the filter becomes g_id = NULL, which matches no row under SQL
            // Server's default ANSI_NULLS setting, so Update returns false.
            parameters[0].Value = model.g_id == Guid.Empty ? System.Convert.DBNull : (object)model.g_id;
            parameters[1].Value = model.g_name;
            parameters[2].Value = model.g_sort;
            parameters[3].Value = model.g_cdate == System.DateTime.MinValue ? System.Convert.DBNull : (object)model.g_cdate;
            parameters[4].Value = model.g_udate == System.DateTime.MinValue ? System.Convert.DBNull : (object)model.g_udate;

            int rows = 0;
            if (tran == null)
                rows = OE_DBUtility.SQLServerHelper.ExecuteNonQuery(OE_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = OE_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);

            // false means no row carried the given g_id; the update never inserts a missing row.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 删除一条数据

        /// <summary>
        ///根据对象查询一条实体信息
        /// </summary>
        public System.Data.DataRow GetDataItem(Guid g_id)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike Add and Update, this select also returns g_index.
            strSql.Append("select g_id, g_name, g_index, g_sort, g_cdate, g_udate  ");
            strSql.Append(string.Format("  from {0} ",TableName));
            strSql.Append(" where g_id=@g_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@g_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = g_id;

            // The lookup runs on its own connection from the connection string and takes no
            // transaction.
            DataRow row = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            return row;

        }



        /// <summary>
        /// 删除选中项
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // result counts only keys whose delete removed a row, so a repeated or already-missing
            // key adds nothing. For keys {A, A, B} with A and B present, it returns 2.
            int result = 0;
            using (SqlConnection conn = new SqlConnection(OE_DBUtility.WebConnection.ConnectionString))
            {
                conn.Open();
                // All deletes share this transaction. Any failure, including a FormatException
                // from new Guid on a malformed key string, undoes the deletes already made in this
                // call.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                        if (this.DeleteItem(new Guid(key), tran))
                            result++;
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback is wrapped so that an error while rolling back cannot replace the
                    // exception that caused it. That exception is rethrown, and the using block
                    // still disposes the connection.
                    try { tran.Rollback(); }
                    catch { }
                    throw ex;
                }
            }
            return result;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ",TableName));
            strSql.Append(" where g_id=@g_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@g_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;

            int rows = 0;
            // With a transaction the delete joins it and is not final until the caller commits;
            // without one it takes effect on its own connection at once.
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Deletes on its own connection, with no transaction, so the row is gone as soon as this
        /// returns true.
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            return DeleteItem(key, null);
        }
        #endregion 删除一条数据

        #region 查询某一条数据是否已经存在
        /// <summary>
        /// 功  能:查询是否已经存在
        /// 变量为变量名
        /// 列名为数据库列名
        /// </summary>
        public bool isExist(string column_Name, SqlParameter param, Object value)
        {
            // column_Name is used both as the filtered column and as the placeholder name, so
            // param must be named "@" plus column_Name. For example, isExist(g_name,
            // g_nameParam(), "Gold") runs Select count(*) From SOLLAZO_Grade where g_name=@g_name.
            string sqlExist = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            // The value is written onto the caller's parameter object, which still holds it after
            // the call.
            param.Value = value;
            if (Convert.ToInt32(OE_DBUtility.SQLServerHelper.ExecuteScalar(OE_DBUtility.WebConnection.ConnectionString, CommandType.Text, sqlExist, param)) > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 根据条件查询某一条数据
        /// <summary>
        /// 根据一个字段查询并返回DataTale
        /// 变量为变量名
        /// 列名为数据库列名
        /// </summary>
        public System.Data.DataTable GetWhereDataTable(SqlParameter sqlParameter, Object value, OperType operType)
        {
            // The column comes from sqlParameter.SourceColumn, while the placeholder in the text
            // is "@" plus that column. Only parameters whose name matches their SourceColumn bind
            // correctly, as the factories above produce.
            string sqlExist = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            return OE_DBUtility.SQLServerHelper.DataTable(OE_DBUtility.WebConnection.ConnectionString, CommandType.Text, sqlExist, sqlParameter);
        }
        /// <summary>
        /// 根据一个字段查询并返回DataRow
        /// 变量为变量名
        /// 列名为数据库列名
        /// </summary>
        public System.Data.DataRow GetWhereDataRow(SqlParameter sqlParameter, Object value, OperType operType)
        {
            // Uses the same single-column filter as GetWhereDataTable, but the helper returns one
            // row instead of a table.
            string sqlExist = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            return OE_DBUtility.SQLServerHelper.DataRow(OE_DBUtility.WebConnection.ConnectionString, CommandType.Text, sqlExist, sqlParameter);

        }
        /// <summary>
        /// 根据一个字段查询并返回结果条数
        /// 变量为变量名
        /// 列名为数据库列名
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, Object value, OperType operType)
        {
            // Uses the same filter, but counts the matches; ExecuteScalar's count(*) result is
            // converted to int.
            string sqlExist = string.Format("Select count(*) From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sqlExist, sqlParameter));

        }
        #endregion


        #region 等级下拉框
        /// <summary>
        ///下拉框
        /// </summary>
        public DataTable GetOption()
        {

            // Only id and name are selected for the option list. Rows are ordered by g_sort, with
            // g_index breaking ties between equal g_sort values.
            string sqlExist = string.Format("Select g_id, g_name  From {0} Order by g_sort,g_index ", TableName);

            return OE_DBUtility.SQLServerHelper.DataTable(OE_DBUtility.WebConnection.ConnectionString, CommandType.Text, sqlExist);


        }

        #endregion


        #endregion
    }
}

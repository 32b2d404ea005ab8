/*
 * Reads and writes rows of the SOLLAZO_TestPapers table, passing SQL text with named parameters to
 * SQLServerHelper either inside a caller's SqlTransaction or against
 * WebConnection.ConnectionString. Add and Update write tp_name and tp_note keyed by tp_id,
 * GetDataItem also reads tp_number, and DeleteList runs DeleteItem for many keys in one
 * transaction. The static name fields and parameter factories supply the SourceColumn that the
 * GetWhere methods turn into a one-column filter.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OE_DBUtility;
using OE_Model;
namespace OE_DAL
{
    /// <summary>
    /// 数据访问类:试卷
    /// </summary>
    public class SOLLAZO_TestPapers_DAL : SqlPagingHandler
    {

		  
        public SOLLAZO_TestPapers_DAL()
        { }
        #region  BasicMethod
        /// <summary>
        /// Static strings rather than constants, so an assignment changes the SQL for every
        /// instance; TableName is concatenated into each statement.
        /// </summary>
        public static string TableName = "SOLLAZO_TestPapers";
        public static string tp_id = "tp_id";
        public static string tp_name = "tp_name";
        public static string tp_note = "tp_note";
        public static string tp_number = "tp_number";

        public static SqlParameter tp_idParam()
        {
            SqlParameter param = new SqlParameter("@tp_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "tp_id";
            return param;

        }

        public static SqlParameter tp_nameParam()
        {
            // The sizes 50 and 400 match those that Add and Update declare for the same columns.
            SqlParameter param = new SqlParameter("@tp_name", SqlDbType.NVarChar, 50);
            param.SourceColumn = "tp_name";
            return param;

        }

        public static SqlParameter tp_noteParam()
        {
            SqlParameter param = new SqlParameter("@tp_note", SqlDbType.NVarChar, 400);
            param.SourceColumn = "tp_note";
            return param;

        }

        public static SqlParameter tp_numberParam()
        {
            SqlParameter param = new SqlParameter("@tp_number", SqlDbType.Int, 4);
            param.SourceColumn = "tp_number";
            return param;

        }



        #endregion  BasicMethod
        #region  ExtensionMethod
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(SOLLAZO_TestPapers_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + TableName + "(");
            // tp_number is never inserted here or updated below; only GetDataItem reads it.
            strSql.Append("tp_id,tp_name,tp_note");
            strSql.Append(") values (");
            strSql.Append("@tp_id,@tp_name,@tp_note");
            strSql.Append(") ");
            SqlParameter[] parameters = {
					new SqlParameter("@tp_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tp_name", SqlDbType.NVarChar,50),
					new SqlParameter("@tp_note", SqlDbType.NVarChar,400)};
            // Guid.Empty is sent as DBNull for the key; the name and note pass through unchanged.
            parameters[0].Value = model.tp_id == Guid.Empty ? Convert.DBNull : model.tp_id;
            parameters[1].Value = model.tp_name;
            parameters[2].Value = model.tp_note;

            int rows = 0;
            // A supplied transaction carries the insert and decides whether it commits; null runs
            // it against the connection string.
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            // Returns true only when the insert affected at least one row.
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
        /// 分页获取数据列表
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {

            // The base class's PageInfo gets the query's source, columns, order, reverse order,
            // filter and parameters separately, and reports the total through count.
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(),
                pageindex, pagesize, query.ToColumn(),
                query.ToOrder(), query.ToReverseOrder(),
                query.ToWhere(), query.ToParameter().ToArray(),
                out count);

            // Only DefaultView is sorted, and only for a non-empty result; dt.Rows keeps the order
            // PageInfo returned.
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();

            }
            return dt;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {

            // The query object supplies both the text and the parameters, which must agree on
            // placeholder names.
            string strSql = query.ToSql();


            return OE_DBUtility.SQLServerHelper.DataTable(OE_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());

        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(SOLLAZO_TestPapers_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + TableName + " set ");
            // Both name and note are overwritten, so a caller that changes only one must pass the
            // current value of the other.
            strSql.Append(" tp_name = @tp_name , ");
            strSql.Append(" tp_note = @tp_note  ");
            strSql.Append(" where tp_id=@tp_id  ");

            SqlParameter[] parameters = {
					new SqlParameter("@tp_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tp_name", SqlDbType.NVarChar,50),
					new SqlParameter("@tp_note", SqlDbType.NVarChar,400)};
            // A Guid.Empty id is sent as NULL, which equals no row, so the update affects nothing
            // and returns false.
            parameters[0].Value = model.tp_id == Guid.Empty ? Convert.DBNull : model.tp_id;
            parameters[1].Value = model.tp_name;
            parameters[2].Value = model.tp_note;

            int rows = 0;
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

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
        /// 得到一个对象实体
        /// </summary>
        public DataRow GetDataItem(Guid tp_id)
        {

            StringBuilder strSql = new StringBuilder();
            // This is the only statement in the class that reads tp_number.
            strSql.Append("select tp_id, tp_name, tp_note, tp_number  ");
            strSql.Append("  from " + TableName + " ");
            strSql.Append(" where tp_id=@tp_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@tp_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = tp_id;

            DataRow row = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            return row;
        }
        /// <summary>
        /// 批量删除一批数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            int rows = 0;

            // One connection and one transaction cover all keys, so the batch is committed whole
            // or, on an exception, rolled back whole.
            using (SqlConnection conn = new SqlConnection(OE_DBUtility.WebConnection.ConnectionString))
            {
                conn.Open();

                SqlTransaction trans = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // A non-Guid key throws FormatException and undoes earlier deletes. Keys
                        // whose row is already gone are not counted: keys {a, a} with one row
                        // present give 1.
                        if (DeleteItem(new Guid(key), trans))
                            rows++;
                    }
                    // With an empty keys array, nothing is deleted and 0 is returned after an
                    // empty commit.
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        // A rollback error is swallowed so that the original exception is the one
                        // rethrown.
                        trans.Rollback();
                    }
                    catch
                    {

                    }

                    throw ex;
                }
            }

            return rows;
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            // Matches on tp_id only; a missing id gives false rather than an exception.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from " + TableName + " ");
            strSql.Append(" where tp_id=@tp_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@tp_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;

            int rows = 0;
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
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // Passing null runs the delete on its own against the connection string.
            return DeleteItem(key, null);
        }


        #endregion  ExtensionMethod

        #region Base Method Core

        /// <summary>
        /// 读取表中记录是否已经存在
        /// </summary>
        /// <param name="column_Name">字段名</param>
        /// <param name="param">参数</param>
        /// <param name="value">参数值</param>
        /// <returns></returns>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // column_Name is both the column and the placeholder, so param must be named "@" +
            // column_Name. For example, isExist(tp_name, tp_nameParam(), "Final") runs "Select
            // count(*) From SOLLAZO_TestPapers where tp_name=@tp_name".
            string cmdText = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            param.Value = value;
            int result = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, cmdText, param));
            // One or more matching rows count as existing.
            if (result > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 读取表数据
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // The column and the placeholder are both taken from SourceColumn, so the parameter
            // must be named "@" plus that column.
            string cmdText = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataTable result = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, cmdText, sqlParameter);
            return result;
        }

        /// <summary>
        /// 读取表数据
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Same filter as GetWhereDataTable, with the result returned as a single DataRow.
            string cmdText = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataRow result = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, cmdText, sqlParameter);
            return result;
        }
        /// <summary>
        /// 读取表数据
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Returns the raw match count, for example 0 when no paper has the given value.
            string cmdText = string.Format("Select count(*) From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            int result = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, cmdText, sqlParameter));
            return result;
        }


        #endregion
    }


}

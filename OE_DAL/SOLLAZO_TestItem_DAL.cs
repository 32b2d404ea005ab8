/*
 * Reads and writes rows of the SOLLAZO_TestItem table with parameterized SQL through
 * SQLServerHelper. Static column names and parameter factories feed the generic lookups, which
 * build a single-column equality filter and set the value on the parameter given to them. Add,
 * Update and DeleteItem take an optional transaction, and DeleteList wraps a batch of DeleteItem
 * calls in one transaction it opens itself. Paged and free-form reads take their SQL fragments and
 * parameters from a MyQuery.
 */
namespace OE_DAL
{
    using OE_DBUtility;
    using OE_Model;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;

    /// <summary>
    /// Data access for the SOLLAZO_TestItem table; paging comes from SqlPagingHandler and every
    /// query runs on WebConnection.ConnectionString unless a transaction is passed in.
    /// </summary>
    public class SOLLAZO_TestItem_DAL : SqlPagingHandler
    {
        #region  Sql参数定义

        /// <summary>
        /// Substituted into each statement through string.Format. The field names below repeat the
        /// SourceColumn values the factories set.
        /// </summary>
        public static string TableName = "SOLLAZO_TestItem";
        public static string ti_id = "ti_id"; //UniqueIdentifier
        public static string ti_name = "ti_name"; //NVarChar
        public static string ti_time = "ti_time"; //Int
        public static string ti_tpid = "ti_tpid"; //UniqueIdentifier
        public static string ti_pass = "ti_pass"; //Int
        public static string ti_note = "ti_note"; //NVarChar

        public static SqlParameter ti_idParam()
        {
            SqlParameter param = new SqlParameter("@ti_id", SqlDbType.UniqueIdentifier, 16);

            param.SourceColumn = "ti_id";
            return param;
        }   // ti_id end


        public static SqlParameter ti_nameParam()
        {
            SqlParameter param = new SqlParameter("@ti_name", SqlDbType.NVarChar, 50);

            param.SourceColumn = "ti_name";
            return param;
        }   // ti_name end


        public static SqlParameter ti_timeParam()
        {
            SqlParameter param = new SqlParameter("@ti_time", SqlDbType.Int, 4);

            param.SourceColumn = "ti_time";
            return param;
        }   // ti_time end


        public static SqlParameter ti_tpidParam()
        {
            SqlParameter param = new SqlParameter("@ti_tpid", SqlDbType.UniqueIdentifier, 16);

            param.SourceColumn = "ti_tpid";
            return param;
        }   // ti_tpid end


        public static SqlParameter ti_passParam()
        {
            SqlParameter param = new SqlParameter("@ti_pass", SqlDbType.Int, 4);

            param.SourceColumn = "ti_pass";
            return param;
        }   // ti_pass end


        public static SqlParameter ti_noteParam()
        {
            // ti_note is the wide text field: 500 characters here and in Add and Update, against
            // 50 for ti_name.
            SqlParameter param = new SqlParameter("@ti_note", SqlDbType.NVarChar, 500);

            param.SourceColumn = "ti_note";
            return param;
        }   // ti_note end

        #endregion  Sql参数定义


        /// <summary>
        /// 添加一条记录
        /// </summary>
        public bool Add ( SOLLAZO_TestItem_Model model, SqlTransaction tran )
        {
            // All six columns are written, so the stored row mirrors the model apart from the
            // unset-to-NULL mapping below.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("insert into {0}(", TableName));
            strSql.Append("ti_id,ti_name,ti_time,ti_tpid,ti_pass,ti_note");
            strSql.Append(") values (");
            strSql.Append("@ti_id,@ti_name,@ti_time,@ti_tpid,@ti_pass,@ti_note");
            strSql.Append(") ");

            SqlParameter[] parameters = {
					new SqlParameter("@ti_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ti_name", SqlDbType.NVarChar,50),
					new SqlParameter("@ti_time", SqlDbType.Int,4),
					new SqlParameter("@ti_tpid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ti_pass", SqlDbType.Int,4),
					new SqlParameter("@ti_note", SqlDbType.NVarChar,500)};

            // Only the two Guid fields map Guid.Empty to DBNull. ti_name, ti_time, ti_pass and
            // ti_note go through as they are, with no unset handling.
            parameters[0].Value = model.ti_id != Guid.Empty ? model.ti_id : (object)DBNull.Value;
            parameters[1].Value = model.ti_name;
            parameters[2].Value = model.ti_time;
            parameters[3].Value = model.ti_tpid != Guid.Empty ? model.ti_tpid : (object)DBNull.Value;
            parameters[4].Value = model.ti_pass;
            parameters[5].Value = model.ti_note;

            int result = 0;
            if (tran != null)
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            // One inserted row reports 1, which gives true.
            if (result > 0)
            {
                return true;
            }
            return false;
        }   //  Add method end


        /// <summary>
        /// PageInfo, inherited from SqlPagingHandler, gets the MyQuery fragments and parameters,
        /// returns the page and sets count. A non-empty page then has its DefaultView sorted by the
        /// query's order clause.
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out  int count)
        {
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }


        /// <summary>
        /// Runs MyQuery's complete SQL with its parameters; there is no paging, so every matching
        /// row is loaded.
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }


        /// <summary>
        /// 更新一条记录
        /// </summary>
        public bool Update ( SOLLAZO_TestItem_Model model, SqlTransaction tran )
        {
            // ti_id only locates the row, and every other column is overwritten. A model whose
            // ti_tpid is Guid.Empty therefore clears the stored ti_tpid to NULL.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
            strSql.Append(" ti_name = @ti_name , ");
            strSql.Append(" ti_time = @ti_time , ");
            strSql.Append(" ti_tpid = @ti_tpid , ");
            strSql.Append(" ti_pass = @ti_pass , ");
            strSql.Append(" ti_note = @ti_note  ");
            strSql.Append(" where ti_id=@ti_id  ");

            SqlParameter[] parameters = {
					new SqlParameter("@ti_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ti_name", SqlDbType.NVarChar,50),
					new SqlParameter("@ti_time", SqlDbType.Int,4),
					new SqlParameter("@ti_tpid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ti_pass", SqlDbType.Int,4),
					new SqlParameter("@ti_note", SqlDbType.NVarChar,500)};

            parameters[0].Value = model.ti_id != Guid.Empty ? model.ti_id : (object)DBNull.Value;
            parameters[1].Value = model.ti_name;
            parameters[2].Value = model.ti_time;
            parameters[3].Value = model.ti_tpid != Guid.Empty ? model.ti_tpid : (object)DBNull.Value;
            parameters[4].Value = model.ti_pass;
            parameters[5].Value = model.ti_note;

            int result = 0;
            if (tran != null)
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            // False means no row carried this ti_id, for example an unset id sent as NULL.
            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }   //  Update method end


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public DataRow GetDataItem ( Guid ti_id )
        {
            // Selects exactly the six columns that Add writes.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ti_id, ti_name, ti_time, ti_tpid, ti_pass, ti_note  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where ti_id=@ti_id ");

            SqlParameter[] parameters = {
					new SqlParameter("@ti_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = ti_id;

            DataRow drResult = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            return drResult;
        }   //  GetDataItem method end


        public int DeleteList(string[] keys)
        {
            // n counts deletes that removed a row, so ids that match nothing are skipped without
            // error.
            int n = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // Each DeleteItem call below runs on this transaction instead of opening its own
                // connection.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string k in keys)
                    {
                        // A key that is not a valid Guid string throws here, which rolls back
                        // every delete done so far in this batch.
                        if (DeleteItem(new Guid(k), tran))
                            n = n + 1;
                    }
                    // Reached only when no key failed, so the whole list is kept at once.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Errors from the rollback itself are ignored so that the loop's exception is
                    // the one rethrown.
                    try { tran.Rollback(); }
                    catch { }
                    throw ex;
                }
            }
            return n;
        }


        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool DeleteItem ( Guid key, SqlTransaction tran )
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(" where ti_id=@ti_id ");

            SqlParameter[] parameters = {
					new SqlParameter("@ti_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;

            int result = 0;
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }   //  DeleteItem method end


        /// <summary>
        /// Same delete with no transaction, so it takes effect as soon as it runs.
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            return DeleteItem(key, null);

        }


        #region 公共方法

        /// <summary>
        /// isExist("ti_name", ti_nameParam(), "x") counts rows whose ti_name is "x" and returns
        /// true for any count above zero. A column name that fails the identifier pattern throws
        /// before the SQL text is built.
        /// </summary>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            if (string.IsNullOrEmpty(column_Name) || !System.Text.RegularExpressions.Regex.IsMatch(column_Name, "^[A-Za-z_][A-Za-z0-9_]*$"))
                throw new ArgumentException("Invalid column name.", "column_Name");

            string strSql = string.Format("Select count(*) From {1} where {0}=@{0}",
                column_Name, TableName);
            param.Value = value;
            int result = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, param));

            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The column is read from sqlParameter.SourceColumn and compared by equality only. Value
        /// is overwritten on the caller's parameter object.
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {

            string strSql = string.Format("Select * From {1} where {0}=@{0}",
                sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
            return dt;
        }


        /// <summary>
        /// Returns one row through SQLServerHelper.DataRow using the same single-column filter.
        /// Without an ORDER BY, the row chosen among several matches is not fixed by this code.
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {

            string strSql = string.Format("Select * From {1} where {0}=@{0}",
                sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
            return dr;
        }

        /// <summary>
        /// Counts matches for the same filter and converts the count(*) scalar with
        /// Convert.ToInt32.
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {

            string strSql = string.Format("Select count(*) From {1} where {0}=@{0}",
                sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text,
                strSql, sqlParameter));
            return count;
        }

        #endregion



    }   // class SOLLAZO_TestItem_DAL end
}   // namespace OE_DAL

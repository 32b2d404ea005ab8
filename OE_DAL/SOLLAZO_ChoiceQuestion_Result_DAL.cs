/*
 * Reads and writes rows of the SOLLAZO_ChoiceQuestion_Result table, where each row links a
 * cqr_trid value to a copied choice question through cqr_cqcid. Single-row writes and deletes take
 * an optional SqlTransaction. When it is null, they run on their own connection from
 * WebConnection.ConnectionString, so callers can group several calls under one transaction.
 * DeleteList does this itself: it opens one connection and passes its transaction to DeleteItem
 * for each key. The static parameter factories store the column name in SourceColumn, and the
 * GetWhere methods read it back to build their WHERE clause.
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
    /// 数据访问类:SOLLAZO_ChoiceQuestion_Result
    /// </summary>
    public class SOLLAZO_ChoiceQuestion_Result_DAL : SqlPagingHandler
    {
        /// <summary>
        /// Names used to build SQL text; RemoveEmpAll and GetChoiceQuestion spell the table name
        /// out rather than reading TableName.
        /// </summary>
        public static string TableName = "SOLLAZO_ChoiceQuestion_Result";
        public static string cqr_id = "cqr_id";
        public static string cqr_trid = "cqr_trid";
        public static string cqr_cqcid = "cqr_cqcid";
        public static string cqr_number = "cqr_number";

        #region SqlParameter
          #region cqr_idParam
        /// <summary>
        /// Each call builds a new SqlParameter, because one parameter object cannot sit in two
        /// commands' parameter collections at once. SourceColumn holds the bare column name that
        /// GetWhereDataTable, GetWhereDataRow and GetWhereCount write into their WHERE clause.
        /// </summary>
        public static SqlParameter cqr_idParam()
        {
             SqlParameter sqlParameter = new SqlParameter("@cqr_id", SqlDbType.UniqueIdentifier, 16);
            sqlParameter.SourceColumn = "cqr_id";
            return sqlParameter;
        }
        #endregion
        #region cqr_tridParam
        public static SqlParameter cqr_tridParam()
        {
             SqlParameter sqlParameter = new SqlParameter("@cqr_trid", SqlDbType.UniqueIdentifier, 16);
            sqlParameter.SourceColumn = "cqr_trid";
            return sqlParameter;
        }
        #endregion
        #region cqr_cqcidParam
        public static SqlParameter cqr_cqcidParam()
        {
             SqlParameter sqlParameter = new SqlParameter("@cqr_cqcid", SqlDbType.UniqueIdentifier, 16);
            sqlParameter.SourceColumn = "cqr_cqcid";
            return sqlParameter;
        }
        #endregion
        #region cqr_numberParam
        public static SqlParameter cqr_numberParam()
        {
            SqlParameter sqlParameter = new SqlParameter("@cqr_number", SqlDbType.Int, 4);
            sqlParameter.SourceColumn = "cqr_number";
            return sqlParameter;
        }
        #endregion
        #endregion

        #region 常用增删改查方法
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add( OE_Model.SOLLAZO_ChoiceQuestion_Result_Model model,SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            // Only cqr_id, cqr_trid and cqr_cqcid are written; neither this method nor Update
            // gives cqr_number a value.
            strSql.Append(string.Format("insert into {0}(",TableName));
            strSql.Append("cqr_id,cqr_trid,cqr_cqcid");
            strSql.Append(") values (");
            strSql.Append("@cqr_id,@cqr_trid,@cqr_cqcid");
            strSql.Append(") ");

            int rows=0;
            SqlParameter[] parameters = {
					new SqlParameter("@cqr_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cqr_trid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cqr_cqcid", SqlDbType.UniqueIdentifier,16)};

             // A Guid.Empty field is sent as SQL NULL rather than as a GUID value, so a model
             // whose cqr_trid was never set stores NULL in that column.
             parameters[0].Value = model.cqr_id==Guid.Empty? Convert.DBNull:model.cqr_id;
             parameters[1].Value = model.cqr_trid==Guid.Empty? Convert.DBNull:model.cqr_trid;
             parameters[2].Value = model.cqr_cqcid==Guid.Empty? Convert.DBNull:model.cqr_cqcid;

            // With a transaction, the insert joins it and stays pending until the caller commits.
            // Without one, it runs as a separate statement on a connection from
            // WebConnection.ConnectionString.
            if(tran != null)
               rows=SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
             else {
                 rows=SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
             }
            if (rows > 0)
             {
                  return true;
            }
          return false;
        }
        /// <summary>
        /// Passes the FROM, column list, order, reverse order and WHERE text built by the query,
        /// plus its parameters, to the inherited PageInfo, which also hands back count through its
        /// out parameter.
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);

            // The view sort is set only when rows came back. It reuses the SQL ORDER BY text, so
            // that text must also be a valid DataView sort expression, or the assignment throws.
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }
        /// <summary>
        /// Runs the full SQL produced by the query with its parameters and returns every matching
        /// row, with no paging.
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update( OE_Model.SOLLAZO_ChoiceQuestion_Result_Model model,SqlTransaction tran)
        {
            // Only cqr_trid and cqr_cqcid change; cqr_id selects the row and is never rewritten.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ",TableName));
               strSql.Append(" cqr_trid = @cqr_trid , ");
               strSql.Append(" cqr_cqcid = @cqr_cqcid  ");
            strSql.Append(" where cqr_id=@cqr_id  ");
            int rows=0;
            SqlParameter[] parameters = {
					new SqlParameter("@cqr_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cqr_trid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cqr_cqcid", SqlDbType.UniqueIdentifier,16)};
             parameters[0].Value = model.cqr_id==Guid.Empty? Convert.DBNull:model.cqr_id;
             parameters[1].Value = model.cqr_trid==Guid.Empty? Convert.DBNull:model.cqr_trid;
             parameters[2].Value = model.cqr_cqcid==Guid.Empty? Convert.DBNull:model.cqr_cqcid;

            if(tran != null)
                rows=SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else {
                rows=SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            // False means zero rows were affected, because no row had the given cqr_id.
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
        /// Reads all four columns, cqr_number included, for one cqr_id; SQLServerHelper.DataRow
        /// decides what comes back when no row matches.
        /// </summary>
        public DataRow GetDataItem(Guid cqr_id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select cqr_id, cqr_trid, cqr_cqcid, cqr_number  ");
            strSql.Append(string.Format("  from {0} ",TableName));
            strSql.Append(" where cqr_id=@cqr_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@cqr_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = cqr_id;

            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            return dr;
        }

        /// <summary>
        /// Runs every delete inside one transaction on one connection, so either all are committed
        /// or, on any exception, all are rolled back. A key that does not parse as a GUID makes new
        /// Guid throw FormatException, which also rolls back. Only deletes that removed a row are
        /// counted: for keys {A, A, B} with A and B present, the second A affects zero rows and the
        /// result is 2.
        /// </summary>
        public int DeleteList(string[] keys)
        {
            int result = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        if (DeleteItem(new Guid(key), tran))
                            result++;
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback has its own try so that a failure while rolling back cannot replace
                    // the original exception, which is rethrown after it.
                    try
                    {
                        tran.Rollback();
                    }
                    catch
                    {
                    }
                    throw ex;
                }
            }
            // An empty keys array commits an empty transaction and returns 0.
            return result;
        }

        /// <summary>
        /// True only when a row with that cqr_id was actually removed; the delete joins tran when
        /// one is given.
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ",TableName));
            strSql.Append(" where cqr_id=@cqr_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@cqr_id", SqlDbType.UniqueIdentifier,16)			};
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
                return false;
        }
        public bool DeleteItem(Guid key)
        {
            return DeleteItem(key, null);
        }
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            string strSql = string.Format("Select count(*) From {1} where {0}=@{0}",column_Name,TableName);
            param.Value = value;

            if (Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, param)) > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The filter column is taken from sqlParameter.SourceColumn, so the parameter must come
        /// from one of the factories above or have a SourceColumn equal to its name without the
        /// "@".
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            string strSql = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);

            return dt;
        }
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            string strSql = string.Format("Select * From {1} where {0}=@{0}",sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);

            return dr;
        }
        /// <summary>
        /// Counts the rows whose SourceColumn equals value; Convert.ToInt32 turns the count(*)
        /// scalar into an int.
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            string strSql = string.Format("Select count(*) From {1} where {0}=@{0}",sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter));
            return count;
        }
        #endregion

        /// <summary>
        /// 移除考试参与者所有记录
        /// </summary>
        /// <param name="key">考试参与者编号</param>
        public void RemoveEmpAll(Guid key, SqlTransaction tran)
        {
            // Deletes every row whose cqr_trid equals key. Unlike the methods above, there is no
            // fallback connection: tran is always passed to the helper. The affected row count is
            // dropped, so deleting nothing goes unreported.
            string strSql = "Delete From SOLLAZO_ChoiceQuestion_Result where cqr_trid=@cqr_trid  ";
            SqlParameter[] parameters = {
					new SqlParameter("@cqr_trid", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;

            SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, parameters);
        }

        /// <summary>
        /// 取得选择题试案信息
        /// </summary>
        /// <param name="tiid">考试编号</param>
        /// <returns></returns>
        public DataTable GetChoiceQuestion(Guid tiid)
        {
            // Joins each result row to its copied question through cqr_cqcid = cqc_id and keeps
            // the rows whose cqr_trid equals the tiid argument. Rows are sorted by cqc_sort, then
            // by cqc_number when cqc_sort is equal. A result row with no matching cqc_id is left
            // out by the inner join.
            string strSql = @"Select cqr_id,cqc_tiid,cqc_type,cqc_title,cqc_number,cqc_sort,cqc_value 
                         From SOLLAZO_ChoiceQuestion_Result inner join SOLLAZO_ChoiceQuestion_Copy 
                         on SOLLAZO_ChoiceQuestion_Result.cqr_cqcid= SOLLAZO_ChoiceQuestion_Copy.cqc_id
                         where cqr_trid=@cqr_trid order by cqc_sort,cqc_number";

            SqlParameter[] parameters = {
                                             new SqlParameter("@cqr_trid",SqlDbType.UniqueIdentifier,16)
                                         };
            parameters[0].Value = tiid;

            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, parameters);

            return dt;
        }
    }
}

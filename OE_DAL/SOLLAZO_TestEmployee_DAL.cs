/*
 * Reads and writes rows of the SOLLAZO_TestEmployee table: insert, full-row update, reads by key
 * or by one column, paging, counts, deletes and a lookup by tr_tnumber for exam login. Statements
 * run through SQLServerHelper, either on WebConnection.ConnectionString or inside a transaction
 * the caller passes in. The static factory methods return new SqlParameter objects whose
 * SourceColumn is set, and the GetWhere* and isExist methods build their WHERE clause from that
 * parameter. DeleteList opens its own connection and transaction and calls DeleteItem once per
 * key, so the whole batch commits or rolls back together. Paging is handed to PageInfo, inherited
 * from SqlPagingHandler.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Text;
using OE_DBUtility;
using OE_Model;

namespace OE_DAL
{
    /// <summary>
    /// 考试人员表DAL
    /// </summary>
    public class SOLLAZO_TestEmployee_DAL : SqlPagingHandler
    {
        #region  表和列的名称

        /// <summary>
        /// Every statement in this class formats this name into its SQL. The field is static and
        /// writable, so assigning it at runtime changes the table used by all of them.
        /// </summary>
        public static string TableName = "SOLLAZO_TestEmployee";
        /// <summary>
        /// Column names for callers. The SQL in this class spells out the column names literally,
        /// so renaming a column means changing both.
        /// </summary>
        public static string tr_id = "tr_id";
        public static string tr_tiid = "tr_tiid";
        public static string tr_name = "tr_name";
        public static string tr_sex = "tr_sex";
        public static string tr_idnumber = "tr_idnumber";
        public static string tr_tnumber = "tr_tnumber";
        public static string tr_correct = "tr_correct";
        public static string tr_error = "tr_error";
        public static string tr_sum = "tr_sum";
        public static string tr_score = "tr_score";
        public static string tr_isComplete = "tr_isComplete";

        public static SqlParameter tr_idParam()
        {
            SqlParameter sp = new SqlParameter("@tr_id", SqlDbType.UniqueIdentifier, 16);
            sp.SourceColumn = "tr_id";
            return sp;
        }
        public static SqlParameter tr_tiidParam()
        {
            SqlParameter sp = new SqlParameter("@tr_tiid", SqlDbType.UniqueIdentifier, 16);
            sp.SourceColumn = "tr_tiid";
            return sp;
        }
        public static SqlParameter tr_nameParam()
        {
            SqlParameter sp = new SqlParameter("@tr_name", SqlDbType.NVarChar, 50);
            sp.SourceColumn = "tr_name";
            return sp;
        }
        public static SqlParameter tr_sexParam()
        {
            SqlParameter sp = new SqlParameter("@tr_sex", SqlDbType.NVarChar, 2);
            sp.SourceColumn = "tr_sex";
            return sp;
        }
        public static SqlParameter tr_idnumberParam()
        {
            SqlParameter sp = new SqlParameter("@tr_idnumber", SqlDbType.NVarChar, 50);
            sp.SourceColumn = "tr_idnumber";
            return sp;
        }
        public static SqlParameter tr_tnumberParam()
        {
            SqlParameter sp = new SqlParameter("@tr_tnumber", SqlDbType.NVarChar, 50);
            sp.SourceColumn = "tr_tnumber";
            return sp;
        }
        public static SqlParameter tr_correctParam()
        {
            SqlParameter sp = new SqlParameter("@tr_correct", SqlDbType.Int, 4);
            sp.SourceColumn = "tr_correct";
            return sp;
        }
        public static SqlParameter tr_errorParam()
        {
            SqlParameter sp = new SqlParameter("@tr_error", SqlDbType.Int, 4);
            sp.SourceColumn = "tr_error";
            return sp;
        }
        public static SqlParameter tr_sumParam()
        {
            SqlParameter sp = new SqlParameter("@tr_sum", SqlDbType.Float, 8);
            sp.SourceColumn = "tr_sum";
            return sp;
        }
        public static SqlParameter tr_scoreParam()
        {
            SqlParameter sp = new SqlParameter("@tr_score", SqlDbType.Float, 8);
            sp.SourceColumn = "tr_score";
            return sp;
        }
        public static SqlParameter tr_isCompleteParam()
        {
            SqlParameter sp = new SqlParameter("@tr_isComplete", SqlDbType.Bit, 1);
            sp.SourceColumn = "tr_isComplete";
            return sp;
        }

        #endregion

        #region  Insert和Update   
        
        /// <summary>
        /// Inserts all eleven columns, including the key tr_id, so the caller must supply the id.
        /// Returns true when the insert reports at least one affected row.
        /// </summary>
        public bool Add(SOLLAZO_TestEmployee_Model model, SqlTransaction tran)
        {
            StringBuilder sb_sql = new StringBuilder();
            sb_sql.Append(string.Format("insert into {0}(", TableName));
            sb_sql.Append("tr_id,tr_tiid,tr_name,tr_sex,tr_idnumber,tr_tnumber,tr_correct,tr_error,tr_sum,tr_score,tr_isComplete");
            sb_sql.Append(") values (");
            sb_sql.Append("@tr_id,@tr_tiid,@tr_name,@tr_sex,@tr_idnumber,@tr_tnumber,@tr_correct,@tr_error,@tr_sum,@tr_score,@tr_isComplete");
            sb_sql.Append(") ");
            // The index assignments below depend on this order. Adding a column means changing the
            // column list, the placeholder list and the array in the same position.
            SqlParameter[] parameters = {
					new SqlParameter("@tr_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tr_tiid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tr_name", SqlDbType.NVarChar,50),
					new SqlParameter("@tr_sex", SqlDbType.NVarChar,2),
					new SqlParameter("@tr_idnumber", SqlDbType.NVarChar,50),
					new SqlParameter("@tr_tnumber", SqlDbType.NVarChar,50),
					new SqlParameter("@tr_correct", SqlDbType.Int,4),
					new SqlParameter("@tr_error", SqlDbType.Int,4),
					new SqlParameter("@tr_sum", SqlDbType.Float,8),
					new SqlParameter("@tr_score", SqlDbType.Float,8),
					new SqlParameter("@tr_isComplete", SqlDbType.Bit,1)};
            // Only the two GUID fields map Guid.Empty to DBNull. The remaining fields are passed
            // as they are.
            parameters[0].Value = model.tr_id == Guid.Empty ? System.Convert.DBNull : (System.Object)(model.tr_id);
            parameters[1].Value = model.tr_tiid == Guid.Empty ? System.Convert.DBNull : (System.Object)(model.tr_tiid);
            parameters[2].Value = (System.Object)(model.tr_name);
            parameters[3].Value = (System.Object)(model.tr_sex);
            parameters[4].Value = (System.Object)(model.tr_idnumber);
            parameters[5].Value = (System.Object)(model.tr_tnumber);
            parameters[6].Value = (System.Object)(model.tr_correct);
            parameters[7].Value = (System.Object)(model.tr_error);
            parameters[8].Value = (System.Object)(model.tr_sum);
            parameters[9].Value = (System.Object)(model.tr_score);
            parameters[10].Value = (System.Object)(model.tr_isComplete);

            int rows = 0;
            // With a transaction the insert joins the caller's unit of work and its commit or
            // rollback. Without one, the helper runs it on its own connection from the connection
            // string.
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sb_sql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sb_sql.ToString(), parameters);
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
        /// Passes the FROM, column list, both sort orders, WHERE and parameters from MyQuery to
        /// PageInfo, which returns one page and sets count through the out parameter.
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            // The sort is applied only to DefaultView and only when rows came back. The row order
            // in the table itself is unchanged, so callers must read the view to see it. The
            // ToOrder text must also be valid DataView sort syntax, or setting Sort throws.
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }

        /// <summary>
        /// Runs the complete SQL that MyQuery builds, with its parameters, and does no paging.
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }

        /// <summary>
        /// Overwrites every column except tr_id on the row matched by tr_id. Returns false when no
        /// row matched. If tr_id is Guid.Empty, the key parameter becomes NULL. "tr_id=NULL" then
        /// matches nothing under standard NULL comparison, so the method returns false.
        /// </summary>
        public bool Update(SOLLAZO_TestEmployee_Model model, SqlTransaction tran)
        {
            StringBuilder sb_sql = new StringBuilder();
            sb_sql.Append(string.Format("update {0} set ", TableName));
            sb_sql.Append(" tr_tiid = @tr_tiid , ");
            sb_sql.Append(" tr_name = @tr_name , ");
            sb_sql.Append(" tr_sex = @tr_sex , ");
            sb_sql.Append(" tr_idnumber = @tr_idnumber , ");
            sb_sql.Append(" tr_tnumber = @tr_tnumber , ");
            sb_sql.Append(" tr_correct = @tr_correct , ");
            sb_sql.Append(" tr_error = @tr_error , ");
            sb_sql.Append(" tr_sum = @tr_sum , ");
            sb_sql.Append(" tr_score = @tr_score , ");
            sb_sql.Append(" tr_isComplete = @tr_isComplete  ");
            sb_sql.Append(" where tr_id=@tr_id  ");
            SqlParameter[] parameters = {
					new SqlParameter("@tr_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tr_tiid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@tr_name", SqlDbType.NVarChar,50),
					new SqlParameter("@tr_sex", SqlDbType.NVarChar,2),
					new SqlParameter("@tr_idnumber", SqlDbType.NVarChar,50),
					new SqlParameter("@tr_tnumber", SqlDbType.NVarChar,50),
					new SqlParameter("@tr_correct", SqlDbType.Int,4),
					new SqlParameter("@tr_error", SqlDbType.Int,4),
					new SqlParameter("@tr_sum", SqlDbType.Float,8),
					new SqlParameter("@tr_score", SqlDbType.Float,8),
					new SqlParameter("@tr_isComplete", SqlDbType.Bit,1)};
            // The same Empty-to-DBNull mapping as in Add, so both methods treat a blank GUID in
            // the same way.
            parameters[0].Value = model.tr_id == Guid.Empty ? System.Convert.DBNull : (System.Object)model.tr_id;
            parameters[1].Value = model.tr_tiid == Guid.Empty ? System.Convert.DBNull : (System.Object)model.tr_tiid;
            parameters[2].Value = (System.Object)(model.tr_name);
            parameters[3].Value = (System.Object)(model.tr_sex);
            parameters[4].Value = (System.Object)(model.tr_idnumber);
            parameters[5].Value = (System.Object)(model.tr_tnumber);
            parameters[6].Value = (System.Object)(model.tr_correct);
            parameters[7].Value = (System.Object)(model.tr_error);
            parameters[8].Value = (System.Object)(model.tr_sum);
            parameters[9].Value = (System.Object)(model.tr_score);
            parameters[10].Value = (System.Object)(model.tr_isComplete);

            int rows = 0;
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sb_sql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sb_sql.ToString(), parameters);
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
        /// Reads one row by primary key, with the same column list as Login.
        /// </summary>
        public DataRow GetDataItem(Guid tr_id)
        {
            StringBuilder sb_sql = new StringBuilder();
            sb_sql.Append("select tr_id, tr_tiid, tr_name, tr_sex, tr_idnumber, tr_tnumber, tr_correct, tr_error, tr_sum, tr_score, tr_isComplete  ");
            sb_sql.Append(string.Format("  from {0} ", TableName));
            sb_sql.Append(" where tr_id=@tr_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@tr_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = tr_id;

            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sb_sql.ToString(), parameters);
            return dr;
        }

        
        /// <summary>
        /// Deletes a batch of keys in one transaction and returns how many of them actually removed
        /// a row. Keys with no matching row, or a key repeated after its row is gone, add nothing
        /// to the count. An empty array commits an empty transaction and returns 0.
        /// </summary>
        public int DeleteList(string[] keys)
        {
            int num = 0;
            #region   批量删除

            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // All DeleteItem calls below share this transaction, so a failure on any key
                // undoes the deletes already made for earlier keys.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // new Guid(key) throws FormatException on a malformed string. That
                        // exception lands in the catch below, so one bad key rolls back the whole
                        // batch.
                        bool b = DeleteItem(new Guid(key), tran);
                        if (b) num += 1;

                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback errors are swallowed so that the exception from the failed delete
                    // is the one that reaches the caller.
                    try
                    {
                        tran.Rollback();
                    }
                    catch
                    { }
                    throw ex;
                }
            }

            #endregion
            // Reached only after a successful commit. A failed batch throws instead of returning a
            // partial count.
            return num;
        }
        /// <summary>
        /// 根据对象删除
        /// </summary>
        public bool DeleteItem(System.Guid key, SqlTransaction tran)
        {
            // Deletes by tr_id and returns true when a row was removed. Pass a transaction to take
            // part in a batch, as DeleteList does.
            StringBuilder sb_sql = new StringBuilder();
            sb_sql.Append(string.Format("delete from {0} ", TableName));
            sb_sql.Append(" where tr_id=@tr_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@tr_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;

            int rows = 0;
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sb_sql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sb_sql.ToString(), parameters);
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
        /// 根据对象删除
        /// </summary>
        public bool DeleteItem(System.Guid key)
        {
            // A single delete outside any transaction.
            return DeleteItem(key, null);

        }

        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            string sql = string.Format("Select count(*) From {1} where [{0}]=@{2}", column_Name.Replace("]", "]]"), TableName, param.ParameterName.TrimStart('@'));
            // This writes Value on the caller's parameter object, so a reused parameter keeps the
            // last value set here.
            param.Value = value;
            int num = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param));
            if (num > 0)
                return true;

            return false;
        }

        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // SourceColumn is used both as the column and as the placeholder name. The parameter
            // must therefore be named "@" plus SourceColumn, as every factory above makes it.
            // Example: tr_nameParam() produces "where tr_name=@tr_name". The column name is put
            // into the SQL text as it is.
            string sql = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
            return dt;

        }

        /// <summary>
        /// Same clause and requirements as GetWhereDataTable, but returns the row that
        /// SQLServerHelper.DataRow gives back.
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
            return dr;

        }
        /// <summary>
        /// Same clause as GetWhereDataTable. Returns the number of matching rows through count(*).
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
            return count;

        }

        #endregion

        #region 考试登录
        /// <summary>
        /// Looks up an examinee only by an exact match of tr_tnumber against code. No other column
        /// is checked, so whether the login counts as valid is decided by whatever the caller does
        /// with the returned row.
        /// </summary>
        public DataRow Login(string code)
        {
            StringBuilder sb_sql = new StringBuilder();
            sb_sql.Append("select tr_id, tr_tiid, tr_name, tr_sex, tr_idnumber, tr_tnumber, tr_correct, tr_error, tr_sum, tr_score, tr_isComplete  ");
            sb_sql.Append(string.Format("  from {0} ", TableName));
            sb_sql.Append(" where tr_tnumber=@tr_tnumber ");
            SqlParameter[] parameters = {
					new SqlParameter("@tr_tnumber", SqlDbType.NVarChar,50)			};
            parameters[0].Value = code;

            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sb_sql.ToString(), parameters);
            return dr;
        }
        #endregion
    }
}

/*
 * Stores and reads SOLLAZO_Option_Result rows, each linking an or_cqrid value to an option copy
 * through or_ocid, together with an or_answer bit. The class follows the same pattern as the
 * option data access class. It has static column names and parameter factories keyed by
 * SourceColumn for the generic GetWhere* filters. Its writes join a caller's SqlTransaction when
 * one is given, and its reads are either paged or driven by MyQuery. GetResultOption is the one
 * query that reaches other tables, pairing each stored result with the option copy and question
 * copy it points to.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using OE_DBUtility;
using System.Text;
using OE_Model;

namespace OE_DAL
{
	/// <summary>
	/// 数据访问类:SOLLAZO_Option_Result
	/// </summary>
	public class SOLLAZO_Option_Result_DAL : SqlPagingHandler
	{
		
		#region Static 属性名
		
        /// <summary>
        /// TableName is formatted into every statement except GetResultOption, which names its
        /// tables literally.
        /// </summary>
        public static string TableName = "SOLLAZO_Option_Result";
        public static string or_id = "or_id";
        public static string or_cqrid = "or_cqrid";
        public static string or_ocid = "or_ocid";
        public static string or_answer = "or_answer";
        #endregion


        #region SqlParameter

        public static SqlParameter or_idParam()
        {
            SqlParameter result= new System.Data.SqlClient.SqlParameter("@or_id", System.Data.SqlDbType.UniqueIdentifier, 16);
            result.SourceColumn = "or_id";
            return result;        
        }
        public static SqlParameter or_cqridParam()
        {
            SqlParameter result= new System.Data.SqlClient.SqlParameter("@or_cqrid", System.Data.SqlDbType.UniqueIdentifier, 16);
            result.SourceColumn = "or_cqrid";
            return result;        
        }
        public static SqlParameter or_ocidParam()
        {
            SqlParameter result= new System.Data.SqlClient.SqlParameter("@or_ocid", System.Data.SqlDbType.UniqueIdentifier, 16);
            result.SourceColumn = "or_ocid";
            return result;        
        }
        public static SqlParameter or_answerParam()
        {
            SqlParameter result= new System.Data.SqlClient.SqlParameter("@or_answer", System.Data.SqlDbType.Bit, 1);
            result.SourceColumn = "or_answer";
            return result;        
        }
        #endregion


		/// <summary>
		/// 增加一条记录
		/// </summary>
        public bool Add(SOLLAZO_Option_Result_Model model,SqlTransaction tran)
        {
        
            StringBuilder strSql=new StringBuilder();
            strSql.Append(string.Format("insert into {0}(", TableName));
            strSql.Append("or_id,or_cqrid,or_ocid,or_answer");
            strSql.Append(") values (");
            strSql.Append("@or_id,@or_cqrid,@or_ocid,@or_answer");
            strSql.Append(") ");

		    SqlParameter[] parameters = {
				new SqlParameter("@or_id", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@or_cqrid", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@or_ocid", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@or_answer", SqlDbType.Bit,1)};
            // Guid.Empty in any of the three Guid fields is sent as DBNull instead.
            parameters[0].Value =  model.or_id == Guid.Empty ? Convert.DBNull : model.or_id;
            parameters[1].Value =  model.or_cqrid == Guid.Empty ? Convert.DBNull : model.or_cqrid;
            parameters[2].Value =  model.or_ocid == Guid.Empty ? Convert.DBNull : model.or_ocid;
            parameters[3].Value = model.or_answer;
            

			int rows=0;
            // A non-null tran enlists the insert in the caller's transaction, so the caller
            // commits or rolls it back; null runs it on a separate connection.
            if (tran!=null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
			// Returns true when the insert affected at least one row.
			if (rows>0)
			{
				return true;
			}
			else
			{
				return false;
			}
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // PageInfo does the paging and returns the total row count through count, building the
            // SQL from the pieces that MyQuery supplies.
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(),
                    query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            // DefaultView.Sort affects only dt.DefaultView, not the order of dt.Rows, and it is
            // set only when the page has rows.
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }


        /// <summary>
        /// 根据模型中的条件查询数据
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {
            // MyQuery supplies the full statement and its parameters.
            string sqlstr = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sqlstr, query.ToParameter().ToArray());
        }


        #region 更新一条记录
		public bool Update(SOLLAZO_Option_Result_Model model, SqlTransaction tran)
		{
		
			StringBuilder strSql=new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
			strSql.Append(" or_cqrid = @or_cqrid , ");
			strSql.Append(" or_ocid = @or_ocid , ");
			strSql.Append(" or_answer = @or_answer  ");
			// Matches by or_id and overwrites the other three columns. An empty or_id becomes
			// NULL, which matches no row under default ANSI_NULLS, and the method then returns
			// false.
			strSql.Append(" where or_id=@or_id  ");
		
		
		    SqlParameter[] parameters = {
				new SqlParameter("@or_id", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@or_cqrid", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@or_ocid", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@or_answer", SqlDbType.Bit,1)};
            parameters[0].Value =  model.or_id == Guid.Empty ? Convert.DBNull : model.or_id;
            parameters[1].Value =  model.or_cqrid == Guid.Empty ? Convert.DBNull : model.or_cqrid;
            parameters[2].Value =  model.or_ocid == Guid.Empty ? Convert.DBNull : model.or_ocid;
            parameters[3].Value =  model.or_answer;
			
			int rows=0;
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
			// False means no row with that or_id existed.
			if (rows>0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion
		
		/// <summary>
		/// 根据表达式，查询数据，如参数：or_id = 11 返回：or_id,or_cqrid,or_ocid,or_answer
		/// </summary>
		public DataRow GetDataItem(Guid or_id)
		{
			StringBuilder strSql=new StringBuilder();

            // Returns the single row with this or_id.
            strSql.Append("select or_id, or_cqrid, or_ocid, or_answer  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where or_id=@or_id ");

            SqlParameter[] parameters = {
					new SqlParameter("@or_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = or_id;

            DataRow item = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
			return item;
		}
		


		#region 删除一条数据
		public int DeleteList(string[] keys)
		{
            int result = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // Every delete uses this transaction, so the batch commits as a whole. A malformed
                // key makes new Guid throw and rolls back earlier deletes, and a null array throws
                // at foreach and is rolled back the same way.
                SqlTransaction trans = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // Only keys that removed a row are counted, so duplicate or missing keys
                        // do not raise the result; an empty array returns 0.
                        if (DeleteItem(new Guid(key), trans))
                            result++;
                    }
                    trans.Commit();
                }
                catch (Exception e)
                {
                    // A rollback error is ignored so that the caller sees the exception from the
                    // delete loop.
                    try
                    {
                        trans.Rollback();
                    }
                    catch { }
                    throw e;
                }
            }
            return result;
		}
		#endregion

        #region 删除一条记录
        public bool DeleteItem(Guid key,SqlTransaction tran)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(" where or_id=@or_id ");


            SqlParameter[] parameters = {
					new SqlParameter("@or_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;

            int rows = 0;
            // The one-argument overload passes null here so the delete runs on its own connection.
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
        #endregion


        #region 删除一条记录
        public bool DeleteItem(Guid key)
        {
            // Runs the delete outside any transaction.
            return DeleteItem(key, null);
        }
        #endregion

        /// <summary>
        /// 对某字段进行查重 如 isExist("用户名",new SqlParameter("@userName",SqlDbType.NVarChar,50),"张三")
        /// </summary>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // column_Name is used for both the column and the parameter name, so param must be
            // named "@" + column_Name. For example, isExist(or_ocid, or_ocidParam(), id) runs
            // "Select count(*) From SOLLAZO_Option_Result where or_ocid=@or_ocid". param.Value is
            // replaced by value.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            param.Value = value;
            if (Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param)) > 0)
                return true;
            else return false;
        }

        /// <summary>
        /// 条件查询操作
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // The filter is always an equality test on sqlParameter.SourceColumn, and the
            // parameter's own name must be "@" plus that column, as the factories above ensure.
            string sql = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
            return dt;
        }

        /// <summary>
        /// 条件查询操作
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Uses the same filter and returns one DataRow from SQLServerHelper.DataRow.
            string sql = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
            return dr;
        }

        /// <summary>
        /// 条件查询操作
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Uses the same filter and returns how many rows match.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            int result = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
            return result;
        }

        /// <summary>
        /// 获取学生回答的选项
        /// </summary>
        public DataTable GetResultOption(Guid cpr_id)
        {
            // cpr_id is matched against or_cqrid. Each result row joins to its SOLLAZO_Option_Copy
            // row through or_ocid, and from there to SOLLAZO_ChoiceQuestion_Copy for cqc_type. The
            // inner joins drop results whose option copy or question copy is missing. The stored
            // oc_answer and the recorded or_answer come back side by side, ordered by oc_sort and
            // then oc_numnber.
            string strSql = @"Select oc_id,cqc_type,oc_cpid,oc_option,oc_numnber,oc_sort,oc_answer,or_answer From 
                            (SOLLAZO_Option_Result inner join SOLLAZO_Option_Copy
                            on SOLLAZO_Option_Result.or_ocid = SOLLAZO_Option_Copy.oc_id)
                            inner join SOLLAZO_ChoiceQuestion_Copy on SOLLAZO_Option_Copy.oc_cpid = SOLLAZO_ChoiceQuestion_Copy.cqc_id
                            where or_cqrid = @or_cqrid order by oc_sort,oc_numnber";
            SqlParameter[] parameters = {
					new SqlParameter("@or_cqrid", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = cpr_id;

            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, parameters);
            return dt;
        }
    }
}

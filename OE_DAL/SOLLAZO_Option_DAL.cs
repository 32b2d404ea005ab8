/*
 * Reads and writes rows of the SOLLAZO_Option table with parameterized SQL through
 * SQLServerHelper. Statements use the connection string from WebConnection unless a caller hands
 * in a SqlTransaction. Static column-name strings and parameter factories, whose SourceColumn
 * matches the column, let the generic GetWhere* methods build an equality filter from nothing but
 * a parameter. Add, Update and DeleteItem take an optional transaction, so the caller can group
 * several writes; DeleteList opens its own transaction, and DeleteAllOption runs only inside one
 * the caller supplies. Paged and free-form reads take their SQL text from a MyQuery object, and
 * paging is done by the inherited PageInfo.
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
	/// 数据访问类:SOLLAZO_Option
	/// </summary>
	public class SOLLAZO_Option_DAL : SqlPagingHandler
	{
		
		#region Static 属性名
		
        /// <summary>
        /// TableName is spliced into every statement below through string.Format; the other strings
        /// equal the column names, so they can be passed as column_Name to isExist.
        /// </summary>
        public static string TableName = "SOLLAZO_Option";
        public static string o_id = "o_id";
        public static string o_cpid = "o_cpid";
        public static string o_option = "o_option";
        public static string o_numnber = "o_numnber";
        public static string o_sort = "o_sort";
        public static string o_answer = "o_answer";
        #endregion


        #region SqlParameter

        public static SqlParameter o_idParam()
        {
            SqlParameter result= new System.Data.SqlClient.SqlParameter("@o_id", System.Data.SqlDbType.UniqueIdentifier, 16);
            result.SourceColumn = "o_id";
            return result;        
        }
        public static SqlParameter o_cpidParam()
        {
            SqlParameter result= new System.Data.SqlClient.SqlParameter("@o_cpid", System.Data.SqlDbType.UniqueIdentifier, 16);
            result.SourceColumn = "o_cpid";
            return result;        
        }
        public static SqlParameter o_optionParam()
        {
            SqlParameter result= new System.Data.SqlClient.SqlParameter("@o_option", System.Data.SqlDbType.NVarChar, 150);
            result.SourceColumn = "o_option";
            return result;        
        }
        public static SqlParameter o_numnberParam()
        {
            SqlParameter result= new System.Data.SqlClient.SqlParameter("@o_numnber", System.Data.SqlDbType.Int, 4);
            result.SourceColumn = "o_numnber";
            return result;        
        }
        public static SqlParameter o_sortParam()
        {
            SqlParameter result= new System.Data.SqlClient.SqlParameter("@o_sort", System.Data.SqlDbType.Int, 4);
            result.SourceColumn = "o_sort";
            return result;        
        }
        public static SqlParameter o_answerParam()
        {
            SqlParameter result= new System.Data.SqlClient.SqlParameter("@o_answer", System.Data.SqlDbType.Bit, 1);
            result.SourceColumn = "o_answer";
            return result;        
        }
        #endregion


		/// <summary>
		/// 增加一条记录
		/// </summary>
        public bool Add(SOLLAZO_Option_Model model,SqlTransaction tran)
        {
        
            // Five columns are written; o_numnber is not in the list, so the model's o_numnber
            // value is not sent by Add.
            StringBuilder strSql=new StringBuilder();
            strSql.Append(string.Format("insert into {0}(", TableName));
            strSql.Append("o_id,o_cpid,o_option,o_sort,o_answer");
            strSql.Append(") values (");
            strSql.Append("@o_id,@o_cpid,@o_option,@o_sort,@o_answer");
            strSql.Append(") ");

		    SqlParameter[] parameters = {
				new SqlParameter("@o_id", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@o_cpid", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@o_option", SqlDbType.NVarChar,150),
				new SqlParameter("@o_sort", SqlDbType.Int,4),
				new SqlParameter("@o_answer", SqlDbType.Bit,1)};
            // Guid.Empty is sent as DBNull rather than as a Guid value; o_cpid gets the same
            // mapping on the next line.
            parameters[0].Value =  model.o_id == Guid.Empty ? Convert.DBNull : model.o_id;
            parameters[1].Value =  model.o_cpid == Guid.Empty ? Convert.DBNull : model.o_cpid;
            parameters[2].Value = model.o_option;
            parameters[3].Value = model.o_sort;
            parameters[4].Value = model.o_answer;
            

			int rows=0;
            // With a transaction, the insert joins the caller's connection and commits or rolls
            // back with it; otherwise it runs on its own connection from
            // WebConnection.ConnectionString.
            if (tran!=null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
			// rows is the affected-row count, so true means at least one row was inserted.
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
            // PageInfo receives the query in separate pieces (from, columns, order, reverse order,
            // where, parameters) and also reports the total match count through count.
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(),
                    query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            // Setting DefaultView.Sort reorders only views bound to dt.DefaultView, not dt.Rows,
            // and it is skipped for an empty page.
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
            // MyQuery supplies the whole statement and its parameters; this method only adds the
            // connection.
            string sqlstr = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sqlstr, query.ToParameter().ToArray());
        }


        #region 更新一条记录
		public bool Update(SOLLAZO_Option_Model model, SqlTransaction tran)
		{
		
			StringBuilder strSql=new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
			strSql.Append(" o_cpid = @o_cpid , ");
			strSql.Append(" o_option = @o_option , ");
			strSql.Append(" o_sort = @o_sort , ");
			strSql.Append(" o_answer = @o_answer  ");
			// The row is found by o_id, and every other column except o_numnber is overwritten. An
			// o_id of Guid.Empty is sent as NULL, which matches no row under default ANSI_NULLS,
			// so Update then returns false.
			strSql.Append(" where o_id=@o_id  ");
		
		
		    SqlParameter[] parameters = {
				new SqlParameter("@o_id", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@o_cpid", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@o_option", SqlDbType.NVarChar,150),
				new SqlParameter("@o_sort", SqlDbType.Int,4),
				new SqlParameter("@o_answer", SqlDbType.Bit,1)};
            parameters[0].Value =  model.o_id == Guid.Empty ? Convert.DBNull : model.o_id;
            parameters[1].Value =  model.o_cpid == Guid.Empty ? Convert.DBNull : model.o_cpid;
            parameters[2].Value =  model.o_option;
            parameters[3].Value =  model.o_sort;
            parameters[4].Value =  model.o_answer;
			
			int rows=0;
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
			// False means no row carried that o_id; Update never inserts in that case.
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
		/// 根据表达式，查询数据，如参数：o_id = 11 返回：o_id,o_cpid,o_option,o_numnber,o_sort,o_answer
		/// </summary>
		public DataRow GetDataItem(Guid o_id)
		{
			StringBuilder strSql=new StringBuilder();

            // Selects all six columns of the row with this o_id, the same key that Update and
            // DeleteItem match on.
            strSql.Append("select o_id, o_cpid, o_option, o_numnber, o_sort, o_answer  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where o_id=@o_id ");

            SqlParameter[] parameters = {
					new SqlParameter("@o_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = o_id;

            DataRow item = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
			return item;
		}
		


		#region 删除一条数据
		public int DeleteList(string[] keys)
		{
            int result = 0;
            // DeleteList owns both the connection and the transaction, so callers cannot enlist it
            // in a wider transaction of their own.
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction trans = conn.BeginTransaction();
                try
                {
                    // All deletes share trans, so they commit together or not at all. new
                    // Guid(key) throws on a malformed string, which rolls back the keys already
                    // deleted. result counts only keys that removed a row: for {A, A, B} with A
                    // and B present it returns 2, because the second A finds nothing. An empty
                    // array commits nothing and returns 0.
                    foreach (string key in keys)
                    {
                        if (DeleteItem(new Guid(key), trans))
                            result++;
                    }
                    trans.Commit();
                }
                catch (Exception e)
                {
                    // A failing rollback is swallowed so that the original exception is the one
                    // rethrown.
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
            strSql.Append(" where o_id=@o_id ");


            SqlParameter[] parameters = {
					new SqlParameter("@o_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;

            int rows = 0;
            // A null tran is how the one-argument overload runs the delete on its own connection.
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            // False means no row had this key, and DeleteList does not count it.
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
            return DeleteItem(key, null);
        }
        #endregion

        /// <summary>
        /// 对某字段进行查重 如 isExist("用户名",new SqlParameter("@userName",SqlDbType.NVarChar,50),"张三")
        /// </summary>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // column_Name supplies both the column and the parameter name, so param must be named
            // "@" + column_Name. For example, isExist(o_option, o_optionParam(), "A") counts rows
            // where o_option=@o_option, and any count above zero returns true. param.Value is
            // overwritten, so a reused parameter keeps the last value.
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
            // The filter is always equality on sqlParameter.SourceColumn, so the parameter's name
            // must be "@" + SourceColumn for the statement to bind; the *Param factories above
            // meet that.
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
            // Uses the same filter as GetWhereDataTable, but only a single DataRow comes back from
            // SQLServerHelper.DataRow.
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
            // Uses the same filter again and returns the number of matching rows.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            int result = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
            return result;
        }

        /// <summary>
        /// 获取选择题选项
        /// </summary>
        /// <param name="cp_id">选择题ID</param>
        /// <returns>DataTable</returns>
        public DataTable GetOption(Guid cp_id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select cq_type,o_id, o_cpid, o_option, o_numnber, o_sort, o_answer ");
            // The inner join adds the owning question's cq_type to each option and drops options
            // whose o_cpid has no row in SOLLAZO_ChoiceQuestion.
            strSql.Append(string.Format("  from {0} inner join {1} on  {2}.o_cpid = {3}.cq_id ", TableName, SOLLAZO_ChoiceQuestion_DAL.TableName, TableName, SOLLAZO_ChoiceQuestion_DAL.TableName));
            // Options are ordered by o_sort, and o_numnber breaks ties.
            strSql.Append(" where o_cpid=@o_cpid order by o_sort,o_numnber ");
            SqlParameter[] parameters = {
					new SqlParameter("@o_cpid", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = cp_id;
            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            return dt;
        }

        /// <summary>
        /// 删除某题的所有选项
        /// </summary>
        public void DeleteAllOption(Guid cpid, SqlTransaction tran)
        {
            string sql = string.Format("Delete  From {0} where o_cpid=@o_cpid", TableName);
            SqlParameter[] parameters = {
					new SqlParameter("@o_cpid", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = cpid;
            // This method accepts only a transaction and has no branch for a standalone
            // connection, so the delete commits or rolls back with the caller's other writes. A
            // question with no options deletes nothing, and no count is returned.
            SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// 获取某题的选项
        /// </summary>
        public DataTable GetCopyOption(Guid cqid)
        {
            StringBuilder strSql = new StringBuilder();
            // Reads the same options as GetOption from this table alone, without cq_type, so
            // options come back even when no matching question row exists.
            strSql.Append("select o_id, o_cpid, o_option, o_numnber, o_sort, o_answer ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where o_cpid=@o_cpid order by o_sort,o_numnber ");
            SqlParameter[] parameters = {
					new SqlParameter("@o_cpid", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = cqid;
            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            return dt;
        }
    }
}

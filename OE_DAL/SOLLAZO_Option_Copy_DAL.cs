/*
 * Reads and writes rows of the SOLLAZO_Option_Copy table through SQLServerHelper. Each method
 * builds one parameterized SQL statement and runs it either on a new connection from
 * WebConnection.ConnectionString or inside a caller's SqlTransaction. The static column-name
 * strings and the *Param factories give callers SqlParameter objects whose SourceColumn names a
 * column, and isExist and the GetWhere* methods turn such a parameter into a one-column equality
 * filter. DeleteList opens one connection and one transaction and passes that transaction to
 * DeleteItem for every key, so the whole batch commits or rolls back together. GetOption and
 * getResultOption join options to SOLLAZO_ChoiceQuestion_Copy through oc_cpid = cqc_id.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OE_DBUtility;//Please add references
namespace OE_DAL
{
	/// <summary>
	/// 数据访问类:SOLLAZO_Option_Copy
	/// </summary>
	public class SOLLAZO_Option_Copy_DAL:SqlPagingHandler
	{
        /// <summary>
        /// Substituted into the SQL text of every statement here except getResultOption, which
        /// spells its table names out. It is static and writable, so assigning it changes the table
        /// for all instances at once.
        /// </summary>
        public static string TableName = "SOLLAZO_Option_Copy";

        /// <summary>
        /// Column names as plain strings, for callers that build filters such as isExist's
        /// column_Name.
        /// </summary>
        public static string oc_id = "oc_id";
        public static string oc_cpid = "oc_cpid";
        public static string oc_option = "oc_option";
        public static string oc_numnber = "oc_numnber";
        public static string oc_sort = "oc_sort";
        public static string oc_answer = "oc_answer";

        #region SqlParameter
        /// <summary>
        /// Each factory call returns a new parameter, so isExist and GetWhere* can set Value on it
        /// without affecting other callers. The name is always "@" plus SourceColumn, which
        /// GetWhere* rely on because they rebuild the placeholder from SourceColumn.
        /// </summary>
        public static SqlParameter oc_idParam()
        {
            SqlParameter param = new SqlParameter("@oc_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "oc_id";
            return param;
        }

        public static SqlParameter oc_cpidParam()
        {
            SqlParameter param = new SqlParameter("@oc_cpid", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "oc_cpid";
            return param;
        }

        public static SqlParameter oc_optionParam()
        {
            SqlParameter param = new SqlParameter("@oc_option", SqlDbType.NVarChar, 150);
            param.SourceColumn = "oc_option";
            return param;
        }

        public static SqlParameter oc_numnberParam()
        {
            SqlParameter param = new SqlParameter("@oc_numnber", SqlDbType.Int, 4);
            param.SourceColumn = "oc_numnber";
            return param;
        }

        public static SqlParameter oc_sortParam()
        {
            SqlParameter param = new SqlParameter("@oc_sort", SqlDbType.Int, 4);
            param.SourceColumn = "oc_sort";
            return param;
        }

        public static SqlParameter oc_answerParam()
        {
            // Bit maps to a .NET bool, matching how oc_answer is written in Add and Update.
            SqlParameter param = new SqlParameter("@oc_answer", SqlDbType.Bit, 1);
            param.SourceColumn = "oc_answer";
            return param;
        }
        #endregion
		#region  BasicMethod

		
		/// <summary>
		/// 增加一条数据
		/// </summary>
        public bool Add(OE_Model.SOLLAZO_Option_Copy_Model model ,SqlTransaction tran)
		{
			// Inserts one row with all six columns and returns true when the statement reports at
			// least one affected row. A plain insert affects exactly one row, so false is only
			// reachable through the helper's return value.
			StringBuilder strSql=new StringBuilder();
            strSql.Append(string.Format("insert into {0}(", TableName));
			strSql.Append("oc_id,oc_cpid,oc_option,oc_numnber,oc_sort,oc_answer");
			strSql.Append(") values (");
			strSql.Append("@oc_id,@oc_cpid,@oc_option,@oc_numnber,@oc_sort,@oc_answer");
			strSql.Append(") ");

			SqlParameter[] parameters = {
					
					new SqlParameter("@oc_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@oc_cpid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@oc_option", SqlDbType.NVarChar,150),
					new SqlParameter("@oc_numnber", SqlDbType.Int,4),
					new SqlParameter("@oc_sort", SqlDbType.Int,4),
					new SqlParameter("@oc_answer", SqlDbType.Bit,1)};
            // A Guid.Empty key is sent as SQL NULL rather than as a GUID value; the same applies
            // to oc_cpid on the next line.
            parameters[0].Value = model.oc_id == Guid.Empty ? DBNull.Value : (object)model.oc_id;
            parameters[1].Value = model.oc_cpid == Guid.Empty ? DBNull.Value : (object)model.oc_cpid;
			parameters[2].Value = model.oc_option;
			parameters[3].Value = model.oc_numnber;
			parameters[4].Value = model.oc_sort;
			parameters[5].Value = model.oc_answer;
            int result = 0;
            // With a transaction, the insert runs on that transaction's connection and commits or
            // rolls back with the caller's other work. With null, it runs on its own connection
            // and commits at once under SQL Server's default autocommit.
            if (tran != null)
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            if (result > 0)
            {
                return true;
            }
            return false;
                
        }

        ///<summary>
        ///分页查询
        ///</summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // Forwards the source, columns, order, reverse order, where clause and parameters from
            // MyQuery to the inherited PageInfo. PageInfo also sets the out count.
            DataTable dt = this.PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if (dt.Rows.Count > 0)
            {
                // Only DefaultView is sorted; dt.Rows keeps the order in which PageInfo returned
                // them. Code that reads the rows directly sees that order, while code that reads
                // through the view sees ToOrder's order. An empty page gets no sort.
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
           
        }

         public DataTable QueryData(OE_DBUtility.MyQuery query)
        {
                // The whole statement, including its table, comes from query.ToSql(), so TableName
                // plays no part here.
                string strSql = query.ToSql();
                return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());
        }

        
             


		/// <summary>
		/// 更新一条数据
		/// </summary>
        public bool Update(OE_Model.SOLLAZO_Option_Copy_Model model ,SqlTransaction tran)
		{
			// Overwrites all five non-key columns of the row whose oc_id matches and returns false
			// when no row was changed. If oc_id is Guid.Empty, it is sent as NULL, and "oc_id =
			// NULL" matches no row under SQL Server's default ANSI_NULLS, so the method returns
			// false.
			StringBuilder strSql=new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
			strSql.Append(" oc_cpid = @oc_cpid , ");
			strSql.Append(" oc_option = @oc_option , ");
			strSql.Append(" oc_numnber = @oc_numnber , ");
			strSql.Append(" oc_sort = @oc_sort , ");
			strSql.Append(" oc_answer = @oc_answer  ");
			strSql.Append(" where oc_id=@oc_id  ");
			SqlParameter[] parameters = {
					new SqlParameter("@oc_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@oc_cpid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@oc_option", SqlDbType.NVarChar,150),
					new SqlParameter("@oc_numnber", SqlDbType.Int,4),
					new SqlParameter("@oc_sort", SqlDbType.Int,4),
					new SqlParameter("@oc_answer", SqlDbType.Bit,1)};
			parameters[0].Value = model.oc_id == Guid.Empty ? DBNull.Value : (object)model.oc_id;
			parameters[1].Value = model.oc_cpid == Guid.Empty ? DBNull.Value : (object)model.oc_cpid;
			parameters[2].Value = model.oc_option;
			parameters[3].Value = model.oc_numnber;
			parameters[4].Value = model.oc_sort;
			parameters[5].Value = model.oc_answer;

            int result = 0;
            if (tran != null)
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
		}

        /// <summary>
        /// 获取数据
        /// </summary>
        public DataRow GetDataItem(Guid oc_id)
        {
			// Looks up a single row by primary key and returns whatever SQLServerHelper.DataRow
			// gives for that query.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select oc_id, oc_cpid, oc_option, oc_numnber, oc_sort, oc_answer  ");
            strSql.Append(string.Format("  from {0} ", TableName));
			strSql.Append(" where oc_id=@oc_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@oc_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = oc_id;

            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
		}


        ///<summary>
        ///批量删除数据
        ///</summary>
        public int DeleteList(string[] keys)
        {
            // Returns the number of keys that actually removed a row. For example, keys {A, B, A}
            // where only A exists give 1: the first A deletes, B matches nothing, and the second A
            // finds nothing left. An empty array commits an empty transaction and returns 0.
            int result = 0;
            using (var conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();   //打开连接
                using (var tran = conn.BeginTransaction())
                {
                    try
                    {
                        //执行命令操作
                        foreach (var key in keys)
                        {
                            // Every key must parse as a GUID. A malformed string throws
                            // FormatException inside the try, which rolls back every deletion
                            // already done in this batch.
                            if (this.DeleteItem(new Guid(key), tran))
                                result++;
                        }

                        tran.Commit(); //提交事务
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            // A failure during rollback is swallowed so that the exception
                            // rethrown below is the one that caused the failure.
                            tran.Rollback();    //事务回滚，回滚到事务开始之前的状态。
                        }
                        catch { }
                        throw ex;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Deletes by primary key and returns true only when a row was removed.
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(" where oc_id=@oc_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@oc_id", SqlDbType.UniqueIdentifier,16)			};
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
        }

        /// <summary>
        /// Passing null sends DeleteItem down its own-connection branch, so this delete commits on
        /// its own.
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            return DeleteItem(key, null);
        }
        #endregion  BasicMethod
        #region 方法大全

        public bool isExist (string column_Name,SqlParameter param , object value)
        {
        
            // column_Name is put into the SQL text both as the column and as the placeholder, so
            // param's ParameterName must be "@" plus column_Name for the value to bind. Returns
            // true when at least one row has that value.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}",column_Name ,TableName);
            param.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql ,param));
            if (count>0)
            {
               return true;
            }
            return false;

        }



        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        /// <summary>
        /// Uses the same filter as GetWhereDataTable, but returns what SQLServerHelper.DataRow
        /// gives for it instead of a table.
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sql = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }
        
        /// <summary>
        /// Uses the same filter again and returns the number of matching rows.
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sqlCount = string.Format("Select count(*) From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sqlCount, sqlParameter));
            return count;
        }
        #endregion
        /// <summary>
        /// 获取可选项
        /// </summary>
        public DataTable GetOption(Guid cp_id)
        {
            // Returns every option of choice question cp_id, with that question's cqc_type
            // repeated on each row and ordered by oc_sort, then oc_numnber. Because of the inner
            // join, options whose oc_cpid has no matching cqc_id are left out.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select cqc_type,oc_id, oc_cpid, oc_option, oc_numnber, oc_sort, oc_answer ");
            strSql.Append(string.Format("  from {0} inner join {1} on "+
                                        " {2}.oc_cpid = {3}.cqc_id ",TableName,SOLLAZO_ChoiceQuestion_Copy_DAL.TableName, TableName, SOLLAZO_ChoiceQuestion_Copy_DAL.TableName));
            strSql.Append(" where oc_cpid=@oc_cpid order by oc_sort,oc_numnber ");
            SqlParameter[] parameters = {
					new SqlParameter("@oc_cpid", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = cp_id;

            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

        }

        /// <summary>
        ///   获取问题对应答案
        /// </summary>
        public System.Data.DataTable getResultOption(Guid tiid)
        {
            // Filters on the question's cqc_tiid, not on an option column, so one call returns the
            // options of every question that shares that tiid. Each option comes with its
            // oc_answer and the question's cqc_value.
            string strsql = " Select oc_id,oc_cpid,oc_answer,cqc_value From SOLLAZO_Option_Copy\r\n" +
                            "                            inner join SOLLAZO_ChoiceQuestion_Copy \r\n" +
                            "                            on SOLLAZO_Option_Copy.oc_cpid = SOLLAZO_ChoiceQuestion_Copy.cqc_id\r\n" +
                            "                            where cqc_tiid = @cqc_tiid ";
            var parm = new System.Data.SqlClient.SqlParameter("@cqc_tiid", SqlDbType.UniqueIdentifier, 16);
            parm.Value = tiid;
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strsql, parm);
        }
        
	}
}

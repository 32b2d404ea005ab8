/*
 * Reads and writes the SOLLAZO_QB_Option table, whose rows are options linked through qo_cpid to a
 * row of the choice-question table. Add, Update and DeleteItem run on a fresh connection when no
 * SqlTransaction is given, and on the caller's transaction otherwise. DeleteList wraps a batch of
 * DeleteItem calls in its own transaction, while DeleteAllOption only runs inside a transaction
 * the caller supplies. Lookups by one column use the static parameter factories, whose
 * SourceColumn names the column in the generated WHERE. GetOption and getOptionList return one
 * question's options ordered by qo_sort then qo_numnber, and GetOption joins the question table to
 * add cq_type.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OE_DBUtility;
namespace OE_DAL
{
	/// <summary>
	/// 数据访问类:SOLLAZO_QB_Option
	/// </summary>
	public class SOLLAZO_QB_Option_DAL : SqlPagingHandler
	{   
	

		/// <summary>
		/// TableName is spliced into every statement here, including the join in GetOption.
		/// </summary>
		public static string TableName = "SOLLAZO_QB_Option";
		/// <summary>
		/// Each column-name constant pairs with the ...Param factory after it. Each call returns a
		/// new SqlParameter named "@" plus the column, with SourceColumn set, as the GetWhere
		/// methods and isExist expect.
		/// </summary>
		public static  string qo_id="qo_id";
        public static SqlParameter qo_idParam()
        {
            SqlParameter param = new SqlParameter("@qo_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "qo_id";
            return param;
        }
		public static  string qo_cpid="qo_cpid";
        public static SqlParameter qo_cpidParam()
        {
            // qo_cpid holds the id of the option's question; GetOption joins it to cq_id.
            SqlParameter param = new SqlParameter("@qo_cpid", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "qo_cpid";
            return param;
        }
		public static  string qo_option="qo_option";
        public static SqlParameter qo_optionParam()
        {
            SqlParameter param = new SqlParameter("@qo_option", SqlDbType.NVarChar, 150);
            param.SourceColumn = "qo_option";
            return param;
        }
		public static  string qo_numnber="qo_numnber";
        public static SqlParameter qo_numnberParam()
        {
            SqlParameter param = new SqlParameter("@qo_numnber", SqlDbType.Int, 4);
            param.SourceColumn = "qo_numnber";
            return param;
        }
		public static  string qo_sort="qo_sort";
        public static SqlParameter qo_sortParam()
        {
            SqlParameter param = new SqlParameter("@qo_sort", SqlDbType.Int, 4);
            param.SourceColumn = "qo_sort";
            return param;
        }
		public static  string qo_answer="qo_answer";
        public static SqlParameter qo_answerParam()
        {
            // qo_answer is a Bit column; Add and Update pass the model's value to it unchanged.
            SqlParameter param = new SqlParameter("@qo_answer", SqlDbType.Bit, 1);
            param.SourceColumn = "qo_answer";
            return param;
        }
        
        #region  BasicMethod


        #region 增加一条记录
        /// <summary>
        /// 是否添加成功
        /// </summary>
        /// <returns>返回BOOL</returns>
        public bool Add(OE_Model.SOLLAZO_QB_Option_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("insert into {0}(",TableName));
            // qo_numnber is not in the insert, so Add never sets it, although both option-list
            // queries sort on it.
            strSql.Append("qo_id,qo_cpid,qo_option,qo_sort,qo_answer");
            strSql.Append(") values (");
            strSql.Append("@qo_id,@qo_cpid,@qo_option,@qo_sort,@qo_answer");
            strSql.Append(") ");

            SqlParameter[] parameters = {
					new SqlParameter("@qo_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@qo_cpid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@qo_option", SqlDbType.NVarChar,150),
					new SqlParameter("@qo_sort", SqlDbType.Int,4),
					new SqlParameter("@qo_answer", SqlDbType.Bit,1)};
            // Guid.Empty for the option id or the question id is stored as NULL. An option added
            // with an unset qo_cpid belongs to no question, and neither option-list query returns
            // it, since both filter on qo_cpid.
            parameters[0].Value = model.qo_id == Guid.Empty ? System.Convert.DBNull : (object)model.qo_id;
            parameters[1].Value = model.qo_cpid == Guid.Empty ? System.Convert.DBNull : (object)model.qo_cpid;
            parameters[2].Value = model.qo_option;
            parameters[3].Value = model.qo_sort;
            parameters[4].Value = model.qo_answer;

            int rows = 0;
            // Without a transaction the insert is final at once; with one it waits for the
            // caller's commit.
            if (tran == null)
                rows = OE_DBUtility.SQLServerHelper.ExecuteNonQuery(OE_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = OE_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);

            // The affected-row count decides the result; a single-row insert yields 1 when it
            // succeeds.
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
            // The inherited PageInfo does the paging from the query's FROM, columns, order,
            // reverse order, WHERE and parameters, and it returns the total match count through
            // count.
            DataTable dt = base.PageInfo(OE_DBUtility.WebConnection.ConnectionString
                 , query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(),out count);


           
            // Only the DefaultView is re-sorted, not dt.Rows, and only when the page holds rows.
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
            // The SQL text and the parameters come from the same query object, so their parameter
            // names must match.
            string strSql =query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());
        }
        #endregion

        #region 根据实体进行修改(请注意Where条件)
        /// <summary>
        /// 修改一条数据
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_QB_Option_Model model, SqlTransaction tran)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ",TableName));
            // Writing qo_cpid can move an option to another question, and Guid.Empty detaches it
            // by setting NULL. qo_numnber is not touched.
            strSql.Append(" qo_cpid = @qo_cpid , ");
            strSql.Append(" qo_option = @qo_option , ");
            strSql.Append(" qo_sort = @qo_sort , ");
            strSql.Append(" qo_answer = @qo_answer  ");
            strSql.Append(" where qo_id=@qo_id  ");

            SqlParameter[] parameters = {
					new SqlParameter("@qo_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@qo_cpid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@qo_option", SqlDbType.NVarChar,150),
					new SqlParameter("@qo_sort", SqlDbType.Int,4),
					new SqlParameter("@qo_answer", SqlDbType.Bit,1)};
            // A Guid.Empty key turns the filter into qo_id = NULL, which matches no row under SQL
            // Server's default ANSI_NULLS, so Update returns false.
            parameters[0].Value = model.qo_id == Guid.Empty ? System.Convert.DBNull : (object)model.qo_id;
            parameters[1].Value = model.qo_cpid == Guid.Empty ? System.Convert.DBNull : (object)model.qo_cpid;
            parameters[2].Value = model.qo_option;
            parameters[3].Value = model.qo_sort;
            parameters[4].Value = model.qo_answer;

            int rows = 0;
            if (tran == null)
                rows = OE_DBUtility.SQLServerHelper.ExecuteNonQuery(OE_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = OE_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);

            // false means no option had the given qo_id; nothing is inserted instead.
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
        public System.Data.DataRow GetDataItem(Guid qo_id)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike Add and Update, this select also reads qo_numnber.
            strSql.Append("select qo_id, qo_cpid, qo_option, qo_numnber, qo_sort, qo_answer  ");
            strSql.Append(string.Format("  from {0} ",TableName));
            strSql.Append(" where qo_id=@qo_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@qo_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = qo_id;

            // The lookup runs on its own connection and takes no transaction.
            DataRow row = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            return row;

        }



        /// <summary>
        /// 删除选中项
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Only keys whose delete removed a row are counted, so a duplicate or missing key adds
            // nothing. For keys {A, A, B} with both present, the result is 2.
            int result = 0;
            using (SqlConnection conn = new SqlConnection(OE_DBUtility.WebConnection.ConnectionString))
            {
                conn.Open();
                // One transaction covers every key. A malformed key string throws from new Guid
                // and rolls back the deletes already made in this call.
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
                    // A failing rollback is swallowed so that the original exception is the one
                    // rethrown; the using block still disposes the connection.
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
            strSql.Append(" where qo_id=@qo_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@qo_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;

            int rows = 0;
            // With a transaction the delete waits for the caller's commit; without one it is final
            // at once.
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
        /// Deletes on its own connection with no transaction.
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
            // column_Name is both the filtered column and the placeholder name, so param must be
            // named "@" plus column_Name. For example, isExist(qo_cpid, qo_cpidParam(), id) counts
            // the options of one question.
            string sqlExist = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            // The value stays assigned to the caller's parameter object after the call.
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
            // The column is taken from SourceColumn, and the placeholder is "@" plus that column.
            // Only a parameter whose name matches its SourceColumn, as the factories produce,
            // binds.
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
            // Uses the same single-column filter, but the helper returns one row instead of a
            // table.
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
            // Uses the same filter, but counts the matches and converts the scalar to int.
            string sqlExist = string.Format("Select count(*) From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sqlExist, sqlParameter));

        }
        #endregion


        #region 删除问题所有选项
        /// <summary>
        ///删除问题对应的所有选项
        /// </summary>
        public void DeleteAllOption(Guid cpid, SqlTransaction tran)
        {

            // Deletes every option of the question in one statement, inside the caller's
            // transaction; the row count is discarded.
            string sqlExist = string.Format("Delete  From {0} where qo_cpid=@qo_cpid", TableName);
            // This method calls the transaction overload directly, so it needs the caller's
            // transaction; unlike DeleteItem, it has no connection-string fallback when tran is
            // null.
            SqlParameter[] parameters = {
					new SqlParameter("@qo_cpid", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = cpid;
            OE_DBUtility.SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sqlExist, parameters);


        }
        #endregion

        #region 问题选项内容	
        /// <summary>
        /// 课堂练习
        /// </summary>
        public DataTable GetOption(System.Guid cp_id)
        {
            StringBuilder strSql = new StringBuilder();
            // cq_type comes from the joined question row, so every option row carries the type of
            // its question.
            strSql.Append("select cq_type,qo_id, qo_cpid, qo_option, qo_numnber, qo_sort, qo_answer ");
            // The inner join on qo_cpid = cq_id drops options whose question row is absent from
            // the choice-question table.
            strSql.Append(string.Format(@"  from {0} inner join {1} on  {2}.qo_cpid = {3}.cq_id "
               , TableName, SOLLAZO_QB_ChoiceQuestion_DAL.TableName, TableName, SOLLAZO_QB_ChoiceQuestion_DAL.TableName));

            // Options are ordered by qo_sort, and qo_numnber settles ties between equal qo_sort
            // values.
            strSql.Append(" where qo_cpid=@qo_cpid order by qo_sort,qo_numnber ");
            SqlParameter[] parameters = {
					new SqlParameter("@qo_cpid", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = cp_id;

            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, System.Data.CommandType.Text, strSql.ToString(), parameters);
            return dt;

        }


        /// <summary>
        /// 问题选项
        /// </summary>
        public System.Data.DataTable getOptionList(Guid cqid)
        {
            StringBuilder strSql = new StringBuilder();
            // getOptionList returns the same option columns and order as GetOption, but without
            // the join or cq_type, so it also returns options whose question row is missing.
            strSql.Append("select qo_id, qo_cpid, qo_option, qo_numnber, qo_sort, qo_answer ");
            strSql.Append(string.Format("  from {0} ",TableName));
            strSql.Append(" where qo_cpid=@qo_cpid order by qo_sort,qo_numnber ");
            SqlParameter[] parameters = {
					new SqlParameter("@qo_cpid", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = cqid;

            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, System.Data.CommandType.Text, strSql.ToString(), parameters);
            return dt;

        }
        #endregion

        #endregion
    }
}

/*
 * Reads and writes rows of the SOLLAZO_ChoiceQuestion table with parameterized SQL text run by
 * SQLServerHelper against WebConnection.ConnectionString. Static fields hold the table and column
 * names, and static factories build typed SqlParameter objects whose SourceColumn names a column.
 * The single-condition query methods read that SourceColumn, check it with CheckColumn and write
 * it into the WHERE clause before binding the value. Add, Update and DeleteItem take an optional
 * SqlTransaction: when it is non-null the command runs on it, otherwise on a new connection from
 * the connection string. DeleteList opens its own transaction and calls DeleteItem for each key,
 * so the whole batch commits or rolls back together.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OE_DBUtility;
namespace OE_DAL
{
    /// <summary>
    /// 选择题
    /// </summary>
    public class SOLLAZO_ChoiceQuestion_DAL : OE_DBUtility.SqlPagingHandler
    {
        /// <summary>
        /// TableName is public static and not readonly, and every query below reads it when the SQL
        /// is built, so assigning it anywhere redirects all of them.
        /// </summary>
        public static string TableName = "SOLLAZO_ChoiceQuestion";

        #region 列名
        /// <summary>
        /// Each column field holds its own column name as its value, so callers can name columns
        /// without literal strings.
        /// </summary>
        public static string cq_id = "cq_id";
        public static string cq_tpid = "cq_tpid";
        public static string cq_type = "cq_type";
        public static string cq_title = "cq_title";
        public static string cq_number = "cq_number";
        public static string cq_sort = "cq_sort";
        public static string cq_value = "cq_value";

        
        #endregion

        /// <summary>
        /// Column names can't be bound as SQL parameters, so every method that writes a name into
        /// SQL text passes it through here first. The match ignores case, so "CQ_TYPE" passes and
        /// is returned exactly as given. Any other name, including null, throws ArgumentException.
        /// </summary>
        private static string CheckColumn(string column_Name)
        {
            string[] columns = { "cq_id", "cq_tpid", "cq_type", "cq_title", "cq_number", "cq_sort", "cq_value" };
            if (!Array.Exists(columns, c => string.Equals(c, column_Name, StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException("column_Name");
            return column_Name;
        }

        #region 参数定义
        /// <summary>
        /// Each factory returns a new SqlParameter with no value, named "@" plus the column, with
        /// SourceColumn set to the column. The where-methods use SourceColumn for both the column
        /// and the placeholder, so the two names must stay in step. Types follow the columns:
        /// uniqueidentifier 16, int 4, nvarchar 500, float 8.
        /// </summary>
        public static SqlParameter cq_idParam()
        {
            SqlParameter param = new SqlParameter("@cq_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "cq_id";
                        
            return param;
        }
        public static SqlParameter cq_tpidParam()
        {
            SqlParameter param = new SqlParameter("@cq_tpid", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "cq_tpid";
                        
            return param;
        }
        public static SqlParameter cq_typeParam()
        {
            SqlParameter param = new SqlParameter("@cq_type", SqlDbType.Int, 4);
            param.SourceColumn = "cq_type";
                        
            return param;
        }
        public static SqlParameter cq_titleParam()
        {
            SqlParameter param = new SqlParameter("@cq_title", SqlDbType.NVarChar, 500);
            param.SourceColumn = "cq_title";
                        
            return param;
        }
        public static SqlParameter cq_numberParam()
        {
            SqlParameter param = new SqlParameter("@cq_number", SqlDbType.Int, 4);
            param.SourceColumn = "cq_number";
                        
            return param;
        }
        public static SqlParameter cq_sortParam()
        {
            SqlParameter param = new SqlParameter("@cq_sort", SqlDbType.Int, 4);
            param.SourceColumn = "cq_sort";
                        
            return param;
        }
        public static SqlParameter cq_valueParam()
        {
            SqlParameter param = new SqlParameter("@cq_value", SqlDbType.Float, 8);
            param.SourceColumn = "cq_value";
                        
            return param;
        }
        

                
        #endregion

        #region 增删改查
        

        /// <summary>
        /// Inserts one row from the model and returns true when at least one row was affected. This
        /// insert does not write cq_number.
        /// </summary>
        public bool Add(OE_Model.SOLLAZO_ChoiceQuestion_Model model, SqlTransaction tran)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("insert into " + TableName + "(");
			strSql.Append("cq_id,cq_tpid,cq_type,cq_title,cq_sort,cq_value");
			strSql.Append(") values (");
			strSql.Append("@cq_id,@cq_tpid,@cq_type,@cq_title,@cq_sort,@cq_value");
			strSql.Append(") ");

			SqlParameter[] parameters = {
					new SqlParameter("@cq_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cq_tpid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cq_type", SqlDbType.Int,4),
					new SqlParameter("@cq_title", SqlDbType.NVarChar),
					new SqlParameter("@cq_sort", SqlDbType.Int,4),
					new SqlParameter("@cq_value", SqlDbType.Float,8)};

                                        // An empty Guid is sent as SQL NULL, not as a GUID value,
                                        // for both cq_id and cq_tpid.
                                        parameters[0].Value = (model.cq_id == Guid.Empty) ? Convert.DBNull : model.cq_id;
                    					parameters[1].Value = (model.cq_tpid == Guid.Empty) ? Convert.DBNull : model.cq_tpid;
					parameters[2].Value = model.cq_type;
					parameters[3].Value = model.cq_title;
					parameters[4].Value = model.cq_sort;
					parameters[5].Value = model.cq_value;
                    



			int rows = 0;
			// With a transaction, the insert joins the caller's connection, and the caller decides
			// whether to commit or roll back. With null, the helper works from the configured
			// connection string.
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
               /// Passes the from-clause, column list, order, reverse order, where-clause and
               /// parameters built by MyQuery to the inherited PageInfo, and count gets whatever
               /// PageInfo writes to it. When rows come back, DefaultView is sorted by the same
               /// order string, so code bound to the view sees that order. An empty result is
               /// returned without a sort.
               /// </summary>
               public DataTable PageingQuery(int pageindex, int pagesize, OE_DBUtility.MyQuery query, out int count)
        {
            DataTable data = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if (data.Rows.Count > 0)
            {

                data.DefaultView.Sort = query.ToOrder();
            }
            return data;
        }

         /// <summary>
        /// 根据查询条件返回查询的结果集
        /// </summary>       
        public DataTable QueryData(OE_DBUtility.MyQuery query)
        {
            // Runs the full SQL that MyQuery builds, with its parameters, and returns the rows.
            String strSql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());
        }






        /// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OE_Model.SOLLAZO_ChoiceQuestion_Model model, SqlTransaction tran)
		{
			// Overwrites every column except cq_id and cq_number on the row whose cq_id matches,
			// and returns false when no row was affected. An empty cq_id is sent as NULL, and
			// under default ANSI null handling "cq_id=NULL" matches no row, so such a call returns
			// false.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update " + TableName + " set ");
			                        
            strSql.Append(" cq_tpid = @cq_tpid , ");            
            strSql.Append(" cq_type = @cq_type , ");            
            strSql.Append(" cq_title = @cq_title , ");            
            strSql.Append(" cq_sort = @cq_sort , ");            
            strSql.Append(" cq_value = @cq_value  ");            
			strSql.Append(" where cq_id=@cq_id  ");
			                      			
			SqlParameter[] parameters = {														   
					new SqlParameter("@cq_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cq_tpid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cq_type", SqlDbType.Int,4),
					new SqlParameter("@cq_title", SqlDbType.NVarChar),
					new SqlParameter("@cq_sort", SqlDbType.Int,4),
					new SqlParameter("@cq_value", SqlDbType.Float,8)};
			
			parameters[0].Value = (model.cq_id == Guid.Empty) ? (object)Convert.DBNull : (object)model.cq_id;
			parameters[1].Value = (model.cq_tpid == Guid.Empty) ? (object)Convert.DBNull : (object)model.cq_tpid;
			parameters[2].Value = (object)model.cq_type;
			parameters[3].Value = (object)model.cq_title;
			parameters[4].Value = (object)model.cq_sort;
			parameters[5].Value = (object)model.cq_value;
            
                 
             int rows=0;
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
		public DataRow GetDataItem(Guid cq_id)
		{
			
			// Selects the seven columns for one cq_id. The row returned is whatever
			// SQLServerHelper.DataRow yields for this query.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select cq_id, cq_tpid, cq_type, cq_title, cq_number, cq_sort, cq_value  ");
			strSql.Append("  from " + TableName + " ");
			strSql.Append(" where cq_id=@cq_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@cq_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value =  cq_id ;

            DataRow data = OE_DBUtility.SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            return data;
		}
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="keys">cq_id</param>
        /// <returns></returns>
        public int DeleteList(string[] keys)
        {
            // result counts only keys whose delete removed a row, so a key with no match adds
            // nothing and does not stop the batch. new Guid(key) runs inside the try, so a key
            // that can't be parsed throws and rolls back the deletes already made in this call.
            int result = 0;
            // The using block disposes the connection after the commit or after the exception is
            // rethrown.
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
                    // Rollback has its own guard, so a failed rollback, for example on a broken
                    // connection, does not replace the original exception that is rethrown next.
                    try
                    {
                        tran.Rollback();
                    }
                    catch { };
                    throw ex;
                }
            }
            return result;
        }

         /// <summary>
        /// 根据key删除表中对应的记录
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {

            // Deletes the row with the given cq_id on the caller's transaction or, when tran is
            // null, on its own connection. It returns true when at least one row was removed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from " + TableName + " ");
            strSql.Append(" where cq_id=@cq_id ");

            SqlParameter[] parameters = {
					new SqlParameter("@cq_id", SqlDbType.UniqueIdentifier,16)
                    
                                        };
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
        /// Runs the delete outside any transaction by passing null.
        /// </summary>
        public bool DeleteItem(Guid key)
        {

            return DeleteItem(key, null);
        }

        #endregion

        #region 条件判断
        /// <summary>
        /// 判断是否已经存在
        /// </summary>
        /// <param name="column_Name">要查的字段名 </param>
        /// <param name="param">指定的参数</param>
        /// <param name="value">判断的值</param>
        /// <returns></returns>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // The checked name appears twice in the format, once as the column and once as the
            // placeholder: "cq_type" gives "where cq_type=@cq_type". The param passed in must
            // carry that same placeholder name, as cq_typeParam() does, or the command has nothing
            // bound to @cq_type.
            string strSql = string.Format("Select count(*) From " + TableName + " where {0}=@{0}", CheckColumn(column_Name));

            // The value is set on the caller's own parameter object, so it still holds this value
            // after the call returns.
            param.Value = value;


            int rows = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, param));
            if (rows > 0)
            {
                return true;
            }
            else
                return false;

        }
        #endregion

        #region 通用的手工构造获取where条件结果的方法

        /// <summary>
        /// 指定一个where参数，查询结果集，
        /// 查询条件用parameter参数机制，安全性更好
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // The column comes from sqlParameter.SourceColumn, so a parameter from the factories
            // above matches its own placeholder. The test is equality, and all columns are
            // returned.
            string strSql = string.Format("Select * From " + TableName + " where {0}=@{0}", CheckColumn(sqlParameter.SourceColumn));
            sqlParameter.Value = value;


            DataTable data = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
            return data;

        }

        /// <summary>
        /// 指定一个where参数，查询结果集，
        /// 查询条件用parameter参数机制，安全性更好
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {

            // Same query as GetWhereDataTable, but it returns the single DataRow the helper takes
            // from the result.
            string strSql = string.Format("Select * From " + TableName + " where {0}=@{0}", CheckColumn(sqlParameter.SourceColumn));
            sqlParameter.Value = value;


            DataRow data = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
            return data;

        }

        /// <summary>
        /// 指定一个where参数，查询count，
        /// 查询条件用parameter参数机制，安全性更好
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {

            // Counts the rows whose column equals value; Convert.ToInt32 turns the scalar result
            // into an int.
            string strSql = string.Format("Select count(*) From " + TableName + " where {0}=@{0}", CheckColumn(sqlParameter.SourceColumn));
            sqlParameter.Value = value;


            int result = Convert.ToInt32(
                SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text,
              strSql, sqlParameter));
            return result;

        }

        
        #endregion



        #region 主结果集是ChoiceQuestion表


        /// <summary>
        ///  返回选择题本身信息
        /// </summary>
        /// <param name="tpid">选择题标题id</param>
        public DataTable GetChoiceQuestion(Guid tpid)
        {

            // Returns every row for one cq_tpid, ordered by cq_sort, and by cq_number where
            // cq_sort values are equal.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select cq_id, cq_tpid, cq_type, cq_title, cq_number, cq_sort, cq_value  ");
            strSql.Append("  from " + TableName + " ");
            strSql.Append(" where cq_tpid=@cq_tpid  order by cq_sort,cq_number");
            SqlParameter[] parameters = {
					new SqlParameter("@cq_tpid", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = tpid;

            DataTable data = OE_DBUtility.SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            return data;
        }


            
            /////////成绩表部分
            public float getSumValue(Guid tiid)
            {
                // Sums cq_value over the rows with the given cq_tpid. When no rows match, SQL SUM
                // gives NULL, which the helper's scalar turns into DBNull, and DBNull's text is
                // empty, so the method returns 0. For rows worth 2.5 and 3, the text "5.5" is
                // parsed to 5.5f. Because the double is parsed as a float, digits beyond float
                // precision are lost.
                string strSql = "select sum(cq_value) From  SOLLAZO_ChoiceQuestion where cq_tpid=@cq_tpid ";
            
                
                SqlParameter[] parameters = {
					new SqlParameter("@cq_tpid", SqlDbType.UniqueIdentifier,16)
				};
            
                parameters[0].Value = tiid;
           

                object result_sum = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, parameters).ToString();
                if (result_sum != null && (result_sum.ToString() != string.Empty))
                    return float.Parse(result_sum.ToString());
                else
                    return 0;
            }


        #endregion








    }
}

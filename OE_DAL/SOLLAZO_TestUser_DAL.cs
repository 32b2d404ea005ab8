/*
 * Reads and writes rows of the SOLLAZO_TestUser table through SQLServerHelper, using fixed SQL
 * text around TableName with values bound through SqlParameter objects. Add, Update and DeleteItem
 * run on the caller's SqlTransaction when one is given, and on WebConnection.ConnectionString
 * otherwise. Each of them reports success as an affected-row count above zero. DeleteList wraps
 * repeated DeleteItem calls in a single transaction of its own. The GetWhere methods and isExist
 * build single-column equality queries, and login fetches the row whose tu_user and tu_pass both
 * equal the supplied strings.
 */
using System;
using System.Text;
using System.Data;
using System.Text.RegularExpressions;
using OE_DBUtility;
using System.Data.SqlClient;
using OE_Model;

namespace OE_DAL
{
	/// <summary>
    /// SOLLAZO_TestUser表数据访问层
	/// </summary>
    public class SOLLAZO_TestUser_DAL : SqlPagingHandler
    {
        #region 生成的SQL Server参数方法
        /// <summary>
        /// Each factory returns a new parameter named @ plus its column, with SourceColumn set to
        /// the bare column name. The GetWhere methods read SourceColumn to write both sides of
        /// their where clause, and they assign Value to the object they receive, which is why each
        /// call builds a new one.
        /// </summary>
        public static SqlParameter tu_idParam()
        {
            return new SqlParameter("@tu_id", SqlDbType.UniqueIdentifier, 16) { SourceColumn = "tu_id" };
        }
        public static SqlParameter tu_nameParam()
        {
            return new SqlParameter("@tu_name", SqlDbType.NVarChar, 50) { SourceColumn = "tu_name" };
        }
        public static SqlParameter tu_indexParam()
        {
            return new SqlParameter("@tu_index", SqlDbType.Int, 4) { SourceColumn = "tu_index" };
        }
        public static SqlParameter tu_passParam()
        {
            return new SqlParameter("@tu_pass", SqlDbType.NVarChar, 50) { SourceColumn = "tu_pass" };
        }
        public static SqlParameter tu_userParam()
        {
            return new SqlParameter("@tu_user", SqlDbType.NVarChar, 50) { SourceColumn = "tu_user" };
        }
        public static SqlParameter tu_cdateParam()
        {
            return new SqlParameter("@tu_cdate", SqlDbType.DateTime) { SourceColumn = "tu_cdate" };
        }
        public static SqlParameter tu_udateParam()
        {
            return new SqlParameter("@tu_udate", SqlDbType.DateTime) { SourceColumn = "tu_udate" };
        }
        #endregion

        #region 表名、字段名、参数名的常量
        /// <summary>
        /// SOLLAZO_TestUser数据库表名常量
        /// </summary>
		public static string TableName = "SOLLAZO_TestUser";
        /// <summary>
        /// 数据表列tu_id名称常量
        /// </summary>
        public static string tu_id = "tu_id";
        /// <summary>
        /// 数据表列tu_name名称常量
        /// </summary>
        public static string tu_name = "tu_name";
        /// <summary>
        /// 数据表列tu_index名称常量
        /// </summary>
        public static string tu_index = "tu_index";
        /// <summary>
        /// 数据表列tu_pass名称常量
        /// </summary>
        public static string tu_pass = "tu_pass";
        /// <summary>
        /// 数据表列tu_user名称常量
        /// </summary>
        public static string tu_user = "tu_user";
        /// <summary>
        /// 数据表列tu_cdate名称常量
        /// </summary>
        public static string tu_cdate = "tu_cdate";
        /// <summary>
        /// 数据表列tu_udate名称常量
        /// </summary>
        public static string tu_udate = "tu_udate";

        #endregion

		#region ADD
		/// <summary>
		/// 新增数据
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
        public bool Add(SOLLAZO_TestUser_Model model, SqlTransaction tran)
		{
            // tu_index is not in the column list, so Add never writes it, although GetDataItem and
            // login both read it back.
            StringBuilder SqlStringBuilder = new StringBuilder();
            SqlStringBuilder.Append(string.Format("insert into {0}(", SOLLAZO_TestUser_DAL.TableName));
			SqlStringBuilder.Append("tu_id,tu_name,tu_pass,tu_user,tu_cdate,tu_udate");
			SqlStringBuilder.Append(") values (");
			SqlStringBuilder.Append("@tu_id,@tu_name,@tu_pass,@tu_user,@tu_cdate,@tu_udate");
			SqlStringBuilder.Append(") ");
			// Positions here must match the index-based assignments below: 0 tu_id, 1 tu_name, 2
			// tu_pass, 3 tu_user, 4 tu_cdate, 5 tu_udate.
			SqlParameter[] parameters =  {
        				        new SqlParameter("@tu_id", SqlDbType.UniqueIdentifier,16),
        				        new SqlParameter("@tu_name", SqlDbType.NVarChar,50),
        				        new SqlParameter("@tu_pass", SqlDbType.NVarChar,50),
        				        new SqlParameter("@tu_user", SqlDbType.NVarChar,50),
        				        new SqlParameter("@tu_cdate", SqlDbType.DateTime),
        				        new SqlParameter("@tu_udate", SqlDbType.DateTime)

			               };
			// An unset key or date, meaning Guid.Empty or DateTime.MinValue, is sent as DBNull. A
			// model created with defaults therefore stores NULL for tu_id and both dates.
			parameters[0].Value = model.tu_id == Guid.Empty ? Convert.DBNull :(Object) model.tu_id;            
			// The three text fields are passed through as they are, and tu_pass is stored in
			// exactly the form login will later compare against.
			parameters[1].Value = (Object)model.tu_name;            
			parameters[2].Value = (Object)model.tu_pass;            
			parameters[3].Value = (Object)model.tu_user;            
			parameters[4].Value = model.tu_cdate == DateTime.MinValue ? Convert.DBNull :(Object) model.tu_cdate;            
			parameters[5].Value = model.tu_udate == DateTime.MinValue ? Convert.DBNull :(Object) model.tu_udate;            

            int rows = 0;
            // A non-null transaction enlists the insert in the caller's unit of work, so a later
            // rollback undoes it.
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, SqlStringBuilder.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, SqlStringBuilder.ToString(), parameters);
            // One inserted row means true, and zero rows means false.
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
		
		#region 分页查询
        /// <summary>
        /// 分页查询时获取DataTable，对之前的PaingHander类的扩展
        /// </summary>
        /// <param name="pageindex">页码</param>
        /// <param name="pagesize">页大小</param>
        /// <param name="query">MyQuery对象</param>
        /// <param name="count">记录的总条数</param>
        /// <returns>DataTable</returns>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out Int32 count)
        { 
            // PageInfo in the base class receives every fragment of the paged query from the
            // MyQuery object, together with the parameters those fragments reference, and sets
            // count through the out argument.
            var dt = base.PageInfo(WebConnection.ConnectionString, query.ToFrom(),
                             pageindex,
                             pagesize,
                             query.ToColumn(),
                             query.ToOrder(),
                             query.ToReverseOrder(),
                             query.ToWhere(),
                             query.ToParameter().ToArray(),
                             out count);
            // Only DefaultView is sorted, and only when the page has rows. Iterating dt.Rows
            // directly still yields PageInfo's order.
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();
            }

            return dt;
        }
        #endregion

		#region 根据DataQuery查询数据

        /// <summary>
        /// 多表关联查询
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public DataTable QueryData(MyQuery query)
        {
            // The statement and its parameters both come from the query object, so its SQL text
            // and its parameter list must agree.
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }
        #endregion

        #region UPDATE
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public bool Update(SOLLAZO_TestUser_Model model, SqlTransaction tran)
		{            
            // Update overwrites tu_name, tu_pass, tu_user and both dates together. A model with
            // tu_cdate left at DateTime.MinValue therefore sets the stored creation date to NULL.
            StringBuilder SqlStringBuilder = new StringBuilder();
			SqlStringBuilder.Append(string.Format("update {0} set ",  SOLLAZO_TestUser_DAL.TableName));
			SqlStringBuilder.Append(" tu_name = @tu_name , ");            
			SqlStringBuilder.Append(" tu_pass = @tu_pass , ");            
			SqlStringBuilder.Append(" tu_user = @tu_user , ");            
			SqlStringBuilder.Append(" tu_cdate = @tu_cdate , ");            
			SqlStringBuilder.Append(" tu_udate = @tu_udate  ");            
			// The row is chosen by tu_id. A model whose tu_id is Guid.Empty sends DBNull here,
			// matches no row under SQL Server's default null comparison, and the method returns
			// false.
			SqlStringBuilder.Append(" where tu_id=@tu_id  ");            			
			SqlParameter[] parameters =  {
        				        new SqlParameter("@tu_id", SqlDbType.UniqueIdentifier,16),
        				        new SqlParameter("@tu_name", SqlDbType.NVarChar,50),
        				        new SqlParameter("@tu_pass", SqlDbType.NVarChar,50),
        				        new SqlParameter("@tu_user", SqlDbType.NVarChar,50),
        				        new SqlParameter("@tu_cdate", SqlDbType.DateTime),
        				        new SqlParameter("@tu_udate", SqlDbType.DateTime)

			              };
			parameters[0].Value = model.tu_id == Guid.Empty ? Convert.DBNull :(Object) model.tu_id;            
			parameters[1].Value = (Object)model.tu_name;            
			parameters[2].Value = (Object)model.tu_pass;            
			parameters[3].Value = (Object)model.tu_user;            
			parameters[4].Value = model.tu_cdate == DateTime.MinValue ? Convert.DBNull :(Object) model.tu_cdate;            
			parameters[5].Value = model.tu_udate == DateTime.MinValue ? Convert.DBNull :(Object) model.tu_udate;

            int rows = 0;
            // The caller's transaction, when present, keeps this update inside its unit of work.
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, SqlStringBuilder.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, SqlStringBuilder.ToString(), parameters);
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

        #region 获取指定key数据

		/// <summary>
		/// 根据key得到一个对象实体
		/// </summary>
		public DataRow GetDataItem( System.Guid tu_id )
		{    
		    
			StringBuilder SqlStringBuilder = new StringBuilder();
			// Selects all seven columns, including tu_index, which Add and Update never write.
			SqlStringBuilder.Append("select tu_id, tu_name, tu_index, tu_pass, tu_user, tu_cdate, tu_udate  ");  
            SqlStringBuilder.Append(string.Format("  from {0} ", SOLLAZO_TestUser_DAL.TableName));
			SqlStringBuilder.Append(" where tu_id=@tu_id "); 			
			SqlParameter[] parameters =  {
        					new SqlParameter("@tu_id", SqlDbType.UniqueIdentifier,16)			};
		    parameters[0].Value = (Object)tu_id;            
			// Always runs on the connection string; callers holding a transaction have no way to
			// route this read through it.
			DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, SqlStringBuilder.ToString(), parameters);
			return dr;

		}
		#endregion
		
		#region DELETE

        
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="keys">记录标识</param>
        /// <returns>删除成功的条数</returns>
        public int DeleteList(String[] keys)
        {
            // Counts only keys whose delete affected a row. For example, three keys of which one
            // has no row commit and return 2.
            int success = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // A single transaction covers every delete in the loop, and each DeleteItem call
                // receives it, so the batch is all or nothing.
                SqlTransaction trans = conn.BeginTransaction();
                try
                {

                    // A key that is not a valid Guid string makes new Guid throw, and a null array
                    // throws on enumeration. Both lead to the catch below, which undoes every
                    // delete already made in this loop. An empty array returns 0.
                    foreach (string key in keys)
                    {
                        if (DeleteItem(new Guid(key), trans))
                            success++;
                    }
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback errors are swallowed so that the loop's own exception is the one
                    // that propagates.
                    try { trans.Rollback(); }
                    catch { }
                    throw ex;
                }

            }
            // This is only reached after Commit, so the count matches committed deletions.
            return success;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="key">记录标识</param>
        /// <returns>是否删除成功</returns>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {            
     		// The key is the only filter. With tran null, as the single-argument overload passes,
     		// the delete runs outside any transaction.
     		StringBuilder SqlStringBuilder = new StringBuilder();
      		SqlStringBuilder.Append(string.Format("delete from {0} ", SOLLAZO_TestUser_DAL.TableName)); 
			SqlStringBuilder.Append(" where tu_id=@tu_id ");
			SqlParameter[] parameters =  {
        					new SqlParameter("@tu_id", SqlDbType.UniqueIdentifier,16)			};
		    parameters[0].Value = (Object)key;
            int rows = 0;
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, SqlStringBuilder.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, SqlStringBuilder.ToString(), parameters);
            }
            // Zero affected rows means no row had that tu_id, which gives false.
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
        /// 删除数据
        /// </summary>
        /// <param name="key">记录标识</param>
        /// <returns>是否删除成功</returns>
        public bool DeleteItem(Guid key)
        {
            // Deletes one row without a transaction.
            return DeleteItem(key, null);
        }
        
        #endregion
        
        #region 专门查询

        /// <summary>
        /// 判断指定列的值是否存在
        /// </summary>
        /// <param name="column_Name">列名</param>
        /// <param name="param">参数化变量，用于防止SQL注入攻</param>
        /// <param name="value">量</param>
        /// <returns></returns>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // The column name is spliced into the SQL text, so only word-character names such as
            // tu_user get through. Anything else returns false before any query runs, which makes
            // a rejected name indistinguishable from a value that is absent.
            if (column_Name == null || !Regex.IsMatch(column_Name, @"^\w+$"))
                return false;
            // The placeholder is built as @ plus column_Name, so param must carry that exact name,
            // for example tu_userParam() for column_Name tu_user.
            string sqlText = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            // This sets Value on the caller's own parameter object, so the object still holds this
            // value after the call.
            param.Value = value;
            int result = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString,
                CommandType.Text,
                sqlText, param));
            if (result > 0)
                return true;
            else
                return false;
        }

		#endregion

        #region 通用查询

        /// <summary>
        /// 通用查询
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value">要匹配的值</param>
        /// <param name="operType"></param>
        /// <returns>DataTable形式数据</returns>
		public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Both the column and the placeholder come from SourceColumn, and the test is always
            // equality. For example, tu_userParam() with a name gives Select * From
            // SOLLAZO_TestUser where tu_user=@tu_user.
            string sqlText = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString,
                CommandType.Text,
                sqlText, sqlParameter);
           return dt;
        }

        /// <summary>
        /// 通用查询
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value">要匹配的值</param>
        /// <param name="operType"></param>
        /// <returns>DataRow形式数据</returns>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Uses the same where clause as GetWhereDataTable and returns what
            // SQLServerHelper.DataRow produces.
            string sqlText = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString,
                CommandType.Text,
                sqlText, sqlParameter);
            return dr;
        }

        /// <summary>
        /// 通用查询
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value">要匹配的值</param>
        /// <param name="operType"></param>
        /// <returns>记录条目</returns>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Counts the matching rows; Convert.ToInt32 turns the count(*) scalar into an int, so
            // two matching rows give 2.
            string sqlText = string.Format("Select count(*) From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString,
                CommandType.Text,
                sqlText, sqlParameter));
            return count;
        }

        #endregion

        
        /// <summary>
        /// 登录验证
        /// </summary>
        public DataRow login(string username, string password)
        {
            // The select returns the stored tu_pass along with the other columns, so the row
            // handed back carries the password value.
            StringBuilder SqlStringBuilder = new StringBuilder();
            SqlStringBuilder.Append("select tu_id, tu_index,tu_name, tu_user, tu_pass ,tu_cdate,tu_udate ");
            SqlStringBuilder.Append(string.Format("  from {0} ", TableName));
            // Both conditions must hold in the same row. The strings are bound as parameters and
            // compared with = against the stored values, so tu_pass must be stored exactly as
            // login receives it. Case sensitivity follows the column collation.
            SqlStringBuilder.Append(" where tu_user=@tu_user AND tu_pass=@tu_pass ");
            SqlParameter[] parameters =  {
        					new SqlParameter("@tu_user", SqlDbType.NVarChar,50),
                            new SqlParameter("@tu_pass", SqlDbType.NVarChar,100)};
            parameters[0].Value = username;
            parameters[1].Value = password;
            // The lookup uses the connection string directly, with no transaction.
            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, SqlStringBuilder.ToString(), parameters);
            return dr;
        }
	}
}

/*
 * Reads and writes rows of the SOLLAZO_Team table through SQLServerHelper. Each statement is built
 * as text around the fixed TableName and gets its values through SqlParameter objects. Add, Update
 * and DeleteItem accept an optional SqlTransaction: when it is non-null the command runs inside
 * it, otherwise it runs on WebConnection.ConnectionString. Each of these three reports success as
 * an affected-row count above zero. DeleteList opens its own connection and transaction and calls
 * DeleteItem once per key, so the whole batch commits or rolls back together. The static parameter
 * factories pair a column name with its placeholder, which the GetWhere methods turn into
 * single-column equality queries.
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
    /// SOLLAZO_Team表数据访问层
	/// </summary>
    public class SOLLAZO_Team_DAL : SqlPagingHandler
    {
        #region 生成的SQL Server参数方法
        /// <summary>
        /// Each factory returns a new parameter whose ParameterName is @ plus the column name and
        /// whose SourceColumn is the bare column name. The GetWhere methods build both the column
        /// and the placeholder from SourceColumn, so the two names must stay in step. A fresh
        /// object per call matters because those methods write Value onto the parameter they
        /// receive.
        /// </summary>
        public static SqlParameter tm_idParam()
        {
            return new SqlParameter("@tm_id", SqlDbType.UniqueIdentifier, 16) { SourceColumn = "tm_id" };
        }
        public static SqlParameter tm_gidParam()
        {
            return new SqlParameter("@tm_gid", SqlDbType.UniqueIdentifier, 16) { SourceColumn = "tm_gid" };
        }
        public static SqlParameter tm_nameParam()
        {
            return new SqlParameter("@tm_name", SqlDbType.NVarChar, 50) { SourceColumn = "tm_name" };
        }
        public static SqlParameter tm_indexParam()
        {
            return new SqlParameter("@tm_index", SqlDbType.Int, 4) { SourceColumn = "tm_index" };
        }
        public static SqlParameter tm_sortParam()
        {
            return new SqlParameter("@tm_sort", SqlDbType.Int, 4) { SourceColumn = "tm_sort" };
        }
        public static SqlParameter tm_cdateParam()
        {
            return new SqlParameter("@tm_cdate", SqlDbType.DateTime) { SourceColumn = "tm_cdate" };
        }
        public static SqlParameter tm_udateParam()
        {
            return new SqlParameter("@tm_udate", SqlDbType.DateTime) { SourceColumn = "tm_udate" };
        }
        #endregion

        #region 表名、字段名、参数名的常量
        /// <summary>
        /// SOLLAZO_Team数据库表名常量
        /// </summary>
		public static string TableName = "SOLLAZO_Team";
        /// <summary>
        /// 数据表列tm_id名称常量
        /// </summary>
        public static string tm_id = "tm_id";
        /// <summary>
        /// 数据表列tm_gid名称常量
        /// </summary>
        public static string tm_gid = "tm_gid";
        /// <summary>
        /// 数据表列tm_name名称常量
        /// </summary>
        public static string tm_name = "tm_name";
        /// <summary>
        /// 数据表列tm_index名称常量
        /// </summary>
        public static string tm_index = "tm_index";
        /// <summary>
        /// 数据表列tm_sort名称常量
        /// </summary>
        public static string tm_sort = "tm_sort";
        /// <summary>
        /// 数据表列tm_cdate名称常量
        /// </summary>
        public static string tm_cdate = "tm_cdate";
        /// <summary>
        /// 数据表列tm_udate名称常量
        /// </summary>
        public static string tm_udate = "tm_udate";

        #endregion

		#region ADD
		/// <summary>
		/// 新增数据
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
        public bool Add(SOLLAZO_Team_Model model, SqlTransaction tran)
		{
            // The column list and the placeholder list must keep the same order and count.
            // tm_index is in neither, so Add never writes that column, even though GetDataItem
            // reads it and GetOption sorts by it.
            StringBuilder SqlStringBuilder = new StringBuilder();
            SqlStringBuilder.Append(string.Format("insert into {0}(", SOLLAZO_Team_DAL.TableName));
			SqlStringBuilder.Append("tm_id,tm_gid,tm_name,tm_sort,tm_cdate,tm_udate");
			SqlStringBuilder.Append(") values (");
			SqlStringBuilder.Append("@tm_id,@tm_gid,@tm_name,@tm_sort,@tm_cdate,@tm_udate");
			SqlStringBuilder.Append(") ");
			// The Value assignments below address these parameters by index, so their order must
			// stay 0 tm_id, 1 tm_gid, 2 tm_name, 3 tm_sort, 4 tm_cdate, 5 tm_udate.
			SqlParameter[] parameters =  {
        				        new SqlParameter("@tm_id", SqlDbType.UniqueIdentifier,16),
        				        new SqlParameter("@tm_gid", SqlDbType.UniqueIdentifier,16),
        				        new SqlParameter("@tm_name", SqlDbType.NVarChar,50),
        				        new SqlParameter("@tm_sort", SqlDbType.Int,4),
        				        new SqlParameter("@tm_cdate", SqlDbType.DateTime),
        				        new SqlParameter("@tm_udate", SqlDbType.DateTime)

			               };
			// Guid.Empty and DateTime.MinValue count as unset and are sent as DBNull. A model left
			// at its defaults therefore writes NULL into tm_id, tm_gid, tm_cdate and tm_udate
			// rather than those default values.
			parameters[0].Value = model.tm_id == Guid.Empty ? Convert.DBNull :(Object) model.tm_id;            
			parameters[1].Value = model.tm_gid == Guid.Empty ? Convert.DBNull :(Object) model.tm_gid;            
			// tm_name and tm_sort have no such mapping; whatever the model holds is passed
			// straight through, so a tm_sort of 0 is stored as 0.
			parameters[2].Value = (Object)model.tm_name;            
			parameters[3].Value = (Object)model.tm_sort;            
			parameters[4].Value = model.tm_cdate == DateTime.MinValue ? Convert.DBNull :(Object) model.tm_cdate;            
			parameters[5].Value = model.tm_udate == DateTime.MinValue ? Convert.DBNull :(Object) model.tm_udate;            

            int rows = 0;
            // Passing the caller's transaction makes the insert part of that caller's unit of work
            // and lets it be rolled back with the rest.
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, SqlStringBuilder.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, SqlStringBuilder.ToString(), parameters);
            // A single-row insert that succeeds reports 1 affected row, which gives true.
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
            // Every SQL fragment comes from the query object: the from clause, the column list,
            // the order and reverse-order expressions, the where text, and the parameters those
            // fragments refer to. PageInfo in the base class receives them with the page number
            // and size and fills the out count.
            var dt = base.PageInfo(WebConnection.ConnectionString, query.ToFrom(),
                             pageindex,
                             pagesize,
                             query.ToColumn(),
                             query.ToOrder(),
                             query.ToReverseOrder(),
                             query.ToWhere(),
                             query.ToParameter().ToArray(),
                             out count);
            // Sort is set on DefaultView only, so dt.Rows keep the order PageInfo returned. Only
            // code that reads through the view sees the ToOrder ordering, and an empty page leaves
            // the view unsorted.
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
            // ToSql supplies the whole statement and ToParameter its values, so every placeholder
            // the query writes must appear among those parameters.
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }
        #endregion

        #region UPDATE
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public bool Update(SOLLAZO_Team_Model model, SqlTransaction tran)
		{            
            // Every column except tm_id and tm_index is overwritten, so the caller should start
            // from the full current model. A field left at its default clears its column; for
            // example, a tm_cdate of DateTime.MinValue becomes NULL.
            StringBuilder SqlStringBuilder = new StringBuilder();
			SqlStringBuilder.Append(string.Format("update {0} set ",  SOLLAZO_Team_DAL.TableName));
			SqlStringBuilder.Append(" tm_gid = @tm_gid , ");            
			SqlStringBuilder.Append(" tm_name = @tm_name , ");            
			SqlStringBuilder.Append(" tm_sort = @tm_sort , ");            
			SqlStringBuilder.Append(" tm_cdate = @tm_cdate , ");            
			SqlStringBuilder.Append(" tm_udate = @tm_udate  ");            
			// tm_id only selects the row. If the model's tm_id is Guid.Empty it is sent as DBNull,
			// and tm_id=NULL matches nothing under SQL Server's default null comparison. In that
			// case rows is 0 and Update returns false.
			SqlStringBuilder.Append(" where tm_id=@tm_id  ");            			
			SqlParameter[] parameters =  {
        				        new SqlParameter("@tm_id", SqlDbType.UniqueIdentifier,16),
        				        new SqlParameter("@tm_gid", SqlDbType.UniqueIdentifier,16),
        				        new SqlParameter("@tm_name", SqlDbType.NVarChar,50),
        				        new SqlParameter("@tm_sort", SqlDbType.Int,4),
        				        new SqlParameter("@tm_cdate", SqlDbType.DateTime),
        				        new SqlParameter("@tm_udate", SqlDbType.DateTime)

			              };
			parameters[0].Value = model.tm_id == Guid.Empty ? Convert.DBNull :(Object) model.tm_id;            
			parameters[1].Value = model.tm_gid == Guid.Empty ? Convert.DBNull :(Object) model.tm_gid;            
			parameters[2].Value = (Object)model.tm_name;            
			parameters[3].Value = (Object)model.tm_sort;            
			parameters[4].Value = model.tm_cdate == DateTime.MinValue ? Convert.DBNull :(Object) model.tm_cdate;            
			parameters[5].Value = model.tm_udate == DateTime.MinValue ? Convert.DBNull :(Object) model.tm_udate;

            int rows = 0;
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, SqlStringBuilder.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, SqlStringBuilder.ToString(), parameters);
            // Zero rows means no row carries that tm_id, and the caller receives false rather than
            // an exception.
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
		public DataRow GetDataItem( System.Guid tm_id )
		{    
		    
			StringBuilder SqlStringBuilder = new StringBuilder();
			// Unlike Add and Update, this select includes tm_index, so the returned row exposes
			// all seven columns.
			SqlStringBuilder.Append("select tm_id, tm_gid, tm_name, tm_index, tm_sort, tm_cdate, tm_udate  ");  
            SqlStringBuilder.Append(string.Format("  from {0} ", SOLLAZO_Team_DAL.TableName));
			SqlStringBuilder.Append(" where tm_id=@tm_id "); 			
			SqlParameter[] parameters =  {
        					new SqlParameter("@tm_id", SqlDbType.UniqueIdentifier,16)			};
		    parameters[0].Value = (Object)tm_id;            
			// The read always runs on the connection string; there is no overload that takes a
			// transaction.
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
            // success counts only keys whose delete touched a row. A key with no matching row is
            // passed over without failing the batch; for example, two existing keys and one absent
            // key commit and return 2.
            int success = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // One transaction spans the whole loop and is handed to every DeleteItem call, so
                // the deletes commit or roll back together.
                SqlTransaction trans = conn.BeginTransaction();
                try
                {

                    // new Guid(key) throws for a string that is not a Guid, and a null array
                    // throws when enumerated. Either exception lands in the catch, which rolls
                    // back the deletes this loop has already made. An empty array commits an empty
                    // transaction and returns 0.
                    foreach (string key in keys)
                    {
                        if (DeleteItem(new Guid(key), trans))
                            success++;
                    }
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    // A failed rollback is swallowed so that the exception rethrown is the one
                    // from the loop; on this path no count is returned.
                    try { trans.Rollback(); }
                    catch { }
                    throw ex;
                }

            }
            // This is reached only after Commit, so the count reflects deletions that were
            // actually committed.
            return success;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="key">记录标识</param>
        /// <returns>是否删除成功</returns>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {            
     		// Deletes by tm_id alone. tran may be null, as DeleteItem(Guid) passes it, and then
     		// the statement runs outside any transaction.
     		StringBuilder SqlStringBuilder = new StringBuilder();
      		SqlStringBuilder.Append(string.Format("delete from {0} ", SOLLAZO_Team_DAL.TableName)); 
			SqlStringBuilder.Append(" where tm_id=@tm_id ");
			SqlParameter[] parameters =  {
        					new SqlParameter("@tm_id", SqlDbType.UniqueIdentifier,16)			};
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
            // rows is 0 when no row has that key, which gives false; DeleteList uses the result to
            // count hits.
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
            // column_Name goes into the SQL text itself rather than being bound, so only names
            // made of word characters are accepted. For example, tm_name passes, while tm_name or
            // 1=1 is rejected and returns false without querying. A false result can therefore
            // mean a rejected name as well as an absent value.
            if (column_Name == null || !Regex.IsMatch(column_Name, @"^\w+$"))
                return false;
            // The placeholder is @ plus column_Name, so param must carry that name; for example,
            // pass tm_nameParam() with column_Name tm_name.
            string sqlText = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            // Value is written onto the caller's parameter object, so an object reused across
            // calls keeps the last value set here.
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
            // The column and the placeholder both come from sqlParameter.SourceColumn, so the
            // parameter should come from one of the factories above. The comparison is always
            // equality; for example, tm_gidParam() gives Select * From SOLLAZO_Team where
            // tm_gid=@tm_gid.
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
            // Uses the same where clause as GetWhereDataTable, but hands back what
            // SQLServerHelper.DataRow returns.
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
            // Counts instead of fetching rows; Convert.ToInt32 turns the count(*) scalar into the
            // returned int, so 3 matching rows gives 3.
            string sqlText = string.Format("Select count(*) From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString,
                CommandType.Text,
                sqlText, sqlParameter));
            return count;
        }

        #endregion
        

        
        #region 获取选项数据

        public DataTable GetOption(Guid key)
        {
            // Returns tm_id and tm_name for every row in the given tm_gid, ordered by tm_index and
            // then by tm_sort among rows with equal tm_index.
            string sqlText = string.Format("Select tm_id, tm_name From {0} Where tm_gid=@tm_gid " + 
                " Order by tm_index, tm_sort", TableName);
            SqlParameter param = new SqlParameter("@tm_gid", SqlDbType.UniqueIdentifier);
            param.Value = key;
            return SQLServerHelper.DataTable(WebConnection.ConnectionString,
                CommandType.Text,
                sqlText, param);

        }

        public DataTable GetSiblingsOption(Guid key)
        {
            // The subquery finds the tm_gid of the row whose tm_id is @tm_id, and the outer query
            // returns every row that shares it, including that row itself. If no row has that
            // tm_id, or its tm_gid is NULL, the outer comparison is against NULL and no rows come
            // back.
            string sqlText = string.Format("Select tm_id, tm_name,tm_gid From {0} Where tm_gid = "+
                "(Select tm_gid From {0} where tm_id=@tm_id) " +  
                " Order by tm_index, tm_sort", TableName);
            SqlParameter param = new SqlParameter("@tm_id", SqlDbType.UniqueIdentifier);
            param.Value = key;
            return SQLServerHelper.DataTable(WebConnection.ConnectionString,
                CommandType.Text,
                sqlText, param);

        }
    

        #endregion
	}
}

/*
 * Provides data access for the SOLLAZO_ChoiceQuestion_Copy table by building parameterized SQL
 * around the shared TableName and running it through SQLServerHelper. Each statement runs either
 * on its own connection from WebConnection.ConnectionString or inside a transaction the caller
 * passes in. Static column names and parameter factories feed the single-column lookups, which
 * take the column from the parameter's SourceColumn. Add, Update and DeleteItem report success as
 * at least one affected row, and DeleteList runs repeated DeleteItem calls inside one transaction
 * that it opens and commits itself. GetChoiceQuestion and getSumValue read the options belonging
 * to one question id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using OE_DBUtility;

namespace OE_DAL
{
    /// <summary>
    /// 数据库访问类:SOLLAZO_ChoiceQuestion_Copy
    /// </summary>
    public class SOLLAZO_ChoiceQuestion_Copy_DAL : SqlPagingHandler
    {
        /// <summary>
        /// TableName is static and not readonly, so assigning it changes the table for every method
        /// that formats it into SQL; getSumValue writes the table name literally instead.
        /// </summary>
        public static string TableName = "SOLLAZO_ChoiceQuestion_Copy";
        public static string cqc_id = "cqc_id";
        public static string cqc_tiid = "cqc_tiid";
        public static string cqc_type = "cqc_type";
        public static string cqc_title = "cqc_title";
        public static string cqc_number = "cqc_number";
        public static string cqc_sort = "cqc_sort";
        public static string cqc_value = "cqc_value";

        /// <summary>
        /// Each factory returns a new parameter whose name is "@" plus its SourceColumn;
        /// GetWhereDataTable, GetWhereDataRow and GetWhereCount put SourceColumn into the SQL as
        /// both column and parameter name, so the two must stay in step.
        /// </summary>
        public static SqlParameter cqc_idParam()
        {
            SqlParameter param = new SqlParameter("@cqc_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "cqc_id";
            return param;
        }

        public static SqlParameter cqc_tiidParam()
        {
            SqlParameter param = new SqlParameter("@cqc_tiid", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "cqc_tiid";
            return param;
        }

        public static SqlParameter cqc_typeParam()
        {
            SqlParameter param = new SqlParameter("@cqc_type", SqlDbType.Int, 4);
            param.SourceColumn = "cqc_type";
            return param;
        }

        public static SqlParameter cqc_titleParam()
        {
            SqlParameter param = new SqlParameter("@cqc_title", SqlDbType.NVarChar, 500);
            param.SourceColumn = "cqc_title";
            return param;
        }

        public static SqlParameter cqc_numberParam()
        {
            SqlParameter param = new SqlParameter("@cqc_number", SqlDbType.Int, 4);
            param.SourceColumn = "cqc_number";
            return param;
        }

        public static SqlParameter cqc_sortParam()
        {
            SqlParameter param = new SqlParameter("@cqc_sort", SqlDbType.Int, 4);
            param.SourceColumn = "cqc_sort";
            return param;
        }

        public static SqlParameter cqc_valueParam()
        {
            SqlParameter param = new SqlParameter("@cqc_value", SqlDbType.Float, 8);
            param.SourceColumn = "cqc_value";
            return param;
        }

        #region  BasicMethod


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("insert into {0}(", TableName));
            // The column list and the values list below must name the same columns in the same
            // order; parameters bind by name, so array order only matters for the index-based
            // assignments that follow.
            strSql.Append("cqc_id,cqc_tiid,cqc_type,cqc_title,cqc_number,cqc_sort,cqc_value");
            strSql.Append(") values (");
            strSql.Append("@cqc_id,@cqc_tiid,@cqc_type,@cqc_title,@cqc_number,@cqc_sort,@cqc_value");
            strSql.Append(") ");

            SqlParameter[] parameters = {
					new SqlParameter("@cqc_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cqc_tiid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cqc_type", SqlDbType.Int,4),
					new SqlParameter("@cqc_title", SqlDbType.NVarChar),
					new SqlParameter("@cqc_number", SqlDbType.Int,4),
					new SqlParameter("@cqc_sort", SqlDbType.Int,4),
					new SqlParameter("@cqc_value", SqlDbType.Float,8)};
            // An id equal to Guid.Empty is written as NULL; GetDataItem and DeleteItem match
            // cqc_id by equality, so such a row cannot be reached through them later.
            parameters[0].Value = model.cqc_id == Guid.Empty ? Convert.DBNull : model.cqc_id;
            // Same rule for the owning question id: an unset cqc_tiid becomes NULL, and such a row
            // is then never returned by GetChoiceQuestion or counted by getSumValue.
            parameters[1].Value = model.cqc_tiid == Guid.Empty ? Convert.DBNull : model.cqc_tiid;
            parameters[2].Value = model.cqc_type;
            parameters[3].Value = model.cqc_title;
            parameters[4].Value = model.cqc_number;
            parameters[5].Value = model.cqc_sort;
            parameters[6].Value = model.cqc_value;

            int rows = 0;
            // With a transaction the insert joins the caller's connection and is only kept if the
            // caller commits; without one it runs on a connection of its own.
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            // Success means the insert reported at least one affected row.
            if (rows > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageindex">开始索引</param>
        /// <param name="pagesize">返回行数</param>
        /// <param name="query">查询内容</param>
        /// <param name="count">满足条件的总行数</param>
        /// <returns>DataTable</returns>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // The inherited PageInfo receives the FROM, column, order, reverse-order and WHERE
            // text that MyQuery renders, plus its parameters, and sets count to the total of
            // matching rows rather than the rows on this page.
            DataTable dt = base.PageInfo(WebConnection.ConnectionString,
                                         query.ToFrom(),
                                         pageindex,
                                         pagesize,
                                         query.ToColumn(),
                                         query.ToOrder(),
                                         query.ToReverseOrder(),
                                         query.ToWhere(),
                                         query.ToParameter().ToArray(),
                                         out count);
            if (dt.Rows.Count > 0)
            {
                // Only DefaultView is sorted, not the table's own row order, so callers see this
                // order only when they read dt.DefaultView; an empty page is left unsorted.
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }

        /// <summary>
        /// 查询记录
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns></returns>
        public DataTable QueryData(MyQuery query)
        {
            // The SQL comes entirely from MyQuery, so the tables and columns read depend on the
            // query object, not on TableName.
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_ChoiceQuestion_Copy_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            // Every column except the key is overwritten, so the model must be fully populated; an
            // unset int field, for example, stores 0 over the existing value.
            strSql.Append(string.Format("update {0} set ", TableName));
            strSql.Append(" cqc_tiid = @cqc_tiid , ");
            strSql.Append(" cqc_type = @cqc_type , ");
            strSql.Append(" cqc_title = @cqc_title , ");
            strSql.Append(" cqc_number = @cqc_number , ");
            strSql.Append(" cqc_sort = @cqc_sort , ");
            strSql.Append(" cqc_value = @cqc_value  ");
            strSql.Append(" where cqc_id=@cqc_id  ");

            SqlParameter[] parameters = {
					new SqlParameter("@cqc_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cqc_tiid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cqc_type", SqlDbType.Int,4),
					new SqlParameter("@cqc_title", SqlDbType.NVarChar),
					new SqlParameter("@cqc_number", SqlDbType.Int,4),
					new SqlParameter("@cqc_sort", SqlDbType.Int,4),
					new SqlParameter("@cqc_value", SqlDbType.Float,8)};
            // If cqc_id is Guid.Empty it is sent as NULL, and "cqc_id=NULL" matches no row under
            // SQL Server's default null handling, so Update then returns false.
            parameters[0].Value = model.cqc_id == Guid.Empty ? Convert.DBNull : model.cqc_id;
            parameters[1].Value = model.cqc_tiid == Guid.Empty ? Convert.DBNull : model.cqc_tiid;
            parameters[2].Value = model.cqc_type;
            parameters[3].Value = model.cqc_title;
            parameters[4].Value = model.cqc_number;
            parameters[5].Value = model.cqc_sort;
            parameters[6].Value = model.cqc_value;

            int rows = 0;
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            // True when at least one row matched the key; a key that is not stored gives false
            // rather than an error.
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
        public DataRow GetDataItem(Guid cqc_id)
        {
            StringBuilder strSql = new StringBuilder();
            // Lists the columns explicitly, whereas the GetWhere methods select every column with
            // "*".
            strSql.Append("select cqc_id, cqc_tiid, cqc_type, cqc_title, cqc_number, cqc_sort, cqc_value  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where cqc_id=@cqc_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@cqc_id", SqlDbType.UniqueIdentifier,16)
			};
            parameters[0].Value = cqc_id;

            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            return dr;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Counts only the keys whose delete removed a row: with keys {A, A, B} where A and B
            // exist, the second A finds nothing, so the result is 2.
            int rowaffect = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // new Guid throws on a malformed key string, and that exception lands in
                        // the catch below, which undoes the deletes already made in this
                        // transaction.
                        if (DeleteItem(new Guid(key), tran))
                            rowaffect++;
                    }
                    // All deletes become visible together at commit; until then they are held
                    // inside the one transaction.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        // A failure during rollback is ignored so that the exception that caused
                        // it is the one passed to the caller.
                        tran.Rollback();
                    }
                    catch
                    {
                    }
                    // After a rollback no delete from this call remains, and the caller receives
                    // the exception instead of a count.
                    throw ex;
                }
            }
            return rowaffect;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(" where cqc_id=@cqc_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@cqc_id", SqlDbType.UniqueIdentifier,16)			};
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
        /// Runs the delete without a transaction, on its own connection.
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            return DeleteItem(key, null);
        }

        public bool isExist(string column_Name, SqlParameter param, Object value)
        {
            // column_Name goes into the SQL text as both column and parameter name, so param must
            // be named "@" plus column_Name; its Value is overwritten with value.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            param.Value = value;

            int num = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param));
            if (num > 0)
                return true;
            else
                return false;

        }

        public DataTable GetWhereDataTable(SqlParameter sqlParameter, Object value, OperType operType)
        {
            // Matches by equality on SourceColumn; the passed parameter object is changed by
            // setting its Value, so reusing one instance carries the last value into the next
            // call.
            string sql = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;

            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);

            return dt;
        }

        public DataRow GetWhereDataRow(SqlParameter sqlParameter, Object value, OperType operType)
        {
            // Uses the same query as GetWhereDataTable, but the helper returns a single DataRow
            // instead of a table.
            string sql = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;

            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);

            return dr;
        }

        public int GetWhereCount(SqlParameter sqlParameter, Object value, OperType operType)
        {
            // Counts matching rows with the same equality filter as the other GetWhere methods.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;

            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));

            return count;
        }


        /// <summary>
        /// 根据题型id获取所有选项
        /// </summary>
        /// <param name="tiid"></param>
        /// <returns></returns>
        public DataTable GetChoiceQuestion(Guid tiid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select cqc_id, cqc_tiid, cqc_type, cqc_title, cqc_number, cqc_sort, cqc_value   ");
            strSql.Append(string.Format("  from {0} ", TableName));
            // Options are ordered by cqc_sort, with cqc_number breaking ties: (sort 1, number 2)
            // comes before (sort 2, number 1), and (sort 1, number 1) before (sort 1, number 2).
            strSql.Append(" where cqc_tiid=@cqc_tiid  order by cqc_sort,cqc_number");
            SqlParameter[] parameters = {
					new SqlParameter("@cqc_tiid", SqlDbType.UniqueIdentifier,16)
			};
            parameters[0].Value = tiid;

            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            return dt;
        }

        /// <summary>
        /// 总分
        /// </summary>
        /// <param name="tiid"></param>
        /// <returns></returns>
        public float getSumValue(Guid tiid)
        {
            // Totals cqc_value over all options of one question id.
            string sql = "select sum(cqc_value) From  SOLLAZO_ChoiceQuestion_Copy where cqc_tiid=@cqc_tiid ";
            SqlParameter[] parameters = {
					new SqlParameter("@cqc_tiid", SqlDbType.UniqueIdentifier,16)
			};
            parameters[0].Value = tiid;
            object sum = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, parameters);
            // SUM over no matching rows returns NULL, so a question with no options yields 0
            // instead of a parse error.
            if (sum == null || sum == DBNull.Value)
                return 0;
            // The summed SQL float is turned into text and parsed back as a float, so a sum of
            // 12.5 comes back as 12.5f.
            float result = float.Parse(sum.ToString());
            return result;
        }

        #endregion  ExtensionMethod
    }
}

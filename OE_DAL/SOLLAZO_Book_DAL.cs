/*
 * Reads and writes rows of the SOLLAZO_Book table through SQLServerHelper, using parameterized SQL
 * text. The column-name strings and parameter factories at the top feed the generic lookups
 * (isExist, GetWhereDataTable, GetWhereDataRow, GetWhereCount), which build an equality filter on
 * one column and write the value onto the parameter they are given. Add, Update and DeleteItem run
 * inside a caller's transaction when one is passed. DeleteList opens its own connection and
 * transaction and hands it to DeleteItem for each key, so the batch commits or rolls back as a
 * whole. GetOption and GetSiblingsOption return id and name lists of rows that share a b_tid.
 */
namespace OE_DAL
{
    using OE_DBUtility;
    using OE_Model;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;

    /// <summary>
    /// Data access for the SOLLAZO_Book table; it has the same shape as the test item class plus the
    /// option lists at the end.
    /// </summary>
    public class SOLLAZO_Book_DAL : SqlPagingHandler
    {
        #region  Sql参数定义

        /// <summary>
        /// Every statement here gets this table name through string.Format. The column-name fields
        /// below hold the same text as the SourceColumn that each parameter factory sets.
        /// </summary>
        public static string TableName = "SOLLAZO_Book";
        public static string b_id = "b_id"; //UniqueIdentifier
        public static string b_tid = "b_tid"; //UniqueIdentifier
        public static string b_name = "b_name"; //NVarChar
        public static string b_index = "b_index"; //Int
        public static string b_sort = "b_sort"; //Int
        public static string b_cdate = "b_cdate"; //DateTime
        public static string b_udate = "b_udate"; //DateTime

        public static SqlParameter b_idParam()
        {
            SqlParameter param = new SqlParameter("@b_id", SqlDbType.UniqueIdentifier, 16);

            param.SourceColumn = "b_id";
            return param;
        }   // b_id end


        public static SqlParameter b_tidParam()
        {
            SqlParameter param = new SqlParameter("@b_tid", SqlDbType.UniqueIdentifier, 16);

            param.SourceColumn = "b_tid";
            return param;
        }   // b_tid end


        public static SqlParameter b_nameParam()
        {
            SqlParameter param = new SqlParameter("@b_name", SqlDbType.NVarChar, 50);

            param.SourceColumn = "b_name";
            return param;
        }   // b_name end


        public static SqlParameter b_indexParam()
        {
            SqlParameter param = new SqlParameter("@b_index", SqlDbType.Int, 4);

            param.SourceColumn = "b_index";
            return param;
        }   // b_index end


        public static SqlParameter b_sortParam()
        {
            SqlParameter param = new SqlParameter("@b_sort", SqlDbType.Int, 4);

            param.SourceColumn = "b_sort";
            return param;
        }   // b_sort end


        public static SqlParameter b_cdateParam()
        {
            // DateTime parameters are created without a size, unlike the sized Guid, text and int
            // ones above.
            SqlParameter param = new SqlParameter("@b_cdate", SqlDbType.DateTime);

            param.SourceColumn = "b_cdate";
            return param;
        }   // b_cdate end


        public static SqlParameter b_udateParam()
        {
            SqlParameter param = new SqlParameter("@b_udate", SqlDbType.DateTime);

            param.SourceColumn = "b_udate";
            return param;
        }   // b_udate end

        #endregion  Sql参数定义


        /// <summary>
        /// 添加一条记录
        /// </summary>
        public bool Add ( SOLLAZO_Book_Model model, SqlTransaction tran )
        {
            // b_index is not in the insert list, so a new row gets whatever the database supplies
            // for that column. Update never writes it either, yet GetDataItem returns it and
            // GetOption and GetSiblingsOption sort by it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("insert into {0}(", TableName));
            strSql.Append("b_id,b_tid,b_name,b_sort,b_cdate,b_udate");
            strSql.Append(") values (");
            strSql.Append("@b_id,@b_tid,@b_name,@b_sort,@b_cdate,@b_udate");
            strSql.Append(") ");

            SqlParameter[] parameters = {
					new SqlParameter("@b_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@b_tid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@b_name", SqlDbType.NVarChar,50),
					new SqlParameter("@b_sort", SqlDbType.Int,4),
					new SqlParameter("@b_cdate", SqlDbType.DateTime),
					new SqlParameter("@b_udate", SqlDbType.DateTime)};

            // The Guid and DateTime fields treat their defaults (Guid.Empty, DateTime.MinValue) as
            // unset and send DBNull. MinValue (year 1) would also fall outside the SQL datetime
            // range, which starts in 1753. b_name and b_sort are assigned as they are.
            parameters[0].Value = model.b_id != Guid.Empty ? model.b_id : (object)DBNull.Value;
            parameters[1].Value = model.b_tid != Guid.Empty ? model.b_tid : (object)DBNull.Value;
            parameters[2].Value = model.b_name;
            parameters[3].Value = model.b_sort;
            parameters[4].Value = model.b_cdate != DateTime.MinValue ? model.b_cdate : (object)DBNull.Value;
            parameters[5].Value = model.b_udate != DateTime.MinValue ? model.b_udate : (object)DBNull.Value;

            int result = 0;
            // With a transaction, the insert runs on that transaction's connection and only
            // persists when the caller commits. Without one, it runs on its own connection.
            if (tran != null)
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            // True as soon as the statement reports at least one affected row; a single insert
            // gives 1.
            if (result > 0)
            {
                return true;
            }
            return false;
        }   //  Add method end


        /// <summary>
        /// The inherited PageInfo receives the from, column, order, reverse-order and where
        /// fragments from MyQuery, plus its parameters, and fills count through the out argument.
        /// The DefaultView is then sorted by the same order clause so rows read through the view
        /// follow it. An empty page skips the sort.
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out  int count)
        {
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }


        /// <summary>
        /// Runs the whole statement that MyQuery builds, with its parameters and no paging.
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }


        /// <summary>
        /// 更新一条记录
        /// </summary>
        public bool Update ( SOLLAZO_Book_Model model, SqlTransaction tran )
        {
            // Every column except b_id and b_index is overwritten. b_id only selects the row, and
            // b_index is never touched. A model whose b_cdate is still DateTime.MinValue clears
            // the stored creation date to NULL, so the loaded value must be carried back in.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
            strSql.Append(" b_tid = @b_tid , ");
            strSql.Append(" b_name = @b_name , ");
            strSql.Append(" b_sort = @b_sort , ");
            strSql.Append(" b_cdate = @b_cdate , ");
            strSql.Append(" b_udate = @b_udate  ");
            strSql.Append(" where b_id=@b_id  ");

            SqlParameter[] parameters = {
					new SqlParameter("@b_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@b_tid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@b_name", SqlDbType.NVarChar,50),
					new SqlParameter("@b_sort", SqlDbType.Int,4),
					new SqlParameter("@b_cdate", SqlDbType.DateTime),
					new SqlParameter("@b_udate", SqlDbType.DateTime)};

            parameters[0].Value = model.b_id != Guid.Empty ? model.b_id : (object)DBNull.Value;
            parameters[1].Value = model.b_tid != Guid.Empty ? model.b_tid : (object)DBNull.Value;
            parameters[2].Value = model.b_name;
            parameters[3].Value = model.b_sort;
            parameters[4].Value = model.b_cdate != DateTime.MinValue ? model.b_cdate : (object)DBNull.Value;
            parameters[5].Value = model.b_udate != DateTime.MinValue ? model.b_udate : (object)DBNull.Value;

            int result = 0;
            if (tran != null)
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            // False when no row has this b_id, including when b_id was unset and went out as NULL,
            // since equality with NULL matches nothing.
            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }   //  Update method end


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public DataRow GetDataItem ( Guid b_id )
        {
            // The columns are named explicitly, so the returned row has exactly these seven.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select b_id, b_tid, b_name, b_index, b_sort, b_cdate, b_udate  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where b_id=@b_id ");

            SqlParameter[] parameters = {
					new SqlParameter("@b_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = b_id;

            DataRow drResult = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            return drResult;
        }   //  GetDataItem method end


        public int DeleteList(string[] keys)
        {
            // n counts only keys whose delete hit a row. For example, three keys where one is
            // already gone return 2. An empty array commits an empty transaction and returns 0.
            int n = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // This single transaction is passed to every DeleteItem call below, so all the
                // deletes share this connection.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string k in keys)
                    {
                        // new Guid(k) throws on a malformed string, which lands in the catch and
                        // undoes the deletes already made for earlier keys.
                        if (DeleteItem(new Guid(k), tran))
                            n = n + 1;
                    }
                    // The commit comes only after every key is processed, so either all the
                    // deletes persist or none do.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // A failing rollback is swallowed, so the exception that reaches the caller is
                    // the one from the loop.
                    try { tran.Rollback(); }
                    catch { }
                    throw ex;
                }
            }
            return n;
        }


        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool DeleteItem ( Guid key, SqlTransaction tran )
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(" where b_id=@b_id ");

            SqlParameter[] parameters = {
					new SqlParameter("@b_id", SqlDbType.UniqueIdentifier,16)			};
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
        }   //  DeleteItem method end


        /// <summary>
        /// Deletes without a transaction, on a connection of its own.
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            return DeleteItem(key, null);

        }


        #region 公共方法

        /// <summary>
        /// column_Name is pasted into the SQL text, so it must first look like an identifier: a
        /// letter or underscore, then letters, digits or underscores. "b_name" passes, while "b
        /// name" or "b-name" throws ArgumentException before any query runs. param must be named
        /// "@" plus that column, as the factories above provide.
        /// </summary>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            if (string.IsNullOrEmpty(column_Name) || !System.Text.RegularExpressions.Regex.IsMatch(column_Name, "^[A-Za-z_][A-Za-z0-9_]*$"))
                throw new ArgumentException("Invalid column name.", "column_Name");

            // {1} is the table and {0} the column, giving for example "Select count(*) From
            // SOLLAZO_Book where b_name=@b_name".
            string strSql = string.Format("Select count(*) From {1} where {0}=@{0}",
                column_Name, TableName);
            // The value is written onto the caller's parameter object, so a reused instance keeps
            // the last value.
            param.Value = value;
            int result = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, param));

            // One match or many both give true; duplicates are not told apart.
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The column comes from the parameter's SourceColumn, and the filter is always an
        /// equality. Only a parameter named "@" plus its SourceColumn, as the factories build,
        /// matches the placeholder.
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {

            string strSql = string.Format("Select * From {1} where {0}=@{0}",
                sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
            return dt;
        }


        /// <summary>
        /// Uses the same filter as GetWhereDataTable but fetches one row through
        /// SQLServerHelper.DataRow. No ORDER BY is given, so which row comes back when several
        /// match is not fixed here.
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {

            string strSql = string.Format("Select * From {1} where {0}=@{0}",
                sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
            return dr;
        }

        /// <summary>
        /// Counts the rows matching the same filter; Convert.ToInt32 turns the count(*) scalar into
        /// an int.
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {

            string strSql = string.Format("Select count(*) From {1} where {0}=@{0}",
                sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text,
                strSql, sqlParameter));
            return count;
        }

        #endregion


        #region 扩展方法

        /// <summary>
        /// Lists the rows whose b_tid equals key, returning id and name only. They are ordered by
        /// b_index, with b_sort breaking ties between equal b_index values.
        /// </summary>
        public DataTable GetOption(Guid key)
        {
            string strSql = string.Format("Select b_id,b_name From {0} where b_tid=@b_tid Order by b_index,b_sort", TableName
                );
            SqlParameter par = new SqlParameter("@b_tid", SqlDbType.UniqueIdentifier);
            par.Value = key;


            DataTable dt = SQLServerHelper.DataTable(
                WebConnection.ConnectionString,
                CommandType.Text, strSql, par);
            return dt;
        }

        public DataTable GetSiblingsOption(Guid key)
        {
            // The subquery looks up key's own b_tid, so the result holds key itself and every row
            // sharing its parent. If key has no row or its b_tid is NULL, the comparison matches
            // nothing and the table comes back empty.
            string strSql = string.Format("Select b_id,b_name,b_tid From {0} where b_tid =(Select b_tid From {0} where b_id=@b_id) Order by b_index,b_sort", TableName, key);
            SqlParameter par = new SqlParameter("@b_id", SqlDbType.UniqueIdentifier);
            par.Value = key;

            DataTable dt = SQLServerHelper.DataTable(
                WebConnection.ConnectionString,
                CommandType.Text, strSql, par);
           
            return dt;
        }
        #endregion
    }   // class SOLLAZO_Book_DAL end
}   // namespace OE_DAL

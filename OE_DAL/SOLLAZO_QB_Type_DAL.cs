/*
 * Reads and writes rows of the SOLLAZO_QB_Type table, whose rows form a tree: each row's t_bid
 * holds the t_id of its parent. Single-row writes and deletes take an optional SqlTransaction.
 * When it is null, they run on their own connection from WebConnection.ConnectionString;
 * DeleteList opens one connection and shares its transaction across all of its DeleteItem calls.
 * The GetWhere methods build their WHERE clause from the SourceColumn set by the static parameter
 * factories. GetOption, GetSiblingsOption and GetRandomTop walk the tree by matching t_bid, and
 * the first two sort by t_index.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OE_DBUtility;
using OE_Model;
namespace OE_DAL
{
    /// <summary>
    /// 数据访问类:SOLLAZO_QB_Type
    /// </summary>
    public class SOLLAZO_QB_Type_DAL : SqlPagingHandler
    {
        /// <summary>
        /// Names used to build SQL text; GetSiblingsOption spells the table name out inside its
        /// subquery.
        /// </summary>
        public static string TableName = "SOLLAZO_QB_Type";
        public static string t_id = "t_id";
        public static string t_bid = "t_bid";
        public static string t_name = "t_name";
        public static string t_index = "t_index";
        public static string t_note = "t_note";

        #region SqlParameter
          #region t_idParam
        /// <summary>
        /// Each call builds a new SqlParameter, because one parameter object cannot sit in two
        /// commands' parameter collections at once. SourceColumn holds the bare column name that
        /// the GetWhere methods put into their WHERE clause.
        /// </summary>
        public static SqlParameter t_idParam()
        {
             SqlParameter sqlParameter = new SqlParameter("@t_id", SqlDbType.UniqueIdentifier, 16);
            sqlParameter.SourceColumn = "t_id";
            return sqlParameter;
        }
        #endregion
        #region t_bidParam
        public static SqlParameter t_bidParam()
        {
             SqlParameter sqlParameter = new SqlParameter("@t_bid", SqlDbType.UniqueIdentifier, 16);
            sqlParameter.SourceColumn = "t_bid";
            return sqlParameter;
        }
        #endregion
        #region t_nameParam
        public static SqlParameter t_nameParam()
        {
            // The size of 50 matches the @t_name parameter in Add and Update; SqlClient cuts a
            // longer input string down to this size when sending it.
            SqlParameter sqlParameter = new SqlParameter("@t_name", SqlDbType.NVarChar, 50);
            sqlParameter.SourceColumn = "t_name";
            return sqlParameter;
        }
        #endregion
        #region t_indexParam
        public static SqlParameter t_indexParam()
        {
            SqlParameter sqlParameter = new SqlParameter("@t_index", SqlDbType.Int, 4);
            sqlParameter.SourceColumn = "t_index";
            return sqlParameter;
        }
        #endregion
        #region t_noteParam
        public static SqlParameter t_noteParam()
        {
            SqlParameter sqlParameter = new SqlParameter("@t_note", SqlDbType.NVarChar, 100);
            sqlParameter.SourceColumn = "t_note";
            return sqlParameter;
        }
        #endregion
        #endregion

        #region 常用增删改查方法
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add( OE_Model.SOLLAZO_QB_Type_Model model,SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("insert into {0}(",TableName));
            // t_index is not written by this method or by Update, yet GetOption and
            // GetSiblingsOption sort by it, so its value must be set some other way.
            strSql.Append("t_id,t_bid,t_name,t_note");
            strSql.Append(") values (");
            strSql.Append("@t_id,@t_bid,@t_name,@t_note");
            strSql.Append(") ");

            int rows=0;
            SqlParameter[] parameters = {
					new SqlParameter("@t_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@t_bid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@t_name", SqlDbType.NVarChar,50),
					new SqlParameter("@t_note", SqlDbType.NVarChar,100)};

             // A Guid.Empty id or parent is sent as SQL NULL; t_name and t_note are passed through
             // unchanged.
             parameters[0].Value = model.t_id==Guid.Empty? Convert.DBNull:model.t_id;
             parameters[1].Value = model.t_bid==Guid.Empty? Convert.DBNull:model.t_bid;
             parameters[2].Value = model.t_name;
             parameters[3].Value = model.t_note;

            // With a transaction, the insert joins it and stays pending until the caller commits.
            // Without one, it runs as a separate statement on a connection from
            // WebConnection.ConnectionString.
            if(tran != null)
               rows=SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
             else {
                 rows=SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
             }
            if (rows > 0)
             {
                  return true;
            }
          return false;
        }
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // Passes the FROM, column list, order, reverse order and WHERE text built by the
            // query, plus its parameters, to the inherited PageInfo, which also hands back count
            // through its out parameter.
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);

            if (dt.Rows.Count > 0)
            {
                // The view sort is set only when rows came back. It reuses the SQL ORDER BY text,
                // which must therefore also be a valid DataView sort expression, or the assignment
                // throws.
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }
        public DataTable QueryData(MyQuery query)
        {
            // Runs the full SQL produced by the query with its parameters and returns every
            // matching row, with no paging.
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update( OE_Model.SOLLAZO_QB_Type_Model model,SqlTransaction tran)
        {
            // Moves the type under a new parent and renames it, matching the row on t_id. t_id and
            // t_index are left untouched, and the result is true only when a row was affected.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ",TableName));
               strSql.Append(" t_bid = @t_bid , ");
               strSql.Append(" t_name = @t_name , ");
               strSql.Append(" t_note = @t_note  ");
            strSql.Append(" where t_id=@t_id  ");
            int rows=0;
            SqlParameter[] parameters = {
					new SqlParameter("@t_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@t_bid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@t_name", SqlDbType.NVarChar,50),
					new SqlParameter("@t_note", SqlDbType.NVarChar,100)};
             parameters[0].Value = model.t_id==Guid.Empty? Convert.DBNull:model.t_id;
             parameters[1].Value = model.t_bid==Guid.Empty? Convert.DBNull:model.t_bid;
             parameters[2].Value = model.t_name;
             parameters[3].Value = model.t_note;

            if(tran != null)
                rows=SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else {
                rows=SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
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
        /// Reads all five columns for one t_id; SQLServerHelper.DataRow decides what comes back
        /// when no row matches.
        /// </summary>
        public DataRow GetDataItem(Guid t_id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select t_id, t_bid, t_name, t_index, t_note  ");
            strSql.Append(string.Format("  from {0} ",TableName));
            strSql.Append(" where t_id=@t_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@t_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = t_id;

            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            return dr;
        }

        /// <summary>
        /// Runs every delete inside one transaction on one connection, so either all are committed
        /// or, on any exception, all are rolled back. A key that does not parse as a GUID throws
        /// FormatException and also rolls back. Only deletes that removed a row are counted: for
        /// keys {A, A, B} with A and B present, the result is 2. Deleting a parent does not touch
        /// rows whose t_bid points at it.
        /// </summary>
        public int DeleteList(string[] keys)
        {
            int result = 0;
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
                    // Rollback has its own try so that a failure while rolling back cannot replace
                    // the original exception, which is rethrown after it.
                    try
                    {
                        tran.Rollback();
                    }
                    catch
                    {
                    }
                    throw ex;
                }
            }
            return result;
        }

        /// <summary>
        /// True only when a row with that t_id was actually removed; the delete joins tran when one
        /// is given.
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ",TableName));
            strSql.Append(" where t_id=@t_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@t_id", SqlDbType.UniqueIdentifier,16)			};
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
                return false;
        }
        public bool DeleteItem(Guid key)
        {
            return DeleteItem(key, null);
        }
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // column_Name is written into the SQL both as the column and as the parameter name, so
            // param must be named "@" plus that column. For example, isExist(t_name,
            // t_nameParam(), "Math") builds where t_name=@t_name.
            string strSql = string.Format("Select count(*) From {1} where {0}=@{0}",column_Name,TableName);
            param.Value = value;

            if (Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, param)) > 0)
            {
                return true;
            }
            else
                return false;
        }

        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // The filter column is taken from sqlParameter.SourceColumn, so the parameter must
            // come from one of the factories above or have a SourceColumn equal to its name
            // without the "@".
            string strSql = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);

            return dt;
        }
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            string strSql = string.Format("Select * From {1} where {0}=@{0}",sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataRow dr = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);

            return dr;
        }
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            string strSql = string.Format("Select count(*) From {1} where {0}=@{0}",sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            // Counts the rows whose SourceColumn equals value; Convert.ToInt32 turns the count(*)
            // scalar into an int.
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter));
            return count;
        }
        #endregion

        /// <summary>
        /// 找到试题类型树上节点数据
        /// </summary>
        /// <param name="key">父节点</param>
        /// <returns></returns>
        public DataTable GetOption(Guid key)
        {
            // Returns the direct children of key, which are the rows whose t_bid equals key, with
            // only t_id and t_name, ordered by t_index. A key with no children gives an empty
            // table.
            string strSql = string.Format("Select t_id,t_name From {0} where t_bid=@t_bid Order by t_index", TableName);
            SqlParameter sp = new SqlParameter("@t_bid", SqlDbType.UniqueIdentifier);
            sp.Value = key;

            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, sp);
            return dt;
        }
        /// <summary>
        /// 找到兄弟选项
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public DataTable GetSiblingsOption(Guid key)
        {
            // The subquery looks up the t_bid of the row whose t_id is key, and the outer query
            // returns every row with that same parent, the row for key included. If key does not
            // exist, or its t_bid is NULL, the comparison against NULL matches nothing and the
            // table is empty.
            string strSql = string.Format("Select t_id,t_name,t_bid From {0}  where t_bid=(Select t_bid From SOLLAZO_QB_Type where t_id=@t_id) Order by t_index", TableName, key);
            SqlParameter sp = new SqlParameter("@t_id", SqlDbType.UniqueIdentifier);
            sp.Value = key;

            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, sp);
            return dt;
        }

        /// <summary>
        /// 随机取得要数量选项
        /// </summary>
        /// <param name="book">父选项编号</param>
        /// <param name="top">数量</param>
        /// <returns></returns>
        public DataTable GetRandomTop(Guid book, int top)
        {
            // top is formatted into the SQL text as an integer, and ORDER BY NewID() gives each
            // row a fresh random value on every call, so each call makes an independent random
            // pick. With 10 children and top 3, the result is 3 of them in random order. If top
            // exceeds the child count, all children come back; with top 0, none do.
            string strSql = string.Format("Select top {1} t_id,t_name,t_index From {0} where t_bid=@t_bid Order by NewID()", TableName, top);
            SqlParameter sp = new SqlParameter("@t_bid", SqlDbType.UniqueIdentifier);
            sp.Value = book;
            DataTable dt = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, sp);

            return dt;
        }

    }
}

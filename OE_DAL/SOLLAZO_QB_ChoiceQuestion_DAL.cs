/*
 * Reads and writes rows of the SOLLAZO_QB_ChoiceQuestion table by building SQL text with named
 * parameters and passing it to SQLServerHelper. Add, Update and DeleteItem take an optional
 * SqlTransaction: when one is given the command runs inside it, otherwise it runs against
 * WebConnection.ConnectionString. DeleteList relies on this to delete many keys in a single
 * transaction. The static column-name fields and parameter factories feed isExist and the GetWhere
 * methods, which build a one-column equality filter from a parameter's SourceColumn. Generation
 * and GetChapterChoiceQuestion pick a random subset of questions by ordering on NEWID().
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
    /// 数据访问类:选择题
    /// </summary>
    public class SOLLAZO_QB_ChoiceQuestion_DAL : SqlPagingHandler
    {

		  
        public SOLLAZO_QB_ChoiceQuestion_DAL()
        { }
        #region  BasicMethod
        /// <summary>
        /// These names are plain static strings, not constants or readonly, so an assignment
        /// anywhere changes the SQL that every instance builds; TableName is concatenated directly
        /// into each statement in the class.
        /// </summary>
        public static string TableName = "SOLLAZO_QB_ChoiceQuestion";
        public static string cq_id = "cq_id";
        public static string cq_tid = "cq_tid";
        public static string cq_type = "cq_type";
        public static string cq_title = "cq_title";
        public static string cq_number = "cq_number";
        public static string cq_sort = "cq_sort";
        public static string cq_value = "cq_value";

        public static SqlParameter cq_idParam()
        {
            SqlParameter param = new SqlParameter("@cq_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "cq_id";
            return param;

        }

        public static SqlParameter cq_tidParam()
        {
            SqlParameter param = new SqlParameter("@cq_tid", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "cq_tid";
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
            // The 500 applies only to callers of this factory; Add and Update declare @cq_title
            // without a size, so there the size follows the value passed.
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
            // SqlDbType.Float is the 8-byte SQL float, which matches a C# double.
            SqlParameter param = new SqlParameter("@cq_value", SqlDbType.Float, 8);
            param.SourceColumn = "cq_value";
            return param;

        }



        #endregion  BasicMethod
        #region  ExtensionMethod
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(OE_Model.SOLLAZO_QB_ChoiceQuestion_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            // Add never supplies cq_number, so the new row gets whatever the database assigns to
            // an omitted column.
            strSql.Append("insert into " + TableName + "(");
            strSql.Append("cq_id,cq_tid,cq_type,cq_title,cq_sort,cq_value");
            strSql.Append(") values (");
            strSql.Append("@cq_id,@cq_tid,@cq_type,@cq_title,@cq_sort,@cq_value");
            strSql.Append(") ");
            SqlParameter[] parameters = {
					new SqlParameter("@cq_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cq_tid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cq_type", SqlDbType.Int,4),
					new SqlParameter("@cq_title", SqlDbType.NVarChar),
					new SqlParameter("@cq_sort", SqlDbType.Int,4),
					new SqlParameter("@cq_value", SqlDbType.Float,8)};
            // Guid.Empty is sent as DBNull for both the key and the chapter id; the other fields
            // are sent exactly as the model holds them.
            parameters[0].Value = model.cq_id == Guid.Empty ? Convert.DBNull : model.cq_id;
            parameters[1].Value = model.cq_tid == Guid.Empty ? Convert.DBNull : model.cq_tid;
            parameters[2].Value = model.cq_type;
            parameters[3].Value = model.cq_title;
            parameters[4].Value = model.cq_sort;
            parameters[5].Value = model.cq_value;

            int rows = 0;
            // When a transaction is supplied, the insert joins it and is committed or rolled back
            // with it; when tran is null, the connection string is passed instead.
            if (tran != null)
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            else
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            // Returns true when at least one row was affected.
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
        /// 分页获取数据列表
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {

            // PageInfo comes from SqlPagingHandler and receives the query in separate pieces
            // (source, columns, order, reverse order, filter and parameters); it fills count
            // through its out argument.
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(),
                pageindex, pagesize, query.ToColumn(),
                query.ToOrder(), query.ToReverseOrder(),
                query.ToWhere(), query.ToParameter().ToArray(),
                out count);

            // The sort is set on DefaultView only, so it affects views over the table but not the
            // order of dt.Rows; an empty result is returned without it.
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();

            }
            return dt;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {

            // The statement text and its parameters both come from the query object, so the two
            // must use the same placeholder names.
            string strSql = query.ToSql();


            return OE_DBUtility.SQLServerHelper.DataTable(OE_DBUtility.WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());

        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_QB_ChoiceQuestion_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            // Every column except cq_id and cq_number is overwritten, so a model field left at its
            // default replaces the stored value.
            strSql.Append("update " + TableName + " set ");
            strSql.Append(" cq_tid = @cq_tid , ");
            strSql.Append(" cq_type = @cq_type , ");
            strSql.Append(" cq_title = @cq_title , ");
            strSql.Append(" cq_sort = @cq_sort , ");
            strSql.Append(" cq_value = @cq_value  ");
            strSql.Append(" where cq_id=@cq_id  ");

            SqlParameter[] parameters = {
					new SqlParameter("@cq_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cq_tid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@cq_type", SqlDbType.Int,4),
					new SqlParameter("@cq_title", SqlDbType.NVarChar),
					new SqlParameter("@cq_sort", SqlDbType.Int,4),
					new SqlParameter("@cq_value", SqlDbType.Float,8)};
            // If model.cq_id is Guid.Empty, the key is sent as NULL; "cq_id = NULL" matches no row
            // under standard SQL comparison, so Update then returns false.
            parameters[0].Value = model.cq_id == Guid.Empty ? Convert.DBNull : model.cq_id;
            parameters[1].Value = model.cq_tid == Guid.Empty ? Convert.DBNull : model.cq_tid;
            parameters[2].Value = model.cq_type;
            parameters[3].Value = model.cq_title;
            parameters[4].Value = model.cq_sort;
            parameters[5].Value = model.cq_value;

            int rows = 0;
            // This makes the same transaction choice as Add: a supplied transaction carries the
            // update, and null runs it against WebConnection.ConnectionString.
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

            StringBuilder strSql = new StringBuilder();
            // Unlike Add and Update, this query also reads cq_number.
            strSql.Append("select cq_id, cq_tid, cq_type, cq_title, cq_number, cq_sort, cq_value  ");
            strSql.Append("  from " + TableName + " ");
            strSql.Append(" where cq_id=@cq_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@cq_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = cq_id;

            DataRow row = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);

            return row;
        }
        /// <summary>
        /// 批量删除一批数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            int rows = 0;

            // All deletions share this one connection and the transaction begun on it, so either
            // every delete is committed or, on any exception, none is.
            using (SqlConnection conn = new SqlConnection(OE_DBUtility.WebConnection.ConnectionString))
            {
                conn.Open();

                SqlTransaction trans = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // A key that is not Guid text throws FormatException, which rolls back the
                        // deletes already done. A key that matches no row, including one repeated
                        // after its row is gone, is not counted: keys {a, a, b} with both rows
                        // present give 2.
                        if (DeleteItem(new Guid(key), trans))
                            rows++;
                    }
                    // An empty keys array commits an empty transaction and returns 0.
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        // A failure during rollback is swallowed, so the exception from the delete
                        // loop is the one that propagates.
                        trans.Rollback();
                    }
                    catch
                    {

                    }

                    throw ex;
                }
            }

            return rows;
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            // Deletes by cq_id only; a missing id matches nothing and gives false rather than an
            // error.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from " + TableName + " ");
            strSql.Append(" where cq_id=@cq_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@cq_id", SqlDbType.UniqueIdentifier,16)			};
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
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // Passing null runs the delete outside any transaction, on the connection string.
            return DeleteItem(key, null);
        }


        #endregion  ExtensionMethod

        #region Base Method Core

        /// <summary>
        /// 读取表中记录是否已经存在
        /// </summary>
        /// <param name="column_Name">字段名</param>
        /// <param name="param">参数</param>
        /// <param name="value">参数值</param>
        /// <returns></returns>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // column_Name serves as both the column and the placeholder, so param must be named
            // "@" + column_Name. For example, isExist(cq_title, cq_titleParam(), "Q1") runs
            // "Select count(*) From SOLLAZO_QB_ChoiceQuestion where cq_title=@cq_title".
            string cmdText = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            // The value is set on the caller's own parameter object, so the object still holds it
            // after the call.
            param.Value = value;
            int result = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, cmdText, param));
            // Any count of one or more counts as existing.
            if (result > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 读取表数据
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // The column and the placeholder both come from sqlParameter.SourceColumn, so the
            // parameter's name must be "@" plus that column, which is what the static factories
            // produce.
            string cmdText = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataTable result = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, cmdText, sqlParameter);
            return result;
        }

        /// <summary>
        /// 读取表数据
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Uses the same one-column equality filter as GetWhereDataTable, with the result taken
            // as a single DataRow by SQLServerHelper.DataRow.
            string cmdText = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            DataRow result = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, cmdText, sqlParameter);
            return result;
        }
        /// <summary>
        /// 读取表数据
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Returns the raw match count as an int, where isExist reduces the same query to a
            // boolean.
            string cmdText = string.Format("Select count(*) From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            int result = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, cmdText, sqlParameter));
            return result;
        }


        #endregion

        #region Core Query Method

        /// <summary>
        /// 生成试卷(教学部分)
        /// </summary>
        /// <param name="qbType">章节</param>
        /// <param name="type">类型</param>
        /// <param name="number">数量</param>
        /// <returns></returns>
        public DataTable Generation(string qbType, string type, int number)
        {
            // Both filters are optional. The parameters array keeps fixed slots, 0 for cq_tid and
            // 1 for cq_type, and fills each only when its filter is in use.
            string cmdText = null;
            string strWhere = string.Empty;

            SqlParameter[] parameters = new SqlParameter[2];

            // The test compares only against string.Empty, so a null qbType passes it and reaches
            // new Guid, which throws ArgumentNullException.
            if (qbType != string.Empty)//章节
            {
                strWhere = "cq_tid=@cq_tid";

                SqlParameter tid_Param = new SqlParameter("@cq_tid", SqlDbType.UniqueIdentifier, 16);
                // When qbType is not empty it must be Guid text, or new Guid throws
                // FormatException before any query runs.
                tid_Param.Value = new Guid(qbType);
                parameters[0] = tid_Param;
            }
            if (type != string.Empty)//类型
            {
                // Adds AND when the chapter filter is already present. Both set gives
                // "cq_tid=@cq_tid AND cq_type=@cq_type"; type alone gives "cq_type=@cq_type".
                strWhere += strWhere != string.Empty ? " AND cq_type=@cq_type" : "cq_type=@cq_type";

                SqlParameter type_Param = new SqlParameter("@cq_type", SqlDbType.Int, 4);
                // type must be numeric text within Int16 range, or Convert.ToInt16 throws before
                // the query runs; the short is then sent in the Int parameter.
                type_Param.Value = Convert.ToInt16(type);
                parameters[1] = type_Param;
            }

            // The where keyword is added only when at least one filter was set. With both qbType
            // and type empty, questions are drawn from the whole table.
            strWhere = strWhere != string.Empty ? string.Format(" where {0}",strWhere) : string.Empty;

            //随机所有题目
            cmdText = string.Format("Select top {0} cq_id, cq_tid, cq_type, cq_title, cq_number, cq_sort, cq_value  from {1} {2}  order by newid()", number, TableName, strWhere);
            // number is written into the text as TOP n, and ORDER BY NEWID() shuffles the matching
            // rows on every call. So number 10 returns ten random questions, or all matches if
            // fewer exist; a negative number makes SQL Server reject the statement.
            DataTable result = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, cmdText, parameters);
            return result;
        }
        
        /// <summary>
        /// 选择一章节题前几行
        /// </summary>
        /// <param name="chapter"></param>
        /// <param name="top"></param>
        /// <returns></returns>
        public DataTable GetChapterChoiceQuestion(Guid chapter, int top)
        {
            // Every row gets a constant column cq_index equal to 1. The chapter Guid is written
            // into the text in hyphenated form and compared with cq_tid, and top limits the
            // randomly ordered result.
            string cmdText = string.Format("Select top {0} 1 as cq_index, cq_id,cq_type,cq_title,cq_tid From {1} where cq_tid='{2}' Order by NewID() ", top, TableName, chapter);
            DataTable result = SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, cmdText.ToString());
            return result;
        }

        #endregion
    }
}

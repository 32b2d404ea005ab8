/*
 * Reads and writes rows of the SOLLAZO_User table, which holds a u_id key, a display name, a login
 * name and a password. Each method builds one parameterized statement and runs it through
 * SQLServerHelper, either on WebConnection.ConnectionString or on a caller's SqlTransaction.
 * Static column names and *Param factories supply parameters for the generic one-column lookups.
 * login matches a row by user name and by the password after passing it through
 * OE_Common.EncryptString.Encrypt, while Add, Update and CreateDefaultAdmin write u_pass exactly
 * as they receive it. CreateDefaultAdmin updates the credentials of one fixed u_id instead of
 * inserting a row.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OE_DBUtility;//Please add references
namespace OE_DAL
{
	/// <summary>
	/// 数据访问类:SOLLAZO_User
	/// </summary>
	public class SOLLAZO_User_DAL:SqlPagingHandler
	{

        /// <summary>
        /// Substituted into every statement here except CreateDefaultAdmin, whose SQL names the
        /// table literally. Because it is static and writable, a change applies to all instances.
        /// </summary>
        public static string TableName = "SOLLAZO_User";
        public static string u_id = "u_id";
        public static string u_name = "u_name";
        public static string u_user = "u_user";
        public static string u_pass = "u_pass";

        #region SqlParameter
        /// <summary>
        /// Each call returns a new parameter named "@" plus its SourceColumn, which is the pairing
        /// GetWhere* depend on.
        /// </summary>
        public static SqlParameter u_idParam()
        {
            SqlParameter param = new SqlParameter("@u_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "u_id";
            return param;
        }

        public static SqlParameter u_nameParam()
        {
            SqlParameter param = new SqlParameter("@u_name", SqlDbType.NVarChar, 50);
            param.SourceColumn = "u_name";
            return param;
        }

        public static SqlParameter u_userParam()
        {
            SqlParameter param = new SqlParameter("@u_user", SqlDbType.NVarChar, 50);
            param.SourceColumn = "u_user";
            return param;
        }

        public static SqlParameter u_passParam()
        {
            SqlParameter param = new SqlParameter("@u_pass", SqlDbType.NVarChar, 50);
            param.SourceColumn = "u_pass";
            return param;
        }
        #endregion
		#region  BasicMethod

		
		/// <summary>
		/// 增加一条数据
		/// </summary>
        public bool Add(OE_Model.SOLLAZO_User_Model model ,SqlTransaction tran)
		{
			// Inserts one user and returns true when the statement reports an affected row.
			StringBuilder strSql=new StringBuilder();
            strSql.Append(string.Format("insert into {0}(",TableName));
			strSql.Append("u_id,u_name,u_user,u_pass");
			strSql.Append(") values (");
			strSql.Append("@u_id,@u_name,@u_user,@u_pass");
			strSql.Append(") ");

			SqlParameter[] parameters = {
					
					new SqlParameter("@u_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@u_name", SqlDbType.NVarChar,50),
					new SqlParameter("@u_user", SqlDbType.NVarChar,50),
					new SqlParameter("@u_pass", SqlDbType.NVarChar,50)};
            // A Guid.Empty id is sent as SQL NULL. u_pass is stored as given, so only a value
            // already in Encrypt's output form can later match in login.
            parameters[0].Value = model.u_id == Guid.Empty ? DBNull.Value : (object)model.u_id;
			parameters[1].Value = model.u_name;
			parameters[2].Value = model.u_user;
			parameters[3].Value = model.u_pass;

            int result = 0;
            // With a transaction, the insert shares the caller's commit or rollback. With null, it
            // commits at once on its own connection.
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
            // Forwards every part of MyQuery to the inherited PageInfo, which also fills the out
            // count.
            DataTable dt = this.PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if (dt.Rows.Count > 0)
            {
                // Only DefaultView is sorted, and only when the page has rows. dt.Rows stays in
                // the order PageInfo returned.
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
           
        }

         public DataTable QueryData(OE_DBUtility.MyQuery query)
        {
                // The table and columns come entirely from query.ToSql() rather than from
                // TableName.
                string strSql = query.ToSql();
                return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());
        }

        
             


		/// <summary>
		/// 更新一条数据
		/// </summary>
        public bool Update(OE_Model.SOLLAZO_User_Model model ,SqlTransaction tran)
		{
			// Replaces the name, login name and password of the row matching u_id and returns
			// false when no row changed. A Guid.Empty id becomes NULL and matches nothing.
			StringBuilder strSql=new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
			strSql.Append(" u_name = @u_name , ");
			strSql.Append(" u_user = @u_user , ");
			strSql.Append(" u_pass = @u_pass  ");
			strSql.Append(" where u_id=@u_id  ");
			SqlParameter[] parameters = {
					new SqlParameter("@u_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@u_name", SqlDbType.NVarChar,50),
					new SqlParameter("@u_user", SqlDbType.NVarChar,50),
					new SqlParameter("@u_pass", SqlDbType.NVarChar,50)};
			// The password is written unchanged, just as in Add.
			parameters[0].Value = model.u_id == Guid.Empty ? DBNull.Value : (object)model.u_id;
			parameters[1].Value = model.u_name;
			parameters[2].Value = model.u_user;
			parameters[3].Value = model.u_pass;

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
        public DataRow GetDataItem(Guid u_id)
        {
			// Selects the single row with the given u_id, including u_pass, as
			// SQLServerHelper.DataRow returns it.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select u_id, u_name, u_user, u_pass  ");
            strSql.Append(string.Format("  from {0} ", TableName));
			strSql.Append(" where u_id=@u_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@u_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = u_id;

            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
		}


        ///<summary>
        ///批量删除数据
        ///</summary>
        public int DeleteList(string[] keys)
        {
            // Deletes every key inside one transaction and returns how many keys removed a row. A
            // duplicate or missing key adds 0, and an empty array returns 0.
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
                            // new Guid throws on a malformed key, which rolls back the whole
                            // batch, including deletions already done.
                            if (this.DeleteItem(new Guid(key), tran))
                                result++;
                        }

                        tran.Commit(); //提交事务
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            // Rollback errors are ignored so that the exception rethrown is the
                            // original one.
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
            strSql.Append(" where u_id=@u_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@u_id", SqlDbType.UniqueIdentifier,16)			};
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
        /// Passing null makes the delete run on its own connection and commit at once.
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            return DeleteItem(key, null);
        }
        #endregion  BasicMethod
        #region 方法大全

        public bool isExist (string column_Name,SqlParameter param , object value)
        {
        
            // The column name is used both as the column and as the placeholder, so param must be
            // named "@" plus column_Name to bind.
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
            // Both the filter column and the placeholder come from SourceColumn. For example,
            // u_userParam() gives "where u_user=@u_user". Value is set on the caller's parameter
            // object.
            string sql = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Uses the same filter as GetWhereDataTable and returns SQLServerHelper.DataRow's
            // result.
            string sql = string.Format("Select * From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }
        
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Uses the same filter and returns the number of matching rows.
            string sqlCount = string.Format("Select count(*) From {1} where {0}=@{0}", sqlParameter.SourceColumn, TableName);
            sqlParameter.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sqlCount, sqlParameter));
            return count;
        }
        #endregion
         /// <summary>
        /// 登录
       /// </summary>
        public DataRow login(string username,string password) {
            // A row is returned only when both the login name and the stored password match. The
            // name is compared as entered, while the password is compared only after encryption.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select u_id, u_name, u_user, u_pass  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where u_user=@u_user AND u_pass=@u_pass ");
            SqlParameter[] parameters = {
					new SqlParameter("@u_user", SqlDbType.NVarChar,50),
                    new SqlParameter("@u_pass", SqlDbType.NVarChar,100)
            };
            parameters[0].Value = username;
            // The entered password is encrypted with EncryptString.passKey, so it matches only a
            // u_pass that holds that same encrypted text.
            parameters[1].Value = OE_Common.EncryptString.Encrypt(password, OE_Common.EncryptString.passKey);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        public bool CreateDefaultAdmin(string UserName, string Password)
        {
            // This only updates; if no row carries the fixed id, n is 0 and the method returns
            // false. Password is stored as passed, with no call to Encrypt.
            string sql = "Update SOLLAZO_User Set u_user=@u_user, u_pass=@u_pass  Where u_id=@u_id";
            SqlParameter parm1 = new SqlParameter("@u_user", SqlDbType.NVarChar, 50);
            parm1.Value = UserName;
            SqlParameter parm3 = new SqlParameter("@u_pass", SqlDbType.NVarChar, 100);
            parm3.Value = Password;
            SqlParameter parm2 = new SqlParameter("@u_id", SqlDbType.UniqueIdentifier);
            // The target row is identified by this fixed GUID, so only the row that carries it is
            // changed.
            parm2.Value = new Guid("676f22d1-e180-4dc8-8f16-8642fefae455");
            int n = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sql, parm1, parm3, parm2);

            // True when the fixed row existed and was updated.
            return n>0;
        }
                   

	}
}

/*
 * Wraps a SOLLAZO_TestUser_DAL for tu_-prefixed records, holding user names, passwords and dates,
 * and handles the administrator login. Inserts, updates, deletes and queries are forwarded to one
 * DAL instance. Overloads without a transaction pass null, and those with one join a caller's
 * SqlTransaction. DataRowToModel and DataTableToList map rows to SOLLAZO_TestUser_Model with the
 * same NULL and parsing rules. The static members read and clear the encrypted TestUser_Admin
 * cookie and write redirect script into the current ASP.NET response.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using OE_DBUtility;
using OE_Common;
using OE_Model;
using OE_DAL;
namespace OE_BLL
{
	/// <summary>
    /// 数据服务页 对象: SOLLAZO_TestUser_BLL
	/// 以下代码自动生成的辅助类，设计的目的是提高代码的重用性
	/// 任何修改，若能重用则未来的代码修改量将会大大减少
	/// </summary>
    public class SOLLAZO_TestUser_BLL
    {
        /// <summary>
        /// The single DAL object every instance method forwards to.
        /// </summary>
        readonly SOLLAZO_TestUser_DAL service = new SOLLAZO_TestUser_DAL();
        #region 后台操作方法


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(SOLLAZO_TestUser_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(SOLLAZO_TestUser_Model model)
        {
            // Null transaction; use the overload with a SqlTransaction to group this insert with
            // other writes.
            return service.Add(model, null);
        }

        /// <summary>
        /// 排序与翻页
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // count is set by the DAL through the out parameter together with the returned page.
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }
        /// <summary>
        /// 查询相关对象数据
        /// </summary>
        public DataTable Query(MyQuery query)
        {
            return service.QueryData(query);
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        public bool Update(SOLLAZO_TestUser_Model model)
        {
            return service.Update(model, null);
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        public bool Update(SOLLAZO_TestUser_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // No transaction here; the overload below accepts one.
            return service.DeleteItem(key, null);
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        public int DeleteList(string[] keys)
        {
            return service.DeleteList(keys);
        }

        #endregion 后台操作方法
        #region 对象实体转换

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLLAZO_TestUser_Model GetModel(Guid key)
        {
            // Gives null when the DAL returns no row for key.
            return DataRowToModel(service.GetDataItem(key));
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLLAZO_TestUser_Model DataRowToModel(DataRow row)
        {
            SOLLAZO_TestUser_Model model = new SOLLAZO_TestUser_Model();
            if (row != null)
            {
                // ToString on a NULL column gives an empty string, so NULL leaves tu_id unset;
                // other text must be a valid Guid.
                if (row["tu_id"].ToString() != "")
                {
                    model.tu_id = new Guid(row["tu_id"].ToString());
                }
                model.tu_name = row["tu_name"].ToString();
                if (row["tu_index"].ToString() != "")
                {
                    model.tu_index = int.Parse(row["tu_index"].ToString());
                }
                // tu_pass and tu_user are copied as text exactly as the row holds them, NULL
                // becoming an empty string.
                model.tu_pass = row["tu_pass"].ToString();
                model.tu_user = row["tu_user"].ToString();
                if (row["tu_cdate"].ToString() != "")
                {
                    // DateTime.Parse uses the current culture, so the column text must match that
                    // culture's date format.
                    model.tu_cdate = DateTime.Parse(row["tu_cdate"].ToString());
                }
                if (row["tu_udate"].ToString() != "")
                {
                    model.tu_udate = DateTime.Parse(row["tu_udate"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 与数据行的相关列数据赋值给实体相关字段
        /// </summary>
        public List<SOLLAZO_TestUser_Model> DataTableToList(DataTable dt)
        {
            // One model per row in table order with the same rules as DataRowToModel; an empty
            // table gives an empty list.
            List<SOLLAZO_TestUser_Model> modelList = new List<SOLLAZO_TestUser_Model>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_TestUser_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new SOLLAZO_TestUser_Model();
                    if (dt.Rows[n]["tu_id"].ToString() != "")
                    {
                        model.tu_id = new Guid(dt.Rows[n]["tu_id"].ToString());
                    }
                    model.tu_name = dt.Rows[n]["tu_name"].ToString();
                    if (dt.Rows[n]["tu_index"].ToString() != "")
                    {
                        model.tu_index = int.Parse(dt.Rows[n]["tu_index"].ToString());
                    }
                    model.tu_pass = dt.Rows[n]["tu_pass"].ToString();
                    model.tu_user = dt.Rows[n]["tu_user"].ToString();
                    if (dt.Rows[n]["tu_cdate"].ToString() != "")
                    {
                        model.tu_cdate = DateTime.Parse(dt.Rows[n]["tu_cdate"].ToString());
                    }
                    if (dt.Rows[n]["tu_udate"].ToString() != "")
                    {
                        model.tu_udate = DateTime.Parse(dt.Rows[n]["tu_udate"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        #endregion 对象实体转换
        /// <summary>
        /// name, param and value are forwarded unchanged to the DAL.
        /// </summary>
        public bool isExist(string name, SqlParameter param, string value)
        {
            return service.isExist(name, param, value);
        }


        /// <summary>
        /// 按照条件获得相关数据
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, Object value, OperType operType)
        {
            // Condition given as a parameter, value and OperType and passed straight through; the
            // row and count variants take the same triple.
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }

        /// <summary>
        /// 按照条件获得相关数据
        /// </summary>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, Object value, OperType operType)
        {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }
        /// <summary>
        /// 按照条件获得相关数据
        /// </summary>
        public int GetWhereCount(SqlParameter sqlParameter, Object value, OperType operType)
        {
            return service.GetWhereCount(sqlParameter, value, operType);
        }
        #region 用户独有方法
        //检查用户是否登录
        public static bool AdminNotLoginBack()
        {
            // Without a cookie value, back writes a confirm script leading to the admin login page
            // and ends the response; otherwise the method returns true.
            if (!isAdminLogin())
            {
                back(StaticOper.ResolveUrl("~/OE/web/Login/Login.aspx"), true, "你还未登录或登录已超时！");
            }
            else
            {
                return true;
            }
            return false;
        }
        //检查用户会话是否存在
        public static bool isAdminLogin()
        {
            // Any non-empty decrypted value counts as a session; it is not looked up in the
            // database here.
            string userId = CookieEncrypt.GetEncryptedCookieValue(Admin);
            if (userId == null || userId == "")
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        //获取当前登录用户的用户名
        public static string getUser()
        {
            // Returns the decrypted cookie value unchanged; null or empty means no administrator
            // session.
            return CookieEncrypt.GetEncryptedCookieValue(Admin);
        }
        /// <summary>
        /// Cookie name used by isAdminLogin, getUser and AdminExit; it is a writable static, so a
        /// change affects the whole application.
        /// </summary>
        public static string Admin = "TestUser_Admin";

        //用于强制跳转页面，用于用户验证后无法退出当前页面（url 目的页面的路径）
        public static void back(string url, bool confirm, string message)
        {
            string returnValue = null;
            if (confirm)
            {
                // On OK the top window goes to url, on Cancel the current frame does; message is
                // shown with a full-width exclamation mark added.
                returnValue = "<Script Language='JavaScript'>if ( window.confirm('" + message + "！')) { top.location.href='" + url + "' }else{ location.href='" + url + "' } </script>";
            }
            else
                returnValue = "<Script Language='JavaScript'>top.location.href='" + url + "'</script>";
            System.Web.HttpContext.Current.Response.Write(returnValue);
            // Ends the response so nothing after the script reaches the browser.
            System.Web.HttpContext.Current.Response.End();
        }


        //清除用户会话并跳转到登录页面
        public static void AdminExit()
        {
            // Empties the cookie and backdates its expiry by one day so the browser discards it.
            System.Web.HttpContext.Current.Response.Cookies[Admin].Value = "";
            System.Web.HttpContext.Current.Response.Cookies[Admin].Expires = DateTime.Now.AddDays(-1);
            // With confirm false the empty message is unused, and the browser goes straight to the
            // admin login page.
            back(StaticOper.ResolveUrl("~/OE/web/Login/Login.aspx"), false, "");
        }

        /// <summary>
        /// 验证用户登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        public SOLLAZO_TestUser_Model Login(string username, string password)
        {
            // Both arguments go to the DAL's login method; if it returns no row, the result is
            // null.
            return DataRowToModel(this.service.login(username, password));
        }
        #endregion
    }
}

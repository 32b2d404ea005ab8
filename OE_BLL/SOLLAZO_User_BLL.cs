/*
 * Wraps SOLLAZO_User_DAL like the other BLL classes and adds admin sign-in handling for ASP.NET
 * pages. Login maps the DAL's login row to a model. Signed-in state is judged only by whether the
 * encrypted cookie named by Admin holds a value, read through CookieEncrypt. AdminNotLoginBack,
 * AdminExit and back write a script into the current HttpContext response that sends the browser
 * to the login page, then end the response; they therefore need a live web request.
 * CreateDefaultAdmin encrypts the password with EncryptString before passing it to the DAL.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using OE_Model;
using OE_DBUtility;
using OE_Common;
using System.Web;
namespace OE_BLL
{
    /// <summary>
    /// Instance members do data access through the DAL field; the static members work only on the
    /// current HTTP request and cookies.
    /// </summary>
    public class SOLLAZO_User_BLL
    {
         private readonly OE_DAL.SOLLAZO_User_DAL service = new OE_DAL.SOLLAZO_User_DAL();
        /// <summary>
        ///新增
        /// </summary>
         public bool Add(OE_Model.SOLLAZO_User_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
         public bool Add(OE_Model.SOLLAZO_User_Model model)
         {
             return service.Add(model, null);
         }
         /// <summary>
          /// 分页查找
          /// </summary>
          public DataTable PageingQuery(int pageindex, int pagesize, OE_DBUtility.MyQuery query, out int count)
          {
              return service.PageingQuery(pageindex, pagesize, query, out count);
          }
          /// <summary>
          /// 排序查询
          /// </summary>
          /// <param name="query"></param>
          /// <returns></returns>
          public DataTable Query(OE_DBUtility.MyQuery query)
          {
              return service.QueryData(query);
          }
        /// <summary>
        /// 修改
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_User_Model model)
        {
            return service.Update(model, null);
        }
        /// <summary>
        /// 更新
        /// </summary>
        public bool Update(OE_Model.SOLLAZO_User_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }
        /// <summary>
        /// 按主键删除数据
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            return service.DeleteItem(key, null);
        }
        /// <summary>
        /// 按主键删除数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            return service.DeleteList(keys);
        }
        /// <summary>
        /// 得到一个对象1
        /// </summary>
        public OE_Model.SOLLAZO_User_Model GetModel(Guid key)
        {
            // A null row from GetDataItem becomes a null model.
            return DataRowToModel(service.GetDataItem(key));
        }
        /// <summary>
        /// //DataRow 转换成model
        /// </summary>
        public OE_Model.SOLLAZO_User_Model DataRowToModel(DataRow row)
        {
            OE_Model.SOLLAZO_User_Model model;
            if (row != null)
            {
                model = new OE_Model.SOLLAZO_User_Model();
                if (row["u_id"].ToString() != "")
                {
                    model.u_id = new Guid(row["u_id"].ToString());
                }
                model.u_name= row["u_name"].ToString();
                model.u_user= row["u_user"].ToString();
                // The u_pass column is copied as stored, and a database null becomes "".
                model.u_pass= row["u_pass"].ToString();
                return model;
            }
            return null;
        }
        /// <summary>
        /// 数据库到枚举 s
        /// </summary>
        public List<OE_Model.SOLLAZO_User_Model> DataTableToList(DataTable dt)
        {
            List<OE_Model.SOLLAZO_User_Model> modelList = new List<OE_Model.SOLLAZO_User_Model>();
            // Returns an empty list for an empty table; a null dt throws on dt.Rows.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
                {
                    OE_Model.SOLLAZO_User_Model model;
                    for (int n = 0; n < rowsCount; n++)
                    {
                        model = new OE_Model.SOLLAZO_User_Model();
                        // Repeats the DataRowToModel mapping inline, so a column change must be
                        // made in both places.
                        if (dt.Rows[n]["u_id"].ToString() != "")
                        {
                            model.u_id = new Guid(dt.Rows[n]["u_id"].ToString());
                        }
                        model.u_name= dt.Rows[n]["u_name"].ToString();
                        model.u_user= dt.Rows[n]["u_user"].ToString();
                        model.u_pass= dt.Rows[n]["u_pass"].ToString();
                        modelList.Add(model);
                    }
                }
            return modelList;
        }
        /// <summary>
        /// 检测是否存在
        /// </summary>
        /// <param name="name">字段名</param>
        /// <param name="param">字段值sqlparam</param>
        /// <returns></returns>
        public bool isExist(string name, SqlParameter param, string p_name)
        {
            // name, param and p_name go to the DAL unchanged.
            return service.isExist(name, param, p_name);
        }
        /// <summary>
        /// 查询 返回 datatable
        /// </summary>
        /// <param name="sqlParameter">SqlParameter 参数</param>
        /// <param name="value">数据 对象</param>
        /// <param name="operType">OperType 比较符 基本类型 OperType.Null 表示空 项目内使用 DBUtility 中的枚举类型。</param>
        /// <returns>返回 查询的值集合</returns>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }
        /// <summary>
        /// 查询 返回 DataRow
        /// </summary>
        /// <param name="sqlParameter">SqlParameter 参数</param>
        /// <param name="value">数据 对象</param>
        /// <param name="operType">OperType 比较符 基本类型 OperType.Null 表示空 项目内使用 DBUtility 中的枚举类型。</param>
        /// <returns>返回 查询的值 DataRow</returns>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }
        /// <summary>
        /// 查询 返回 数字
        /// </summary>
        /// <param name="sqlParameter">SqlParameter 参数</param>
        /// <param name="value">数据 对象</param>
        /// <param name="operType">OperType 比较符 基本类型 OperType.Null 表示空 项目内使用 DBUtility 中的枚举类型。</param>
        /// <returns>返回 查询的值 数字</returns>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereCount(sqlParameter, value, operType);
        }
        /*----------------------------------------------------------------------------------*/
        public static string Admin = "OE_Admin";
        /// <summary>
        ///登录
        /// </summary>
        public SOLLAZO_User_Model Login(string username, string password)
        {
            // username and password reach the DAL login as given, and a null row from it becomes a
            // null model.
            return DataRowToModel(service.login(username, password));
        }
        /// <summary>
        /// 访问后台页面是否验证
        /// </summary>
        public static bool AdminNotLoginBack()
        {
            // Returns true without touching the response when a signed-in cookie is found.
            if (!isAdminLogin())
            {
                // Writes a confirm prompt saying the user is not logged in or the session has
                // timed out, then sends the browser to the login page and ends the response.
                back(StaticOper.ResolveUrl("~/OE/login/SysLogin.aspx"), true, "你还未登录或登录已超时！");
                return false;
            }
            return true;
        }

        public static bool isAdminLogin()
        {
            // The cookie name comes from the static Admin field, which AdminExit and getUser also
            // use.
            string value = CookieEncrypt.GetEncryptedCookieValue(SOLLAZO_User_BLL.Admin);
            // Null or empty counts as not signed in, and any other value counts as signed in; the
            // value is not compared with a user here.
            if (value != null && value != "")
            {
                return true;
            }
            return false;
        }

        public static string getUser()
        {
            // The value may be null or empty when no admin is signed in; callers can test
            // isAdminLogin first.
            return CookieEncrypt.GetEncryptedCookieValue(SOLLAZO_User_BLL.Admin);
        }

        public static void back(string url, bool confirm, string message)
        {
            string back = null;
            if (confirm)
            {
                // With confirm, the browser shows the message with a full-width exclamation mark
                // appended, and both answers go to url: OK through top.location for the whole
                // window, Cancel through the current frame's location.
                back = "<Script Language='JavaScript'>if ( window.confirm('" + message + "！')) { top.location.href='" + url + "' }else{ location.href='" + url + "' } </script>";
            }
            else
                back = "<Script Language='JavaScript'>top.location.href='" + url + "'</script>";

            // Written into the current response, so this needs HttpContext.Current to be set.
            HttpContext.Current.Response.Write(back);

            // Response.End stops the page after the script, so page code after a call to back does
            // not run; on .NET Framework it does this by throwing ThreadAbortException.
            HttpContext.Current.Response.End();

        }
        /// <summary>
        /// 退出登录，转到登录页面
        /// </summary>
        public static void AdminExit()
        {
            // Clearing the value affects the cookie sent with this response.
            HttpContext.Current.Response.Cookies[SOLLAZO_User_BLL.Admin].Value = "";
            // An expiry one day in the past makes the browser drop the cookie, so isAdminLogin on
            // later requests finds no value.
            HttpContext.Current.Response.Cookies[SOLLAZO_User_BLL.Admin].Expires = DateTime.Now.AddDays(-1);
            // confirm is false, so the empty message is never shown and the top window goes
            // straight to the login page.
            back(StaticOper.ResolveUrl("~/OE/login/SysLogin.aspx"), false, "");
        }


        /// <summary>
        /// 创建默认的admin
        /// </summary>
        public bool CreateDefaultAdmin(string UserName, string Password)
        {
            // Only the password is encrypted, with EncryptString.passKey; UserName is passed to
            // the DAL as given.
            return service.CreateDefaultAdmin(UserName, EncryptString.Encrypt(Password, EncryptString.passKey));
        }
    }
}

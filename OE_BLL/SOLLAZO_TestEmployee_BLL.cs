/*
 * Manages records of examinees: mapping their rows to models, resetting their results, storing
 * submitted answer sheets, and tracking the examinee login cookie. Plain inserts, updates and
 * queries go to one shared SOLLAZO_TestEmployee_DAL. DeleteItem(Guid) and DeleteList instead open
 * their own SqlConnection and transaction to zero a record's score fields and remove its answers
 * through SOLLAZO_ChoiceQuestion_Result_BLL, committing both together. setTestResult writes a JSON
 * answer sheet as question-result and option-result rows in one transaction. The static members
 * read, check and clear the encrypted emp_Login cookie and write redirect script into the current
 * ASP.NET response.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using OE_DBUtility;
using OE_Common;
using Jayrock.Json;
using OE_DAL;
using OE_Model;
namespace OE_BLL
{
	/// <summary>
    /// 数据服务页 对象: SOLLAZO_TestEmployee_BLL
	/// 以下代码自动生成的辅助类，设计的目的是提高代码的重用性
	/// 任何修改，若能重用则未来的代码修改量将会大大减少
	/// </summary>
    public class SOLLAZO_TestEmployee_BLL
    {
        /// <summary>
        /// Used by the pass-through methods; the transactional methods below create their own BLL
        /// instance and connection as well.
        /// </summary>
        readonly SOLLAZO_TestEmployee_DAL service = new SOLLAZO_TestEmployee_DAL();
        #region 后台操作方法


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(SOLLAZO_TestEmployee_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(SOLLAZO_TestEmployee_Model model)
        {
            // No transaction is passed; use the two-argument overload to group this insert with
            // other writes.
            return service.Add(model, null);
        }

        /// <summary>
        /// 排序与翻页
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // The DAL sets count through the out parameter together with the returned page.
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
        public bool Update(SOLLAZO_TestEmployee_Model model)
        {
            // Null transaction, as in Add(model).
            return service.Update(model, null);
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        public bool Update(SOLLAZO_TestEmployee_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // This overload keeps the record: it resets the exam totals and removes the examinee's
            // answer rows, both under one transaction opened here. DeleteEmployee is the path that
            // goes to the DAL's delete.
            SqlConnection conn = new SqlConnection(WebConnection.ConnectionString);
            try
            {
                conn.Open();
                // The transaction belongs to this connection, so every write that takes tran must
                // use this same connection.
                SqlTransaction tran = conn.BeginTransaction();
                SOLLAZO_TestEmployee_BLL bll = new SOLLAZO_TestEmployee_BLL();
                // The record is read through GetModel, which takes no transaction, before any
                // write in this transaction.
                SOLLAZO_TestEmployee_Model model = bll.GetModel(key);
                //清空考试信息
                model.tr_sum = 0;
                model.tr_correct = 0;
                model.tr_error = 0;
                model.tr_score = 0;
                model.tr_isComplete = false;
                // Only a successful update leads on to removing answers and committing; a false
                // result rolls the transaction back.
                bool ret = bll.Update(model, tran);
               
                if (ret)
                {
                    //删除学员答题信息
                    SOLLAZO_ChoiceQuestion_Result_BLL cqr_bll = new SOLLAZO_ChoiceQuestion_Result_BLL();
                    // Runs inside the same transaction as the reset, so the score reset and the
                    // answer removal commit together.
                    cqr_bll.RemoveEmpAll(key, tran);

                    tran.Commit();
                    return true;
                }
                else
                {
                    tran.Rollback();
                    return false;
                }
            }
            finally
            {
                // Runs on every exit, including the early returns and exceptions, so the
                // connection is always disposed; an exception skips both Commit and Rollback.
                if (conn != null)
                {
                    conn.Dispose();
                }
            }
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
            // All keys share one transaction: every reset and answer removal commits together, or
            // the first failed update rolls everything back and returns 0. Example: keys A, B, C
            // where B's update fails gives 0 and A's reset is undone; if all three succeed the
            // result is 3.
            int count = 0;
            SqlConnection conn = new SqlConnection(WebConnection.ConnectionString);
            try
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                SOLLAZO_TestEmployee_BLL bll = new SOLLAZO_TestEmployee_BLL();
                foreach (string key in keys)
                {

                    // new Guid throws FormatException on a malformed key, which leaves the method
                    // without committing.
                    Guid tr_id = new Guid(key);
                    SOLLAZO_TestEmployee_Model model = bll.GetModel(tr_id);
                    //清空考试信息
                    model.tr_sum = 0;
                    model.tr_correct = 0;
                    model.tr_error = 0;
                    model.tr_score = 0;
                    model.tr_isComplete = false;
                    bool ret = bll.Update(model, tran);

                    if (ret)
                    {
                        //删除学员答题信息
                        SOLLAZO_ChoiceQuestion_Result_BLL cqr_bll = new SOLLAZO_ChoiceQuestion_Result_BLL();
                        cqr_bll.RemoveEmpAll(tr_id, tran);
                        // count only rises for keys whose update succeeded, and with any failure
                        // the method returns 0, so a committed result always equals keys.Length.
                        count++;
                    }
                    else
                    {
                        tran.Rollback();
                        return 0;
                    }
                }
                // Commit happens once, after the whole loop; with an empty array it commits
                // nothing and returns 0.
                tran.Commit();
                return count;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Dispose();
                }
            }
        }

        #endregion 后台操作方法
        #region 对象实体转换

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLLAZO_TestEmployee_Model GetModel(Guid key)
        {
            // Gives null when the DAL returns no row for key.
            return DataRowToModel(service.GetDataItem(key));
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public SOLLAZO_TestEmployee_Model DataRowToModel(DataRow row)
        {
            SOLLAZO_TestEmployee_Model model = new SOLLAZO_TestEmployee_Model();
            if (row != null)
            {
                // A NULL column reads as an empty string through ToString, so NULL leaves the
                // field at the new model's value; non-empty text must be a valid Guid.
                if (row["tr_id"].ToString() != "")
                {
                    model.tr_id = new Guid(row["tr_id"].ToString());
                }
                if (row["tr_tiid"].ToString() != "")
                {
                    model.tr_tiid = new Guid(row["tr_tiid"].ToString());
                }
                // Text columns are copied directly; NULL turns into an empty string.
                model.tr_name = row["tr_name"].ToString();
                model.tr_sex = row["tr_sex"].ToString();
                model.tr_idnumber = row["tr_idnumber"].ToString();
                model.tr_tnumber = row["tr_tnumber"].ToString();
                if (row["tr_correct"].ToString() != "")
                {
                    model.tr_correct = int.Parse(row["tr_correct"].ToString());
                }
                if (row["tr_error"].ToString() != "")
                {
                    model.tr_error = int.Parse(row["tr_error"].ToString());
                }
                if (row["tr_sum"].ToString() != "")
                {
                    // tr_sum and tr_score are parsed as decimal, whereas tr_correct and tr_error
                    // use int.Parse.
                    model.tr_sum = decimal.Parse(row["tr_sum"].ToString());
                }
                if (row["tr_score"].ToString() != "")
                {
                    model.tr_score = decimal.Parse(row["tr_score"].ToString());
                }
                if (row["tr_isComplete"].ToString() != "")
                {
                    // Accepts "1" or "true" in any letter case as true, matching how a boolean
                    // column prints through ToString. For example "True" gives true, and "0" or
                    // "False" gives false. A NULL skips the whole block.
                    if ((row["tr_isComplete"].ToString() == "1") || (row["tr_isComplete"].ToString().ToLower() == "true"))
                    {
                        model.tr_isComplete = true;
                    }
                    else
                    {
                        model.tr_isComplete = false;
                    }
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
        public List<SOLLAZO_TestEmployee_Model> DataTableToList(DataTable dt)
        {
            // One model per row in table order, using the same rules as DataRowToModel; an empty
            // table gives an empty list.
            List<SOLLAZO_TestEmployee_Model> modelList = new List<SOLLAZO_TestEmployee_Model>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                SOLLAZO_TestEmployee_Model model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new SOLLAZO_TestEmployee_Model();
                    if (dt.Rows[n]["tr_id"].ToString() != "")
                    {
                        model.tr_id = new Guid(dt.Rows[n]["tr_id"].ToString());
                    }
                    if (dt.Rows[n]["tr_tiid"].ToString() != "")
                    {
                        model.tr_tiid = new Guid(dt.Rows[n]["tr_tiid"].ToString());
                    }
                    model.tr_name = dt.Rows[n]["tr_name"].ToString();
                    model.tr_sex = dt.Rows[n]["tr_sex"].ToString();
                    model.tr_idnumber = dt.Rows[n]["tr_idnumber"].ToString();
                    model.tr_tnumber = dt.Rows[n]["tr_tnumber"].ToString();
                    if (dt.Rows[n]["tr_correct"].ToString() != "")
                    {
                        model.tr_correct = int.Parse(dt.Rows[n]["tr_correct"].ToString());
                    }
                    if (dt.Rows[n]["tr_error"].ToString() != "")
                    {
                        model.tr_error = int.Parse(dt.Rows[n]["tr_error"].ToString());
                    }
                    if (dt.Rows[n]["tr_sum"].ToString() != "")
                    {
                        model.tr_sum = decimal.Parse(dt.Rows[n]["tr_sum"].ToString());
                    }
                    if (dt.Rows[n]["tr_score"].ToString() != "")
                    {
                        model.tr_score = decimal.Parse(dt.Rows[n]["tr_score"].ToString());
                    }
                    if (dt.Rows[n]["tr_isComplete"].ToString() != "")
                    {
                        if ((dt.Rows[n]["tr_isComplete"].ToString() == "1") || (dt.Rows[n]["tr_isComplete"].ToString().ToLower() == "true"))
                        {
                            model.tr_isComplete = true;
                        }
                        else
                        {
                            model.tr_isComplete = false;
                        }
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        #endregion 对象实体转换
        /// <summary>
        /// All three arguments go to the DAL unchanged.
        /// </summary>
        public bool isExist(string name, SqlParameter param, string p_name)
        {
            return service.isExist(name, param, p_name);
        }


        /// <summary>
        /// 按照条件获得相关数据
        /// </summary>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, Object value, OperType operType)
        {
            // Condition given as a parameter, value and OperType, forwarded as-is; the row and
            // count variants below work the same way.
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
        #region 学员登录方法
        /// <summary>
        /// 学员登录
        /// </summary>
        /// <param name="number">学号</param>
        public SOLLAZO_TestEmployee_Model Login(string number)
        {
            // When the DAL returns no row for number, the result is null, the same as GetModel.
            return DataRowToModel(this.service.Login(number));
        }
        //必须保证当前登录的账户一定存在，程序中不要单独添加一个学员Cookie

        public static bool EmployeeNotLoginBack()
        {
            // Without a login cookie value, back writes a confirm script that sends the browser to
            // the examinee login page and ends the response; with one, this returns true.
            if (!isEmployeeLogin())
            {
                back(StaticOper.ResolveUrl("~/OE/empLogin/login.aspx"), true, "你还未登录或登录已超时！");
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any non-empty decrypted cookie value counts as logged in; nothing here checks the value
        /// against the database.
        /// </summary>
        public static bool isEmployeeLogin()
        {
            string no = CookieEncrypt.GetEncryptedCookieValue(employee);
            if (no == null || no == "")
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        public static string getEmployee()
        {
            // Returns the decrypted value as stored; null or empty means no examinee is logged in.
            return CookieEncrypt.GetEncryptedCookieValue(employee);
        }

        /// <summary>
        /// Cookie name read by isEmployeeLogin and getEmployee and cleared by EmployeeExit; being a
        /// non-readonly static, a change affects every later request in the application.
        /// </summary>
        public static string employee = "emp_Login";


        /// <summary>
        /// With confirm, the script shows message followed by a full-width exclamation mark and
        /// navigates the top window to url on OK, or the current frame on Cancel. Without confirm,
        /// message is not used and the top window goes to url directly.
        /// </summary>
        public static void back(string url, bool confirm, string message)
        {
            string returnValue = null;
            if (confirm)
            {
                returnValue = "<Script Language='JavaScript'>if ( window.confirm('" + message + "！')) { top.location.href='" + url + "' }else{ location.href='" + url + "' } </script>";
            }
            else
                returnValue = "<Script Language='JavaScript'>top.location.href='" + url + "'</script>";
            // Response.End stops the rest of the page after the script is written, so code after a
            // call to back does not run normally.
            System.Web.HttpContext.Current.Response.Write(returnValue);
            System.Web.HttpContext.Current.Response.End();
        }




        public static void EmployeeExit()
        {
            // The cookie is emptied and given an expiry one day in the past so the browser drops
            // it; unlike AdminExit, no redirect is written here.
            System.Web.HttpContext.Current.Response.Cookies[employee].Value = "";
            System.Web.HttpContext.Current.Response.Cookies[employee].Expires = DateTime.Now.AddDays(-1);
        }

        #endregion

        #region 学生提交考卷方法
        /// <summary>
        /// 提交试卷
        /// </summary>
        /// <param name="TestResult">答题结果</param>
        /// <param name="empID">学员ID</param>
        /// <returns></returns>
        public bool setTestResult(JsonArray TestResult, Guid empID)
        {
            //创建插入，保存 题号、用户、结果
            SOLLAZO_ChoiceQuestion_Result_BLL cq_bll = new SOLLAZO_ChoiceQuestion_Result_BLL();
            // Both BLL objects receive the same trans on each Add, so every row written here
            // commits or rolls back as a unit.
            SOLLAZO_Option_Result_BLL oR_bll = new SOLLAZO_Option_Result_BLL();
            SqlConnection conn = new SqlConnection(WebConnection.ConnectionString);
            try
            {
                conn.Open();
                // The transaction comes from this connection, so the writes below use trans and
                // not separate connections.
                SqlTransaction trans = conn.BeginTransaction();
                for (int i = 0; i < TestResult.Count; i++)//Obj遍历选择题目列表
                {
                    // Each element must be an object with a "cq" question id and an "ol" array of
                    // option objects, each holding an "o" id and an "a" flag. For example, one
                    // question with two options gives one question-result row and two
                    // option-result rows.
                    JsonObject obj = TestResult[i] as JsonObject;
                    SOLLAZO_ChoiceQuestion_Result_Model cqr_model = new SOLLAZO_ChoiceQuestion_Result_Model();
                    // The id is made here so the option rows below can reference this question row
                    // before anything is committed.
                    cqr_model.cqr_id = Guid.NewGuid();
                    cqr_model.cqr_trid = empID;
                    cqr_model.cqr_cqcid = new Guid(obj["cq"].ToString());
                    //数据库事务处理

                    if (!cq_bll.Add(cqr_model, trans))
                    {
                        //回滚
                        trans.Rollback();
                        return false;
                    }
                    //题目添加 转 添加选项
                    SOLLAZO_Option_Result_Model oR_Model = new SOLLAZO_Option_Result_Model();
                    // The options for the current question; each one becomes a row linked to
                    // cqr_model.cqr_id.
                    JsonArray option_List = obj["ol"] as JsonArray;
                    for (int j = 0; j < option_List.Count; j++)
                    {
                        JsonObject optionObj = option_List[j] as JsonObject;
                        // One option model is reused across the loop; each pass reassigns every
                        // field, including a new or_id, before Add.
                        oR_Model.or_id = Guid.NewGuid();
                        oR_Model.or_cqrid = cqr_model.cqr_id;
                        oR_Model.or_ocid = new Guid(optionObj["o"].ToString());
                        // Convert.ToBoolean on a string accepts "True" or "False" in any letter
                        // case and throws FormatException on other text such as "1".
                        oR_Model.or_answer =Convert.ToBoolean( optionObj["a"].ToString());
                        if (!oR_bll.Add(oR_Model, trans))
                        {
                            trans.Rollback();
                            return false;
                        }
                    }
                }

                // Commit runs only after every question and option was added; any failed Add
                // returned false earlier after a rollback.
                trans.Commit();
            }
            finally
            {
                if (conn != null)
                {
                    conn.Dispose();
                }
            }
            // Reached after a commit, including when the array is empty and nothing was written.
            return true;

        }
        #endregion

        #region 判断是否完成完成考试，进去前是否验证
        /// <summary>
        /// 判断是否完成考试
        /// </summary>
        /// <param name="empid">学员ID</param>
        /// <returns></returns>
        public bool isComplete(Guid empid)
        {
            SOLLAZO_TestEmployee_Model empModel = GetModel(empid);
            // Reads the stored completion flag from the record loaded by GetModel.
            return empModel.tr_isComplete;
        }
        #endregion


        public bool DeleteEmployee(Guid guid)
        {
            // Calls the DAL's one-argument DeleteItem directly and bypasses the reset-and-remove
            // steps of DeleteItem(Guid) above.
            return this.service.DeleteItem(guid);
        }

        public int DeleteEmployeeList(string[] list)
        {
            // Hands the string keys to the DAL's DeleteList and returns its count, without the
            // per-key reset done by DeleteList above.
            return this.service.DeleteList(list);
        }
    }
}

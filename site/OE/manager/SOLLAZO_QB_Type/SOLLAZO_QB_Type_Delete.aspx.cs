/*
 * Handles delete requests for question-bank type records and answers with a JSON object whose
 * "state" is 1 on success or -1 on failure and whose "data" holds a message or a count.
 * SOLLAZO_User_BLL.AdminNotLoginBack is called before either request is read. A deleteKey request
 * deletes one record, and a deleteList request deletes a comma-separated batch. SQL error 547 gets
 * its own message; every other failure gets a generic one.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OE_BLL;
using Jayrock.Json;


public partial class OE_manager_SOLLAZO_QB_Type_SOLLAZO_QB_Type_Delete : System.Web.UI.Page
{
    /// <summary>
    /// 页面加载方法
    /// </summary>
    /// <param name="sender">对象</param>
    /// <param name="e">传参对象</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_User_BLL.AdminNotLoginBack();
        if (Request["deleteKey"] != null)// 删除一项
        {
            SOLLAZO_QB_Type_BLL bll = new SOLLAZO_QB_Type_BLL();
            JsonObject jsonInfo = new JsonObject();
            try
            {
                // A malformed key makes the Guid constructor throw, so it lands in the catch and
                // gets the generic failure message.
                bool isSucceed = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));  // 调用删除方法  
                if (isSucceed)
                {
                    jsonInfo.Accumulate("state", 1);
                    jsonInfo.Accumulate("data", "已删除该项!");
                }
                else
                {
                    jsonInfo.Accumulate("state", -1);
                    jsonInfo.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception ex)
            {
                jsonInfo.Accumulate("state", -1);
                // Only a foreign key conflict (error 547) means that questions still use the chapter.
                jsonInfo.Accumulate("data", ex is SqlException && ((SqlException)ex).Number == 547 ? " 当前章节中存在关联的题目 无法删除！" : "删除操作失败！");
            }
            Response.Write(jsonInfo.ToString());
            Response.End();
            // Returning here keeps a request that carries both parameters from also running the
            // batch branch.
            return;
        }
        if (Request["deleteList"] != null)// 删除多项
        {
            SOLLAZO_QB_Type_BLL bll = new SOLLAZO_QB_Type_BLL();
            JsonObject jsonInfo = new JsonObject();
            string pKeys = Request["deleteList"].ToString().Trim(); // 先获取参数列表
            if (pKeys.Trim() == String.Empty)// 判断参数 是否符合规范
            {
                jsonInfo.Accumulate("state", -1);
                jsonInfo.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // Empty entries survive the split: "a,,b" gives three entries, and the blank
                    // one is still passed to DeleteList.
                    string[] keyList = pKeys.Split(','); // 分割参数
                    foreach (string key in keyList)
                    {
                        if (key.Trim().Length > 0)
                        {
                            // The result is discarded; this only makes any invalid entry throw
                            // before DeleteList runs, so nothing is deleted.
                            new Guid(key); // 每一项须为有效的主键
                        }
                    }
                    int count = bll.DeleteList(keyList); // 调用批量删除方法
                    jsonInfo.Accumulate("state", 1);
                    // The count from DeleteList is returned instead of a message.
                    jsonInfo.Accumulate("data", count);
                }
                catch (Exception ex)
                {
                    jsonInfo.Accumulate("state", -1);
                    jsonInfo.Accumulate("data", ex is SqlException && ((SqlException)ex).Number == 547 ? "当前章节中存在关联的题目 无法删除！" : "删除操作失败！");
                }
            }
            Response.Write(jsonInfo.ToString());
            Response.End();
        }
    }

}

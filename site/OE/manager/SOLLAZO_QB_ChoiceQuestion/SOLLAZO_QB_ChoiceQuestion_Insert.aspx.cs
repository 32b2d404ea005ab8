/*
 * Handles an admin's request to add a choice question. After the login check, if the request
 * carries type, title, chapter and the option list, the code validates them, builds a question
 * record and passes it with the parsed options to the business layer. It then writes a JSON reply
 * holding state and data and ends the response. Otherwise the page renders normally, and bindGrade
 * supplies grade option text to it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.IO;

using Jayrock.Json;
using Jayrock.Json.Conversion;

using OE_Model;
using OE_BLL;
using OE_Common;

public partial class OE_manager_SOLLAZO_QB_ChoiceQuestion_SOLLAZO_QB_ChoiceQuestion_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before any parameter is read, so the save path is reached only after the admin
        // login check.
        OE_BLL.SOLLAZO_User_BLL.AdminNotLoginBack();
        if (Request["Type"] != null && Request["title"] != null && Request["chpater"] != null && Request["hfoption"] != null)
        {
            string type = Request["type"].ToString();
            string title = Request["title"].ToString();
            string option = Request["hfoption"].ToString();
            string chapter = Request["chpater"].ToString();

            int sort = 1000;
            string strSort = Request["cq_sort"].ToString();
            // int.TryParse writes 0 to sort when cq_sort is not a number, so 1000 is set again.
            if (!int.TryParse(strSort,out sort))
                sort = 1000;

            JsonObject json = new JsonObject();
            // Save fills json in place and always adds exactly one state/data pair: -1 for
            // rejection or failure, 1 for success.
            Save(chapter, type, title, sort, option, json);
            Response.Write(json);
            // Ending here keeps the page markup out of the JSON reply.
            Response.End();
        }        
    }

    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="type"></param>
    /// <param name="title"></param>
    /// <param name="sort"></param>
    /// <param name="option"></param>
    /// <param name="json"></param>
    private void Save(string chapter, string type, string title, int sort, string option, JsonObject json)
    {
        #region 判断参数是否有效
        // Options are checked before chapter, so a request missing both reports only the missing
        // options.
        if (option.Trim() == string.Empty)
        {
            json.Accumulate("state", -1);
            json.Accumulate("data", "错误 没有题目的选项！");
            return;
        }

        if (chapter.Trim() == string.Empty)
        {
            json.Accumulate("state", -1);
            json.Accumulate("data", "错误 请选择题目章节！");
            return;
        } 
        #endregion

        #region 获取参数

        // Convert.ToInt32 and the Guid constructor throw on text that is not a number or GUID, and
        // then no state/data pair is written.
        int questionType = Convert.ToInt32(type);
        Guid chapterId = new Guid(chapter);

        
        JsonArray jsonArr = new JsonArray();
        // The option text is parsed as a JSON array whose elements carry "v" and "a" keys; the
        // whole array goes to Add together with the model.
        jsonArr.Import(new JsonTextReader(new StringReader(option)));

        for (int i = 0; i < jsonArr.Count; i++)
        {
            JsonObject jsonObj = jsonArr[i] as JsonObject;
            string v = jsonObj["v"].ToString();
            string a = jsonObj["a"].ToString();
        }
        #endregion

        #region 创建插入记录

        OE_Model.SOLLAZO_QB_ChoiceQuestion_Model model = new OE_Model.SOLLAZO_QB_ChoiceQuestion_Model();
        OE_BLL.SOLLAZO_QB_ChoiceQuestion_BLL bll = new OE_BLL.SOLLAZO_QB_ChoiceQuestion_BLL();

        // A new GUID for each call means repeated submissions create separate records; number and
        // value start at 0.
        model.cq_id = Guid.NewGuid();
        model.cq_tid = chapterId;
        model.cq_type = questionType;
        model.cq_title = title;
        model.cq_number = 0;
        model.cq_value = 0;
        model.cq_sort = sort;

        // Add's result decides the reply: true gives state 1, false gives state -1.
        bool isSaved = bll.Add(model, jsonArr);
        if (isSaved)
        {           
            json.Accumulate("state", 1);
            json.Accumulate("data", "正确的选项!");
        }
        else
        {
            json.Accumulate("state", -1);
            json.Accumulate("data", "保存失败啦");
        }
        #endregion
    }

    /// <summary>
    /// Fills a StringBuilder from the table that GetOption returns, using StaticOper.FillSBDWList,
    /// and returns the resulting text.
    /// </summary>
    public string bindGrade()
    {
        StringBuilder sb = new StringBuilder();
        SOLLAZO_Grade_BLL gradeBLL = new OE_BLL.SOLLAZO_Grade_BLL();
        DataTable dt = gradeBLL.GetOption();

        StaticOper.FillSBDWList(dt, sb, true);
        return sb.ToString(); 
    }
}

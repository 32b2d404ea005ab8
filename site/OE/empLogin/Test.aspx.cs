/*
 * Shows a logged-in employee their test and grades the answers they submit. On first load,
 * Page_Load looks up the employee and their test item, fills the labels and stores both ids in
 * ViewState. btnSubmit_Click reads those ids back, so it depends on that first load. On submit,
 * the answers in the Result hidden field are parsed as a JSON array and saved through
 * setTestResult. They are then checked against the option rows from getResultOption, and the
 * employee record is updated with the counts and totals, marked complete, and the user is sent to
 * login.aspx.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OE_BLL;
using OE_Model;
using OE_Common;
using System.IO;
using Jayrock.Json;

public partial class OE_empLogin_Test : System.Web.UI.Page
{
    /// <summary>
    /// Set from ti_time only on the first load; on a postback it keeps its default of 0.
    /// </summary>
    public int time;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            //判断已经登录的人员是否退出
            SOLLAZO_TestEmployee_BLL.EmployeeNotLoginBack();

            SOLLAZO_TestEmployee_BLL testEmp = new SOLLAZO_TestEmployee_BLL();
            // getEmployee must return a string in Guid format, or the Guid constructor throws.
            SOLLAZO_TestEmployee_Model testEmpModel = testEmp.GetModel(new Guid(SOLLAZO_TestEmployee_BLL.getEmployee()));

            SOLLAZO_TestItem_BLL testItem = new SOLLAZO_TestItem_BLL();
            SOLLAZO_TestItem_Model testItemModel = testItem.GetModel(testEmpModel.tr_tiid);

            this.txtTestName.Text = testItemModel.ti_name;

            this.labti_pass.Text = testItemModel.ti_pass.ToString();
            this.labti_time.Text = testItemModel.ti_time.ToString();
            this.labempName.Text = testEmpModel.tr_name;
            this.labtr_tnumber.Text = testEmpModel.tr_tnumber;

            time = testItemModel.ti_time;

            SOLLAZO_ChoiceQuestion_Copy_BLL cqc_Bll = new SOLLAZO_ChoiceQuestion_Copy_BLL();
            labSum.Text = cqc_Bll.getSumValue(testItemModel.ti_id).ToString("0.0");

            // These ids let the submit handler reload the same employee and test on a postback.
            ViewState["empID"] = testEmpModel.tr_id.ToString();
            ViewState["tiid"] = testItemModel.ti_id.ToString();
        }
    }
    protected void btnback_Click(object sender, EventArgs e)
    {
        Response.Redirect("login.aspx");
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        SOLLAZO_TestEmployee_BLL testEmp_Bll = new SOLLAZO_TestEmployee_BLL();
        Guid empID = new Guid(ViewState["empID"].ToString());
        SOLLAZO_TestEmployee_Model testEmp_Model = testEmp_Bll.GetModel(empID);

        // A submission is refused when the record no longer loads or is already complete, so a
        // second submit cannot overwrite the stored score.
        if (testEmp_Model == null)
        {
            StaticOper.MessagePop(this, "您已取消参考资格 无法交卷！");
            return;
        }
        if (testEmp_Model.tr_isComplete == true)
        {
            StaticOper.MessagePop(this, "你已完成考试无法再次交卷！");
            return;
        }


        string value = Result.Value;
        JsonArray arr = new JsonArray();
        // Each element is expected to be an object with a "cq" question id and an "ol" list of
        // entries, each holding an option id "o" and a chosen flag "a".
        arr.Import(new JsonTextReader(new StringReader(value)));

        bool istrue = testEmp_Bll.setTestResult(arr, empID);

        if (istrue)
        {
            //获得试题答案
            SOLLAZO_Option_Copy_BLL option = new SOLLAZO_Option_Copy_BLL();
            DataTable ctable = option.getResultOption(new Guid(ViewState["tiid"].ToString()));

            bool isRight = true;

            int correctnum = 0;
            int errornum = 0;
            float sum = 0;
            float correctSum = 0;
            // Each question of the test is judged once, over all of its own options; an option
            // that the answer leaves out counts as not chosen.
            List<string> judged = new List<string>();
            for (int i = 0; i < arr.Count; i++)
            {
                JsonObject job = arr[i] as JsonObject;
                JsonArray jarr = job["ol"] as JsonArray;
                // Single quotes are doubled so the id stays inside the filter's string literal;
                // row then holds every option row of that question.
                DataRow[] row = ctable.Select(string.Format("oc_cpid='{0}'", job["cq"].ToString().Replace("'", "''")));
                if (row.Length == 0 || judged.Contains(row[0]["oc_cpid"].ToString()))
                    continue;
                judged.Add(row[0]["oc_cpid"].ToString());
                for (int j = 0; j < row.Length; j++)
                {
                    bool answer = false;
                    // Example: option A is correct and option B is not; the answer marks A true
                    // and omits B, so B stays false and the question counts as right. If an option
                    // id appears twice, the later entry wins.
                    for (int k = 0; k < jarr.Count; k++)
                    {
                        JsonObject jobo = jarr[k] as JsonObject;
                        string optionid = jobo["o"].ToString();
                        if (string.Equals(optionid, row[j]["oc_id"].ToString(), StringComparison.OrdinalIgnoreCase))
                            answer = System.Convert.ToBoolean(jobo["a"].ToString().ToLower());
                    }

                    bool correctAnswer = System.Convert.ToBoolean(row[j]["oc_answer"].ToString());

                    if (correctAnswer != answer)
                    {
                        isRight = false;
                        break;
                    }
                }
                if (isRight)
                {
                    correctnum++;
                    // The question's value comes from its first option row, so every row of one
                    // question is expected to carry the same cqc_value.
                    correctSum += float.Parse(row[0]["cqc_value"].ToString());
                }
                else
                {
                    errornum++;
                }

                sum += float.Parse(row[0]["cqc_value"].ToString());
                // The flag is reset here because a mismatch leaves it false for the next question.
                isRight = true;
            }
            // A question of the test that the answer leaves out counts as wrong.
            foreach (DataRow orow in ctable.Rows)
            {
                if (judged.Contains(orow["oc_cpid"].ToString()))
                    continue;
                judged.Add(orow["oc_cpid"].ToString());
                errornum++;
                sum += float.Parse(orow["cqc_value"].ToString());
            }

            // The record is reloaded after setTestResult, so the update starts from the stored
            // state as it now stands.
            testEmp_Model = testEmp_Bll.GetModel(empID);
            testEmp_Model.tr_sum = System.Convert.ToDecimal(sum);
            testEmp_Model.tr_correct = correctnum;
            testEmp_Model.tr_error = errornum;
            testEmp_Model.tr_score = System.Convert.ToDecimal(correctSum);
            testEmp_Model.tr_isComplete = true;

            // If Update returns false, the employee is not logged out and no message is shown.
            bool isUpdate = testEmp_Bll.Update(testEmp_Model);
            if (isUpdate)
            {
                SOLLAZO_TestEmployee_BLL.EmployeeExit();
                MessageBox.ShowAndRedirect(this.Page, "您已成功交卷！", "login.aspx");
            }
           
        }
    }
}

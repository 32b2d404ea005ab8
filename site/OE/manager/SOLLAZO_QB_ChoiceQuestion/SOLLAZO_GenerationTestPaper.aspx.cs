/*
 * Lets an administrator generate choice questions for one test paper: the paper's id comes from
 * the tpid query value, is kept in ViewState on first load, and is passed to the business layer on
 * submit together with the two selected types and a count.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using OE_BLL;
using OE_Common;
using OE_DBUtility;
using OE_DAL;

public partial class OE_manager_SOLLAZO_QB_ChoiceQuestion_SOLLAZO_GenerationTestPaper : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so only an administrator generates questions.
        SOLLAZO_User_BLL.AdminNotLoginBack();
        if (!IsPostBack)
        {
            if (Request["tpid"] != null)
            {
                ViewState["tpid"] = Request["tpid"].ToString();
            }
            else
            {
                Response.Write("无效参数");
                // Ends the response, so without tpid the type list is never bound.
                Response.End();
            }
            // Bound only on first load; postbacks keep the list items in view state.
            bindType();
        }
    }

    /// <summary>
    /// 绑定类别
    /// </summary>
    public void bindType()
    {
        MyQuery q = new MyQuery(new MyFrom(SOLLAZO_QB_Type_DAL.TableName));
        q.AddColumn(SOLLAZO_QB_Type_DAL.t_id);
        q.AddColumn(SOLLAZO_QB_Type_DAL.t_name);
        SOLLAZO_QB_Type_BLL bll = new SOLLAZO_QB_Type_BLL();
        DataTable dt = bll.Query(q);
        StaticOper.FillDwList(dt, selectQBType, true);
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string stype = selectQBType.Text;
        string etype = selectType.Text;
        // Convert.ToInt16 throws on non-numeric text or values outside -32768..32767, such as
        // "40000".
        int num = Convert.ToInt16(txtNumber.Text);
        SOLLAZO_QB_ChoiceQuestion_BLL bll = new SOLLAZO_QB_ChoiceQuestion_BLL();
        // The Guid constructor throws unless the stored tpid is in GUID format.
        bool isok = bll.Generation(stype,etype,num, new Guid (ViewState["tpid"].ToString ()));
        if(isok)
        {
            MessageBox.ResponseScript(this, "alert('已完成生成'); window.opener.location.reload();");
        }
        else
        {
            MessageBox.Show(this, "错误！生成失败");
        }
    }
}

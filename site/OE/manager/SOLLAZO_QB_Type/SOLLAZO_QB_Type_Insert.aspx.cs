/*
 * Adds a question-bank type under a book through an AJAX-style request and answers with a small
 * JSON status; bindGrade supplies grade option markup for the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class OE_manager_SOLLAZO_QB_Type_SOLLAZO_QB_Type_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        OE_BLL.SOLLAZO_User_BLL.AdminNotLoginBack();
        if (!this.IsPostBack)
        {
            // Without a "book" value the page renders normally.
            if (Request["book"] != null)
            {
                // A non-GUID "book" throws here, and a missing t_name or t_note throws on
                // ToString.
                Guid book_id = new Guid(Request["book"].ToString());
                string t_name = OE_Common.PageValidate.InputText(Request["t_name"].ToString(), 50);
                string t_note = OE_Common.PageValidate.InputText(Request["t_note"].ToString(), 100);

                OE_BLL.SOLLAZO_QB_Type_BLL bll = new OE_BLL.SOLLAZO_QB_Type_BLL();
                OE_Model.SOLLAZO_QB_Type_Model model = new OE_Model.SOLLAZO_QB_Type_Model();
                // The new type's id is generated here.
                model.t_id = Guid.NewGuid();
                model.t_bid = book_id;
                model.t_name = t_name;
                model.t_note = t_note;

                bool addState = bll.Add(model);


                Jayrock.Json.JsonObject objJo = new Jayrock.Json.JsonObject();
                // The client gets {"state":1} when Add reports success and {"state":0} otherwise.
                objJo.Accumulate("state", addState ? 1 : 0);
                Response.Write(objJo);
                // Ending the response keeps page markup out of the JSON reply.
                Response.End();
            }
        }

    }
    // 绑定年级下拉表
    public string bindGrade()
    {
        StringBuilder StrSBuilder = new StringBuilder();
        OE_BLL.SOLLAZO_Grade_BLL bll = new OE_BLL.SOLLAZO_Grade_BLL();
        DataTable dt = bll.GetOption();
        // Fills StrSBuilder from the grade table, which is returned as a string.
        OE_Common.StaticOper.FillSBDWList(dt, StrSBuilder, "选择");
        return StrSBuilder.ToString();
    }

}

/*
 * Edits the name and note of one record, chosen by the GUID in the "id" request value. Every load
 * first calls SOLLAZO_User_BLL.AdminNotLoginBack. The first request stores the id in ViewState and
 * fills both text boxes. On submit the record is read again by that stored key, both fields are
 * overwritten and it is saved.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using OE_BLL;
using OE_Model;
using OE_Common;

public class OE_manager_SOLLAZO_QB_Type_SOLLAZO_QB_Type_Edit : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected TextBox txtt_name;
    protected RequiredFieldValidator rfvt_name;
    protected TextBox txtt_note;
    protected Button btnSubmit;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_User_BLL.AdminNotLoginBack();
        if (!IsPostBack)
        {
			if (Request["id"] != null)
            {
                // ViewState keeps the key across postbacks, where the query value may be absent;
                // new Guid throws if it is not GUID-formatted.
                ViewState["key"]=Request["id"].ToString();

				OE_BLL.SOLLAZO_QB_Type_BLL bll=new OE_BLL.SOLLAZO_QB_Type_BLL();
                OE_Model.SOLLAZO_QB_Type_Model model = bll.GetModel(new Guid(ViewState["key"].ToString()));
                txtt_name.Text = model.t_name != null ? model.t_name : string.Empty;
                txtt_note.Text = model.t_note != null ? model.t_note : string.Empty;
            
            }
            else
            {
                Response.Write("无效参数！");
                // Ending here leaves no key in ViewState and the form empty.
                Response.End();
            }
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
    // Lengths are checked before trimming so the message can show the real count, e.g. a
    // 51-character name reports 51.
    if (txtt_name.Text.Length >50)
    {
    MessageBox.Show(this.Page, "类型名称最多只能填写50个字符！"+"当前"+txtt_name.Text.Length+"字符");
    return;
    }

    if (txtt_note.Text.Length >100)
    {
    MessageBox.Show(this.Page, "备注最多只能填写100个字符！"+"当前"+txtt_note.Text.Length+"字符");
    return;
    }

    string _txtt_name = PageValidate.InputText(txtt_name.Text, 50);
    string _t_note = PageValidate.InputText(txtt_note.Text, 100);		
	OE_BLL.SOLLAZO_QB_Type_BLL bll=new OE_BLL.SOLLAZO_QB_Type_BLL();
	// Re-reading the record keeps its other fields' stored values for Update.
	OE_Model.SOLLAZO_QB_Type_Model model=bll.GetModel(new Guid(ViewState["key"].ToString()));
	model.t_name =_txtt_name;
	model.t_note =_t_note;
	bool Flag=bll.Update(model);
    if(Flag)
    {
     // On success this popup closes itself and reloads the window that opened it.
     MessageBox.ResponseScript(this, "window.close();window.opener.location.reload();");
    }
    else
    {
     MessageBox.Show(this, "错误！保存失败");
    }

    }
}

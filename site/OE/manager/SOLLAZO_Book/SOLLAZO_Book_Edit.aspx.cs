/*
 * Edits one existing book record, chosen by the id query-string value, inside a popup window. On
 * first load it fills the team dropdown from a team-grade join, keeps the id in ViewState and
 * copies the stored book into the controls. On submit it checks the inputs, reloads the book by
 * that key, overwrites team, name, sort and update time, and saves it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using OE_DBUtility;


public class OE_manager_SOLLAZO_Book_SOLLAZO_Book_Edit : System.Web.UI.Page {

    protected HtmlHead Head1;
    protected DropDownList ddlb_tid;
    protected TextBox txtb_name;
    protected RequiredFieldValidator rfvb_name;
    protected TextBox txtb_sort;
    protected RequiredFieldValidator rfvb_sort;
    protected RegularExpressionValidator revb_sort;
    protected Button btnSubmit;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e) {
        // The admin login check runs on every request, postbacks included.
        OE_BLL.SOLLAZO_User_BLL.AdminNotLoginBack();
        if (!IsPostBack) {
            if (Request["id"] != null) {

                // Teams are inner-joined to grades on the team's grade id, so a team with no
                // matching grade gets no dropdown entry.
                MyFrom from = new MyFrom(OE_DAL.SOLLAZO_Team_DAL.TableName);
                from.InnerJoin(OE_DAL.SOLLAZO_Team_DAL.TableName, OE_DAL.SOLLAZO_Grade_DAL.TableName, OE_DAL.SOLLAZO_Team_DAL.tm_gid, OE_DAL.SOLLAZO_Grade_DAL.g_id);
                MyQuery query = new MyQuery(from);
                query.AddColumn(OE_DAL.SOLLAZO_Team_DAL.tm_id);
                query.AddColumn(OE_DAL.SOLLAZO_Grade_DAL.g_name, OE_DAL.SOLLAZO_Team_DAL.tm_gid);
                query.AddColumn(OE_DAL.SOLLAZO_Team_DAL.tm_name);
                query.AddOrder(OE_DAL.SOLLAZO_Team_DAL.tm_sort);
                query.AddOrder(OE_DAL.SOLLAZO_Team_DAL.tm_index);

                OE_BLL.SOLLAZO_Team_BLL bll = new OE_BLL.SOLLAZO_Team_BLL();
                DataTable dt = bll.Query(query);
                foreach (DataRow dr in dt.Rows) {
                    // Row columns follow the AddColumn order: 0 is the team id (the item value), 1
                    // the grade-name column and 2 the team name, so a label reads like
                    // "grade(team)".
                    ddlb_tid.Items.Add(new ListItem(string.Format("{0}({1})", dr[1].ToString(), dr[2].ToString()), dr[0].ToString()));
                }
                // The empty-valued placeholder goes last and is selected until the book's own team
                // is applied below; submit rejects an empty value.
                ddlb_tid.Items.Add(new ListItem("选择", string.Empty));
                ddlb_tid.SelectedValue = string.Empty;



                // The id lives in ViewState so the postback can find the record; new Guid throws a
                // FormatException if it is not a GUID.
                this.ViewState["key"] = Request["id"].ToString();

                OE_BLL.SOLLAZO_Book_BLL bookBll = new OE_BLL.SOLLAZO_Book_BLL();
                OE_Model.SOLLAZO_Book_Model model = bookBll.GetModel(new Guid(this.ViewState["key"].ToString()));

                // Setting Text selects the item with that value.
                ddlb_tid.Text = model.b_tid.ToString();
                txtb_name.Text = model.b_name == null ? string.Empty : model.b_name;
                txtb_sort.Text = model.b_sort.ToString();
            } else {
                Response.Write("无效参数！");
                // Ends the response when the id is missing, so nothing else is rendered.
                Response.End();
            }
        }
    }


    protected void btnSubmit_Click(object sender, EventArgs e) {

        if (txtb_name.Text.Length > 50) {
            OE_Common.MessageBox.Show(this.Page, "教材名称最多只能填写50个字符！当前" + txtb_name.Text.Length + "字符");
            return;
        }

        int sort = 0;
        if (!int.TryParse(txtb_sort.Text, out sort)) {
            OE_Common.MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
            return;
        }

        string tid = ddlb_tid.Text;
        if (tid == string.Empty) {
            OE_Common.MessageBox.Show(this.Page, "错误！请选择班级！");
            return;
        }
        string name = OE_Common.PageValidate.InputText(txtb_name.Text, 50);
        DateTime udate = System.DateTime.Now;

        OE_BLL.SOLLAZO_Book_BLL bookBll = new OE_BLL.SOLLAZO_Book_BLL();
        // The book is read again on submit, so any fields this page does not edit keep their
        // stored values in the update.
        OE_Model.SOLLAZO_Book_Model model = bookBll.GetModel(new Guid(this.ViewState["key"].ToString()));

        model.b_tid = new Guid(tid);
        model.b_name = name;
        model.b_sort = sort;
        model.b_udate = udate;
        bool result = bookBll.Update(model);

        if (result) {
            // Closes the popup and reloads the opener page.
            OE_Common.MessageBox.ResponseScript(this, "window.close();window.opener.location.reload();");
        } else {
            OE_Common.MessageBox.Show(this, "错误！保存失败");
        }
    }
}

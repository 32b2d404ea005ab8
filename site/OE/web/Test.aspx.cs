/*
 * Renders a knowledge-point test for one book and student: on first load it checks admin login,
 * reads the book id and student name from the request, and binds chapter rows to a repeater. Each
 * chapter row binds its choice questions to a nested repeater, and each question binds its options
 * to a third repeater. Missing parameters redirect to SelectTest.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using OE_BLL;
using OE_Model;
using System.Data;

public partial class OE_web_Test : System.Web.UI.Page
{
    public string bookName = string.Empty;
    public string term = string.Empty;
    public string grade = string.Empty;
    public string studentName = string.Empty;
    SOLLAZO_QB_ChoiceQuestion_BLL cqbll = new SOLLAZO_QB_ChoiceQuestion_BLL();
    /// <summary>
    /// Running question number shared by every chapter on this page instance:
    /// rptChapter_ItemDataBound writes it into cq_index, so with two chapters of 5 questions each,
    /// the first is numbered 1–5 and the second 6–10.
    /// </summary>
    int cqindex = 1;
    SOLLAZO_QB_Option_BLL optionbll = new SOLLAZO_QB_Option_BLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_TestUser_BLL.AdminNotLoginBack();
        if (!IsPostBack)
        {
            if (Request["book"] != null && Request["studentName"] != null)
            {
                string bid = Request["book"].ToString();
                studentName = Request["studentName"].ToString();
                SOLLAZO_QB_Type_BLL tbll = new SOLLAZO_QB_Type_BLL();
                // The Guid constructor throws FormatException when "book" is not a GUID string.
                Guid id = new Guid(bid);
                DataTable dt = tbll.GetRandomTop(id,5);
                // Binding a DataTable goes through its DefaultView, so this sort sets the order of
                // the chapter rows on the page.
                dt.DefaultView.Sort = "t_index";
                SOLLAZO_Book_Model bm = new SOLLAZO_Book_BLL().GetModel(id);
                bookName = bm.b_name;
                SOLLAZO_Team_Model tm = new SOLLAZO_Team_BLL().GetModel(bm.b_tid);
                term = tm.tm_name;
                SOLLAZO_Grade_Model gm = new SOLLAZO_Grade_BLL().GetModel(tm.tm_gid);
                grade = gm.g_name;
                // Only the student name comes from the request, so only it is HTML-encoded.
                this.litTitle.Text = string.Format("{3}&nbsp;{0}{1}{2}知识点测评",gm.g_name,tm.tm_name,bm.b_name,HttpUtility.HtmlEncode(studentName));
                rptChapter.DataSource = dt;
                rptChapter.DataBind();
            }
            else
            {
                Response.Redirect("SelectTest.aspx");
            }
        }
    }
    protected void rptChapter_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Header, footer and separator items carry no data row, so only data items are bound.
        if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
        {
            DataRowView drv = (DataRowView)e.Item.DataItem; 
            DataTable ccdt = cqbll.GetChapterChoiceQuestion(new Guid(drv["t_id"].ToString()), 5);
            foreach (DataRow dr in ccdt.Rows)
            {
                dr["cq_index"] = cqindex++;
            }
            Repeater rptcq = (Repeater)e.Item.FindControl("rptcq");
            rptcq.DataSource = ccdt;
            rptcq.DataBind();
        }
    }
    protected void rptcq_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
        {
            DataRowView drv = (DataRowView)e.Item.DataItem;
            DataTable av =optionbll.getCQOptionList(new Guid(drv["cq_id"].ToString()));
            Repeater rptav = (Repeater)e.Item.FindControl("rptav");
            rptav.DataSource = av;
            rptav.DataBind();
        }
    }
}

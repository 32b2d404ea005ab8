/*
 * Edits one stored choice question. On first load it keeps the request's question id in view
 * state, fills the type, title, sort and option repeater, and builds option lists for chapter,
 * book, term and grade by walking upward from the question's chapter. At each level the first row
 * gives the parent id for the next level, and an empty id stops the walk. On submit, Save checks
 * the input, reloads the stored question, overwrites a few fields and passes the parsed option
 * JSON to the update call. The click handler then closes the window on success or rebinds the
 * page.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using OE_BLL;
using OE_Model;
using OE_Common;
using CKFinder;
using CKEditor.NET;
using Jayrock.Json;
using System.IO;

public partial class OE_manager_SOLLAZO_QB_ChoiceQuestion_SOLLAZO_QB_ChoiceQuestion_Edit : System.Web.UI.Page
{
    /// <summary>
    /// 页面加载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The admin login check runs on every request, postbacks included, before the editor's
        // file browser is set up.
        SOLLAZO_User_BLL.AdminNotLoginBack();
        FileBrowser _fileBrowser = new FileBrowser();
        _fileBrowser.BasePath = this.ResolveUrl("~/OE/control/editor/ckfinder/");
        _fileBrowser.SetupCKEditor(txtcq_title);
        if (!IsPostBack)
        {
            if (Object.Equals(Request["id"], null))
            {
                Response.Write("无效参数！");
                Response.End();
            }
            else
            {
                // The id goes into view state because Save runs on a postback and reads the
                // question key from there rather than from the request.
                ViewState["key"] = Request["id"].ToString();
                //绑定题目信息
                this.bindContent();
            }
        }
    }

    /// <summary>
    /// 绑定题目信息
    /// </summary>
    private void bindContent()
    {
        SOLLAZO_QB_ChoiceQuestion_BLL _qb_ChoiceQuestionBLL = new SOLLAZO_QB_ChoiceQuestion_BLL();
        SOLLAZO_QB_ChoiceQuestion_Model _qb_ChoiceQuestionModel = _qb_ChoiceQuestionBLL.GetModel(new Guid(ViewState["key"].ToString()));
        ddlType.Text = _qb_ChoiceQuestionModel.cq_type.ToString();
        txtcq_title.Text = _qb_ChoiceQuestionModel.cq_title;
        txtcq_sort.Text = _qb_ChoiceQuestionModel.cq_sort.ToString();

        Guid _bookId = Guid.Empty;
        // Each bind method returns HTML option markup and hands back through its out parameter the
        // key of the level above.
        this.chapter = bindChapter(_qb_ChoiceQuestionModel.cq_tid,out _bookId);
        Guid _parentId;
        Guid _gradeId;
        if ( _bookId != Guid.Empty)
        {
            _parentId = Guid.Empty;
            this.book = bindBook(_bookId, out _parentId);
            if (_parentId != Guid.Empty)
            {
                _gradeId = Guid.Empty;
                this.term = bindTerm(_parentId, out _gradeId);
                if (_gradeId != Guid.Empty)
                    this.grade = bindGrade(_gradeId);               
            }
        }

        SOLLAZO_QB_Option_BLL _qb_OptionBLL = new SOLLAZO_QB_Option_BLL();
        rptOption.DataSource = _qb_OptionBLL.GetOption(_qb_ChoiceQuestionModel.cq_id);
        rptOption.DataBind();
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        //保存
        int _result = this.Save();
        // Save returns 1 only after Update has run and returns 3 after it has shown a validation
        // message itself.
        if (_result == 1)
            MessageBox.ResponseScript(this, "window.close();window.opener.location.reload();");
        else if (_result == 2)
        {
            this.bindContent();
            MessageBox.Show(this, "错误！保存失败");
        }
        else
        {
            // Save has shown its message already; the lists are refilled as for 2.
            this.bindContent();
        }
    }

    /// <summary>
    /// 保存题目
    /// </summary>
    private int Save()
    {
        if (hfoption.Value == string.Empty)
        {
            MessageBox.Show(this.Page, "错误 没有题目的选项！");
            // A return of 3 means the message has already been shown, so the click handler only
            // rebinds the page.
            return 3;
        }
        if (txtcq_title.Text == string.Empty)
        {
            MessageBox.Show(this.Page, "请填写题目内容！");
            return 3;
        }
        //章节ID
        Guid _tid = new Guid(Request["chpater"].ToString());
        //题目类型
        int _type = int.Parse(ddlType.Text);
        //题目内容
        string _title = txtcq_title.Text;            
         //记录选项
        string _option = hfoption.Value;
        // -1 marks "no usable number". For "abc", TryParse fails, _sort stays -1 and the stored
        // cq_sort is kept. For "5", cq_sort becomes 5. A typed -1 is handled the same as no
        // number.
        int _sort = -1;
        if (!int.TryParse(this.txtcq_sort.Text.Trim(), out _sort))
            _sort = -1;

        // The hidden field is read as a JSON array of objects with "v" and "a" members. Import
        // fills ja from the reader, and ja is what Update later receives with the model.
        Jayrock.Json.JsonReader reader = new JsonTextReader(new StringReader(_option));
        Jayrock.Json.JsonArray ja = new JsonArray();
        ja.Import(reader);
        for (int i = 0; i < ja.Count; i++)
        {
            JsonObject jb = ja[i] as JsonObject;
            string key = jb["v"].ToString();
            string val = jb["a"].ToString();
        } 

        SOLLAZO_QB_ChoiceQuestion_BLL _qb_cqBLL = new SOLLAZO_QB_ChoiceQuestion_BLL();
        //获取选择题题目模型
        SOLLAZO_QB_ChoiceQuestion_Model _qb_cqModel = _qb_cqBLL.GetModel(new Guid(ViewState["key"].ToString()));
        // The record was read again from storage, so only chapter, type, title and, when given,
        // sort change; every other field keeps its stored value.
        _qb_cqModel.cq_tid = _tid;
        _qb_cqModel.cq_type = _type;
        _qb_cqModel.cq_title = _title;
        if (_sort != -1)
            _qb_cqModel.cq_sort = _sort;
        //更新选择题题目
        _qb_cqBLL.Update(_qb_cqModel, ja);
        return 1;
    }
    /// <summary>
    /// These option lists are filled by bindContent, and each stays an empty string when the walk
    /// stops below its level.
    /// </summary>
    public string chapter = string.Empty;
    public string book = string.Empty;
    public string term = string.Empty;
    public string grade = string.Empty;

    public string bindGrade(Guid grade)
    {
        StringBuilder sb = new StringBuilder();
        SOLLAZO_Grade_BLL _gradeBLL = new SOLLAZO_Grade_BLL();
        // Every grade row from GetOption is listed, with the given grade selected.
        DataTable _dt = _gradeBLL.GetOption();
        FillSBDWList(_dt, sb, grade.ToString());
        return sb.ToString();
    }
    public string bindTerm(Guid key, out Guid parent)
    {
        StringBuilder sb = new StringBuilder();
        SOLLAZO_Team_BLL _teamBLL = new SOLLAZO_Team_BLL();
        DataTable _dt = _teamBLL.GetSiblingsOption(key);
        parent = Guid.Empty;
        if (_dt.Rows.Count > 0)
        {
            // Only the first row's tm_gid is read, and it becomes the grade key passed to
            // bindGrade.
            parent = (Guid)_dt.Rows[0]["tm_gid"];
        }
        FillSBDWList(_dt, sb, key.ToString());
        return sb.ToString();
    }

    public string bindBook(Guid key, out Guid parent)
    {
        StringBuilder sb = new StringBuilder();
        SOLLAZO_Book_BLL _bookBLL = new SOLLAZO_Book_BLL();
        DataTable _dt = _bookBLL.GetSiblingsOption(key);
         parent = Guid.Empty;
        if (_dt.Rows.Count > 0)
        {
            // The first row's b_tid becomes the term key that bindContent passes to bindTerm.
            parent = (Guid)_dt.Rows[0]["b_tid"];
        }
        FillSBDWList(_dt, sb, key.ToString());
        return sb.ToString();
    }

    /// <summary>
    /// 绑定章节
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    private string bindChapter(Guid key,out Guid bookKey)
    {
        StringBuilder sb = new StringBuilder();
        SOLLAZO_QB_Type_BLL _qb_TypeBLL = new SOLLAZO_QB_Type_BLL();
        DataTable _dt = _qb_TypeBLL.GetSiblingsOption(key);
        bookKey = Guid.Empty;
        if (_dt.Rows.Count > 0)
        {
            // The first row's t_bid is the book key. With no rows it stays Guid.Empty, and
            // bindContent then builds no book, term or grade list.
            bookKey = (Guid)_dt.Rows[0]["t_bid"];
        }
        FillSBDWList(_dt, sb, key.ToString());
        return sb.ToString();
    }

    public void FillSBDWList(DataTable data, StringBuilder sb, string key)
    {
        foreach (DataRow v_dr in data.Rows)
        {
            // Column 0 is the option value and column 1 its text. A row is selected when column
            // 0's string equals key exactly, so a Guid column matches key's Guid.ToString form.
            if (v_dr[0].ToString() == key)
            {
                sb.AppendLine(string.Format("<option value='{0}' selected='selected' >{1}</option>", v_dr[0], v_dr[1].ToString()));
            }
            else
            {
                sb.AppendLine(string.Format("<option value='{0}' >{1}</option>", v_dr[0], v_dr[1].ToString()));
            }
        }
    }
}

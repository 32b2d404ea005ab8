/*
 * Checks that an admin is logged in, stores the optional tpid request value in a public field, and
 * has bindType build a string from the question-type table's id and name columns.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using OE_BLL;
using OE_Common;
using OE_DAL;
using OE_DBUtility;

public partial class OE_manager_SOLLAZO_QB_ChoiceQuestion_SOLLAZO_QB_ChoiceQuestion_Select : System.Web.UI.Page         
{ 
    /// <summary>
    /// Stays empty when the request carries no tpid.
    /// </summary>
    public string tpid = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
     OE_BLL.SOLLAZO_User_BLL.AdminNotLoginBack();//验证管理员是否已登录
    // Request looks in the query string, form, cookies and server variables, and returns null for
    // a missing key, hence this check.
    if (Request["tpid"]!=null)
        { tpid = Request["tpid"].ToString();}
    }
    
    //方法
    public string bindType()
    {MyQuery query = new MyQuery(new MyFrom(SOLLAZO_QB_Type_DAL.TableName));
    // Only the id and name columns are selected.
    query.AddColumn(SOLLAZO_QB_Type_DAL.t_id);
    query.AddColumn(SOLLAZO_QB_Type_DAL.t_name);
    SOLLAZO_QB_Type_BLL TypeBll = new SOLLAZO_QB_Type_BLL();
    DataTable dt_Type = TypeBll.Query(query);
    StringBuilder typesb = new StringBuilder();
    StaticOper.FillSBDWList(dt_Type, typesb, true);
    return typesb.ToString();       
    }
}

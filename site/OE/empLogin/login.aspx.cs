/*
 * Handles an exam login. The submit click first checks the one-time verification code held in
 * session, then looks the employee up by the entered number. Employees whose exam is complete are
 * refused; others get their id in an encrypted cookie and are redirected to their exam's test
 * page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using OE_BLL;
using OE_Common;
using OE_Model;

public partial class e_emp_login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
    protected void ibSubmit_Click(object sender, ImageClickEventArgs e)
    {
        object checkCode = Session["CheckCode"];
        // Clearing the stored code before comparing makes each code single-use, so any failed
        // attempt needs a fresh code.
        Session["CheckCode"] = null; 
        // The comparison ignores case, so "aB3" matches "AB3".
        if (checkCode == null || txtVCode.Text.ToLower() != checkCode.ToString().ToLower())
        {
            StaticOper.MessagePop(this, "验证码输入不正确！");
            return;
        }
        string zkzhm = txtzkzhm.Text;
        SOLLAZO_TestEmployee_BLL empBll = new SOLLAZO_TestEmployee_BLL();
        SOLLAZO_TestEmployee_Model emp = empBll.Login(zkzhm);
        if (emp != null)
        {
            if (emp.tr_isComplete)
            {
                StaticOper.MessagePop(this, "你已完成该次考试 无法再次参考！");
                return;
            }
            // The cookie must be set before the redirect, which by default ends the response.
            CookieEncrypt.SetEncryptedCookie(SOLLAZO_TestEmployee_BLL.employee, emp.tr_id.ToString());
            Response.Redirect("Test.aspx?id=" + emp.tr_tiid.ToString());
        }
        else
        { 
            StaticOper.MessagePop(this, "该准考证号登录失败！");
        }
    }
}

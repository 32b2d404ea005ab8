/*
 * Changes a user's password, and optionally the username, and replies with JSON. Page_Load checks
 * that the two new passwords match, verifies the old credentials through Login, encrypts the new
 * password and saves it with Update, then writes state 1 or -1 plus a message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jayrock.Json;
using OE_BLL;
using OE_Common;
using OE_Model;

public partial class _manager_index_UpdatePassword : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_User_BLL user_bll = new SOLLAZO_User_BLL();
        Object oldName = Request["oldName"];
        Object oldPassword = Request["oldPassword"];
        Object newName = Request["newName"];
        Object newPassword = Request["newPassword"];
        Object newPasswordTow = Request["newPasswordTow"];
        // newName is optional; if any other value is missing, no JSON is written and the page
        // renders normally.
        if (oldName != null && oldPassword != null && newPassword != null && newPasswordTow != null)
        {
            // Login runs before the mismatch check, so it is called even when the new passwords
            // differ.
            SOLLAZO_User_Model user_Model = user_bll.Login(oldName.ToString(), oldPassword.ToString());
            JsonObject result_json = new JsonObject();
            if (newPassword.ToString() != newPasswordTow.ToString())
            {
                result_json.Accumulate("state", -1);
                result_json.Accumulate("msg", "两次输入的新密码不一致！");
            }
            else if (user_Model != null)
            {
                // Without newName, the current username is kept.
                user_Model.u_user = newName != null ? newName.ToString() : user_Model.u_user;
                user_Model.u_pass = EncryptString.Encrypt(newPassword.ToString(), EncryptString.passKey); 
                bool state = user_bll.Update(user_Model);
                if (state)
                {
                    result_json.Accumulate("state", 1);                    
                }
                else{
                    result_json.Accumulate("state", -1);
                    result_json.Accumulate("msg", "用户密码修改失败！");
                }
            }else{
                result_json.Accumulate("state", -1);
                result_json.Accumulate("msg", "用户名或密码错误！");
            }
            Response.Write(result_json);
            // Ending the response sends only the JSON, with no page markup.
            Response.End();
        }
        
        
    }
}

/*
 * Handles a request to copy choice questions: it reads a comma-separated "list" and a "tpid" GUID
 * from the request, passes them to SelectCopyChoiceQuestion, and writes the returned count back as
 * JSON.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Caching;
using System.Web.Routing;

[global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
public class OE_manager_SOLLAZO_QB_ChoiceQuestion_SOLLAZO_QB_ChoiceQuestion_SelectCopy : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
public OE_manager_SOLLAZO_QB_ChoiceQuestion_SOLLAZO_QB_ChoiceQuestion_SelectCopy ( ) {
}
protected System.Web.Profile.DefaultProfile Profile {
    get {
        return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
    }
}

protected ASP.global_asax ApplicationInstance {
    get {
        return ((ASP.global_asax)(this.Context.ApplicationInstance));
    }
}

protected void Page_Load(object sender, System.EventArgs e)
{
    // Runs before any request value is read.
    OE_BLL.SOLLAZO_User_BLL.AdminNotLoginBack();
    // Both parameters are required; if either is missing, this handler writes nothing.
    if (Request["list"] != null && Request["tpid"] != null)
    {
        OE_BLL.SOLLAZO_QB_ChoiceQuestion_BLL nmq = new OE_BLL.SOLLAZO_QB_ChoiceQuestion_BLL();
        // For example, "a,b,c" gives three entries.
        string[] list = Request["list"].ToString().Split(',');
        // Throws FormatException if tpid is not in a GUID format.
        Guid tpid = new Guid(Request["tpid"].ToString());
        int num = nmq.SelectCopyChoiceQuestion(list, tpid);
        Jayrock.Json.JsonObject result = new Jayrock.Json.JsonObject();
        result.Accumulate("state", 1);
        result.Accumulate("data", num);
        // The body is {"state":1,"data":num}, where num is the count returned above.
        Response.Write(result);
        // Ends the response so that no page markup follows the JSON.
        Response.End();
    }
}
}

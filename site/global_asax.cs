namespace ASP
{
    /// <summary>
    /// The application class that ASP.NET generates from a Global.asax; the site has none, so this
    /// plain one stands in for the ApplicationInstance properties of the compiled pages.
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
    }
}

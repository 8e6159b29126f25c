namespace ASP
{
    /// <summary>
    /// The site's application class, as the pages name it
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
    }
}

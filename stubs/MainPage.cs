// Stand-in for the larger program's sign-in (MainPage.aspx): it keeps the user id as
// Session["LoginUserId"] and opens the program named by Sel. It grants nothing.
using System.Web;
using System.Web.SessionState;

public class MainPage : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable => true;

    public void ProcessRequest(HttpContext context)
    {
        string sel = HttpUtility.UrlEncode(context.Request.QueryString["Sel"]);
        string userId = (context.Request.Form["LoginUserId"] ?? "").Trim();
        if (userId.Length == 0)
        {
            context.Response.Write("<form method=\"post\">User id: <input name=\"LoginUserId\" /><input type=\"submit\" /></form>");
            return;
        }
        context.Session["LoginUserId"] = userId;
        context.Response.Redirect(string.Format("{0}.aspx?Sel={0}", sel));
    }
}

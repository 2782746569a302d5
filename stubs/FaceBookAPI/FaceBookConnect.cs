// Stand-in for the ASPSnippets.FaceBookAPI sign-in service (not served by NuGet, and no outside service is reached here):
// Authorize shows a form where the user gives a name and an e-mail, then goes back to the redirect URL with a code;
// Fetch(code, "me") returns that user as JSON.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;

namespace ASPSnippets.FaceBookAPI
{
    public static class FaceBookConnect
    {
        static readonly Dictionary<string, Dictionary<string, string>> users = new Dictionary<string, Dictionary<string, string>>();

        public static string API_Key { get; set; }

        public static string API_Secret { get; set; }

        public static void Authorize(string permissions, string redirectUrl)
        {
            HttpContext context = HttpContext.Current;
            string name = context.Request.Form["fbName"], email = context.Request.Form["fbEmail"];
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(email))
            {
                // the form posts the page's own postback again, with the name and the e-mail beside it
                string replay = "";
                foreach (string key in context.Request.Form.AllKeys)
                {
                    replay += "<input type=\"hidden\" name=\"" + HttpUtility.HtmlAttributeEncode(key) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(context.Request.Form[key]) + "\"/>";
                }
                context.Response.Clear();
                context.Response.Write("<html><body><h3>Sign in with Facebook (stand-in)</h3><form method=\"post\">" + replay
                    + "Name <input name=\"fbName\"/> E-mail <input name=\"fbEmail\"/><input type=\"submit\" value=\"Sign in\"/></form></body></html>");
                context.Response.End();
                return;
            }
            string code = Guid.NewGuid().ToString("N");
            lock (users)
            {
                users[code] = new Dictionary<string, string> { { "id", code }, { "name", name }, { "email", email } };
            }
            context.Response.Redirect(redirectUrl + "?code=" + code, false);
        }

        public static string Fetch(string code, string path)
        {
            lock (users)
            {
                Dictionary<string, string> user;
                return new JavaScriptSerializer().Serialize(users.TryGetValue(code, out user) ? user : new Dictionary<string, string>());
            }
        }
    }
}

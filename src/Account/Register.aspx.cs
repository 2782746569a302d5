/*
 * Code-behind for the sign-up page. The ReturnUrl query value is handed to the registration wizard
 * on each load. Once the wizard has created the account, the user is signed in and redirected to
 * that URL, or to the site root if the URL fails the checks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using GroceryStore;

namespace GroceryStore.Account
{
    public partial class Register : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, so the continue target always reflects the current query
            // string; a missing ReturnUrl sets it to null, which the created-user handler replaces
            // with the root.
            RegisterUser.ContinueDestinationPageUrl = Request.QueryString["ReturnUrl"];
        }
        protected void RegisterUser_CreatedUser(object sender, EventArgs e)
        {
            // The forms cookie is session-only, so the sign-in ends when the browser closes.
            FormsAuthentication.SetAuthCookie(RegisterUser.UserName, false /* createPersistentCookie */);

            string continueUrl = RegisterUser.ContinueDestinationPageUrl;
            // Keeps the target only if it is a non-empty, well-formed relative URL that does not
            // begin with "//" or "/\"; an absolute URL, or one such as "//host/page", falls back
            // to "~/".
            if (String.IsNullOrEmpty(continueUrl) || !Uri.IsWellFormedUriString(continueUrl, UriKind.Relative) || continueUrl.StartsWith("//") || continueUrl.StartsWith("/\\"))
            {
                continueUrl = "~/";
            }
            Response.Redirect(continueUrl);
        }
    }
}

/*
 * When the session holds a user, the UserProfile stored there supplies the first name shown in
 * lblUserName, loginfromdeliver and lisignup are hidden, and loggedinLI is shown; with no session
 * user, nothing is changed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using GroceryStore.Common;
namespace GroceryStore
{
    public partial class WeDeliver : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["user"] != null)
            {
                UserProfile customrBol = (UserProfile)Session["user"];
                lblUserName.InnerText = customrBol.firstName;
                loginfromdeliver.Visible = false;
                loggedinLI.Visible = true;
                lisignup.Visible = false;

            }
        }
    }
}

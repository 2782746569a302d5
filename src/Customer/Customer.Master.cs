/*
 * Master page for customer pages. It shows the session user's first name in both name labels, or
 * sends visitors without a session user back to the home page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace GroceryStore.Customer
{
    public partial class Customer : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
            if (this.Session["user"] != null)
            {

                GroceryStore.Common.UserProfile user = (GroceryStore.Common.UserProfile)this.Session["user"];
               
                lblUserName.InnerText = user.firstName;
                lblUserName1.InnerText = user.firstName;
            }
            else
            {
                // Runs on every request, postbacks included, so an expired session redirects on
                // the next click.
                this.Response.Redirect("../Default.aspx");
            }
        }
    }
}

/*
 * Master page for product pages. On each request it shows the saved pincode from the Pincodecookie
 * cookie, or prompts for one. First loads also disable caching, start a client session-expiry
 * timer and switch the navbar between signed-in and guest views. Button handlers save a pincode
 * cookie, start checkout and run a search.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.Configuration;

namespace GroceryStore.Product
{
    public partial class ProductMasterPage : System.Web.UI.MasterPage
    {
        SqlConnection conn = Connection.dbconnection();
        protected int Id;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked on every request, postbacks included, so the alert repeats until a pincode
            // is saved.
            HttpCookie cookie = this.Request.Cookies["Pincodecookie"];
            if (cookie != null && cookie["Pincode"] != null)
            {
                txtpin.InnerText = this.Request.Cookies["Pincodecookie"]["Pincode"].ToString();
            }
            else
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "alert", "alert('Select a pincode First.')", true);
            }
            if (!IsPostBack)
            {
                this.Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Session["Reset"] = true;
                System.Configuration.Configuration configuration = WebConfigurationManager.OpenWebConfiguration("~/Web.Config");
                SessionStateSection section = (SessionStateSection)configuration.GetSection("system.web/sessionState");
                // The cast applies to TotalMinutes before the multiplication, so fractional
                // minutes are dropped. 20 minutes gives 20 * 1000 * 60 = 1,200,000 milliseconds.
                int timeout = (int)section.Timeout.TotalMinutes * 1000 * 60;
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "SessionAlert", "SessionExpireAlert(" + timeout + ");", true); 

                if (Session["user"] != null)
                {
                    GroceryStore.Common.UserProfile user = (GroceryStore.Common.UserProfile)Session["user"];
                    loginNavbar.Visible = true;
                    lblUserName.InnerText = user.firstName;
                    lblUserName1.InnerText = user.firstName;
                    login2.Visible = false;
                    loggedinLI.Visible = true;
                }
                else
                {
                    LoginNav.Visible = true;
                }
            }

        }
        protected void btnPincode_Click(object sender, EventArgs e)
        {
            HttpCookie cookie = new HttpCookie("Pincodecookie");
            cookie["Pincode"] = txtpin1.Text;

            // The pincode is kept for one day from the server's local time.
            cookie.Expires = DateTime.Now.AddDays(1);
            this.Response.Cookies.Add(cookie);
            txtpin.InnerText = this.Request.Cookies["Pincodecookie"]["Pincode"].ToString();
        }

        protected void btncheckout_Click(object sender, EventArgs e)
        {
            // Checkout proceeds only when a cart exists in session. BasketOrderCart is cleared
            // first so the checkout page starts without it. The relative URL resolves against the
            // current page's folder.
            if(HttpContext.Current.Session["ShoppingCart"] != null)
            {
            
                    this.Session["BasketOrderCart"] = null;
                    Response.Redirect("Cart/Checkout.aspx");
                
            } 
        }

        protected void btnsearch_Click(object sender, EventArgs e)
        {

            if (!string.IsNullOrEmpty(txtsearch.Text))
            {
                // Encoding keeps spaces and symbols inside one query value, e.g. "rice & dal"
                // becomes "rice+%26+dal".
                this.Response.Redirect("Search.aspx?textSearch=" + HttpUtility.UrlEncode(txtsearch.Text));
            }
        }
    }
}

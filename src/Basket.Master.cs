/*
 * Master page for the basket pages. On first load it shows the delivery pincode saved in the
 * Pincodecookie cookie and switches the header between logged-in and anonymous states using
 * Session["user"]. The pincode button writes that cookie for one day. The checkout button moves on
 * to checkout only while a basket order cart is in session.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GroceryStore.Common;
namespace GroceryStore
{
    public partial class BasketMaster : System.Web.UI.MasterPage
    {
        SqlConnection conn = Utility.Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {

            // Runs only on the first GET, not on postbacks such as the pincode or checkout clicks.
            if (!IsPostBack)
            {
                // Both the cookie and its Pincode subkey must be present; otherwise the browser
                // gets an alert asking for a pincode.
                if (Request.Cookies["Pincodecookie"] != null && Request.Cookies["Pincodecookie"]["Pincode"] != null)
                {
                    lblPinOffer.InnerText = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
                }
                else
                {
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "alert", "alert('Select a pincode First.')", true);
                }


                // Session["user"] holds the UserProfile stored at sign-in, for example by Login's
                // InsertFBProfile.
                if (Session["user"] != null)
                {
                    UserProfile ssUser = (UserProfile)Session["user"];

                    loginDropDown.Visible = true;
                    lblUserName.InnerText = ssUser.firstName;
                    loginSignup.Visible = false;
                }
                else
                {
                    // Anonymous visitors get the loginBO element; loginSignup is only hidden in
                    // the logged-in branch.
                    loginBO.Visible = true;
                }
            }

        }
        /// <summary>
        /// Stores the typed pincode for one day. The label is set directly because Page_Load reads
        /// the cookie only on a first load.
        /// </summary>
        protected void btnBPincode_Click(object sender, EventArgs e)
        {
            HttpCookie myCookie = new HttpCookie("Pincodecookie");
            myCookie["Pincode"] = txtPin1.Text;
            myCookie.Expires = DateTime.Now.AddDays(1);
            Response.Cookies.Add(myCookie);
            lblPinOffer.InnerText = myCookie["Pincode"];
        }
        /// <summary>
        /// Does nothing when no BasketOrderCart is in session. ShowBasketDetails creates one on its
        /// first load.
        /// </summary>
        protected void btncheckout_Click(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["BasketOrderCart"] != null)
            {
                // Clearing ShoppingCart leaves BasketOrderCart as the only cart in session when
                // Checkout loads.
                Session["ShoppingCart"] = null;
                Response.Redirect("Cart/Checkout.aspx");

            }
        }

    }
}

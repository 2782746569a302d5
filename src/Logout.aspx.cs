/*
 * Signs out whichever of a user, vendor or admin session is present. It also expires the
 * ShoppingCart cookie and sends each role to its own page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace GroceryStore
{
    public partial class Logout : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["ShoppingCart"] != null)
            {
                HttpCookie aCookie = new HttpCookie("ShoppingCart");
                // A cookie is removed by sending one of the same name that expired a day ago.
                aCookie.Expires = DateTime.Now.AddDays(-1d);
                Response.Cookies.Add(aCookie);
            }
            if (Session["user"] != null)
            {
                Session.Remove("user");
                Session.Clear();
                // Passing false does not end the response, so the checks below still run.
                // Session.Clear has already removed the vendor and admin entries, so they find
                // nothing.
                Response.Redirect("ShowProduct.aspx",false);
            }

            if (Session["vendor"] != null)
            {
                Session.Remove("vendor");
                Session.Clear();
                Session["vendor"] = null;
                // These redirects end the response, so Session.Abandon below is reached only when
                // no user, vendor or admin was found.
                Response.Redirect("~/Vendor/VendorLogin.aspx");
            }
            if (Session["super"] !=null)
            {
                Session.Remove("super");
                Session.Clear();
                Response.Redirect("~/Admin/SuperLogin.aspx");
            }
            Session.Abandon();
        }
    }
}

/*
 * Sets up the web application: at start it registers friendly URL routes that map short paths to
 * .aspx pages. The other application and session event handlers have empty bodies.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.Routing;
using System.Security;

namespace GroceryStore
{
    public class Global : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {
          // Application_Start runs once when the application starts, so routes exist before any
          // page request is routed.
          RegisterRoutes(RouteTable.Routes);
        }


        static void RegisterRoutes(RouteCollection route)
       {
            // The empty URL maps the site root to the home page.
            route.MapPageRoute("Home", "", "~/Default.aspx");
            route.MapPageRoute("AboutUs", "About-Us", "~/AboutUs.aspx");
            route.MapPageRoute("ContactUs", "Contact-Us", "~/Contact.aspx");
            route.MapPageRoute("Policy", "Policy", "~/Return-and-Refunds-Policy.aspx");
            route.MapPageRoute("Invite-A-Friend", "Invite-A-Friend", "~/Invite.aspx");
            route.MapPageRoute("Where-We-Deliver", "Where-We-Deliver", "~/WeDeliver.aspx");
            // This route's name and URL both contain spaces and an ampersand, and it points to the
            // same page as Where-We-Deliver.
            route.MapPageRoute("Terms & Conditions", "Terms & Conditions", "~/WeDeliver.aspx");
        }

        protected void Application_End(object sender, EventArgs e)
        {
        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

    }
}

/*
 * A vendor page whose Page_Load does nothing and which has no event handlers. Apart from that, it
 * only holds a SqlConnection field made by Connection.dbconnection() when each page instance is
 * created.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Net.Mail;
using AjaxControlToolkit;
using System.Security.Cryptography;
using ASPSnippets.FaceBookAPI;
using GroceryStore.Common;

namespace GroceryStore.Vendor
{
    public class ManageBasket : System.Web.UI.Page
    {
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

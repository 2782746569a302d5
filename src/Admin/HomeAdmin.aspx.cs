/*
 * Code-behind for the admin home page; its Page_Load is empty, so the page shows only its markup.
 */
using AjaxControlToolkit;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using GroceryStore.Common;
namespace GroceryStore.Admin
{
    public partial class HomeAdmin : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

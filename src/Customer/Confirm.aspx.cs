/*
 * On first load, reads posted form fields and shows "Success" when the posted f_code value is
 * "Ok", otherwise "failed".
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web;
using System.Web.Configuration;

namespace GroceryStore.Customer
{
    public partial class ConfirmOrder : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the initial request that carries the posted fields, not on this page's
            // own postbacks.
            if(!IsPostBack)
            {
                System.Collections.Specialized.NameValueCollection forms = Request.Form;
                string mmp_txn = forms["mmp_txn"].ToString();
                string status = forms["f_code"].ToString();
                string order_id = Request.Form["mer_txn"];
                
               
               
                // The comparison is exact and case-sensitive, so a posted "OK" or "ok" is shown as
                // failed.
                if(status == "Ok")
                {
                    Literal1.Text = "Success";
                }
                else
                    Literal1.Text = "failed";
            }
           
        }
    }
}

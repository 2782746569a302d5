namespace GroceryStore
{
    using System;
    using System.Collections.Generic;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class Error : System.Web.UI.Page
    {
        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;

        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblerror;

        protected void Page_Load(object sender, EventArgs e)
        {
            Dictionary<string, string> dy = new Dictionary<string, string>();
            dy.Add("XX01", "Session expired, Please login again");
            dy.Add("XX02", "Error Occured, please contact your Administrator");
            dy.Add("XX03", "Sorry,Failed to Update");
            dy.Add("XX04", "Sorry,Failed to Submit");
            dy.Add("XX05", "Sorry,Failed to Upload");
            dy.Add("XX06", "Sorry,Failed to Create User Profile");
            dy.Add("XX07", "Invalid Username and Password");
            dy.Add("XX08", "No Product in this Pincode Area");
            dy.Add("XX09", "No Product found in this price range.");
            dy.Add("XX10", "Search Not Complete..");
            dy.Add("XX11", "Contact Us information not submitted successfully..");
            dy.Add("XX12", "Failed to delete...");
            dy.Add("XX13", "Failed to Load Data...");
            dy.Add("XX14", "Account not Activated, please contact TellaVan Helpline");
            dy.Add("XX15", "Failed to find Subscription Details...");
            dy.Add("XX16", "Sending E-Mail Failed...");
            dy.Add("XX17", "Failed to create Order, Please try to place order again...");
            dy.Add("XX18", "Sorry Can't Recoverd your Password ...");
            dy.Add("XX19", "Sorry Product Category Not found...");
            dy.Add("XX20", "Sorry Coupon Not Valid...");
            dy.Add("XX21", "Sorry Product Could not Add to Cart...");
            dy.Add("XX22", "Payment Failed...");
            dy.Add("XX23", "Basket Could Not Created.");
            dy.Add("XX24", "Basket Could Not Load At This Time.");
            dy.Add("XX25", "Password Can not Change.");
            dy.Add("XX26", "Category Panel Could not loaded");
            dy.Add("XX27", "Import Product Failed");
            dy.Add("XX28", "Import Vendor Product Failed");
            dy.Add("XX29", "Transaction Can't Start");
            dy.Add("XX30", "Failed to Save Transaction");
            dy.Add("XX31", "Export Data Failed");
            dy.Add("XX32", "Failed to Save Transaction");

            string code = Request.QueryString["Code"];
            if (code != null && dy.ContainsKey(code))
            {
                lblerror.Text = dy[code];
            }
        }
    }
}

/*
 * Error page that turns a code from the query string into a message on lblerror. Other pages
 * redirect here with codes such as XX05, XX06, XX10, XX13 and XX27.
 */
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
            // The table is rebuilt on each request. Add throws on a repeated key, so each new code
            // needs a key not already listed, even when its text repeats another, as XX30 and XX32
            // do.
            Dictionary<string, string> messages = new Dictionary<string, string>();
            messages.Add("XX01", "Session expired, Please login again");
            messages.Add("XX02", "Error Occured, please contact your Administrator");
            messages.Add("XX03", "Sorry,Failed to Update");
            messages.Add("XX04", "Sorry,Failed to Submit");
            messages.Add("XX05", "Sorry,Failed to Upload");
            messages.Add("XX06", "Sorry,Failed to Create User Profile");
            messages.Add("XX07", "Invalid Username and Password");
            messages.Add("XX08", "No Product in this Pincode Area");
            messages.Add("XX09", "No Product found in this price range.");
            messages.Add("XX10", "Search Not Complete..");
            messages.Add("XX11", "Contact Us information not submitted successfully..");
            messages.Add("XX12", "Failed to delete...");
            messages.Add("XX13", "Failed to Load Data...");
            messages.Add("XX14", "Account not Activated, please contact TellaVan Helpline");
            messages.Add("XX15", "Failed to find Subscription Details...");
            messages.Add("XX16", "Sending E-Mail Failed...");
            messages.Add("XX17", "Failed to create Order, Please try to place order again...");
            messages.Add("XX18", "Sorry Can't Recoverd your Password ...");
            messages.Add("XX19", "Sorry Product Category Not found...");
            messages.Add("XX20", "Sorry Coupon Not Valid...");
            messages.Add("XX21", "Sorry Product Could not Add to Cart...");
            messages.Add("XX22", "Payment Failed...");
            messages.Add("XX23", "Basket Could Not Created.");
            messages.Add("XX24", "Basket Could Not Load At This Time.");
            messages.Add("XX25", "Password Can not Change.");
            messages.Add("XX26", "Category Panel Could not loaded");
            messages.Add("XX27", "Import Product Failed");
            messages.Add("XX28", "Import Vendor Product Failed");
            messages.Add("XX29", "Transaction Can't Start");
            messages.Add("XX30", "Failed to Save Transaction");
            messages.Add("XX31", "Export Data Failed");
            messages.Add("XX32", "Failed to Save Transaction");

            // The query string lookup ignores case, so the redirects' lowercase "code=" still
            // matches "Code". The dictionary keys are case-sensitive, though: "XX13" matches and
            // "xx13" does not. A missing or unknown code leaves lblerror with whatever text the
            // markup gives it.
            string code = Request.QueryString["Code"];
            if (code != null && messages.ContainsKey(code))
            {
                lblerror.Text = messages[code];
            }
        }
    }
}

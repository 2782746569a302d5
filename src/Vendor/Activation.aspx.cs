/*
 * Handles a vendor activation link. On every load, postbacks included, it reads the email and
 * token query values and passes them to ActivateVendorProfilebll. The label then shows a success
 * message or the procedure's status message.
 */
using System;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utility;
using System.Data.SqlClient;
using GroceryStore.Common;


namespace GroceryStore.Vendor
{
    public partial class Activation : System.Web.UI.Page
    {
        SqlConnection conn = Utility.Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {

            string SellerEmail = Convert.ToString(Request.QueryString["email"]);
            string ActivCode = Convert.ToString(Request.QueryString["token"]);

            ActivateAccount(SellerEmail, ActivCode);
        }

        public void ActivateAccount(string SellerEmail,string activCode)
        {
            try
            {
                // Both values must be non-empty; otherwise nothing runs and the label keeps its
                // markup text.
                if (SellerEmail != "")
                {
                    if (activCode != "")
                    {
                        // Uses a connection obtained here rather than the page field.
                        SqlConnection sqlConn = Connection.dbconnection();
                        ProcStatus returnentity = new Utility.ProcStatus();
                        GroceryStore.Common.VendorProfile GetEntity = new GroceryStore.Common.VendorProfile();

                        returnentity =
                            GroceryStorebll.VendorProfilebll.ActivateVendorProfilebll(SellerEmail, activCode, sqlConn);
                        // A nonzero status means the account was activated. Status 0 shows the
                        // procedure's own message.
                        if (returnentity.status != 0)
                        {

                            lblerror.Text = "Account Activated Successfully Go to Login page.";

                        }
                        else
                        {
                            lblerror.Text = returnentity.statusmsg;


                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.VendorProfile GetEntity = new GroceryStore.Common.VendorProfile();
                // Logged under the Vendorid of a newly created profile, not any signed-in vendor.
                TellavanError.SendExcepToDB(ex, "ActivationAccount", 0, GetEntity.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX06");
            }
        }

    }
}

/*
 * Handles the return of a plan payment. On first load with a vendor in session, it reads the
 * posted payment fields, shows them and saves the transaction as successful or failed. A
 * successful save then activates the plan through UpdateVendorSubscription. That method reads the
 * PlanId field set during the save, so it must run after SaveVendorTransaction. Results appear in
 * the status and message labels and in the master page's balance label.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using System.Data.SqlClient;
using GroceryStore.Common;

namespace GroceryStore.Vendor
{
    public partial class ConfirmPlan : System.Web.UI.Page
    {
        /// <summary>
        /// Set from form field udf4 in SaveVendorTransaction and read by UpdateVendorSubscription
        /// later in the same request.
        /// </summary>
        private int PlanId;
        string VpaymentStatus = string.Empty;
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Session["vendor"] != null)
                {
                    SaveVendorTransaction();
                }
            }
        }
        /// <summary>
        /// Does its work only when the posted form has a non-empty f_code; without one, nothing is
        /// shown or saved.
        /// </summary>
        protected void SaveVendorTransaction()
        {
            NameValueCollection coll = Request.Form;
            Utility.ProcStatus product = new Utility.ProcStatus();
            if (!string.IsNullOrEmpty(Request.Form["f_code"]))
            {
                VpaymentStatus = coll["f_code"].ToString();
                // Each field here is read with ToString, so an absent field is null and throws.
                // The integer conversions of udf1 and udf4 also sit outside the try blocks, so
                // those failures are not handled in this method.
                string TraceNo = coll["mmp_txn"].ToString();
                // Values shown on the page pass through HtmlEncode, while the raw form values are
                // what goes to SaveTransDatabal.
                lblOrderDate.Text = HttpUtility.HtmlEncode(Request.Form["date"].ToString());
                Amount.Text = HttpUtility.HtmlEncode(Request.Form["amt"].ToString());
                string MerchantTranNo = Request.Form["mer_txn"].ToString();
                lblContact.Text = HttpUtility.HtmlEncode(Request.Form["udf3"].ToString());
                lblbank.Text = HttpUtility.HtmlEncode(Request.Form["bank_name"].ToString());
                string bankTraceNo = Request.Form["bank_txn"].ToString();
                string CCNo = Request.Form["CardNumber"].ToString();
                int VendorId = Convert.ToInt32(Request.Form["udf1"].ToString());
                string VendorName = Request.Form["udf2"].ToString();
                string VendorMob = Request.Form["udf3"].ToString();
                PlanId = Convert.ToInt32(Request.Form["udf4"].ToString());
                // Only the exact, case-sensitive value "Ok" counts as success. Any other code
                // takes the failed branch, which still saves the transaction, marked "failed".
                if (VpaymentStatus == "Ok")
                {
                    lblstatus.ForeColor = System.Drawing.Color.Green;
                    lblstatus.Text = "Success";
                    try
                    {
                        GroceryStore.Common.VendorProfile vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                        product = GroceryStorebll.ManageOrderBal.SaveTransDatabal
                            (MerchantTranNo, TraceNo, Request.Form["amt"], Request.Form["bank_name"], bankTraceNo, CCNo, Request.Form["date"],
                            VendorId, vendor.firstName, VendorName, VendorMob, PlanId, "Successfull", conn);
                        // The subscription is updated only after the transaction row has been
                        // saved with a positive status.
                        if (product.status > 0)
                        {
                            lblmsg.Text = "Congratulations !!!";
                            lblmsg.ForeColor = System.Drawing.Color.Green;
                            if (Session["vendor"] != null)
                            {
                                UpdateVendorSubscription();
                            }
                        }
                        else
                        {

                        }
                    }
                    catch (Exception ex)
                    {
                        GroceryStore.Common.VendorProfile vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                        TellavanError.SendExcepToDB(ex, "btnPlaceOrder",0, vendor.Vendorid, 0);
                        Response.Redirect("../Error.aspx?code=XX30");
                    }
                }
                else
                {
                    lblstatus.ForeColor = System.Drawing.Color.Red;
                    lblstatus.Text = "failed";

                    try
                    {
                        GroceryStore.Common.VendorProfile vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                        product = GroceryStorebll.ManageOrderBal.SaveTransDatabal
                                (MerchantTranNo, TraceNo, Request.Form["amt"], Request.Form["bank_name"], bankTraceNo, CCNo, Request.Form["date"],
                                VendorId, vendor.firstName, VendorName, VendorMob, PlanId, "failed", conn);
                        if (product.status > 0)
                        {
                            lblmsg.Text = "Transaction Failed";
                            lblmsg.ForeColor = System.Drawing.Color.Red;
                        }
                        else
                        {

                        }
                    }
                    catch (Exception ex)
                    {
                        GroceryStore.Common.UserProfile user = new GroceryStore.Common.UserProfile();
                        TellavanError.SendExcepToDB(ex, "failed", user.custid,0, 0);
                        Response.Redirect("../Error.aspx?code=XX32");
                    }
                }
            }
            else
            {

            }
        }

        /// <summary>
        /// Activates PlanId for the session vendor. On positive status it reads the eighth column
        /// of the first returned row and shows it with two decimals in the master page's lblbalance
        /// label, so "1500" becomes "Rs.:1500.00".
        /// </summary>
        public void UpdateVendorSubscription()
        {
            Utility.ProcStatus product = new Utility.ProcStatus();
            GroceryStore.Common.VendorProfile vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
            product = GroceryStorebll.ManagePlanSubscriptionbll.UpdateVendorSubscriptionbll(vendor.Vendorid, PlanId, conn);
            if (product.status > 0)
            {
                // Convert.ToDecimal below throws if this column is not numeric, and this method
                // has no try of its own.
                string planbalanceAmount = product.dsReturnEntity.Tables[0].Rows[0][7].ToString();
                Label balamount = (Label)Master.FindControl("lblbalance");
                balamount.Visible = true;
                balamount.Text = "Rs.:" + string.Format("{0:0.00}", Convert.ToDecimal(planbalanceAmount));
                balamount.ForeColor = System.Drawing.Color.Green;
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Plan Not Activated. Contact to Admin');", true);
            }

        }

    }
}

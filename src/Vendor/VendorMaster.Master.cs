/*
 * Master page for vendor pages. On first load with a vendor in session it shows the vendor's name
 * and checks the subscription balance. If a subscription record is found, it shows the balance,
 * green above 100 and red otherwise. The master also serves the product-upload spreadsheet
 * template to a signed-in vendor. Failures are logged and redirect to the error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Utility;
using GroceryStorebll;
using GroceryStore;
using GroceryStore.Common;
using System.Web.SessionState;

namespace GroceryStore.Vendor
{
    public partial class VendorMaster : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Session["vendor"] != null)
                {
                    VendorProfile profile = (VendorProfile)(Session["vendor"]);
                    // The name is shown last name first, separated by one space.
                    lblUserName.InnerText = profile.lastName+" "+profile.firstName;
                    checkVendorSubscription();
                }
            }
        }

        /// <summary>
        /// Created along with the master page instance, even though it is declared after Page_Load.
        /// </summary>
        SqlConnection conn = Connection.dbconnection();
        /// <summary>
        /// Reads the vendor's subscription through the plan data layer; column 7 of the first row
        /// holds the balance. A non-zero status with an empty table throws on Rows[0] and goes to
        /// the catch.
        /// </summary>
        public void checkVendorSubscription() 
        {
            try
            {
                ProcStatus objProc = new ProcStatus();
                VendorProfile vendor = (VendorProfile)(Session["vendor"]);
                objProc = ManagePlanSubscriptionbll.verifyVendorSubscriptionbll(vendor.Vendorid,conn);
                if (objProc.status != 0)
                {
                    Subscriptonalert.Visible = true;
                    decimal totalamt = Convert.ToDecimal((objProc.dsReturnEntity.Tables[0].Rows[0])[7].ToString());
                    // Only amounts strictly above 100 are green: 250.5 shows "Rs.:250.50", while
                    // exactly 100 shows red "Current Balance Rs.100.00".
                    if (totalamt > 100)
                    {
                        lblbalance.Visible = true;
                        // The "{0:0.00}" format always gives two decimals, e.g. 99.5 becomes
                        // "99.50".
                        lblbalance.Text = "Rs.:" + String.Format("{0:0.00}", totalamt);
                        lblbalance.ForeColor = System.Drawing.Color.Green;
                    }
                    else
                    {
                        lblbalance.Visible = true;
                        lblbalance.Text = "Current Balance Rs." + String.Format("{0:0.00}", totalamt);
                        lblbalance.ForeColor = System.Drawing.Color.Red;
                    }
                        
                }
                
            }
            catch (Exception excp)
            {
                VendorProfile vendor = new VendorProfile();

                TellavanError.SendExcepToDB(excp, "checkVendorSubscription", 0, vendor.Vendorid,0);
                Response.Redirect("../Error.aspx?code=XX06");
            }
        }

        /// <summary>
        /// Same download as the Vendor page, but the request is finished with Flush,
        /// SuppressContent and CompleteRequest instead of Response.End. The file goes out, and no
        /// further page content is sent after it.
        /// </summary>
        protected void btnDownload_Click(object sender, EventArgs e)
        {
            if (Session["vendor"] != null)
            {
                try
                {
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"; 
                    Response.AppendHeader("Content-Disposition", "attachment; filename=Upload_Product.xlsx"); //change your required file name
                    Response.TransmitFile(Server.MapPath("~/DownloadFile/Upload_Product.xlsx")); //file name to be downloaded is written here.
                    HttpContext.Current.Response.Flush(); // Sends all currently buffered output to the client.
                    HttpContext.Current.Response.SuppressContent = true;  // Gets or sets a value indicating whether to send HTTP content to the client.
                    HttpContext.Current.ApplicationInstance.CompleteRequest(); 
                }
                catch (Exception excp)
                {
                    VendorProfile vendor = new VendorProfile();
                    TellavanError.SendExcepToDB(excp, "btnDownload", 0, vendor.Vendorid,0);
                    Response.Redirect("../Error.aspx?code=XX06");
                }
            }
            else
            {
                Response.Redirect("VendorLogin.aspx");
            }
        }
    }
}

/*
 * Lets a signed-in vendor pick a subscription plan and pay for it through an external payment
 * gateway. On the first GET, the vendor's plans are bound to GVPlans. On submit, the checked row
 * supplies planId and the amount, GetTransId fetches a transaction id and the vendor's mobile, and
 * callGateway posts these to the gateway and redirects the browser to its payment page. The fields
 * carry values between these steps within one request, so the steps must run in that order.
 */
using System;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using GroceryStore.localhost;
using GroceryStore;
using GroceryStorebll;
using System.Data.SqlClient;

namespace GroceryStore.Vendor
{
    public partial class Plans : System.Web.UI.Page
    {
        /// <summary>
        /// Per-request values filled by btnSubmit_Click and GetTransId and read by callGateway;
        /// they start at 0 or empty on every postback.
        /// </summary>
        int mytransId = 0;
        int planId = 0;
        decimal Plan_Amount = 0.00m;
        string Mobile = string.Empty;
        SqlConnection conn = Connection.dbconnection();
    protected void Page_Load(object sender, EventArgs e)
        {
            // Without a vendor in session, the visitor is sent to the login page instead of seeing
            // the plans.
            if (!IsPostBack)
            {
                if (Session["vendor"] != null)
                {
                    LoadPlan();
                }
                else
                {
                    Response.Redirect("VendorLogin.aspx");
                }
            }
        }

        public void LoadPlan()
        {
            try
            {
                Utility.ProcStatus psIns = new Utility.ProcStatus();
                GroceryStore.Common.VendorProfile user = (GroceryStore.Common.VendorProfile)Session["vendor"];
                // Table 1 of the subscription check holds the plan rows; nothing is bound when the
                // status is 0 or that table is empty.
                psIns = ManagePlanSubscriptionbll.verifyVendorSubscriptionbll(user.Vendorid, conn);
                if (psIns.status != 0)
                {
                   

                    if (psIns.dsReturnEntity.Tables[1].Rows.Count > 0)
                    {

                        GVPlans.DataSource = psIns.dsReturnEntity.Tables[1];
                        GVPlans.DataBind();

                    }
                }


            }
            catch (Exception ex)
            {
                GroceryStore.Common.VendorProfile user;
                user = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "btnSubmit", 0, user.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // If several boxes are checked, each one overwrites planId and Plan_Amount, so the
                // last checked row wins. The amount comes from the fifth cell's text, which must
                // parse as a decimal in the current culture.
                foreach (GridViewRow erow in GVPlans.Rows)
                {
                    CheckBox chkBox = (CheckBox)erow.FindControl("chkCtrl");
                    if (chkBox != null & chkBox.Checked)
                    {
                        planId = Convert.ToInt16(GVPlans.DataKeys[erow.RowIndex].Values["PId"].ToString());

                        Plan_Amount = decimal.Parse(GVPlans.Rows[erow.RowIndex].Cells[4].Text);
                    }
                }

                // planId stays 0 unless a checked row has a positive PId, so 0 here means no plan
                // was chosen.
                if (planId > 0)
                {
                    GetTransId();
                    // An empty mobile number stops the payment and asks the vendor to update their
                    // details, because the gateway request includes the mobile.
                    if (!string.IsNullOrEmpty(Mobile))
                    {
                        callGateway();
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Update Your Mobile and Address Details');", true);
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Select a Plan');", true);
                }
            }
            catch (System.Threading.ThreadAbortException et)
            {
                throw;
            }
            catch (Exception ex)
            {
                GroceryStore.Common.VendorProfile user;
                user = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "btnSubmit", 0, user.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX04");
            }
        }

      

        private static string EncodeTo64UTF8(string str)
        {
            byte[] encbuff = System.Text.Encoding.UTF8.GetBytes(str);
            return Convert.ToBase64String(encbuff);
        }

        /// <summary>
        /// Does nothing without a vendor in session, which leaves mytransId at 0 and Mobile empty,
        /// so the caller shows the update-details alert.
        /// </summary>
        protected void GetTransId()
        {
            if (Session["vendor"] != null)
            {
                try
                {
                    Utility.ProcStatus psTransIns = new Utility.ProcStatus();
                   
                    GroceryStore.Common.VendorProfile user = (GroceryStore.Common.VendorProfile)Session["vendor"];

                    psTransIns = ManageOrderBal.GetTransIdbal(user.Vendorid, conn);
                    // Only a positive status sets the transaction id. Table 1 is read regardless
                    // of status, and the third column of its first row is taken as the vendor's
                    // mobile.
                    if (psTransIns.status > 0)
                    {
                        mytransId = Convert.ToInt32(psTransIns.dsReturnEntity.Tables[0].Rows[0][0].ToString());


                    }

                    if (psTransIns.dsReturnEntity.Tables[1].Rows.Count > 0)
                    {
                        Mobile = psTransIns.dsReturnEntity.Tables[1].Rows[0][2].ToString();
                    }

                }

                catch (Exception ex)
                {
                    GroceryStore.Common.VendorProfile user = (GroceryStore.Common.VendorProfile)Session["vendor"];
                    TellavanError.SendExcepToDB(ex, "GetTransIdVendor", 0, user.Vendorid, 0);
                    Response.Redirect("../Error.aspx?code=XX029");

                }
            }
        }
        public void callGateway()
        {
            GroceryStore.Common.VendorProfile Vuser = (GroceryStore.Common.VendorProfile)Session["vendor"];
            // In a custom format, '/' stands for the culture's date separator, so a culture using
            // '-' would produce dd-MM-yyyy. The Replace turns that back into dd/MM/yyyy before the
            // value is URL-encoded.
            string savedate = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss").Replace("-", "/");
            // Create a request using a URL that can receive a post. 
            System.Net.HttpWebRequest Call = (HttpWebRequest)WebRequest.Create("https://payment.atomtech.in/paynetz/epi/fts");
            Call.Method = "POST";
            Call.ContentType = "application/x-www-form-urlencoded";
            Call.UserAgent = @"Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; CK={CVxk71YSfgiE6+6P6ftT7lWzblrdvMbRqavYf/6OcMIH8wfE6iK7TNkcwFAsxeChX7qRAlQhvPWso3KI6Jthvnvls9scl+OnAEhsgv+tuvs=}; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";


            // Form-encoded body. amt and txnid carry the plan amount and transaction id; udf1 to
            // udf4 carry the vendor id, the URL-encoded email, the mobile and the plan id; ru
            // names the page the gateway returns the browser to.
            string postData = "login=<merchant-login>&pass=<merchant-password>&ttype=NBFundTransfer&prodid=COLLABORATIVE&amt=" + Plan_Amount + "&txncurr=INR&txnscamt=0&clientcode=<client-code>&txnid=" + mytransId + "&date=" + HttpUtility.UrlEncode(savedate) + "&custacc=<account-number>&udf1=" + Vuser.Vendorid + "&udf2=" + HttpUtility.UrlEncode(Vuser.emailid) + "&udf3=" + Mobile + "&udf4=" + planId + "&ru=http://www.Solrelix.com/Vendor/ConfirmPlan.aspx";
            // Create POST data and convert it to a byte array.
            byte[] Data = System.Text.Encoding.UTF8.GetBytes(postData);

            // Set the content type of the data being posted.
            Call.ContentType = "application/x-www-form-urlencoded";

            // Set the content length of the string being posted.
            Call.ContentLength = Data.Length;
            Call.AllowAutoRedirect = true;

            Call.Proxy.Credentials = CredentialCache.DefaultCredentials;

            //Get the request stream.
            System.IO.Stream stream = Call.GetRequestStream();

            // Write the data to the request stream.
            stream.Write(Data, 0, Data.Length);

            // Close the Stream object.
            stream.Close();

            // Get the response.
            WebResponse gatewayResponse = Call.GetResponse();

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // response.
            doc.XmlResolver = null;
            stream = gatewayResponse.GetResponseStream();
            doc.Load(stream);


            // Values are read by position: the third and fourth children of the root's first
            // child's first child hold the gateway's temporary transaction id and token. A
            // response of any other shape throws here, and the exception reaches btnSubmit_Click's
            // catch.
            string strmerchnattxnid = doc.DocumentElement.ChildNodes[0].ChildNodes[0].ChildNodes[2].InnerText;
            string strtoken = doc.DocumentElement.ChildNodes[0].ChildNodes[0].ChildNodes[3].InnerText;

            string postdatanew = "ttype=NBFundTransfer&txnStage=1&tempTxnId=" + strmerchnattxnid + "&token=" + strtoken + "";
            stream.Close();
            gatewayResponse.Close();
            // Sends the browser to the gateway's second stage, with the returned temporary id and
            // token in the query string. The redirect aborts the request, and btnSubmit_Click
            // rethrows that abort.
            Response.Redirect("https://payment.atomtech.in/paynetz/epi/fts?" + postdatanew + "");

        }


    }


}

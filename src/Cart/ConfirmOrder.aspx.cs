/*
 * Return page for an online payment. On first load it reads the payment result fields posted to it
 * and shows the date, amount, contact number and bank, HTML-encoded, with a success or failure
 * status. It then saves the transaction through the order data layer with status "Successfull" or
 * "failed". If no f_code field was posted, the confirmation block is hidden and the alternate
 * block shown. It also has a helper that sends an account-details email over SMTP.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net;
using System.Net.Mail;
using System.Collections.Specialized;
using System.Data.SqlClient;
using Utility;
using GroceryStorebll;
using GroceryStore;
using GroceryStore.Common;
using AjaxControlToolkit;
using ClosedXML.Excel;

namespace GroceryStore.Cart
{
    public partial class ConfirmOrder : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only the first load records the transaction; postbacks from the page's own
                // controls skip it.
                SaveTransaction();
            }
        }
        /// <summary>
        /// Payment result code from the posted form, read in SaveTransaction and reset by
        /// clearvalue.
        /// </summary>
        String VpaymentStatus = String.Empty;

        SqlConnection conn = Connection.dbconnection();
        protected void SaveTransaction()
        {
            NameValueCollection forminfo = Request.Form;
            // The f_code field decides whether this request carries a payment result at all.
            if (!string.IsNullOrEmpty(Request.Form["f_code"]))
            {
                VpaymentStatus = forminfo["f_code"].ToString();
                string MMPTid = forminfo["mmp_txn"].ToString();
                // Values shown on the page are HTML-encoded, while the raw posted values are what
                // is passed to the data layer.
                lblOrderDate.Text = HttpUtility.HtmlEncode(Request.Form["date"].ToString());
                Amount.Text = HttpUtility.HtmlEncode(Request.Form["amt"].ToString());
                string MERTxNId = Request.Form["mer_txn"].ToString();
                lblContact.Text = HttpUtility.HtmlEncode(Request.Form["udf3"].ToString());
                lblbank.Text = HttpUtility.HtmlEncode(Request.Form["bank_name"].ToString());
                string BankTxnId = Request.Form["bank_txn"].ToString();
                string CardNo = Request.Form["CardNumber"].ToString();
                // The udf1 to udf4 fields carry the customer id, name, mobile number and address
                // id; udf1 and udf4 must be integer text.
                int CustId = Convert.ToInt32(Request.Form["udf1"].ToString());
                string CustName = Request.Form["udf2"].ToString();
                string MobileNo = Request.Form["udf3"].ToString();
                int AddId = Convert.ToInt32(Request.Form["udf4"].ToString());
                
                // Only the exact, case-sensitive code "Ok" counts as success; any other code,
                // including "ok", takes the failure branch.
                if (VpaymentStatus == "Ok")
                {
                    
                    lblstatus.ForeColor = System.Drawing.Color.Green;
                    lblstatus.Text = "Success";
                    try
                    {
                        ProcStatus objProc = new ProcStatus();
                        // Falls back to an empty profile when no user is in session, so reading
                        // firstName does not throw.
                        UserProfile customer = (UserProfile)Session["user"] ?? new UserProfile();
                        objProc = ManageOrderBal.SaveTransDatabal(MERTxNId, MMPTid, Request.Form["amt"], Request.Form["bank_name"], BankTxnId, CardNo, Request.Form["date"], CustId, customer.firstName, CustName, MobileNo, AddId, "Successfull",conn);
                        // The success message and alert show only when the save reports a positive
                        // status; otherwise only the status label changes.
                        if (objProc.status > 0)
                        {
                            
                            lblmsg.Text = "Congratulations !!!";
                            lblmsg.ForeColor = System.Drawing.Color.Green;
                            Subscriptonalert.Visible = true;
                            clearvalue();
                        }
                    }
                    catch (Exception e1)
                    {
                        UserProfile customer = new UserProfile();
                        TellavanError.SendExcepToDB(e1, "btnPlaceOrder", customer.custid,0,0);
                        Response.Redirect("../Error.aspx?code=XX30");

                    }
                    
                }

                else
                {
                    lblstatus.ForeColor = System.Drawing.Color.Red;
                    lblstatus.Text = "failed";
                    try
                    {
                        ProcStatus objProc = new ProcStatus();
                        UserProfile customer = (UserProfile)Session["user"] ?? new UserProfile();
                        objProc = ManageOrderBal.SaveTransDatabal(MERTxNId, MMPTid, Request.Form["amt"], Request.Form["bank_name"], BankTxnId, CardNo, Request.Form["date"], CustId, customer.firstName, CustName, MobileNo, AddId, "failed", conn);
                        if (objProc.status > 0)
                        {
                            lblmsg.Text = "Transaction Failed";
                            lblmsg.ForeColor = System.Drawing.Color.Red;
                            Subscriptonalert.Visible = true;
                            clearvalue();
                        }
                    }
                    catch (Exception e1)
                    {
                        UserProfile customer = new UserProfile();
                        TellavanError.SendExcepToDB(e1, "failed", customer.custid,0,0);
                        Response.Redirect("../Error.aspx?code=XX32");
                    }
                  


                }
            }

            else
            {

                confirmDiv.Visible = false;
                AfterHideConfirm.Visible = true;
            }
        }

        /// <summary>
        /// Builds an HTML body with the name, username and password, then sends it through SMTP on
        /// port 587 over SSL. A send failure is logged and redirects to the error page.
        /// </summary>
        public  void sendmail(string fullname, string emailid, string username, string password,string ActivationCode)
        {
            string strBody = "Thanks for Registered with us , find your details below:<br>";
            strBody += "<br><b>Name: </b>" + fullname;
            strBody += "<br><b>Username: </b>" + username;
            strBody += "<br><b>Password: </b>" + password;
            strBody += "<br><b>Your account is not activated yet, please activate it by clicking here: </b>";
            strBody += "<br><b>Regard,";
            strBody += "<br><b>Solrelix Team";
            strBody += "<br><b>www.Solrelix.com";
            MailMessage msg = new MailMessage();
            try
            {
                msg.To.Add(new MailAddress(emailid));
                msg.From = new MailAddress("store@mail.example");
                msg.Subject = "SolreLix Seller Account Confirmation";
                msg.Body = strBody;
                msg.IsBodyHtml= true;
                SmtpClient sc = new SmtpClient();
                sc.Port = 587;
                sc.Host = "smtp.gmail.com";
                NetworkCredential nc = new NetworkCredential("store@mail.example", "YOUR_SMTP_PASSWORD");
                sc.EnableSsl = true;
                sc.UseDefaultCredentials = true;
                // Credentials are assigned after UseDefaultCredentials because that setter
                // replaces the credentials; in the opposite order the given account would be
                // discarded.
                sc.Credentials = nc;
                sc.Send(msg);

            }
            catch (Exception excp)
            {
                VendorProfile vendor = new VendorProfile();

                TellavanError.SendExcepToDB(excp, "SendEmail", 0, vendor.Vendorid,0);
                Response.Redirect("../Error.aspx?code=XX06");
            }

        }

       
        protected void clearvalue()
        {
            VpaymentStatus = String.Empty;
        }
            
    }

}

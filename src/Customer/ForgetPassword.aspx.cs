/*
 * Recovers a customer's stored credentials by email. GetData asks RecoverUserPassword for the user
 * name, password and customer id and keeps them in page fields. btnSubmit_Click then emails them
 * over SMTP on port 587 with SSL. GetData has to run first, because the click decides between
 * sending and a "no match" alert by whether UserPwd was filled.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using GroceryStore.Common;
using System.Net.Mail;
using System.Net;
using System.Web.UI.HtmlControls;
namespace GroceryStore.Customer
{
    public partial class ForgetPassword : System.Web.UI.Page
    {
        #region Global declaration
        /// <summary>
        /// These three fields stay empty or 0 until GetData finds a matching record.
        /// </summary>
        private string UserName = string.Empty;
        private string UserPwd = string.Empty;
        private int custId = 0;
        SqlConnection conn = Utility.Connection.dbconnection();
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        #region Method
        /// <summary>
        // Get the detail from database
        // </summary> 
        protected void GetData()
        {
            try
            {
                Utility.ProcStatus returnEntity = new Utility.ProcStatus();

                // A nonzero status means a match. Row 0 then holds the name in column 1, the
                // password in column 2 and the customer id in column 3.
                returnEntity = GroceryStorebll.ManagePasswordbll.RecoverUserPassword(txtemail.Text, conn);
                if (returnEntity.status != 0)
                {
                    UserName = returnEntity.dsReturnEntity.Tables[0].Rows[0][1].ToString();
                    UserPwd = returnEntity.dsReturnEntity.Tables[0].Rows[0][2].ToString();
                    // If the status is nonzero but the table has no rows, Rows[0] throws and the
                    // catch redirects.
                    custId = Convert.ToInt32(returnEntity.dsReturnEntity.Tables[0].Rows[0][3].ToString());

                }
            }
            catch (Exception ex)
            {
                VendorProfile GetEntity = new VendorProfile();

                Utility.TellavanError.SendExcepToDB(ex, "GetData-Recoverpassword", custId, 0, 0);
                // This redirect ends the request, so btnSubmit_Click never reaches its mail step
                // after a lookup failure.
                Response.Redirect("../Error.aspx?code=XX18");
            }

        }
        #endregion 
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            GetData();
            try
            {
                // An empty UserPwd means GetData found no match.
                if (!string.IsNullOrEmpty(UserPwd))
                {
                    MailMessage msg = new MailMessage("noreply@mail.example", txtemail.Text.Trim());
                    msg.Subject = "Solrelix User's Password Recovery Confirmation";
                    // {0} appears twice, so the user name is both the greeting and the stated Id.
                    msg.Body = string.Format("Hi   {0}  <br/> <br/> Your Id is {0} <br/>Password is {1}.<br/> Thanks Regards<br/>Solrelix Team<br/>www.Solrelix.example ", UserName, UserPwd);
                    msg.IsBodyHtml = true;
                    SmtpClient client = new SmtpClient();
                    // Port 587 with EnableSsl upgrades the SMTP session to TLS before logging in.
                    client.Host = "smtp.gmail.com";
                    client.EnableSsl = true;
                    NetworkCredential Credentials = new NetworkCredential();
                    Credentials.UserName = "noreply@mail.example";
                    Credentials.Password = "<SMTP_PASSWORD>";
                    // Must come before Credentials is assigned, because setting this property
                    // replaces Credentials.
                    client.UseDefaultCredentials = false;
                    client.Credentials = Credentials;
                    client.Port = 587;
                    // Send is synchronous, and any SMTP failure is caught below.
                    client.Send(msg);

                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Your Id and Password Sended to your Email');", true);

                    // Cleared only after a successful send.
                    txtemail.Text = String.Empty;
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('This Email Address Does not match our record');", true);

                }
            }
            catch (Exception ex)
            {
                VendorProfile GetEntity = new VendorProfile();
                Utility.TellavanError.SendExcepToDB(ex, "GetData-Recoverpassword", custId, 0, 0);
                Response.Redirect("../Error.aspx?code=XX16");
            }

        }
    }
}

/*
 * Lets a visitor send an invitation email to a friend. Page_Load swaps the login and signup links
 * for a greeting when a user is in session. The continue button requires all five inputs and
 * stores the invitation through the business layer. Only when that returns a nonzero status does
 * it show a confirmation, send the mail and clear the form. Failures in storing or sending are
 * logged and redirect to the error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Net;
using System.Net.Mail;
namespace GroceryStore
{
    public partial class Invite : System.Web.UI.Page
    {
        System.Data.SqlClient.SqlConnection conn = Connection.dbconnection();           
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["user"] != null)
            {
                login2.Visible = false;
                signup.Visible = false;
                logonHeader.Visible = true;
                Common.UserProfile objUP = (Common.UserProfile)Session["user"];
                lblUserName.InnerText = objUP.firstName;
            }
        }
        protected void btnContinue_Click(object sender, EventArgs e)
        {
            // The message is checked through its raw posted value and the text boxes through their
            // Text properties; any empty field brings an alert, and nothing is stored.
            if (txtname.Text != "" && txtemail.Text != "" && txtFriendName.Text != "" && txtFriendEmail.Text != "" && Request.Form["txtarea"]!="")
            {
                try
                {
                    string personalMessage = txtarea.Value;
                    Utility.ProcStatus status = new Utility.ProcStatus();
                                        
                    status = GroceryStorebll.AdminProfilebll.Invitefriendbal(txtname.Text, txtemail.Text,
                    txtFriendName.Text, txtFriendEmail.Text, personalMessage, conn);
                    
                    if (status.status !=0)
                    {
                        // The confirmation script is registered before sending; if sendmail then
                        // redirects to the error page, the page is not rendered and the alert
                        // never shows.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Invitation Send Successfully..');", true);
                        sendmail(txtname.Text, txtemail.Text, txtFriendName.Text, txtFriendEmail.Text, personalMessage);
                        clear();
                    }
                   
                }
                catch (Exception ex)
                {
                    TellavanError.SendExcepToDB(ex, "btnContinueInvite");
                    Response.Redirect("Error.aspx?code=XX06");
                }
            }
            else
            {
                  ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Fields can not be empty!!');", true);
            }
        }
        /// <summary>
        /// Builds an HTML body and sends it to the friend; every user-supplied piece is
        /// HTML-encoded first because IsBodyHtml is true, so text like &lt;b&gt; from the form
        /// shows as literal characters instead of markup.
        /// </summary>
        public void sendmail(string fullname, string emailid, string friendname, string friendemail,string personalMessage)
        {
            string Emailcontent = HttpUtility.HtmlEncode(personalMessage);
            Emailcontent = Emailcontent + "<br><b>Hello</b> " + HttpUtility.HtmlEncode(friendname);
            Emailcontent = Emailcontent + "<br><b>Mr.</b>" + HttpUtility.HtmlEncode(fullname);

            Emailcontent += "<br><br><b>Invite you to check branded product at cheap prize</b>";
            Emailcontent += "<br><b>Regards</b>";
            Emailcontent += "<br><b>Solrelix Team</b>";
            Emailcontent += "<br><b>www.Solrelix.com<b>";

            MailMessage mailMessage = new MailMessage();
            try
            {
                // The friend is the recipient and the inviter's address is the Reply-To, so
                // replies reach the inviter while From stays fixed.
                mailMessage.To.Add(new MailAddress(friendemail));
                mailMessage.From = new MailAddress("mailer@mail.example");
                mailMessage.ReplyToList.Add(new MailAddress(emailid));
                mailMessage.Subject = "Solrelix Invitation";
                mailMessage.Body = Emailcontent;
                mailMessage.IsBodyHtml = true;

                SmtpClient smtp = new SmtpClient();
                // Port 587 with EnableSsl upgrades the connection with STARTTLS before the
                // credentials are sent.
                smtp.Port = 587; // alternative port provided by Google
                smtp.Host = "smtp.gmail.com"; //for gmail host
                NetworkCredential netCredential = new NetworkCredential
                    ("mailer@mail.example", "<smtp-password>");

                smtp.EnableSsl = true; //SSL Required
                smtp.UseDefaultCredentials = false;
                smtp.Credentials = netCredential;

                smtp.Send(mailMessage);
            }
            catch (Exception ex)
            {
                TellavanError.SendExcepToDB(ex, "sendEmailInivite");
                Response.Redirect("Error.aspx?code=XX06");
            }
        }
        /// <summary>
        /// Resets all five inputs; runs after a successful send and from the cancel button.
        /// </summary>
        public void clear()
        {
            txtname.Text = string.Empty;
            txtemail.Text = string.Empty;
            txtFriendName.Text = string.Empty;
            txtFriendEmail.Text = string.Empty;
            txtarea.Value = string.Empty;
        }

        protected void btnCancle_Click(object sender, EventArgs e)
        {
            clear();
        }
       
    }
}

/*
 * Registers a new vendor from the posted sign-up form, signs them in by storing a profile in
 * Session["vendor"], and emails an activation link. btnSubmit_Click inserts the profile and then
 * calls sendmail. VerifyVendorEmailID is a static page method that client script can call with an
 * email address to get the business layer's status back as text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Cryptography;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;

using GroceryStore.localhost;
using GroceryStore;
using GroceryStorebll;
using System.Data.SqlClient;
namespace GroceryStore.Vendor
{
    public partial class VendorRegistration : System.Web.UI.Page
    {
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                string activationcode;
                string password;
                string Fname;
                string Lname;
                string mobile;
                string  city;
                string state;
                string BusType;

                Utility.ProcStatus psVendorIns;

                GroceryStore.Common.VendorProfile vendorProfile;

                // A fresh GUID serves as the activation token; it is stored with the profile and
                // placed in the emailed link.
                activationcode = Guid.NewGuid().ToString();
                // These values come straight from posted form fields by name, so the markup's
                // input names must match; only the email is read from a server control.
                password = Request.Form["password"];
                Fname = Request.Form["Firstname"];
                Lname = Request.Form["Lastname"];
                mobile = Request.Form["Mobile"];
                city = Request.Form["city"];
                state = Request.Form["State"];
                BusType = Request.Form["BusType"];

                psVendorIns = new Utility.ProcStatus(); 
                psVendorIns = VendorProfilebll.InsertVendorProfile(txtVEmail.Value, password, Fname, Lname, mobile, city, state, BusType, activationcode,conn);

                // A non-zero status is taken as the new vendor id; status 0 leaves the page
                // unchanged and shows no message.
                if (psVendorIns.status != 0)
                {
                    vendorProfile = new GroceryStore.Common.VendorProfile();
                    vendorProfile.firstName = Fname;
                    vendorProfile.lastName = Lname;
                    vendorProfile.emailid = txtVEmail.Value;
                    vendorProfile.Vendorid = psVendorIns.status;

                    // The plan and order pages read this same session key to identify the vendor.
                    Session["vendor"] = vendorProfile;
                    string sfullName = vendorProfile.firstName + " " + vendorProfile.lastName;
                    // Runs after the insert and the session write, so if the mail fails, the
                    // vendor is already stored and signed in before the error redirect.
                    sendmail(sfullName, txtVEmail.Value, txtVEmail.Value, password, activationcode);
                     ScriptManager.RegisterStartupScript(this, this.GetType(),"alertMessage", "myfunction1();", true);
                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.VendorProfile user;
                user = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "btnSubmit", 0, user.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX04");
            }
        }


        public void sendmail(string fullname, string emailid, string username, string password, string ActivationCode)
        {
            string strActivationLink = string.Empty;
            // The query values are URL-encoded first, then the whole link is HTML-encoded because
            // it goes inside an href attribute; that turns '&' into '&amp;'.
            strActivationLink = Server.HtmlEncode("http://www.Solrelix.com/Vendor/Activation.aspx?email=" + Server.UrlEncode(emailid) + "&token=" + Server.UrlEncode(ActivationCode));

            string strBody = "Thanks for Registered with us , find your details below:<br>";
            strBody = strBody + "<br><b>Name: </b>" + Server.HtmlEncode(fullname);
            strBody = strBody + "<br><b>Username: </b>" + Server.HtmlEncode(username);
            strBody = strBody + "<br><b>Your account is not activated yet, please activate it by clicking here: </b>";
            strBody = strBody + "<br><b>Title of Post: </b><br> Please <a href='" + strActivationLink + "'>click here to activate</a>your account and enjoy our services. \nThanks!";
            strBody = strBody + "<br><b>Regard,";
            strBody = strBody + "<br><b>Solrelix Team";
            strBody = strBody + "<br><b>www.Solrelix.com";

            MailMessage emailMsg = new MailMessage();
            try
            {


                // MailAddress throws FormatException for a malformed address; the catch logs the
                // exception and redirects.
                emailMsg.To.Add(new MailAddress(emailid));

                // From 
                emailMsg.From = new MailAddress("seller.desk@mail.example");

                emailMsg.Subject = "SolreLix Seller Account Confirmation";
                emailMsg.Body = strBody;
                emailMsg.IsBodyHtml = true;



                System.Net.Mail.SmtpClient SmtpMail = new System.Net.Mail.SmtpClient();

                // Port 587 together with EnableSsl makes the client upgrade the connection with
                // STARTTLS on the mail submission port.
                SmtpMail.Port = 587;

                SmtpMail.Host = "smtp.gmail.com";



                System.Net.NetworkCredential setCredential = new System.Net.NetworkCredential("seller.desk@mail.example", "<smtp-password>");
                SmtpMail.EnableSsl = true;

                // Must be set before Credentials: setting UseDefaultCredentials replaces the
                // client's credentials, so setting it afterwards would discard the ones assigned
                // next.
                SmtpMail.UseDefaultCredentials = false;

                SmtpMail.Credentials = setCredential;

                SmtpMail.Send(emailMsg);
            }
            catch (Exception ex)
            {
                GroceryStore.Common.VendorProfile user;
                user = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "SendEmail", 0, user.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX06");

            }
        }


        /// <summary>
        /// A static page method reachable from client script. Because it is static, it cannot use
        /// the page's conn field, so it gets its own connection and returns the status converted to
        /// a string.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string VerifyVendorEmailID(string emailid)
        {
            Utility.ProcStatus psVendorIns = new Utility.ProcStatus();
            SqlConnection conn = Connection.dbconnection();
            psVendorIns = VendorProfilebll.verifyVendorEmailIdbll(emailid, conn);
            return Convert.ToString(psVendorIns.status);

        }

    }
}

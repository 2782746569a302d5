/*
 * Customer sign-up page. On submit it reads the details from plain form fields and inserts a
 * profile only when the email lookup returns status 0. On success it puts a UserProfile into
 * Session["user"] and redirects to the home page. VerifyUserEmailID exposes the same email lookup
 * as a static page method for client script.
 */
namespace GroceryStore.Customer
{
    using System;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using GroceryStore.Common;
    using GroceryStorebll;
    using System.Web.Services;

    public class UserRegister : System.Web.UI.Page
    {
        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;

        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm myForm;

        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtemail;

        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnSubmit;

        private SqlConnection conn = Connection.dbconnection();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the rendered input always carries
            // type="email" and browsers apply their own email check.
            txtemail.Attributes["type"] = "email";
            if (!IsPostBack)
            {
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                string encryguid = Guid.NewGuid().ToString();
                // Read by raw input name, not through server controls; a field missing from the
                // post comes back null and is passed on unchanged.
                var password = Request.Form["password"];
                var firstname = Request.Form["firstname"];
                var lastname = Request.Form["lastname"];
                var mobile = Request.Form["Mobile"];
                var city = Request.Form["city"];
                var pincode = Request.Form["pincode"];

                Utility.ProcStatus insertProfile = new Utility.ProcStatus();
                // When the lookup returns a nonzero status, the insert is skipped and
                // insertProfile stays the freshly built ProcStatus; the block below runs only if
                // that status is nonzero.
                if (UserProfilebll.verifyUserEmailIdbll(txtemail.Value, conn).status == 0)
                    insertProfile = UserProfilebll.InsertProfile(txtemail.Value, password, firstname, lastname, mobile, city, pincode, encryguid, conn);
                if (insertProfile.status != 0)
                {
                    // Passing false keeps Redirect from aborting the thread inside this try. The
                    // lines below still run, and the session is set before the response goes out.
                    Response.Redirect("../Default.aspx", false);

                    UserProfile useProfile = new UserProfile();
                    useProfile.firstName = firstname;
                    useProfile.lastName = lastname;
                    useProfile.userId = txtemail.Value;
                    // The insert's status is used as the new customer id.
                    useProfile.custid = insertProfile.status;

                    Session["user"] = useProfile;
                }
            }
            catch (Exception ex)
            {
                // A fresh profile is used only to get a default custid for the log entry.
                UserProfile useProfile = new UserProfile();
                TellavanError.SendExcepToDB(ex, "btnSubmit", useProfile.custid, 0, 0);
                Response.Redirect("../Error.aspx?code=XX06");

            }
        }

        /// <summary>
        /// Returns the Base64 text of the password's UTF-8 bytes; for example, "abc" gives "YWJj".
        /// The result decodes straight back to the input.
        /// </summary>
        private string Encryptdata(string password)
        {
            string strmsg = string.Empty;
            byte[] encode = new byte[password.Length];
            encode = System.Text.Encoding.UTF8.GetBytes(password);
            strmsg = Convert.ToBase64String(encode);
            return strmsg;
        }

        /// <summary>
        /// Static page method, so it cannot use the page's conn and opens its own. It returns the
        /// lookup status as text, such as "0" when the lookup reports status 0.
        /// </summary>
        [WebMethod]
        public static string VerifyUserEmailID(string emailid)
        {
            Utility.ProcStatus getResult = new Utility.ProcStatus();
            SqlConnection conn = Connection.dbconnection();
            getResult = UserProfilebll.verifyUserEmailIdbll(emailid, conn);
            return Convert.ToString(getResult.status);
        }

    }
}

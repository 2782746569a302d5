/*
 * User control for signing in with Facebook. LinkButton1 starts authorization, and Facebook sends
 * the browser back to this page with a "code" query value. Page_Load then fetches the "me"
 * profile, splits the display name, and calls InsertFBProfile. InsertFBProfile creates or finds
 * the customer, puts a UserProfile in Session["user"], and sets response to "1", after which the
 * user is sent to Default.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GroceryStorebll;
using System.Web.Script.Serialization;
using ASPSnippets.FaceBookAPI;
using System.Data.SqlClient;
using GroceryStore.Common;
using Utility;

namespace GroceryStore.Cart
{
    public partial class Login : System.Web.UI.UserControl
    {
        #region Global declaration
        /// <summary>
        /// Starts at "0" on each request; InsertFBProfile sets it to "1" only after a session user
        /// has been stored.
        /// </summary>
        string response = "0";
        SqlConnection conn = Utility.Connection.dbconnection();
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            // The key and secret are set on every load, before Fetch or Authorize can use them.
            FaceBookConnect.API_Key = "<FACEBOOK_APP_ID>";
            FaceBookConnect.API_Secret = "<FACEBOOK_APP_SECRET>";
            // Facebook returns error=access_denied when the user declines the permissions.
            if (Request.QueryString["error"] == "access_denied")
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "alert", "alert('User has denied access.')", true);
                return;
            }
            // A code is present only on the return trip from Facebook's authorization page.
            string code = Request.QueryString["code"];
            if (!string.IsNullOrEmpty(code))
            {
                string data = FaceBookConnect.Fetch(code, "me");
                FacebookUser faceBookUser = new JavaScriptSerializer().Deserialize<FacebookUser>(data);
                string lname = "";
                string fname = "";
                string nameF = faceBookUser.Name;
                // Example: "Alpha Beta Gamma" gives fname "Alpha" (text before the first space)
                // and lname "Gamma" (text after the last space), so middle words are dropped. A
                // single word becomes fname, and lname stays "".
                if (nameF.LastIndexOf(' ') == -1)
                {
                    fname = nameF;

                }
                else
                {
                    lname = nameF.Substring(nameF.LastIndexOf(' ') + 1);
                    fname = nameF.Substring(0, nameF.IndexOf(' '));
                }

                string email = faceBookUser.Email;
                string dob = faceBookUser.BirthDay;

                string id = faceBookUser.Id;

                // Only the names and email reach the database step.
                response = InsertFBProfile(fname, lname, email);
                if (response == "1")
                {
                    // Passing false lets the request finish normally instead of aborting the
                    // thread.
                    Response.Redirect("Default.aspx", false);
                }
            }
        }

        /// <summary>
        /// Asks for the user_photos and email permissions and names this page's path as the address
        /// Facebook returns to.
        /// </summary>
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            FaceBookConnect.Authorize("user_photos,email", Request.Url.AbsolutePath.Split('?')[0]);
        }
        
        #region userprofile
        /// <summary>
        /// Returns "1" when a session user was stored. When fname or email is empty, or the
        /// procedure returns status 0, response stays unchanged ("0" on a fresh request).
        /// </summary>
        protected string InsertFBProfile(string fname, string lname, string email)
        {
            try
            {
                if (fname != "")
                {
                    if (email != "")
                    {

                        SqlConnection sqlConn = Utility.Connection.dbconnection();
                        ProcStatus returnEntity = new ProcStatus();

                        // The account is created with a random GUID password, which this code
                        // neither shows nor returns.
                        string newPassword = Guid.NewGuid().ToString();
                        returnEntity =
                            GroceryStorebll.UserProfilebll.InsertProfile(email, newPassword, fname, lname, "", "", "", "", sqlConn);

                        // Any status other than 0 or 2 is taken as the new customer's id and
                        // stored as custid. Status 2 means the account already exists, and it is
                        // read from the returned table.
                        if (returnEntity.status != 0 && returnEntity.status != 2)
                        {
                            GroceryStore.Common.UserProfile userProfile = new GroceryStore.Common.UserProfile();

                            userProfile.firstName = fname;
                            userProfile.lastName = lname;
                            userProfile.userId = email;
                            userProfile.custid = returnEntity.status;
                            HttpContext.Current.Session["user"] = userProfile;
                            response = "1";
                        }
                        else if (returnEntity.status == 2)
                        {
                            if (returnEntity.dsReturnEntity.Tables[0].Rows.Count > 0)
                            {
                                GroceryStore.Common.UserProfile userProfile = new GroceryStore.Common.UserProfile();

                                // Columns are read by position: 0 is the customer id, 1 the first
                                // name, 2 the last name, and 4 the email, which also serves as
                                // userId. Changing the procedure's column order would break this
                                // mapping.
                                userProfile.custid = Convert.ToInt32(returnEntity.dsReturnEntity.Tables[0].Rows[0][0]);
                                userProfile.userId = returnEntity.dsReturnEntity.Tables[0].Rows[0][4].ToString();
                                userProfile.firstName = returnEntity.dsReturnEntity.Tables[0].Rows[0][1].ToString();
                                userProfile.lastName = returnEntity.dsReturnEntity.Tables[0].Rows[0][2].ToString();
                                userProfile.email = returnEntity.dsReturnEntity.Tables[0].Rows[0][4].ToString();
                                HttpContext.Current.Session["user"] = userProfile;
                                response = "1";
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // The error is logged with the custid of a newly created, empty profile, not the
                // signed-in user.
                GroceryStore.Common.UserProfile GetEntity = new GroceryStore.Common.UserProfile();
                Utility.TellavanError.SendExcepToDB(ex, "InsertFBProfile", GetEntity.custid, 0, 0);
                // Without a false argument, Redirect ends the request, so the return below is not
                // reached on this path.
                Response.Redirect("../Error.aspx?code=XX06");
            }

            return response;
        }

        #endregion userprofile

    }
}

/*
 * Master page shared by the site's pages. It shows the pin code saved in a cookie, marks a first
 * visit through hdnProcess, switches the header between login and logged-in areas from
 * Session["user"], binds active product categories, and handles search and Facebook sign-in.
 * Facebook sign-in spans two requests: LinkButton1 calls FaceBookConnect.Authorize, and a later
 * request that carries a code has Page_Load fetch the "me" data. InsertFBProfile then creates or
 * finds the customer and stores a UserProfile in session, and reports success through the respose
 * field.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using GroceryStorebll;
using System.Net.NetworkInformation;
using System.Web.Script.Serialization;
using GroceryStore.Common;
using ASPSnippets.FaceBookAPI;
namespace GroceryStore
{
    public partial class SiteMaster : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Used by BindCategorypanel; InsertFBProfile opens its own local connection.
        /// </summary>
        SqlConnection conn = Connection.dbconnection();
        /// <summary>
        /// Set to "1" by InsertFBProfile once a user is in session, otherwise stays "0"; Page_Load
        /// reads it to decide the redirect.
        /// </summary>
        private string respose = "0";
        protected int Id = 0;
        protected int subId = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, before any FaceBookConnect call below.
            FaceBookConnect.API_Key = "YOUR_FACEBOOK_APP_ID";
            FaceBookConnect.API_Secret = "YOUR_FACEBOOK_APP_SECRET";
            // hdnProcess ends as "TRUE" only on a non-postback request with no Pincodecookie; in
            // every other case it is "FALSE".
            hdnProcess.Value = "FALSE";
            if (Request.Cookies["Pincodecookie"] != null) // already entered the Pincode
            {
                Pin.InnerText = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
                hdnProcess.Value = "FALSE";
            }
            if (!IsPostBack)
            {
                if (Request.Cookies["Pincodecookie"] == null)//first time user enter the site
                {
                    hdnProcess.Value = "TRUE";
                }
                #region User login session
                if (Session["user"] != null)
                {
                    GroceryStore.Common.UserProfile cust = (GroceryStore.Common.UserProfile)Session["user"];
                    lblUserName.InnerText = cust.firstName;
                    lblUserName1.InnerText = cust.firstName;
                    login2.Visible = false;
                    loggedinLI.Visible = true;
                    logonHeader.Visible = true;
                }
                else { login2.Visible = true; }
                #endregion
                // Categories are bound on the first request only.
                BindCategorypanel();
            }
            //facebook login
            if (Request.QueryString["error"] == "access_denied")
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "alert", "alert('User has denied access.')", true);
            }
            else
            {
                string code = Request.QueryString["code"];
                if (!string.IsNullOrEmpty(code))
                {
                    string data = FaceBookConnect.Fetch(code, "me");
                    FacebookUser faceBookUser = new JavaScriptSerializer().Deserialize<FacebookUser>(data);
                    string lastname = "";
                    string firstname = "";
                    string fullname = faceBookUser.Name;
                    // First name is the text before the first space and last name the text after
                    // the last space, so "Ana Maria Lopez" gives "Ana" and "Lopez" and drops the
                    // middle. "Ana" alone gives first "Ana" and last "".
                    if (fullname.LastIndexOf(' ') != -1)
                    {
                        lastname = fullname.Substring(fullname.LastIndexOf(' ') + 1);
                        firstname = fullname.Substring(0, fullname.IndexOf(' '));
                    }
                    else
                        firstname = fullname;

                    string email = faceBookUser.Email;
                    string bday = faceBookUser.BirthDay;
                    string id = faceBookUser.Id;
                    InsertFBProfile(firstname, lastname, email);
                    if (respose == "1")
                    {
                        // Passing false skips ending the response, so the rest of the page
                        // lifecycle still runs before the redirect is sent.
                        Response.Redirect("Default.aspx", false);
                    }
                }
            }
        }
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            // Splitting on '?' drops any query string, so the return address is the bare page URL.
            FaceBookConnect.Authorize("user_photos,email", Request.Url.AbsoluteUri.Split('?')[0]);
        }

        /// <summary>
        /// Does nothing unless both first name and email are non-empty. A random GUID is passed as
        /// the password. A status other than 0 or 2 is taken as the new customer id. Status 2 reads
        /// an existing record from table 0: column 0 id, 1 first name, 2 last name, 4 email. Status
        /// 0 leaves respose at "0".
        /// </summary>
        protected string InsertFBProfile(string fname, string lname, string email)
        {
            try
            {
                if (fname != "")
                {
                    if (email != "")
                    {
                        SqlConnection conn = Connection.dbconnection();
                        Utility.ProcStatus procstat = new Utility.ProcStatus();
                        string pwd = Guid.NewGuid().ToString();
                        procstat = GroceryStorebll.UserProfilebll.InsertProfile(email, pwd, fname, lname, "", "", "", "", conn);
                        if (procstat.status != 0 && procstat.status != 2)
                        {
                            GroceryStore.Common.UserProfile NewUserProfile = new GroceryStore.Common.UserProfile();
                            NewUserProfile.firstName = fname;
                            NewUserProfile.lastName = lname;
                            NewUserProfile.userId = email;
                            NewUserProfile.custid = procstat.status;
                            HttpContext.Current.Session["user"] = NewUserProfile;
                            respose = "1";
                        }
                        else if (procstat.status == 2)
                        {
                            if (procstat.dsReturnEntity.Tables[0].Rows.Count > 0)//Record found
                            {
                                GroceryStore.Common.UserProfile NewUserProfile = new GroceryStore.Common.UserProfile();
                                NewUserProfile.custid = Convert.ToInt32(procstat.dsReturnEntity.Tables[0].Rows[0][0]);
                                NewUserProfile.userId = procstat.dsReturnEntity.Tables[0].Rows[0][4].ToString();
                                NewUserProfile.firstName = procstat.dsReturnEntity.Tables[0].Rows[0][1].ToString();
                                NewUserProfile.lastName = procstat.dsReturnEntity.Tables[0].Rows[0][2].ToString();
                                NewUserProfile.email = procstat.dsReturnEntity.Tables[0].Rows[0][4].ToString();
                                HttpContext.Current.Session["user"] = NewUserProfile;
                                respose = "1";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.UserProfile curuserProfile = new GroceryStore.Common.UserProfile();
                // The logged id is the default custid of a freshly created profile, not the
                // session user's.
                TellavanError.SendExcepToDB(ex, "InsertFBProfile", curuserProfile.custid, 0, 0);
                Response.Redirect("../Error.aspx?code=XX06");
            }
            return respose;
        }
        protected void btnPincode_Click(object sender, EventArgs e)
        {
            HttpCookie PincodeCookie = new HttpCookie("Pincodecookie");
            PincodeCookie["Pincode"] = txtpin.Text;
            // The pin code cookie lasts one day from now.
            PincodeCookie.Expires = DateTime.Now.AddDays(1);
            Response.Cookies.Add(PincodeCookie);
            Pin.InnerText = txtpin.Text;
            txtpin.Text = string.Empty;
        }
        protected void btnsearch_Click1(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtsearch.Text))
            {
                // The search text is URL-encoded before it goes into the query string.
                Response.Redirect("Search.aspx?textSearch=" + Server.UrlEncode(txtsearch.Text) + "");
            }
        }
        protected void BindCategorypanel()
        {
            // Distinct categories with Pro_Status = 1 only.
            SqlCommand cmd = new SqlCommand("Select distinct Pro_CatId,Pro_CategorytName,Pro_Image,Pro_Cat_Comment from Product_Category where Pro_Status=1", conn);
            DataTable dt = new DataTable();
            try
            {
                conn.Open();
                SqlDataReader pcatDN = cmd.ExecuteReader();
                // With no rows the list is not bound at all and keeps whatever it had.
                if (pcatDN.HasRows)
                {
                    PanelCatList.DataSource = pcatDN;
                    PanelCatList.DataBind();
                }
                pcatDN.Close();
            }
            catch (SqlException sql)
            {
                TellavanError.SendExcepToDB(sql, "BindCategorypanel", 0, 0, 0);
                Response.Redirect("../Error.aspx?code=XX26");
            }
            finally
            {
                conn.Close();
            }
        }
    } 
}

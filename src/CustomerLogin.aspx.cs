/*
 * Signs a customer in through Facebook. The link button sends the browser to Facebook's
 * authorization page, with this page as the return address. On return, Page_Load exchanges the
 * code for the profile, splits the name and calls InsertFBProfile, which creates or finds the
 * customer and stores a profile in Session["user"]. The respose field carries success back to
 * Page_Load, which redirects home only when it reads "1".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPSnippets.FaceBookAPI;
using System.Web.Script.Serialization;
using GroceryStore.Common;

namespace GroceryStore
{
    public partial class CustomerLogin : System.Web.UI.Page
    {
        System.Data.SqlClient.SqlConnection conn = Connection.dbconnection();
        string respose = "0";

     protected void Page_Load(object sender, EventArgs e)
    {
        FaceBookConnect.API_Key = "<facebook-app-id>";
        FaceBookConnect.API_Secret = "<facebook-app-secret>";
        // A declined authorization comes back with error=access_denied, and only an alert is
        // shown.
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
                // The last name is the text after the last space and the first name the text
                // before the first space, so "Ana Maria Lopez" gives Ana and Lopez and drops the
                // middle part; a name with no space becomes the first name alone.
                if (fullname.LastIndexOf(' ') != -1)
                {
                    lastname = fullname.Substring(fullname.LastIndexOf(' ') + 1);
                    firstname = fullname.Substring(0, fullname.IndexOf(' '));
                }
                else
                {
                    firstname = fullname;
                }
                string email = faceBookUser.Email;           
                string dob = faceBookUser.BirthDay;
                string id = faceBookUser.Id;
                InsertFBProfile(firstname, lastname, email);

                if (respose == "1")
                {
                    // Passing false lets the response finish instead of aborting the thread; with
                    // respose still "0" the page just renders.
                    Response.Redirect("Default.aspx", false);
                } 
            }
        }        
    }

     /// <summary>
     /// Registers the Facebook user or loads the existing account, depending on the insert status;
     /// an empty first name or email does nothing and returns "0".
     /// </summary>
     protected string InsertFBProfile(string fname, string lname, string email)
    {
         try
         {
             if (fname != "")
             {
                 if (email != "")
                 {
                     System.Data.SqlClient.SqlConnection conn = Connection.dbconnection();
                     Utility.ProcStatus status = new Utility.ProcStatus();

                     // A new GUID is used as the password; this page neither keeps nor shows it.
                     string pass = (Guid.NewGuid().ToString());
                     
                     status = GroceryStorebll.UserProfilebll.InsertProfile(email, pass, fname, lname, "", "", "", "", conn);

                     // Status 0 counts as failure and 2 as an existing account; any other value is
                     // taken as the new customer id, so status 57 gives custid 57.
                     if (status.status != 0 && status.status!=2)
                     {
                         Common.UserProfile obj = new Common.UserProfile();

                         obj.firstName = fname;
                         obj.lastName = lname;
                         obj.userId = email;
                         obj.custid = status.status;

                         HttpContext.Current.Session["user"] = obj;
                         respose = "1";
                     }

                     if (status.status == 2)
                     {
                         // The existing account is read by position from the first row: column 0
                         // id, 1 first name, 2 last name, 4 email, which also fills userId.
                         if (status.dsReturnEntity.Tables[0].Rows.Count > 0)
                         {
                             Common.UserProfile obj = new Common.UserProfile();
                             obj.custid = Convert.ToInt32(status.dsReturnEntity.Tables[0].Rows[0][0]);
                             obj.userId = status.dsReturnEntity.Tables[0].Rows[0][4].ToString();
                             obj.firstName = status.dsReturnEntity.Tables[0].Rows[0][1].ToString();
                             obj.lastName = status.dsReturnEntity.Tables[0].Rows[0][2].ToString();
                             obj.email = status.dsReturnEntity.Tables[0].Rows[0][4].ToString();

                             HttpContext.Current.Session["user"] = obj;
                             respose = "1";
                         }
                     }


                 }
                 else
                 {
                 }
             }
         }

         catch (Exception ex)
         {
             Common.UserProfile objCP = new Common.UserProfile();
             TellavanError.SendExcepToDB(ex, "InsertFBProfile", objCP.custid, 0, 0);
             Response.Redirect("../Error.aspx?code=XX06");
         }

         return respose;
    }

     protected void LinkButton1_Click(object sender, EventArgs e)
     {
         // Requests the user_photos and email permissions and returns to this page's URL without
         // its query string, so the callback arrives with only Facebook's parameters.
         FaceBookConnect.Authorize("user_photos,email", Request.Url.AbsoluteUri.Split('?')[0]);
     }
 }
}

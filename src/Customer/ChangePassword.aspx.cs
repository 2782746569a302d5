/*
 * Changes the signed-in customer's password. The click handler passes the session user's id, the
 * old and new password texts and the page's connection to the business layer, and shows a message
 * when the layer reports success.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace GroceryStore.Customer
{
    public partial class ChangePassword : System.Web.UI.Page
    {
        /// <summary>
        /// Created once per page instance, and ASP.NET builds a new page object for each request.
        /// </summary>
        SqlConnection conn = Connection.dbconnection();

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnchangePwd_Click(object sender, EventArgs e)
        {
            Utility.ProcStatus p_svc;
            try
            {
                p_svc = new Utility.ProcStatus();
                GroceryStore.Common.UserProfile user = (GroceryStore.Common.UserProfile)Session["user"];
                p_svc = GroceryStorebll.UserProfilebll.changePasswordBal(user.custid, txtold.Text, txtNewPwd.Text, conn);
                // Only status 1 counts as success. Any other status leaves the message panel
                // hidden and gives no feedback.
                if (p_svc.status == 1)
                {
                    msgDiv.Visible = true;
                    lblMSG.Text = "Your Password Changed Successfully.";
                   
                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.UserProfile user = (GroceryStore.Common.UserProfile)Session["user"];
                TellavanError.SendExcepToDB(ex, "btnSubmit", user.custid, 0, 0);
                Response.Redirect("../Error.aspx?code=XX25");
            }
        }
    }
}

/*
 * Signs an administrator in. The typed login id and password go to AdminProfilebll.VerifyAdminbll,
 * and the first matching row becomes an AdminProfile kept in Session["super"] before the page
 * moves to HomeAdmin.aspx. A miss shows a message instead, and an exception is logged and sent to
 * the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GroceryStore.Common;

namespace GroceryStore.Admin
{
    public partial class SuperLogin : System.Web.UI.Page
    {
        System.Data.SqlClient.SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                Utility.ProcStatus status = GroceryStorebll.AdminProfilebll.VerifyAdminbll(txtLoginId.Text, txtPassword.Text, conn);
                // VerifyAdminbll sets status 1 only when a row matched, so these two tests pass or
                // fail together.
                if (status.status == 1 && status.dsReturnEntity.Tables[0].Rows.Count > 0)
                {
                    DataRow row = status.dsReturnEntity.Tables[0].Rows[0];
                    AdminProfile admin = new AdminProfile();
                    admin.adminId = Convert.ToInt32(row["AdminId"]);
                    admin.FullName = row["FullName"].ToString();
                    admin.loginId = row["LoginId"].ToString();
                    admin.email = row["Email"].ToString();
                    Session["super"] = admin;
                    // Passing false lets the response finish instead of aborting the thread, so
                    // the redirect raises no exception for the catch below to log.
                    Response.Redirect("HomeAdmin.aspx", false);
                }
                else
                {
                    lblMessage.Text = "Invalid Username and Password";
                }
            }
            catch (Exception ex)
            {
                TellavanError.SendExcepToDB(ex, "btnLogin", 0, 0, 0);
                Response.Redirect("../Error.aspx?code=XX07");
            }
        }
    }
}

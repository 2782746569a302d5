/*
 * Signs a vendor in through the business layer, using email and password values posted from plain
 * form inputs. Status 1 with a row stores a vendor profile in Session["vendor"] and redirects to
 * Vendor.aspx. Status 2 shows an invalid-credentials alert, and any other status leaves the page
 * as it is.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GroceryStore.Vendor
{
public partial class VendorLogin : System.Web.UI.Page
 {
    System.Data.SqlClient.SqlConnection conn = Connection.dbconnection();
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void btnlogin_Click(object sender, EventArgs e)
    {
        string user = Request.Form["email"];
        string password = Request.Form["password"];
        try
        {
            // If either field is empty, the check is skipped and no message is shown.
            if (user != "" && password != "")
            {
                System.Data.SqlClient.SqlConnection conn = Connection.dbconnection();
                Utility.ProcStatus status = new Utility.ProcStatus();
                Common.VendorProfile obj = new Common.VendorProfile();

                status = GroceryStorebll.VendorProfilebll.VerifyVendorProfilebll(user, password, conn);

                if (status.status == 1)
                {
                    // The first row is read by position: column 0 id, 1 email, 2 first name, 3
                    // last name.
                    if (status.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        obj.Vendorid = Convert.ToInt32(status.dsReturnEntity.Tables[0].Rows[0][0]);
                        obj.emailid = status.dsReturnEntity.Tables[0].Rows[0][1].ToString();
                        obj.firstName = status.dsReturnEntity.Tables[0].Rows[0][2].ToString();
                        obj.lastName = status.dsReturnEntity.Tables[0].Rows[0][3].ToString();
                        Session["vendor"] = obj;
                        // Passing false keeps the redirect from aborting the thread inside the
                        // try, so the catch block does not fire on success.
                        Response.Redirect("Vendor.aspx", false);
                    }
                }

                if (status.status == 2)
                {
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "validation", "<script language='javascript'>alert('Invalid Username or Password')</script>");
                }
            }
        }
        catch (Exception ex)
        {

            Common.VendorProfile objVp = new Common.VendorProfile();
            // Logs the exception under a newly built profile's Vendorid and sends the user to the
            // error page.
            TellavanError.SendExcepToDB(ex, "btnlogin", 0, objVp.Vendorid, 0);
            Response.Redirect("../Error.aspx?code=XX07");
        }
    }
 }
}

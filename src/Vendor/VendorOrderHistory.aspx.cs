/*
 * Shows a vendor's order history. Every load, postbacks included, binds GVOrderHistory when
 * Session["vendor"] is set and otherwise redirects to VendorLogin.aspx. Status 1 binds the second
 * result table and status 2 empties the grid. Exceptions are logged without a redirect.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utility;
using System.Data.SqlClient;
using GroceryStorebll;
using GroceryStore;
using GroceryStore.Common;
namespace GroceryStore.Vendor
{
    public partial class VendorOrderHistory : System.Web.UI.Page
    {

        SqlConnection conn = Utility.Connection.dbconnection();

        protected void Page_Load(object sender, EventArgs e)
        {
            // There is no IsPostBack check, so the grid is rebound on every request.
            if (Session["vendor"] != null)
            {
                BindGrid();
            }
            else
            {
                Response.Redirect("VendorLogin.aspx");
            }
        }
        protected void BindGrid()
        {
            try
            {

                ProcStatus returnEntity = new ProcStatus();
                VendorProfile retrievebol = (VendorProfile)Session["vendor"];
                int vendorId = retrievebol.Vendorid;
                returnEntity = ManageProductbll.showordertoVendorbal(vendorId, conn);
                if (returnEntity.status == 1)
                {
                    // The rows come from Tables[1], not Tables[0].
                    GVOrderHistory.DataSource = returnEntity.dsReturnEntity.Tables[1];
                    GVOrderHistory.DataBind();
                }
                if (returnEntity.status == 2)
                {
                    // Binding null clears any rows left over from an earlier bind.
                    GVOrderHistory.DataSource = null;
                    GVOrderHistory.DataBind();
                }

            }
            catch (Exception ex)
            {
                VendorProfile retrievebol = (VendorProfile)Session["vendor"];
                int vendorId = retrievebol.Vendorid;
                // No redirect follows, so the page still renders with the grid as it was before
                // the failure.
                Utility.TellavanError.SendExcepToDB(ex, "BindGridServedVendorOrder", 0, vendorId, 0);
            }
        }
    }
}

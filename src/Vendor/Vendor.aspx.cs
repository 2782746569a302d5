/*
 * Code-behind for a vendor page whose only action streams the product-upload spreadsheet template
 * to a signed-in vendor. Visitors with no vendor in session are redirected to the vendor login
 * page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Utility;
using GroceryStorebll;


namespace GroceryStore.Vendor
{
    public partial class Vendor : System.Web.UI.Page
    {
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                

            }

        }

        protected void btnDownload_Click(object sender, EventArgs e)
        {
            if (Session["vendor"] != null)
            {
                try
                {
                    // The spreadsheet content type and attachment header make the browser save the
                    // file as Upload_Product.xlsx.
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.AppendHeader("Content-Disposition", "attachment; filename=Upload_Product.xlsx"); //change your required file name
                    Response.TransmitFile(Server.MapPath("~/DownloadFile/Upload_Product.xlsx")); //file name to be downloaded is written here.
                    // Response.End stops the request after the file is written, so no page markup
                    // follows it.
                    Response.End();
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
            {
                Response.Redirect("VendorLogin.aspx");
            }
        }
     
    }

}

/*
 * Vendor profile edit page. On first load it requires Session["vendor"], redirecting to vendor
 * login when it is missing, and fills the inputs from three result sets from
 * RetreiveVendorPrifilebll. On submit it saves posted image files into a per-vendor uploads
 * folder, appends their virtual paths to the img hidden field, and then sends every field plus
 * that image value to UpdateVendorProfileBal.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using GroceryStorebll;
using GroceryStore;
using GroceryStore.Common;
namespace GroceryStore.Vendor
{
    public partial class VendorProfilePage : System.Web.UI.Page
    {
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Sets the input's type attribute to email on every request, including postbacks.
            txtemail.Attributes["type"] = "email";
            if(!IsPostBack)
            {
                if (Session["vendor"] != null)
                {
                    GroceryStore.Common.VendorProfile vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                    lblUserName.InnerText = vendor.lastName + " " + vendor.firstName;
                    loadVendorProfile();
                }
                else
                    Response.Redirect("~/Vendor/VendorLogin.aspx");
            }
        }
        //Fetching and binding logged in vendor profile on page load//
        private void loadVendorProfile()
        {
            try
            {
                Utility.ProcStatus proc = new Utility.ProcStatus();
                GroceryStore.Common.VendorProfile vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                // Only the first row of each table is used: table 0 columns 1–3 give name and
                // email, table 1 columns 1–7 the address (zip at 5, before state at 6), and table
                // 2 columns 1–3 the phones and fax with column 5 the image path.
                proc = GroceryStorebll.VendorProfilebll.RetreiveVendorPrifilebll(vendor.Vendorid, conn);
                if (proc.status != 0)
                {
                    if (proc.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        txtFirstName.Value = proc.dsReturnEntity.Tables[0].Rows[0][1].ToString();
                        txtLastName.Value = proc.dsReturnEntity.Tables[0].Rows[0][2].ToString();
                        txtemail.Value = proc.dsReturnEntity.Tables[0].Rows[0][3].ToString();
                    }
                    if (proc.dsReturnEntity.Tables[1].Rows.Count > 0)
                    {
                        txtAddress1.Value = proc.dsReturnEntity.Tables[1].Rows[0][1].ToString();
                        txtAddress2.Value = proc.dsReturnEntity.Tables[1].Rows[0][2].ToString();
                        txtAddress3.Value = proc.dsReturnEntity.Tables[1].Rows[0][3].ToString();
                        txtcity.Value = proc.dsReturnEntity.Tables[1].Rows[0][4].ToString();
                        txtZip.Value = proc.dsReturnEntity.Tables[1].Rows[0][5].ToString();
                        txtState.Value = proc.dsReturnEntity.Tables[1].Rows[0][6].ToString();
                        txtCountry.Value = proc.dsReturnEntity.Tables[1].Rows[0][7].ToString();
                    }
                    if (proc.dsReturnEntity.Tables[2].Rows.Count > 0)
                    {
                        txtmobile1.Value = proc.dsReturnEntity.Tables[2].Rows[0][1].ToString();
                        txtmobile2.Value = proc.dsReturnEntity.Tables[2].Rows[0][2].ToString();
                        txtFax.Value = proc.dsReturnEntity.Tables[2].Rows[0][3].ToString();
                        String strImgPath = proc.dsReturnEntity.Tables[2].Rows[0][5].ToString();
                        // Shows only the file name: "~/Vendor/Uploads/7/logo_x.png" becomes
                        // "logo_x.png".
                        txtlogo.Value = Path.GetFileName(strImgPath);
                    }
                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.VendorProfile vendor = new GroceryStore.Common.VendorProfile();
                // Logs the default Vendorid of a new profile object, not the id held in session.
                TellavanError.SendExcepToDB(ex, "loadVendorProfile", 0, vendor.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                //  IMAGE INSERTION
                GroceryStore.Common.VendorProfile vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                // One folder per vendor id under ~/Vendor/Uploads, created on first use.
                string destinationpath = Server.MapPath("~/Vendor/Uploads/" + vendor.Vendorid + "");

                if (!System.IO.Directory.Exists(destinationpath))
                {
                    System.IO.Directory.CreateDirectory(destinationpath);
                }
                if (vendorLogoUpload1.PostedFile != null)
                {
                    string filename = System.IO.Path.GetFileName(vendorLogoUpload1.PostedFile.FileName);

                    //  Get the HttpFileCollection
                    HttpFileCollection hfc = Request.Files;
                    // Walks every file in the request, not only the one from vendorLogoUpload1.
                    for (int i = 0; i <= hfc.Count - 1; i++)
                    {
                        HttpPostedFile hpf = hfc[i];
                        // A file is kept only if it is non-empty, not application/octet-stream,
                        // and has a content type starting with "image".
                        if (hpf.ContentType != "application/octet-stream" && hpf.ContentLength != 0 && hpf.ContentType.StartsWith("image"))
                        {
                            string[] name = hpf.FileName.Split('.');

                            // The text after the last dot must match one of five lowercase
                            // extensions exactly, so "a.JPG" is skipped; a name with no dot is
                            // compared as a whole.
                            if (name[(name.Length - 1)] == "jpg" || name[(name.Length - 1)] == "gif" || name[(name.Length - 1)] == "bmp" || name[(name.Length - 1)] == "jpeg" || name[(name.Length - 1)] == "png")
                            {
                                string imgname = AppendTimeStamp(hpf.FileName);

                                hpf.SaveAs(destinationpath + "/" + imgname);
                                // Each saved file's virtual path is appended to whatever img.Value
                                // already holds, and that whole string is sent as the image value.
                                img.Value += "~/Vendor/Uploads/" + vendor.Vendorid + "/" + imgname;
                            }
                        }
                    }
                }
                Utility.ProcStatus procStatus = new Utility.ProcStatus();
                int result = 0;
                string website = "www.shop.example";
                result = GroceryStorebll.VendorProfilebll.UpdateVendorProfileBal(txtFirstName.Value, txtLastName.Value, txtemail.Value, txtmobile1.Value, txtmobile2.Value, txtFax.Value, website, img.Value, txtAddress1.Value, txtAddress2.Value, txtAddress3.Value, txtcity.Value, txtState.Value, txtZip.Value, txtCountry.Value, vendor.Vendorid, conn);
                // A zero result leaves the vendor on this page; any other result redirects to
                // Vendor.aspx.
                if (result != 0)
                {
                    Response.Redirect("Vendor.aspx",false);
                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.VendorProfile vendor = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "btnSubmit", 0, vendor.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX04");
            }
        }
        /// <summary>
        /// Inserts "_" and a 17-digit timestamp down to milliseconds before the extension:
        /// "logo.png" becomes "logo_" plus the digits plus ".png".
        /// </summary>
        public String AppendTimeStamp(string fileName)
        {
            return System.IO.Path.GetFileNameWithoutExtension(fileName) + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + System.IO.Path.GetExtension(fileName);
        }      
    }
}

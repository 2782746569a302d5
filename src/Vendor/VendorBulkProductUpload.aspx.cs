/*
 * Imports a vendor's products from an uploaded Excel workbook. Upload checks the vendor session
 * and the file extension, then saves the file under Uploads with the vendor id as a prefix. It
 * reads the first sheet listed through OLE DB into a fixed 14-column DataTable and stamps every
 * row with one creation time and the vendor id. It then bulk copies the rows into
 * Vendor_Product_Master. Errors in the bulk copy are logged and redirect to the error page; errors
 * while reading the workbook are not caught here.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Net.Mail;
using System.IO;
using AjaxControlToolkit;
using System.Security.Cryptography;
using ASPSnippets.FaceBookAPI;
using System.Data.OleDb;

namespace GroceryStore.Vendor
{
    public class VendorBulkProductUpload : System.Web.UI.Page
    {
        protected Panel Panel1;
        protected FileUpload fileupload;
        protected Button btnuploadexcel;
        protected Label lblMessage;

        SqlConnection conn = Connection.dbconnection();
        DataTable dt = new DataTable();
        protected void Page_Load(object sender, EventArgs e)
        {
           

        }

        protected void Upload(object sender, EventArgs e)
        {
            Common.VendorProfile obj2 = (Common.VendorProfile)Session["vendor"];
            if (obj2 == null)
            {
                // The redirect ends the request, so the code below never runs with a null profile.
                Response.Redirect("VendorLogin.aspx");
            }
            string extension = Path.GetExtension(fileupload.PostedFile.FileName);
            // The extension check is case-sensitive, so ".XLSX" is rejected. In that case the
            // method returns without writing any message.
            if (extension != ".xls" && extension != ".xlsx")
            {
                return;
            }
            // For example, vendor 12 uploading "items.xlsx" saves Uploads/12_items.xlsx, relative
            // to this page's folder. A later upload with the same name by the same vendor
            // overwrites it.
            string filepath = Server.MapPath("Uploads/") + obj2.Vendorid + "_" + Path.GetFileName(fileupload.PostedFile.FileName);
            fileupload.SaveAs(filepath);
            string conStr = string.Empty;
            switch (extension)
            {
                case ".xls": //for Excel 97-03.
                    conStr = ConfigurationManager.ConnectionStrings["Excel03ConString"].ConnectionString;
                    break;
                case ".xlsx": //for Excel
                    conStr = ConfigurationManager.ConnectionStrings["Excel07+ConString"].ConnectionString;
                    break;
            }
            // The saved path is put into the configured string's {0} placeholder. The path is only
            // inserted if that placeholder is present.
            conStr = String.Format(conStr, filepath);
            using (OleDbConnection connExcel = new OleDbConnection(conStr))
            {
                connExcel.Open();
                // The first table the provider lists in its schema is read; any other sheets are
                // ignored.
                string sheetName = connExcel.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null).Rows[0]["TABLE_NAME"].ToString();
                DataTable dtExcel = new DataTable();
               
                 // Because the columns are defined in advance, Fill matches the sheet's headers to
                 // them by name and converts ID to int and MRP to decimal. A cell that cannot be
                 // converted makes Fill fail.
                 dtExcel.Columns.AddRange(new DataColumn[14] {
                new DataColumn("ID", typeof(int)),
                  new DataColumn("First Category Name", typeof(string)),
                 new DataColumn("Second Category Name", typeof(string)),
                    new DataColumn("Third Category Name", typeof(string)),
                   new DataColumn("Variant Name", typeof(string)),
                    new DataColumn("Unit", typeof(string)),
                    new DataColumn("Variant Value", typeof(string)),
                  new DataColumn("Brand Name", typeof(string)),
                  new DataColumn("Product Name", typeof(string)),
                new DataColumn("MRP", typeof(decimal)),
                new DataColumn("Discount", typeof(string)),
                 new DataColumn("Selling Price", typeof(string)),
                new DataColumn("CreatedOn", typeof(DateTime)),
                 new DataColumn("VendorId", typeof(int))
                });
                // The default is taken once, when it is set. Every imported row therefore gets the
                // same CreatedOn, and each row gets this vendor's id unless the sheet supplies
                // these columns.
                dtExcel.Columns[12].DefaultValue = DateTime.Now;
                dtExcel.Columns[13].DefaultValue = obj2.Vendorid ;
                using (OleDbDataAdapter oda = new OleDbDataAdapter("SELECT * FROM [" + sheetName + "]", connExcel))
                {
                    oda.Fill(dtExcel);
                }
                connExcel.Close();
                string constr = ConfigurationManager.ConnectionStrings["myconnectionstring"].ConnectionString;
              
                try
                {
                    using (SqlConnection con = new SqlConnection(constr))
                    {
                        using (SqlBulkCopy sqlBulkCopy = new SqlBulkCopy(con))

                        {
                            //Set the database table name.
                            sqlBulkCopy.DestinationTableName = "Vendor_Product_Master";

                           
                            // Only the mapped columns are written. Any extra sheet columns that
                            // Fill added to the table are ignored.
                            sqlBulkCopy.ColumnMappings.Add("ID", "ProductId");
                            sqlBulkCopy.ColumnMappings.Add("First Category Name", "Pro_CategorytName");
                           
                            sqlBulkCopy.ColumnMappings.Add("Second Category Name", "Sub_Pro_CategorytName");
                            
                            sqlBulkCopy.ColumnMappings.Add("Third Category Name", "SubSub_Pro_CategorytName");
                            sqlBulkCopy.ColumnMappings.Add("Variant Name", "txtVariant_Name");
                           
                            sqlBulkCopy.ColumnMappings.Add("Unit", "txtVariant_Unit");
                           
                            sqlBulkCopy.ColumnMappings.Add("Variant Value", "txtVariant_Value");
                           
                            sqlBulkCopy.ColumnMappings.Add("Brand Name", "Manufacturer");
                           
                            sqlBulkCopy.ColumnMappings.Add("Product Name", "ProductName");
                           
                            sqlBulkCopy.ColumnMappings.Add("MRP", "MRP");
                           
                            sqlBulkCopy.ColumnMappings.Add("Discount", "Product_Discount");
                           
                            sqlBulkCopy.ColumnMappings.Add("Selling Price", "selling_Price");
                            
                            sqlBulkCopy.ColumnMappings.Add("CreatedOn", "Created_Date");
                          
                            sqlBulkCopy.ColumnMappings.Add("VendorId", "VendorId");
                           

                            //Open connection and perform Bulk Insert
                            con.Open();
                            // All rows are sent to the server in this one call.
                            sqlBulkCopy.WriteToServer(dtExcel);
                            con.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The vendor id is passed as the fourth argument and the last argument is 0,
                    // the reverse of the admin pages.
                    TellavanError.SendExcepToDB(ex, "btnuploadexcel", 0, obj2.Vendorid, 0);
                    Response.Redirect("../Error.aspx?code=XX28");
                }
            }

        }
       
    }
}

/*
 * Lets an admin upload an Excel workbook of pin code rows and copies one sheet of it into a SQL
 * Server table. The click handler checks the extension and saves the file under
 * ~/Admin/UploadExcel. It then opens the file through the ACE OLE DB provider and streams the rows
 * from a reader into SqlBulkCopy over the page's connection. Any failure is logged against the
 * admin in session, or 0 when none is present, and the user goes to the error page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

namespace GroceryStore.Admin
{
 public partial class UploadPinCodeData : System.Web.UI.Page
 {
     /// <summary>
     /// Page-level connection used by the bulk copy; the using block in the click handler disposes
     /// it after the upload.
     /// </summary>
     System.Data.SqlClient.SqlConnection conn = Connection.dbconnection();

     protected void Page_Load(object sender, EventArgs e)
     {

     }

     protected void btnuploadPincodeExcel_Click(object sender, EventArgs e)
     {
         string FileExtn = System.IO.Path.GetExtension(bulkuploadPincodeexcel.FileName);

         // A file must be present and its extension must match; the comparison ignores case, so
         // .XLSX passes too.
         if (bulkuploadPincodeexcel.HasFile && (string.Equals(FileExtn, ".xls", StringComparison.OrdinalIgnoreCase) || string.Equals(FileExtn, ".xlsx", StringComparison.OrdinalIgnoreCase)))
         {
             try
             {
                 // Only the file name part is kept, so a client path like C:\data\pins.xlsx is
                 // saved as pins.xlsx, and a later upload with the same name overwrites it.
                 string path = Server.MapPath("~/Admin/UploadExcel/" + Path.GetFileName(bulkuploadPincodeexcel.FileName));
                 bulkuploadPincodeexcel.SaveAs(path);

                 // The extended property follows the extension: .xls opens as Excel 8.0, and the
                 // other accepted case, .xlsx, opens as Excel 12.0 Xml.
                 string excelconnection = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties={1}", path, string.Equals(FileExtn, ".xls", StringComparison.OrdinalIgnoreCase) ? "Excel 8.0" : "Excel 12.0 Xml");

                 using (System.Data.OleDb.OleDbConnection connExcel = new System.Data.OleDb.OleDbConnection())
                 {
                     connExcel.ConnectionString = excelconnection;
                     connExcel.Open();
                     // Reads every row of the worksheet named Sheet1; a workbook without that
                     // sheet fails here and ends in the catch block.
                     System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("select * from [Sheet1$]", connExcel);

                     using (System.Data.Common.DbDataReader dr = cmd.ExecuteReader())
                     using (System.Data.SqlClient.SqlBulkCopy bulkCopy = new System.Data.SqlClient.SqlBulkCopy(conn))
                     using (conn)
                     {
                         conn.Open();
                         // No column mappings are set, so SqlBulkCopy pairs columns by position
                         // and the sheet's columns must follow the table's order.
                         bulkCopy.DestinationTableName = "dbo.PincodeDetails";
                         bulkCopy.WriteToServer(dr);
                         lblMessage.Text = "Successfully Uploaded..";
                     }
                 }
             }
             catch (Exception ex)
             {
                 Common.AdminProfile admin = (Common.AdminProfile)Session["super"];
                 TellavanError.SendExcepToDB(ex, "uploadPincodeData",0, 0, admin == null ? 0 : admin.adminId);
                 Response.Redirect("../Error.aspx?code=XX06");
             }
         }
         else
         {
             lblMessage.Text = "Please Select Excel File To Upload";
             lblMessage.ForeColor = System.Drawing.Color.Red;
         }
     }
 }
}

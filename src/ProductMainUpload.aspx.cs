/*
 * Admin import that loads product rows from an uploaded Excel file into SQL Server. Upload saves
 * the file under UploadExcel and opens it through OLE DB with a connection string chosen by
 * extension. It reads the first sheet into a DataTable with fixed typed columns and bulk-copies
 * those rows into tbl_ProductDetail_Master_Test through explicit column mappings. Errors are
 * logged and send the user to Error.aspx with code XX27.
 */
namespace GroceryStore
{
    using GroceryStore.Common;
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    using GroceryStorebll;

    public class ProductMainUpload : System.Web.UI.Page
    {
        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Upload(object sender, EventArgs e)
        {
            string strConn = string.Empty;
            // The comparison is case-sensitive, so "data.XLSX" fails it and the method returns
            // without saving anything or showing a message.
            string extension = Path.GetExtension(FileUpload1.PostedFile.FileName);
            if (extension != ".xls" && extension != ".xlsx")
            {
                return;
            }
            // The file keeps its client name, so every upload with the same name is written to the
            // same path.
            string path = Server.MapPath("~/UploadExcel/") + Path.GetFileName(FileUpload1.PostedFile.FileName);
            FileUpload1.SaveAs(path);
            switch (extension)
            {
                case ".xls": //Excel 97-03
                    strConn = ConfigurationManager.ConnectionStrings["Excel03ConString"].ConnectionString;
                    break;
                case ".xlsx": //Excel 07 or higher
                    strConn = ConfigurationManager.ConnectionStrings["Excel07+ConString"].ConnectionString;
                    break;
            }
            // string.Format puts the saved file path in place of {0} in the configured string, so
            // that string has to name its data source through that placeholder.
            strConn = string.Format(strConn, path);
            OleDbConnection connExcel = new OleDbConnection(strConn);

            try
            {
                connExcel.Open();
                // Reads from the first table the provider lists for the workbook; any other sheets
                // are ignored.
                string sheetName = connExcel.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null).Rows[0]["TABLE_NAME"].ToString();

                DataTable dtExcel = new DataTable();
                // Fill converts into these predeclared names and types. A sheet header must match
                // a column name exactly to fill it, and "Product MRP" values must convert to
                // decimal. Sheet columns with other names are added as extra columns, which no
                // mapping copies.
                dtExcel.Columns.AddRange(new DataColumn[]
                {
                    new DataColumn("First Category Name", typeof(string)),
                    new DataColumn("Second Category Name", typeof(string)),
                    new DataColumn("Third Category Name", typeof(string)),
                    new DataColumn("Brand Name", typeof(string)),
                    new DataColumn("Product Name", typeof(string)),
                    new DataColumn("Variant Name", typeof(string)),
                    new DataColumn("Variant Unit", typeof(string)),
                    new DataColumn("Variant Value", typeof(string)),
                    new DataColumn("Product MRP", typeof(decimal)),
                    new DataColumn("Image Path", typeof(string)),
                     new DataColumn("CreatedOn", typeof(DateTime))
                });

                // DateTime.Now is taken once here, so every imported row gets the same CreatedOn
                // value, supplied by this default because the sheet has no such column.
                dtExcel.Columns["CreatedOn"].DefaultValue = DateTime.Now;

                using (OleDbDataAdapter oda = new OleDbDataAdapter("SELECT * FROM [" + sheetName + "]", connExcel))
                {
                    oda.Fill(dtExcel);
                }
                // The Excel connection is finished with before the SQL work; the finally block
                // closes it again, which is harmless on a closed connection.
                connExcel.Close();

                //Insert the Data read from the Excel file to Database Table
                string constr = ConfigurationManager.ConnectionStrings["myconnectionstring"].ConnectionString;
                try
                {
                    using (SqlConnection con = new SqlConnection(constr))
                    {
                        // Once mappings are added, only the mapped columns are copied, and each
                        // right-hand name must be a column of the destination table.
                        using (SqlBulkCopy sqlBulkCopy = new SqlBulkCopy(con))
                        {
                            //Set the database table name
                            sqlBulkCopy.DestinationTableName = "tbl_ProductDetail_Master_Test";
                            //Map the Excel columns with that of the database table
                            sqlBulkCopy.ColumnMappings.Add("First Category Name", "Pro_CategorytName");
                            sqlBulkCopy.ColumnMappings.Add("Second Category Name", "Sub_Pro_CategorytName");
                            sqlBulkCopy.ColumnMappings.Add("Third Category Name", "SubSub_Pro_CategorytName");
                            sqlBulkCopy.ColumnMappings.Add("Brand Name", "Manufacturer");
                            sqlBulkCopy.ColumnMappings.Add("Product Name", "ProductName");
                            sqlBulkCopy.ColumnMappings.Add("Variant Name", "txtVariant_Name");
                            sqlBulkCopy.ColumnMappings.Add("Variant Unit", "txtVariant_Unit");
                            sqlBulkCopy.ColumnMappings.Add("Variant Value", "txtVariant_Value");
                            sqlBulkCopy.ColumnMappings.Add("Product MRP", "Price_MRP");
                            sqlBulkCopy.ColumnMappings.Add("Image Path", "txtImage1_Url");
                            sqlBulkCopy.ColumnMappings.Add("CreatedOn", "Created_Date");
                            // The connection is opened just for the copy and disposed by the using
                            // blocks.
                            con.Open();
                            sqlBulkCopy.WriteToServer(dtExcel);
                            con.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logs bulk-copy failures and redirects. The redirect's ThreadAbortException
                    // leaves through the outer catch below, which rethrows it instead of logging
                    // it again.
                    AdminProfile adminProfile = (AdminProfile)Session["super"];
                    TellavanError.SendExcepToDB(ex, "btnSubmit", 0, 0, adminProfile == null ? 0 : adminProfile.adminId);
                    Response.Redirect("Error.aspx?code=XX27");
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrown so the redirect can end the request; otherwise the general catch below
                // would log it as an import failure.
                throw;
            }
            catch (Exception ex)
            {
                AdminProfile adminProfile = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "Upload", 0, 0, adminProfile == null ? 0 : adminProfile.adminId);
                Response.Redirect("Error.aspx?code=XX27");
            }
            finally
            {
                connExcel.Close();
            }

        }
    }
}

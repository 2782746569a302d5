/*
 * Takes an uploaded Excel workbook, saves it on the server, reads its Sheet1 into a DataTable
 * through the ACE OLE DB provider, and bulk-copies ten named columns into
 * tbl_ProductDetail_Master_Test. Control runs from btnuploadexcel_Click to InsertExcelRecords and
 * then ExcelConn. ExcelConn has to run before the sheet query because it sets the Econ and constr
 * fields that InsertExcelRecords reads. The page's SQL connection is opened only for the bulk
 * write, and lblMessage reports success only after WriteToServer returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data.OleDb;
using GroceryStore.Common;

namespace GroceryStore.Admin
{
    public partial class BulkProductUpload : System.Web.UI.Page
    {
        /// <summary>
        /// Workbook connection. It stays null until ExcelConn creates it, and it is opened and
        /// closed inside InsertExcelRecords.
        /// </summary>
        private OleDbConnection Econ;
        /// <summary>
        /// constr holds the OLE DB connection string that ExcelConn builds, and Query holds the
        /// worksheet SELECT text.
        /// </summary>
        private string constr, Query, sqlconn;

        #region Global declaration

        /// <summary>
        /// The using block in InsertExcelRecords disposes this connection, so one page instance can
        /// make only one bulk copy with it.
        /// </summary>
        SqlConnection conn = Utility.Connection.dbconnection();
        #endregion Global declaration
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds the workbook connection but does not open it. HDR=YES makes row one the column
        /// headers, which is why the mappings below refer to header text such as "Product Name".
        /// </summary>
        private void ExcelConn(string FilePath)
        {
            // The Extended Properties value is quoted because it is itself a list separated by
            // semicolons inside the outer connection string.
            constr = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Persist Security Info=False;Extended Properties=\"Excel 12.0 Xml;HDR=YES;\"", FilePath);
            Econ = new OleDbConnection(constr);
        }

        private void InsertExcelRecords(string FilePath)
        {
            // Must come first, because Econ is null until this call assigns it.
            ExcelConn(FilePath);

            // The trailing $ is how the Excel OLE DB provider names a whole worksheet, so this
            // reads every used row and column of the sheet called Sheet1.
            Query = string.Format("SELECT * FROM [{0}]", "Sheet1$");
            OleDbCommand Ecom = new OleDbCommand(Query, Econ);
            Econ.Open();
            //Create a dataset 
            DataSet ds = new DataSet();
            //Creat a DataAdapter to get the data 
            OleDbDataAdapter oda = new OleDbDataAdapter(Query, Econ);
            //Fill the dataset from DataAdapter 
            try
            {
                // Fill places the sheet in ds.Tables[0]. The finally closes the workbook
                // connection even when the read throws, so the saved file is not left open.
                oda.Fill(ds);
            }
            finally
            {
                Econ.Close();
            }
            // Each row is one product, and each column is named after its header cell.
            DataTable dt = ds.Tables[0];
            Econ.Close();
            //Creat object of Sql bulk copy          
            using (SqlBulkCopy objbulk = new SqlBulkCopy(conn))
            using (conn)
            {
                //Assign Destination table name  
                objbulk.DestinationTableName = "tbl_ProductDetail_Master_Test";
                //Mapping should be u can say like dt columns->sqlcolumns   
                objbulk.ColumnMappings.Add("First Category Name", "Pro_CategorytName");
                // Once any mapping is added, only mapped columns are copied. If a source name does
                // not match a header exactly, WriteToServer throws because it cannot find that
                // column.
                objbulk.ColumnMappings.Add("Second Category Name", "Sub_Pro_CategorytName");
                objbulk.ColumnMappings.Add("Third Category Name", "SubSub_Pro_CategorytName");
                objbulk.ColumnMappings.Add("Brand Name", "Manufacturer");
                objbulk.ColumnMappings.Add("Product Name", "ProductName");
                objbulk.ColumnMappings.Add("Variant Name", "txtVariant_Name");
                objbulk.ColumnMappings.Add("Variant Unit", "txtVariant_Unit");
                objbulk.ColumnMappings.Add("Variant Value", "txtVariant_Value");
                objbulk.ColumnMappings.Add("Product MRP", "Price_MRP");
                objbulk.ColumnMappings.Add("Image Path", "txtImage1_Url");
                // SqlBulkCopy built on an existing connection needs that connection open before
                // the write.
                conn.Open();
                // Sends every row of dt in one operation. Nothing catches a failure here, so the
                // exception leaves the click handler and the success text is never set.
                objbulk.WriteToServer(dt);
                lblMessage.Text = "Uploaded Successfully";
                conn.Close();
            }
        }

        /// <summary>
        /// Runs the whole upload: it checks the extension, saves the file, then imports it.
        /// </summary>
        protected void btnuploadexcel_Click(object sender, EventArgs e)
        {
            string FileExtn = Path.GetExtension(bulkuploadexcel.FileName);
            // The comparison ignores case, so ".XLSX" passes. With no file chosen the extension is
            // empty, and the message is shown instead.
            if (!string.Equals(FileExtn, ".xls", StringComparison.OrdinalIgnoreCase) && !string.Equals(FileExtn, ".xlsx", StringComparison.OrdinalIgnoreCase))
            {
                lblMessage.Text = "Please Select Excel File To Upload";
                return;
            }
            // GetFileName keeps only the name part of what the client sent. A later upload with
            // the same name replaces this file in the Upload Product Excel folder.
            string fn = Server.MapPath("~/Admin/Upload Product Excel/" + Path.GetFileName(bulkuploadexcel.FileName));
            bulkuploadexcel.SaveAs(fn);
            InsertExcelRecords(fn);
        }
    }
}

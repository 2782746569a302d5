/*
 * Sends the whole tbl_ProductDetail_Master_Test table to the browser as a downloadable .xlsx file.
 * The rows go into a DataTable, ClosedXML writes them to a single worksheet, the workbook is saved
 * to memory, and the bytes go out as the attachment SqlExport.xlsx. Response.End ends the request
 * by throwing ThreadAbortException, and that exception is rethrown untouched. Any other failure is
 * logged with the admin id from Session["super"] and sends the user to the error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using GroceryStore.Common;
using ClosedXML.Excel;
using System.IO;
using System.Data;
using Utility;


namespace GroceryStore.Admin
{
    public partial class ExportDataExcel : System.Web.UI.Page
    {
        /// <summary>
        /// SqlDataAdapter.Fill opens this connection itself when it is closed and closes it again
        /// afterwards.
        /// </summary>
        SqlConnection conn = Utility.Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void ExportExcel(object sender, EventArgs e)
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand("SELECT * FROM dbo.tbl_ProductDetail_Master_Test"))
                {
                    using (SqlDataAdapter sda = new SqlDataAdapter())
                    {
                        cmd.Connection = conn;
                        sda.SelectCommand = cmd;
                        using (DataTable dt = new DataTable())
                        {
                            // Loads every row and column of the table, with column names taken
                            // from the result set.
                            sda.Fill(dt);

                            using (XLWorkbook wb = new XLWorkbook())
                            {
                                // The sheet name has 29 characters, within Excel's 31-character
                                // limit; ClosedXML rejects longer sheet names.
                                wb.Worksheets.Add(dt, "tbl_ProductDetail_Master_Test");

                                // Clear drops anything already buffered, so the workbook bytes are
                                // the only body. The empty Charset keeps a charset off the content
                                // type.
                                Response.Clear();
                                Response.Buffer = true;
                                Response.Charset = "";
                                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                                // "attachment" makes browsers save the file instead of showing it
                                // inline.
                                Response.AddHeader("content-disposition", "attachment;filename=SqlExport.xlsx");
                                using (MemoryStream MyMemoryStream = new MemoryStream())
                                {
                                    // The workbook is written to memory in full and then copied to
                                    // the response stream in one step.
                                    wb.SaveAs(MyMemoryStream);
                                    MyMemoryStream.WriteTo(Response.OutputStream);
                                    Response.Flush();
                                    // End stops the request by throwing ThreadAbortException,
                                    // which the first catch below lets through.
                                    Response.End();
                                }
                            }

                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrown so the normal end of the download is neither logged as an error nor
                // redirected.
                throw;
            }
            catch (Exception ex)
            {
                // Session["super"] may be missing, in which case 0 is logged as the admin id.
                GroceryStore.Common.AdminProfile GetEntity = (GroceryStore.Common.AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "ExportExcel", 0, 0, GetEntity == null ? 0 : GetEntity.adminId);
                HttpContext.Current.Response.Flush();
                // Passing false means the redirect does not end the request, so no second
                // ThreadAbortException is thrown.
                HttpContext.Current.Response.Redirect("../Error.aspx?code=XX04", false);
            }

        }
    }
}

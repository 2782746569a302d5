/*
 * Writes an exception's message, type, stack trace and method name to the database through the
 * stored procedure sp_ExceptionLogging. Each entry also records the current request URL, the
 * referring page and optional customer, vendor and admin ids. Page handlers call it from their
 * catch blocks before redirecting to the error page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace GroceryStore
{
    public class TellavanError
    {
        public static void SendExcepToDB(Exception exdb, string methodName, int CustId = 0, int vendorid = 0, int adminid = 0)
        {
            // A current HTTP request is needed, because HttpContext.Current is read directly.
            string exepurl = HttpContext.Current.Request.Url.ToString();
            SqlConnection conn = Connection.dbconnection();
            SqlCommand cmd = new SqlCommand("sp_ExceptionLogging", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ErrorDesc", exdb.Message.ToString());
            string lastpage = string.Empty;
            if (HttpContext.Current.Request.UrlReferrer != null)
            {
                // The referrer is stored as host plus path and query, without scheme or port; with
                // no referrer an empty string is stored.
                lastpage = HttpContext.Current.Request.UrlReferrer.Host + (HttpContext.Current.Request.UrlReferrer.PathAndQuery);
            }
            cmd.Parameters.Add(new SqlParameter("@ErrorPage", SqlDbType.VarChar)).Value = lastpage;
            cmd.Parameters.Add(new SqlParameter("@ErrorMethod", SqlDbType.VarChar)).Value = methodName;
            cmd.Parameters.AddWithValue("@ExceptionType", exdb.GetType().Name.ToString());
            cmd.Parameters.AddWithValue("@ExceptionURL", exepurl);
            cmd.Parameters.AddWithValue("@ExceptionSource", exdb.StackTrace.ToString());


            // Both branches send the id, so an omitted id and an explicit 0 both reach the
            // procedure as 0. All three id parameters are always present.
            if (CustId != 0)
            {
                cmd.Parameters.Add(new SqlParameter("@CustId", SqlDbType.Int)).Value = CustId;
            }
            else
            {
                cmd.Parameters.Add(new SqlParameter("@CustId", SqlDbType.Int)).Value = 0;
            }

            if (vendorid != 0)
            {
                cmd.Parameters.Add(new SqlParameter("@VendorId", SqlDbType.Int)).Value = vendorid;
            }
            else
            {
                cmd.Parameters.Add(new SqlParameter("@VendorId", SqlDbType.Int)).Value = 0;
            }

            if (adminid != 0)
            {
                cmd.Parameters.Add(new SqlParameter("@adminId", SqlDbType.Int)).Value = adminid;
            }
            else
            {
                cmd.Parameters.Add(new SqlParameter("@adminId", SqlDbType.Int)).Value = 0;
            }

            try
            {
                // The connection is opened only if it is closed, and the finally block closes it
                // either way.
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
                else
                {
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // If the logging itself fails, that failure is logged once under the name
                // errorpage. The nested call does not retry, so at most two writes are tried
                // before the redirect to code XX02.
                if (methodName != "errorpage")
                {
                    SendExcepToDB(ex, "errorpage", 0, 0, 0);
                }
                 HttpContext.Current.Response.Redirect("../Error.aspx?code=XX02");
            }
            finally
            {
                conn.Close();
            }
        }
    }
}

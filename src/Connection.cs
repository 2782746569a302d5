/*
 * Builds SQL Server connections from the "myconnectionstring" entry in the application's
 * configuration.
 */
using System.Web;
using System.Data.SqlClient;
using System.Configuration;

namespace GroceryStore
{
        public class Connection
        {
            /// <summary>
            /// Returns a new, unopened SqlConnection on each call, which the caller must open and
            /// dispose.
            /// </summary>
            public static SqlConnection dbconnection()
            {
                string connectionString = ConfigurationManager.ConnectionStrings["myconnectionstring"].ConnectionString.ToString();
                 return new SqlConnection(connectionString);
        }
    }
}

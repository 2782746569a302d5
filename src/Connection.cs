using System.Web;
using System.Data.SqlClient;
using System.Configuration;

namespace GroceryStore
{
        public class Connection
        {
            public static SqlConnection dbconnection()
            {
                string sccn = ConfigurationManager.ConnectionStrings["myconnectionstring"].ConnectionString.ToString();
                SqlConnection ddbb = new SqlConnection(sccn);
                 return ddbb;
        }
    }
}

/*
 * Script-callable web service that suggests product names containing the typed text. The text is
 * bound as a parameter inside a LIKE '%' + text + '%' pattern, so it matches anywhere in a name:
 * "rice" matches "Brown Rice 1kg".
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using GroceryStore.Properties;


namespace GroceryStore.Handler
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class AutocompleteHome : System.Web.Services.WebService
    {
        [WebMethod]
        public List<string> AutoSugg(string names)
        {
            List<string> hintNames = new List<string>();
            string sqlConString = ConfigurationManager.ConnectionStrings["myconnectionstring"].ToString();
            SqlConnection con = new SqlConnection(sqlConString);
            con.Open();
            string query = "select ProductName from tbl_ProductDetail_Master_Test where ProductName like '%' +@SearchText + '%'";
            SqlCommand cmd = new SqlCommand(query, con);          
            cmd.Parameters.AddWithValue("@SearchText", names);            
            SqlDataAdapter adp = new SqlDataAdapter(cmd);
            DataSet ds = new DataSet();
            adp.Fill(ds);
            // The filled DataSet only decides whether anything matched; the names come from a
            // second run of the same command through this reader.
            SqlDataReader sdr = cmd.ExecuteReader();
            if (ds.Tables[0].Rows.Count > 0)
            {
                while (sdr.Read())
                {
                    hintNames.Add(sdr["ProductName"].ToString());
                }
            }
            else
            {
                // With no match the list holds one placeholder entry, so the caller never receives
                // an empty list.
                hintNames.Add("No Records Found");
            }
            sdr.Close();
            con.Close();
            return hintNames;
        }
    }
}

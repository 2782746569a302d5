using System.Data.SqlClient;
using static GroceryStorebll.SqlHelper;
using Utility;

namespace GroceryStorebll
{
    /// <summary>Customers' password recovery.</summary>
    public static class ManagePasswordbll
    {
        /// <summary>status 1 and Tables[0] = [0] e-mail, [1] user id, [2] password, [3] Cust_Id for a registered e-mail; 0 otherwise.</summary>
        public static ProcStatus RecoverUserPassword(string email, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.dsReturnEntity = Fill(conn, "SELECT Cust_Email, Cust_UserId, Cust_Password, Cust_Id FROM tbl_Customer_Profile WHERE Cust_Email = @Email", "@Email", email);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 0;
            return ps;
        }
    }
}

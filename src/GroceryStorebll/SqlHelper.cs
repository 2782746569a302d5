/*
 * Builds SqlCommands from alternating name and value arguments and runs them as a DataSet fill, a
 * non-query or a scalar. Execute and Scalar open a closed connection and close it again
 * afterwards, but leave an already open connection open so the caller can run several calls on one
 * open connection. Fill hands the command to SqlDataAdapter, which opens and closes a closed
 * connection itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace GroceryStorebll
{
    /// <summary>Runs the data layer's parameterized SQL: parameters are given as name, value pairs.</summary>
    internal static class SqlHelper
    {
        internal static SqlCommand Command(SqlConnection conn, string sql, params object[] p)
        {
            SqlCommand cmd = new SqlCommand(sql, conn);
            // Arguments are read in pairs: p[0] is a name and p[1] its value, then p[2] and p[3],
            // and so on, so p must hold an even count or the last name throws on p[i + 1].
            for (int i = 0; i < p.Length; i += 2)
                cmd.Parameters.AddWithValue((string)p[i], p[i + 1] ?? DBNull.Value);
            return cmd;
        }

        internal static DataSet Fill(SqlConnection conn, string sql, params object[] p)
        {
            DataSet ds = new DataSet();
            using (SqlDataAdapter da = new SqlDataAdapter(Command(conn, sql, p)))
                da.Fill(ds);
            return ds;
        }

        internal static int Execute(SqlConnection conn, string sql, params object[] p)
        {
            // open is true only when this call had to open the connection, so the finally block
            // closes only what this call opened.
            bool open = conn.State == ConnectionState.Closed;
            if (open) conn.Open();
            try { return Command(conn, sql, p).ExecuteNonQuery(); }
            finally { if (open) conn.Close(); }
        }

        internal static object Scalar(SqlConnection conn, string sql, params object[] p)
        {
            bool open = conn.State == ConnectionState.Closed;
            if (open) conn.Open();
            try { return Command(conn, sql, p).ExecuteScalar(); }
            finally { if (open) conn.Close(); }
        }
    }
}

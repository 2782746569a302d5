/*
 * Customer account operations, each one parameterized SQL batch through SqlHelper on the caller's
 * connection. Each returns a ProcStatus whose status is a flag, a count or a new id, with result
 * tables in dsReturnEntity where a read is involved. Sign-up checks the e-mail first, inserts,
 * then rereads the new row, so callers get the same five-column table whether or not the customer
 * was created. Passwords are matched in WHERE clauses exactly as passed in. Address updates and
 * deletes filter on both the address id and the customer id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using static GroceryStorebll.SqlHelper;
using Utility;

namespace GroceryStorebll
{
    /// <summary>Customers: sign-up, sign-in, profile, addresses, password change.</summary>
    public static class UserProfilebll
    {
        // Tables[0] of InsertProfile: [0] id, [1] first name, [2] last name, [3] phone, [4] e-mail.
        const string ProfileRow = "SELECT Cust_Id, Cust_First_Name, Cust_Last_Name, Cust_Phone_Number, Cust_Email FROM tbl_Customer_Profile ";

        /// <summary>New customer: status = new Cust_Id; status = 2 with the existing row when the e-mail is taken.</summary>
        public static ProcStatus InsertProfile(string email, string password, string firstName, string lastName, string mobile, string city, string pincode, string token, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // This table is also the result when the e-mail is already registered, so the caller
            // gets the existing row together with status 2.
            ps.dsReturnEntity = Fill(conn, ProfileRow + "WHERE Cust_Email = @Email", "@Email", email);
            if (ps.dsReturnEntity.Tables[0].Rows.Count > 0)
            {
                ps.status = 2;
                return ps;
            }
            // Cust_UserId is filled with the e-mail too, so VerifyProfileBll, which tests either
            // column, finds a new customer by e-mail. The INSERT yields no result set, so
            // ExecuteScalar returns the value of SELECT SCOPE_IDENTITY(), the id created in this
            // batch.
            object id = Scalar(conn, "INSERT INTO tbl_Customer_Profile (Cust_UserId, Cust_First_Name, Cust_Last_Name, Cust_Email, Cust_Password, Cust_Phone_Number, Cust_City, Cust_Pincode, Cust_Token) " +
                "VALUES (@Email, @FirstName, @LastName, @Email, @Password, @Mobile, @City, @Pincode, @Token); SELECT SCOPE_IDENTITY()",
                "@Email", email, "@FirstName", firstName, "@LastName", lastName, "@Password", password, "@Mobile", mobile, "@City", city, "@Pincode", pincode, "@Token", token);
            // SCOPE_IDENTITY comes back as a decimal; Convert.ToInt32 turns, for example, 57 into
            // the int id 57, which doubles as the success status.
            ps.status = Convert.ToInt32(id);
            // The reread by the new id gives Tables[0] the same columns as the duplicate-e-mail
            // branch.
            ps.dsReturnEntity = Fill(conn, ProfileRow + "WHERE Cust_Id = @CustId", "@CustId", ps.status);
            return ps;
        }

        /// <summary>Sign-in: status 1 and Tables[0] = [0] id, [1] user id, [2] first name, [3] last name, [4] e-mail; 0 when no match.</summary>
        public static ProcStatus VerifyProfileBll(string username, string password, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The single @UserName value is compared against both the user id and the e-mail, so
            // either works as the login name.
            ps.dsReturnEntity = Fill(conn, "SELECT Cust_Id, Cust_UserId, Cust_First_Name, Cust_Last_Name, Cust_Email FROM tbl_Customer_Profile " +
                "WHERE (Cust_UserId = @UserName OR Cust_Email = @UserName) AND Cust_Password = @Password", "@UserName", username, "@Password", password);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 0;
            return ps;
        }

        /// <summary>status 1 when the e-mail is registered, else 0.</summary>
        public static ProcStatus verifyUserEmailIdbll(string emailid, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.dsReturnEntity = Fill(conn, "SELECT Cust_Id FROM tbl_Customer_Profile WHERE Cust_Email = @Email", "@Email", emailid);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 0;
            return ps;
        }

        /// <summary>Tables[0] profile ([1] first, [2] last, [3] e-mail); Tables[1] addresses (locNo, Cust_Id, address 1-3, type,
        /// city, state, country, zip); Tables[2] phones; Tables[3] the number of addresses.</summary>
        public static ProcStatus RetreiveCustomerPrifilebll(int custid, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The four statements share @CustId and fill Tables[0] to Tables[3] in the order
            // written. Addresses are sorted by Cust_Add_ID, so the first address row is the one
            // UpdateCustomerProfileBal edits.
            ps.dsReturnEntity = Fill(conn,
                "SELECT Cust_Id, Cust_First_Name, Cust_Last_Name, Cust_Email FROM tbl_Customer_Profile WHERE Cust_Id = @CustId; " +
                "SELECT Cust_Add_ID AS locNo, Cust_Id, Cust_Address_1, Cust_Address_2, Cust_Address_3, Cust_Add_Type, Cust_City, Cust_State, Cust_Country, Cust_Zip FROM tbl_Address WHERE Cust_Id = @CustId ORDER BY Cust_Add_ID; " +
                "SELECT Cust_Phone_Number, Cust_Alternate_Mobile FROM tbl_Customer_Profile WHERE Cust_Id = @CustId; " +
                "SELECT COUNT(*) AS AddressCount FROM tbl_Address WHERE Cust_Id = @CustId", "@CustId", custid);
            // status is the number of profile rows found, so an unknown id gives 0.
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count;
            return ps;
        }

        /// <summary>Updates the profile and the first address (adds it when there is none and a pincode is given); returns rows changed.</summary>
        public static int UpdateCustomerProfileBal(int custid, string firstName, string lastName, string email, string mobile1, string mobile2, string addType, string address1, string address2, string address3, string city, string state, string zip, string country, SqlConnection conn)
        {
            // The result is the sum of rows affected by all three statements. The address update
            // targets the lowest Cust_Add_ID. The insert runs only when the customer has no
            // address and @Zip is non-empty. Example: an existing customer with one address gives
            // 1 + 1 + 0 = 2, and one with no address and zip "560001" gives 1 + 0 + 1 = 2. A null
            // zip becomes DBNull, so @Zip <> '' is not true and no row is inserted.
            return Execute(conn,
                "UPDATE tbl_Customer_Profile SET Cust_First_Name = @FirstName, Cust_Last_Name = @LastName, Cust_Email = @Email, Cust_Phone_Number = @Mobile1, Cust_Alternate_Mobile = @Mobile2 WHERE Cust_Id = @CustId; " +
                "UPDATE tbl_Address SET Cust_Add_Type = @AddType, Cust_Address_1 = @Address1, Cust_Address_2 = @Address2, Cust_Address_3 = @Address3, Cust_City = @City, Cust_State = @State, Cust_Zip = @Zip, Cust_Country = @Country, Last_Updated_Date = GETDATE() " +
                "WHERE Cust_Add_ID = (SELECT MIN(Cust_Add_ID) FROM tbl_Address WHERE Cust_Id = @CustId); " +
                "INSERT INTO tbl_Address (Cust_Id, Cust_Add_Type, Cust_Address_1, Cust_Address_2, Cust_Address_3, Cust_City, Cust_State, Cust_Zip, Cust_Country) " +
                "SELECT @CustId, @AddType, @Address1, @Address2, @Address3, @City, @State, @Zip, @Country WHERE @Zip <> '' AND NOT EXISTS (SELECT Cust_Add_ID FROM tbl_Address WHERE Cust_Id = @CustId)",
                "@CustId", custid, "@FirstName", firstName, "@LastName", lastName, "@Email", email, "@Mobile1", mobile1, "@Mobile2", mobile2,
                "@AddType", addType, "@Address1", address1, "@Address2", address2, "@Address3", address3, "@City", city, "@State", state, "@Zip", zip, "@Country", country);
        }

        /// <summary>New delivery address: status = new Cust_Add_ID.</summary>
        public static ProcStatus NewAddressBal(int custid, string addType, string address1, string address2, string address3, string city, string state, string zip, string country, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The new Cust_Add_ID is read back through SCOPE_IDENTITY, as in InsertProfile;
            // nothing here checks for an identical existing address.
            ps.status = Convert.ToInt32(Scalar(conn,
                "INSERT INTO tbl_Address (Cust_Id, Cust_Add_Type, Cust_Address_1, Cust_Address_2, Cust_Address_3, Cust_City, Cust_State, Cust_Zip, Cust_Country) " +
                "VALUES (@CustId, @AddType, @Address1, @Address2, @Address3, @City, @State, @Zip, @Country); SELECT SCOPE_IDENTITY()",
                "@CustId", custid, "@AddType", addType, "@Address1", address1, "@Address2", address2, "@Address3", address3, "@City", city, "@State", state, "@Zip", zip, "@Country", country));
            return ps;
        }

        /// <summary>status = addresses updated (1, or 0 when the address is not the customer's).</summary>
        public static ProcStatus UpdateNewAddressBal(int custid, int addId, string addType, string address1, string address2, string address3, string city, string state, string zip, string country, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // Requiring Cust_Id as well as Cust_Add_ID means another customer's address id matches
            // no row and leaves status 0.
            ps.status = Execute(conn,
                "UPDATE tbl_Address SET Cust_Add_Type = @AddType, Cust_Address_1 = @Address1, Cust_Address_2 = @Address2, Cust_Address_3 = @Address3, Cust_City = @City, Cust_State = @State, Cust_Zip = @Zip, Cust_Country = @Country, Last_Updated_Date = GETDATE() " +
                "WHERE Cust_Add_ID = @AddId AND Cust_Id = @CustId",
                "@CustId", custid, "@AddId", addId, "@AddType", addType, "@Address1", address1, "@Address2", address2, "@Address3", address3, "@City", city, "@State", state, "@Zip", zip, "@Country", country);
            return ps;
        }

        /// <summary>status = addresses deleted.</summary>
        public static ProcStatus DeleteCustomerAddressbll(int custid, int addId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The same two-key filter means status is 1 only when the address exists and belongs
            // to this customer.
            ps.status = Execute(conn, "DELETE FROM tbl_Address WHERE Cust_Add_ID = @AddId AND Cust_Id = @CustId", "@AddId", addId, "@CustId", custid);
            return ps;
        }

        /// <summary>status 1 when the old password matched and was replaced, else 0.</summary>
        public static ProcStatus changePasswordBal(int custid, string oldPassword, string newPassword, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The old password is part of the WHERE clause, so a wrong old password or an unknown
            // id updates nothing and status is 0.
            ps.status = Execute(conn, "UPDATE tbl_Customer_Profile SET Cust_Password = @NewPassword WHERE Cust_Id = @CustId AND Cust_Password = @OldPassword",
                "@NewPassword", newPassword, "@CustId", custid, "@OldPassword", oldPassword);
            return ps;
        }
    }
}

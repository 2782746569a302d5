/*
 * Vendor account operations in the same ProcStatus style. Registration stores an activation code
 * with the vendor marked inactive. Activation flips the flag when the e-mail and code match, and
 * sign-in accepts only active vendors. Reads return profile, address and contact tables. A profile
 * update also deletes the vendor's address rows and inserts one new one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using static GroceryStorebll.SqlHelper;
using Utility;

namespace GroceryStorebll
{
    /// <summary>Vendors: registration, activation, sign-in, profile.</summary>
    public static class VendorProfilebll
    {
        /// <summary>New vendor (not yet active): status = new VendorId; 0 when the e-mail is taken.</summary>
        public static ProcStatus InsertVendorProfile(string email, string password, string firstName, string lastName, string mobile, string city, string state, string businessType, string activationCode, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The e-mail check runs first through verifyVendorEmailIdbll, and a taken e-mail
            // returns without inserting anything.
            if (verifyVendorEmailIdbll(email, conn).status != 0)
                return ps;
            // Ven_Active starts at 0, so VerifyVendorProfilebll refuses this vendor until
            // ActivateVendorProfilebll has matched the code. The new VendorId comes back through
            // SCOPE_IDENTITY and becomes the status.
            ps.status = Convert.ToInt32(Scalar(conn,
                "INSERT INTO tbl_Vendor_Profile (Ven_Email, Ven_Password, Ven_First_Name, Ven_Last_Name, Ven_Mobile_1, Ven_City, Ven_State, Ven_Business_Type, Ven_Activation_Code, Ven_Active) " +
                "VALUES (@Email, @Password, @FirstName, @LastName, @Mobile, @City, @State, @BusType, @Code, 0); SELECT SCOPE_IDENTITY()",
                "@Email", email, "@Password", password, "@FirstName", firstName, "@LastName", lastName, "@Mobile", mobile, "@City", city, "@State", state, "@BusType", businessType, "@Code", activationCode));
            return ps;
        }

        /// <summary>status 1 when the e-mail is registered, else 0.</summary>
        public static ProcStatus verifyVendorEmailIdbll(string emailid, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // Only row presence matters; status below is 1 for one or more matches.
            ps.dsReturnEntity = Fill(conn, "SELECT VendorId FROM tbl_Vendor_Profile WHERE Ven_Email = @Email", "@Email", emailid);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 0;
            return ps;
        }

        /// <summary>Activates the vendor whose e-mail and mailed code match: status 1, or 0 with statusmsg.</summary>
        public static ProcStatus ActivateVendorProfilebll(string email, string activationCode, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // status is the number of rows updated. A wrong code or e-mail gives 0. A vendor who
            // is already active and uses the right code again still matches and gets 1.
            ps.status = Execute(conn, "UPDATE tbl_Vendor_Profile SET Ven_Active = 1 WHERE Ven_Email = @Email AND Ven_Activation_Code = @Code",
                "@Email", email, "@Code", activationCode);
            if (ps.status == 0)
                ps.statusmsg = "Invalid activation link.";
            return ps;
        }

        /// <summary>Sign-in of an active vendor: status 1 and Tables[0] = [0] VendorId, [1] e-mail, [2] first, [3] last name; 2 otherwise.</summary>
        public static ProcStatus VerifyVendorProfilebll(string email, string password, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.dsReturnEntity = Fill(conn, "SELECT VendorId, Ven_Email, Ven_First_Name, Ven_Last_Name FROM tbl_Vendor_Profile " +
                "WHERE Ven_Email = @Email AND Ven_Password = @Password AND Ven_Active = 1", "@Email", email, "@Password", password);
            // Failure is 2 here, not 0 as for customers. It covers an unknown e-mail, a wrong
            // password and an account not yet activated alike.
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 2;
            return ps;
        }

        /// <summary>Tables[0] profile ([1] first, [2] last, [3] e-mail); Tables[1] address ([1..3] address, [4] city, [5] pincode,
        /// [6] state, [7] country); Tables[2] contact ([1] mobile, [2] mobile 2, [3] fax, [4] website, [5] logo).</summary>
        public static ProcStatus RetreiveVendorPrifilebll(int vendorId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The three statements fill Tables[0] to Tables[2] in order. Tables[1] has no rows for
            // a vendor without an address.
            ps.dsReturnEntity = Fill(conn,
                "SELECT VendorId, Ven_First_Name, Ven_Last_Name, Ven_Email FROM tbl_Vendor_Profile WHERE VendorId = @VendorId; " +
                "SELECT VendorId, Ven_Address_1, Ven_Address_2, Ven_Address_3, Ven_City, Ven_Pincode, Ven_State, Ven_Country FROM tbl_Vendor_Address WHERE VendorId = @VendorId; " +
                "SELECT VendorId, Ven_Mobile_1, Ven_Mobile_2, Ven_Fax, Ven_Website, Ven_Logo FROM tbl_Vendor_Profile WHERE VendorId = @VendorId", "@VendorId", vendorId);
            // status is the profile row count, 0 for an unknown VendorId.
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count;
            return ps;
        }

        /// <summary>Updates the profile (the logo only when a new one is given) and replaces the vendor's address; returns rows changed.</summary>
        public static int UpdateVendorProfileBal(string firstName, string lastName, string email, string mobile1, string mobile2, string fax, string website, string logo, string address1, string address2, string address3, string city, string state, string zip, string country, int vendorId, SqlConnection conn)
        {
            // Null logo is turned into "" so the CASE keeps the stored Ven_Logo. The address is
            // replaced by a delete and then an insert, leaving one address row. The result sums
            // all three statements: 1 profile + 1 deleted + 1 inserted = 3, or 2 when the vendor
            // had no address before. The zip is stored in Ven_Pincode.
            return Execute(conn,
                "UPDATE tbl_Vendor_Profile SET Ven_First_Name = @FirstName, Ven_Last_Name = @LastName, Ven_Email = @Email, Ven_Mobile_1 = @Mobile1, Ven_Mobile_2 = @Mobile2, Ven_Fax = @Fax, Ven_Website = @Website, " +
                "Ven_Logo = CASE WHEN @Logo = '' THEN Ven_Logo ELSE @Logo END WHERE VendorId = @VendorId; " +
                "DELETE FROM tbl_Vendor_Address WHERE VendorId = @VendorId; " +
                "INSERT INTO tbl_Vendor_Address (VendorId, Ven_Address_1, Ven_Address_2, Ven_Address_3, Ven_City, Ven_Pincode, Ven_State, Ven_Country, Last_Updated_Date) " +
                "VALUES (@VendorId, @Address1, @Address2, @Address3, @City, @Zip, @State, @Country, GETDATE())",
                "@FirstName", firstName, "@LastName", lastName, "@Email", email, "@Mobile1", mobile1, "@Mobile2", mobile2, "@Fax", fax, "@Website", website, "@Logo", logo ?? "",
                "@Address1", address1, "@Address2", address2, "@Address3", address3, "@City", city, "@Zip", zip, "@State", state, "@Country", country, "@VendorId", vendorId);
        }
    }
}

/*
 * Runs the admin-side data commands on a caller-supplied SqlConnection through SqlHelper's Fill,
 * Execute and Scalar. Each method wraps its result in a ProcStatus: a DataSet for reads, and in
 * status a match flag, a row count or the identity of the new row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using static GroceryStorebll.SqlHelper;
using Utility;

namespace GroceryStorebll
{
    /// <summary>Admin sign-in (tbl_Admin), plans (tbl_Plans), coupons (tbl_Coupon), invitations (tbl_Invite_Friend).</summary>
    public static class AdminProfilebll
    {
        /// <summary>Sign-in: status 1 and Tables[0] = AdminId, FullName, LoginId, Email; 0 when no match.</summary>
        public static ProcStatus VerifyAdminbll(string loginId, string password, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // Both values go in as SQL parameters. Every matching row is returned, and the login
            // page reads Rows[0].
            ps.dsReturnEntity = Fill(conn, "SELECT AdminId, FullName, LoginId, Email FROM tbl_Admin WHERE LoginId = @LoginId AND Password = @Password", "@LoginId", loginId, "@Password", password);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 0;
            return ps;
        }

        /// <summary>status = rows changed.</summary>
        public static ProcStatus UpdatePlanbal(int planId, string planName, string commission, string validity, string price, string subscriptionType, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // Commission and price go through Convert.ToDecimal before the command runs, so text
            // that is not a number throws FormatException and nothing is updated. Status 0 means
            // no plan has that id.
            ps.status = Execute(conn, "UPDATE tbl_Plans SET Plan_Name = @Name, Plan_Commission = @Commission, Plan_Validity = @Validity, Plan_Price = @Price, Subscription_Type = @Type WHERE Plan_ID = @PlanId",
                "@Name", planName, "@Commission", Convert.ToDecimal(commission), "@Validity", validity, "@Price", Convert.ToDecimal(price), "@Type", subscriptionType, "@PlanId", planId);
            return ps;
        }

        /// <summary>status 0 (nothing deleted) while a vendor holds the plan.</summary>
        public static ProcStatus DeletePlanBal(int planId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The subscription check sits inside the DELETE itself, so the test and the delete
            // happen in one statement.
            ps.status = Execute(conn, "DELETE FROM tbl_Plans WHERE Plan_ID = @PlanId AND NOT EXISTS (SELECT 1 FROM tbl_Vendor_Subscription WHERE Plan_ID = @PlanId)", "@PlanId", planId);
            return ps;
        }

        /// <summary>status = new CouponId.</summary>
        public static ProcStatus AddCouponbal(int adminId, string couponCode, string comment, int amount, int useCount, string couponType, DateTime startDate, DateTime endDate, string couponStatus, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // SCOPE_IDENTITY() comes back as a decimal from the SELECT that follows the INSERT,
            // and Convert.ToInt32 turns it into the new CouponId; for example, 17.0 gives 17.
            ps.status = Convert.ToInt32(Scalar(conn, "INSERT INTO tbl_Coupon (AdminId, CouponCode, Comment, Amount, Use_Count, Coupon_Type, Start_Date, End_Date, Coupon_Status) " +
                "VALUES (@AdminId, @Code, @Comment, @Amount, @UseCount, @Type, @Start, @End, @Status); SELECT SCOPE_IDENTITY()",
                "@AdminId", adminId, "@Code", couponCode, "@Comment", comment, "@Amount", amount, "@UseCount", useCount, "@Type", couponType, "@Start", startDate, "@End", endDate, "@Status", couponStatus));
            return ps;
        }

        /// <summary>status = new InviteId.</summary>
        public static ProcStatus Invitefriendbal(string fullName, string email, string friendName, string friendEmail, string personalMessage, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // Same insert-then-identity pattern as AddCouponbal. The personal message is stored as
            // given.
            ps.status = Convert.ToInt32(Scalar(conn, "INSERT INTO tbl_Invite_Friend (FullName, Email, FriendName, FriendEmail, Personal_Message) VALUES (@Name, @Email, @FriendName, @FriendEmail, @Message); SELECT SCOPE_IDENTITY()",
                "@Name", fullName, "@Email", email, "@FriendName", friendName, "@FriendEmail", friendEmail, "@Message", personalMessage));
            return ps;
        }
    }
}

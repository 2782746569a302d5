using System;
using System.Data;
using System.Data.SqlClient;
using static GroceryStorebll.SqlHelper;
using Utility;

namespace GroceryStorebll
{
    /// <summary>Vendor plans and subscriptions, and the vendors' basket offers.</summary>
    public static class ManagePlanSubscriptionbll
    {
        // The plans: DataKey PId (Vendor/Plans), Plan_ID (Admin/CreatePlans).
        const string Plans = "SELECT Plan_ID AS PId, Plan_Name, Plan_Validity, Plan_Price, Plan_Commission, Subscription_Type, Plan_ID FROM tbl_Plans ORDER BY Plan_ID";

        // The vendor's subscriptions, newest first, one row (balance 0) when there is none: [7] = Balance_Amount.
        const string Subscription = "SELECT v.VendorId, s.Sub_Id, s.Plan_ID, s.Plan_Name, s.Plan_Amount, s.Plan_Commission, s.Start_Date, ISNULL(s.Balance_Amount, 0) AS Balance_Amount " +
            "FROM tbl_Vendor_Profile v LEFT JOIN tbl_Vendor_Subscription s ON s.VendorId = v.VendorId WHERE v.VendorId = @VendorId ORDER BY s.Sub_Id DESC";

        /// <summary>vendorId 0 (admin): Tables[0] = plans. Otherwise Tables[0] = the vendor's subscription rows, Tables[1] = plans;
        /// status = number of subscription rows (1 at least for an existing vendor).</summary>
        public static ProcStatus verifyVendorSubscriptionbll(int vendorId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            if (vendorId == 0)
            {
                ps.dsReturnEntity = Fill(conn, Plans);
                return ps;
            }
            ps.dsReturnEntity = Fill(conn, Subscription + "; " + Plans, "@VendorId", vendorId);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count;
            return ps;
        }

        /// <summary>New plan: status = new Plan_ID.</summary>
        public static ProcStatus createPlanbll(string planName, string planPrice, string commission, int adminId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.status = Convert.ToInt32(Scalar(conn,
                "INSERT INTO tbl_Plans (Plan_Name, Plan_Price, Plan_Commission, Created_By) VALUES (@PlanName, @PlanPrice, @Commission, @AdminId); SELECT SCOPE_IDENTITY()",
                "@PlanName", planName, "@PlanPrice", decimal.Parse(planPrice), "@Commission", decimal.Parse(commission), "@AdminId", adminId));
            return ps;
        }

        /// <summary>A paid plan: a new subscription row whose balance is the plan price plus the previous balance;
        /// status = rows added, Tables[0] = the subscription rows as in verifyVendorSubscriptionbll ([7] = balance).</summary>
        public static ProcStatus UpdateVendorSubscriptionbll(int vendorId, int planId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.status = Execute(conn,
                "INSERT INTO tbl_Vendor_Subscription (VendorId, Plan_ID, Plan_Name, Plan_Amount, Plan_Commission, Start_Date, Balance_Amount) " +
                "SELECT @VendorId, Plan_ID, Plan_Name, Plan_Price, Plan_Commission, GETDATE(), Plan_Price + ISNULL((SELECT Balance_Amount FROM tbl_Vendor_Subscription " +
                "WHERE Sub_Id = (SELECT MAX(Sub_Id) FROM tbl_Vendor_Subscription WHERE VendorId = @VendorId)), 0) FROM tbl_Plans WHERE Plan_ID = @PlanId",
                "@VendorId", vendorId, "@PlanId", planId);
            ps.dsReturnEntity = Fill(conn, Subscription, "@VendorId", vendorId);
            return ps;
        }

        /// <summary>New basket offer from '^'-separated product ids, selling prices, quantities and unit prices: status = new BasketId.</summary>
        public static ProcStatus CreateBasketOfferBal(int vendorId, string basketName, string productIds, string sellingPrices, string quantities, string unitPrices, float total, float discount, float discountPercent, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            string[] ids = productIds.Split(new[] { '^' }, StringSplitOptions.RemoveEmptyEntries);
            if (ids.Length == 0)
                return ps;
            string[] selling = sellingPrices.Split('^'), quantity = quantities.Split('^'), unit = unitPrices.Split('^');
            bool open = conn.State == ConnectionState.Closed;
            if (open) conn.Open();
            try
            {
                ps.status = Convert.ToInt32(Command(conn,
                    "INSERT INTO tbl_Basket_Offer (VendorId, BasketName, Basket_Total, Basket_Discount, Discount_Percent, Offer_Price) " +
                    "VALUES (@VendorId, @BasketName, @Total, @Discount, @Percent, @OfferPrice); SELECT SCOPE_IDENTITY()",
                    new object[] { "@VendorId", vendorId, "@BasketName", basketName, "@Total", (decimal)total, "@Discount", (decimal)discount,
                        "@Percent", (decimal)discountPercent, "@OfferPrice", (decimal)total - (decimal)discount }).ExecuteScalar());
                for (int i = 0; i < ids.Length; i++)
                    Command(conn, "INSERT INTO tbl_Basket_Offer_Product (BasketId, ProductId, Quantity, Unit_Price, Selling_Price) VALUES (@BasketId, @ProductId, @Quantity, @UnitPrice, @SellingPrice)",
                        new object[] { "@BasketId", ps.status, "@ProductId", int.Parse(ids[i]), "@Quantity", int.Parse(quantity[i]),
                            "@UnitPrice", decimal.Parse(unit[i]), "@SellingPrice", decimal.Parse(selling[i]) }).ExecuteNonQuery();
            }
            finally { if (open) conn.Close(); }
            return ps;
        }

        /// <summary>Tables[0] = the basket offer basketId (every offer, newest first, for 0), Tables[1] = their products;
        /// status = number of offers.</summary>
        public static ProcStatus RetrieveBasketOfferBal(int basketId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.dsReturnEntity = Fill(conn,
                "SELECT b.BasketId, b.BasketName, b.Basket_Total, b.Basket_Discount, b.Offer_Price " +
                "FROM tbl_Basket_Offer b WHERE b.BasketId = @BasketId OR @BasketId = 0 ORDER BY b.BasketId DESC; " +
                "SELECT p.ProductName, bp.Quantity, bp.Selling_Price " +
                "FROM tbl_Basket_Offer_Product bp LEFT JOIN tbl_ProductDetail_Master_Test p ON p.ProductId = bp.ProductId " +
                "WHERE bp.BasketId = @BasketId OR @BasketId = 0 ORDER BY bp.BasketId DESC, bp.Id", "@BasketId", basketId);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count;
            return ps;
        }
    }
}

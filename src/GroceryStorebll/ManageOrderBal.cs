/*
 * Reads delivery addresses, turns the session's carts into order rows and stores payment gateway
 * results, all through SqlHelper on a caller-supplied SqlConnection. FinalOrderBal depends on
 * values set by earlier pages: Session["finalOrder"] from the cart's vendor matching,
 * Session["BasketOrderCart"] and Session["MyAddress"]. For each vendor it writes one
 * tbl_Order_Master row with NewOrder, then that vendor's detail lines under the returned OrderId.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using static GroceryStorebll.SqlHelper;
using System.Linq;
using System.Web;
using GroceryStore.Common;
using Utility;

namespace GroceryStorebll
{
    /// <summary>Orders, delivery addresses and payment transactions.</summary>
    public static class ManageOrderBal
    {
        /// <summary>Tables[0] = the delivery address addId; status = rows found.</summary>
        public static ProcStatus getAddressBal(int addId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.dsReturnEntity = Fill(conn,
                "SELECT Cust_Address_1, Cust_Address_2, Cust_Address_3, Cust_Add_Type, Cust_City, Cust_State, Cust_Country, Cust_Zip FROM tbl_Address WHERE Cust_Add_ID = @AddId", "@AddId", addId);
            // This is the row count, so it is 0 for an unknown id. CustomerOrder reads Cust_Zip
            // from Rows[0].
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count;
            return ps;
        }

        /// <summary>Places the customer's order from the session: the cart's vendor-matched lines (Session["finalOrder"], when
        /// Session["ShoppingCart"] is set) as 'Products' orders and the basket offers (Session["BasketOrderCart"]) as 'Basket'
        /// orders, one order per vendor, delivered to Session["MyAddress"]. status = the last OrderId, 0 when nothing was ordered.</summary>
        public static ProcStatus FinalOrderBal(int custid, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            HttpContext context = HttpContext.Current;
            object address = context.Session["MyAddress"];
            // addId stays null when the session has no address, and it is passed as is to every
            // insert below.
            object addId = address == null ? (object)null : Convert.ToInt32(address.ToString());
            // The vendor table counts only while a product cart exists, so a table left over after
            // the cart was dropped is ignored.
            DataTable lines = context.Session["ShoppingCart"] != null ? context.Session["finalOrder"] as DataTable : null;
            BasketOrderModel baskets = context.Session["BasketOrderCart"] as BasketOrderModel;
            // The connection is opened here only when the caller left it closed, and the finally
            // block closes it only in that case. The direct ExecuteScalar and ExecuteNonQuery
            // calls below need an open connection.
            bool open = conn.State == ConnectionState.Closed;
            if (open) conn.Open();
            try
            {
                if (lines != null)
                {
                    // Rows whose Product Available is null or false are skipped and never ordered.
                    var available = lines.AsEnumerable().Where(r => r["Product Available"] != DBNull.Value && Convert.ToBoolean(r["Product Available"]));
                    foreach (var vendor in available.GroupBy(r => Convert.ToInt32(r["VendorId"])))
                    {
                        // The order total is the sum of the vendor's Selling Price column. For
                        // example, rows of 40 and 25 for vendor 3 and a row of 60 for vendor 7
                        // make two orders, totalling 65 and 60.
                        decimal total = vendor.Sum(r => Convert.ToDecimal(r["Selling Price"]));
                        // Set for every vendor, so the detail inserts below carry this vendor's
                        // OrderId.
                        ps.status = NewOrder(conn, custid, addId, vendor.Key, "Products", total);
                        foreach (DataRow r in vendor)
                            Command(conn, "INSERT INTO tbl_OrderProduct_Details (OrderId, ProductId, ProductName, VendorId, Quantity, MRP, Discount, Selling_Price, Cust_Add_ID) " +
                                "VALUES (@OrderId, @ProductId, @ProductName, @VendorId, @Quantity, @MRP, @Discount, @SellingPrice, @AddId)",
                                "@OrderId", ps.status, "@ProductId", Convert.ToInt32(r["ProductId"]), "@ProductName", r["ProductName"].ToString(), "@VendorId", vendor.Key,
                                "@Quantity", Convert.ToInt32(r["Quantity"]), "@MRP", Convert.ToDecimal(r["MRP"]), "@Discount", Convert.ToDecimal(r["Discount"]),
                                "@SellingPrice", Convert.ToDecimal(r["Selling Price"]), "@AddId", addId).ExecuteNonQuery();
                    }
                }
                if (baskets != null && baskets._BasketOrderItem != null)
                {
                    var items = new List<KeyValuePair<int, BasketOrder>>();
                    // Each basket with a positive quantity is paired with its offer's vendor. A
                    // BasketId with no offer row gives a null scalar, which Convert.ToInt32 turns
                    // into vendor 0.
                    foreach (BasketOrder item in baskets._BasketOrderItem.Where(b => b.Quantity > 0))
                        items.Add(new KeyValuePair<int, BasketOrder>(Convert.ToInt32(Command(conn,
                            "SELECT VendorId FROM tbl_Basket_Offer WHERE BasketId = @BasketId", "@BasketId", item.BasketId).ExecuteScalar()), item));
                    foreach (var vendor in items.GroupBy(i => i.Key))
                    {
                        // Basket orders are written after product orders, so when both exist,
                        // status ends on a basket OrderId.
                        ps.status = NewOrder(conn, custid, addId, vendor.Key, "Basket", vendor.Sum(i => i.Value.NetPrice));
                        foreach (var i in vendor)
                            Command(conn, "INSERT INTO tbl_BasketOrderProduct_Details (OrderId, BasketId, BasketName, VendorId, Quantity, Selling_Price, Cust_Add_ID) " +
                                "VALUES (@OrderId, @BasketId, @BasketName, @VendorId, @Quantity, @SellingPrice, @AddId)",
                                "@OrderId", ps.status, "@BasketId", i.Value.BasketId, "@BasketName", i.Value.BasketName, "@VendorId", vendor.Key,
                                "@Quantity", i.Value.Quantity, "@SellingPrice", i.Value.NetPrice, "@AddId", addId).ExecuteNonQuery();
                    }
                }
            }
            finally { if (open) conn.Close(); }
            return ps;
        }

        /// <summary>
        /// Inserts the order header as 'Placed' with the server's current date and returns its new
        /// identity, which the detail inserts use as their OrderId.
        /// </summary>
        private static int NewOrder(SqlConnection conn, int custid, object addId, int vendorId, string kind, decimal total)
        {
            return Convert.ToInt32(Command(conn,
                "INSERT INTO tbl_Order_Master (Cust_ID, Cust_Add_ID, VendorId, Basket_Product, Order_Total, Order_Status, Order_Date) " +
                "VALUES (@CustId, @AddId, @VendorId, @Kind, @Total, 'Placed', GETDATE()); SELECT SCOPE_IDENTITY()",
                "@CustId", custid, "@AddId", addId, "@VendorId", vendorId, "@Kind", kind, "@Total", total).ExecuteScalar());
        }

        /// <summary>Keeps a payment gateway result (plan: payer = vendor, reference = plan; order: payer = customer,
        /// reference = address): status = new Trans_Id.</summary>
        public static ProcStatus SaveTransDatabal(string merTxn, string mmpTxn, string amount, string bankName, string bankTxn, string cardNumber, string txnDate, int payerId, string firstName, string payerName, string mobile, int refId, string txnStatus, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // Amount and date are stored as the gateway's strings. Status is the new row's
            // identity.
            ps.status = Convert.ToInt32(Scalar(conn,
                "INSERT INTO tbl_Payment_Transaction (Mer_Txn, Mmp_Txn, Amount, Bank_Name, Bank_Txn, Card_Number, Txn_Date, Payer_Id, First_Name, Payer_Name, Mobile, Ref_Id, Txn_Status) " +
                "VALUES (@MerTxn, @MmpTxn, @Amount, @BankName, @BankTxn, @CardNumber, @TxnDate, @PayerId, @FirstName, @PayerName, @Mobile, @RefId, @TxnStatus); SELECT SCOPE_IDENTITY()",
                "@MerTxn", merTxn, "@MmpTxn", mmpTxn, "@Amount", amount, "@BankName", bankName, "@BankTxn", bankTxn, "@CardNumber", cardNumber, "@TxnDate", txnDate,
                "@PayerId", payerId, "@FirstName", firstName, "@PayerName", payerName, "@Mobile", mobile, "@RefId", refId, "@TxnStatus", txnStatus));
            return ps;
        }

        /// <summary>Tables[0].Rows[0][0] = the next transaction id (status); Tables[1] = the vendor with an address:
        /// [0] VendorId, [1] e-mail, [2] mobile (no row without an address).</summary>
        public static ProcStatus GetTransIdbal(int vendorId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The first query gives 1 on an empty table and otherwise the highest Trans_Id plus 1;
            // for example, 41 gives 42. The inner join drops a vendor with no address and repeats
            // a vendor that has several addresses.
            ps.dsReturnEntity = Fill(conn,
                "SELECT ISNULL(MAX(Trans_Id), 0) + 1 AS TransId FROM tbl_Payment_Transaction; " +
                "SELECT v.VendorId, v.Ven_Email, v.Ven_Mobile_1 FROM tbl_Vendor_Profile v INNER JOIN tbl_Vendor_Address a ON a.VendorId = v.VendorId WHERE v.VendorId = @VendorId",
                "@VendorId", vendorId);
            ps.status = Convert.ToInt32(ps.dsReturnEntity.Tables[0].Rows[0][0]);
            return ps;
        }
    }
}

using System;
using System.Data;
using System.Data.SqlClient;
using static GroceryStorebll.SqlHelper;
using Utility;

namespace GroceryStorebll
{
    /// <summary>Product master (tbl_ProductDetail_Master_Test), vendors' products (Vendor_Product_Master), product lists, orders.</summary>
    public static class ManageProductbll
    {
        // Product lists for the shop pages: one row per product; with vendors, the lowest selling price among them.
        const string ListColumns = "p.ProductId, p.ProductName, p.Manufacturer, p.Price_MRP, p.txtImage1_Url";
        const string VendorList = "FROM tbl_ProductDetail_Master_Test p INNER JOIN Vendor_Product_Master v ON v.ProductId = p.ProductId " +
            "INNER JOIN tbl_Vendor_Address a ON a.VendorId = v.VendorId WHERE a.Ven_Pincode = @Pincode AND p.Product_Status = 1 ";
        const string InPrice = "AND v.selling_Price >= @Min AND v.selling_Price <= @Max ";
        const string VendorSelect = "SELECT " + ListColumns + ", MIN(v.selling_Price) AS selling_Price ";
        const string GroupBy = "GROUP BY " + ListColumns + " ORDER BY p.ProductName; ";

        /// <summary>Products sold by the vendors of a pincode: Tables[0] products, Tables[1] those vendors (VendorId),
        /// Tables[2] the brands (Manufacturer) in the category; 0 in a category id means any. status 1 when there is a product.</summary>
        public static ProcStatus loadProductByPincodebal(int catId, int subCatId, int childCatId, string pincode, int min, int max, SqlConnection conn)
        {
            return VendorProducts(catId, subCatId, childCatId, pincode, min, max, null, conn);
        }

        /// <summary>As loadProductByPincodebal, of one brand (Manufacturer) only.</summary>
        public static ProcStatus loadProductByBrandnamebal(int catId, int subCatId, int childCatId, string pincode, int min, int max, string brand, SqlConnection conn)
        {
            return VendorProducts(catId, subCatId, childCatId, pincode, min, max, brand, conn);
        }

        private static ProcStatus VendorProducts(int catId, int subCatId, int childCatId, string pincode, int min, int max, string brand, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.dsReturnEntity = Fill(conn, VendorSelect + VendorList + InCategory(catId, subCatId, childCatId) + InPrice + (brand == null ? "" : "AND p.Manufacturer = @Brand ") + GroupBy +
                "SELECT VendorId FROM tbl_Vendor_Address WHERE Ven_Pincode = @Pincode ORDER BY VendorId; " +
                "SELECT DISTINCT p.Manufacturer " + VendorList + InCategory(catId, subCatId, childCatId) + "AND p.Manufacturer IS NOT NULL ORDER BY p.Manufacturer",
                "@Pincode", pincode, "@CatId", catId, "@SubCatId", subCatId, "@ChildCatId", childCatId, "@Min", min, "@Max", max, "@Brand", brand);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 0;
            return ps;
        }

        /// <summary>Tables[0] the active products of a category from the master (selling_Price = Price_MRP); 0 means any. status 1 when there is a product.</summary>
        public static ProcStatus loadProductByCategorybal(int catId, int subCatId, int childCatId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.dsReturnEntity = Fill(conn, "SELECT " + ListColumns + ", p.Price_MRP AS selling_Price FROM tbl_ProductDetail_Master_Test p " +
                "WHERE p.Product_Status = 1 " + InCategory(catId, subCatId, childCatId) + "ORDER BY p.ProductName", "@CatId", catId, "@SubCatId", subCatId, "@ChildCatId", childCatId);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 0;
            return ps;
        }

        /// <summary>Tables[0] products whose name contains the text: sold at the pincode, or from the master without one. status 1 when found.</summary>
        public static ProcStatus searchProductbll(string searchText, string pincode, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            if (string.IsNullOrEmpty(pincode))
                ps.dsReturnEntity = Fill(conn, "SELECT " + ListColumns + ", p.Price_MRP AS selling_Price FROM tbl_ProductDetail_Master_Test p " +
                    "WHERE p.Product_Status = 1 AND p.ProductName LIKE '%' + @Search + '%' ORDER BY p.ProductName", "@Search", searchText);
            else
                ps.dsReturnEntity = Fill(conn, VendorSelect + VendorList + "AND p.ProductName LIKE '%' + @Search + '%' " + GroupBy, "@Pincode", pincode, "@Search", searchText);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 0;
            return ps;
        }

        /// <summary>Tables[0] the master's products under the category, sub- and child category names (admin grid); status 1.</summary>
        public static ProcStatus RetrieveAllProductBal(int adminId, string category, string subCategory, string childCategory, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.dsReturnEntity = Fill(conn, "SELECT ProductId, ProductName, Description, Manufacturer, ModelNo, Price_MRP, txtVariant_Name, txtVariant_Value, txtVariant_Unit, " +
                "txtImage1_Url, txtImage2_Url, Product_Status, txtFeatures_Title1, txtFeatures_Desc1 FROM tbl_ProductDetail_Master_Test " +
                "WHERE Pro_CategorytName = @Category AND Sub_Pro_CategorytName = @SubCategory AND SubSub_Pro_CategorytName = @ChildCategory ORDER BY ProductName",
                "@Category", category, "@SubCategory", subCategory, "@ChildCategory", childCategory);
            ps.status = 1;
            return ps;
        }

        /// <summary>Updates a master product; an empty first image keeps the stored one. status = rows changed.</summary>
        public static ProcStatus UpdateAllProductbal(int adminId, int productId, string name, string description, string brand, string modelNo, string mrp, string variantName,
            string variantUnit, string variantValue, string image1, string image2, string productStatus, string featuresTitle, string featuresDesc, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.status = Execute(conn, "UPDATE tbl_ProductDetail_Master_Test SET ProductName = @Name, Description = @Description, Manufacturer = @Brand, ModelNo = @ModelNo, Price_MRP = @Mrp, " +
                "txtVariant_Name = @VariantName, txtVariant_Unit = @VariantUnit, txtVariant_Value = @VariantValue, " +
                "txtImage1_Url = CASE WHEN @Image1 = '' THEN txtImage1_Url ELSE @Image1 END, txtImage2_Url = @Image2, Product_Status = @Status, " +
                "txtFeatures_Title1 = @FeaturesTitle, txtFeatures_Desc1 = @FeaturesDesc WHERE ProductId = @ProductId",
                "@Name", name, "@Description", description, "@Brand", brand, "@ModelNo", modelNo, "@Mrp", Convert.ToDecimal(mrp), "@VariantName", variantName,
                "@VariantUnit", variantUnit, "@VariantValue", variantValue, "@Image1", image1 ?? "", "@Image2", image2,
                "@Status", productStatus.Trim() == "1" || productStatus.Trim().Equals("True", StringComparison.OrdinalIgnoreCase),
                "@FeaturesTitle", featuresTitle, "@FeaturesDesc", featuresDesc, "@ProductId", productId);
            return ps;
        }

        /// <summary>A vendor takes a master product at a selling price (the discount is MRP - selling price); a product the vendor
        /// already has is updated. status = rows written.</summary>
        public static ProcStatus addProductByVendor(int vendorId, int productId, string productName, string sellingPrice, string stockQty, string unitKey, string unitValuesCost, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.status = Execute(conn, "UPDATE Vendor_Product_Master SET selling_Price = @Selling, Product_Discount = ISNULL(MRP, @Selling) - @Selling, Stock_Qty = @Stock, Unit_Key = @UnitKey, " +
                "Unit_ValuesCost = @UnitCost WHERE VendorId = @VendorId AND ProductId = @ProductId; " +
                "INSERT INTO Vendor_Product_Master (ProductId, VendorId, ProductName, Pro_CategorytName, Sub_Pro_CategorytName, SubSub_Pro_CategorytName, txtVariant_Name, txtVariant_Unit, " +
                "txtVariant_Value, Manufacturer, MRP, Product_Discount, selling_Price, Stock_Qty, Unit_Key, Unit_ValuesCost) " +
                "SELECT ProductId, @VendorId, ProductName, Pro_CategorytName, Sub_Pro_CategorytName, SubSub_Pro_CategorytName, txtVariant_Name, txtVariant_Unit, txtVariant_Value, Manufacturer, " +
                "Price_MRP, ISNULL(Price_MRP, @Selling) - @Selling, @Selling, @Stock, @UnitKey, @UnitCost FROM tbl_ProductDetail_Master_Test " +
                "WHERE ProductId = @ProductId AND NOT EXISTS (SELECT 1 FROM Vendor_Product_Master WHERE VendorId = @VendorId AND ProductId = @ProductId)",
                "@Selling", Convert.ToDecimal(sellingPrice), "@Stock", stockQty, "@UnitKey", unitKey, "@UnitCost", unitValuesCost, "@VendorId", vendorId, "@ProductId", productId);
            return ps;
        }

        /// <summary>Tables[0] the vendor's products: ProductId, ProductName, MRP, Product_Discount, selling_Price, Comment.</summary>
        public static ProcStatus ManageVendorProduct(int vendorId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.dsReturnEntity = Fill(conn, "SELECT ProductId, ProductName, MRP, Product_Discount, selling_Price, Comment FROM Vendor_Product_Master " +
                "WHERE VendorId = @VendorId ORDER BY ProductName", "@VendorId", vendorId);
            return ps;
        }

        /// <summary>status = rows changed.</summary>
        public static ProcStatus UpdateVendorProduct(int vendorId, int productId, string sellingPrice, string discount, string comment, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.status = Execute(conn, "UPDATE Vendor_Product_Master SET selling_Price = @Selling, Product_Discount = @Discount, Comment = @Comment WHERE VendorId = @VendorId AND ProductId = @ProductId",
                "@Selling", Convert.ToDecimal(sellingPrice), "@Discount", Convert.ToDecimal(discount), "@Comment", comment, "@VendorId", vendorId, "@ProductId", productId);
            return ps;
        }

        /// <summary>Tables[0] the vendor's products in a category (for basket offers).</summary>
        public static ProcStatus RetrieveAllVendorProductBal(int vendorId, int catId, int subCatId, int childCatId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.dsReturnEntity = Fill(conn, "SELECT v.ProductId, v.ProductName, v.MRP, v.Product_Discount, v.selling_Price " +
                "FROM Vendor_Product_Master v INNER JOIN tbl_ProductDetail_Master_Test p ON p.ProductId = v.ProductId WHERE v.VendorId = @VendorId " + InCategory(catId, subCatId, childCatId) + "ORDER BY v.ProductName",
                "@VendorId", vendorId, "@CatId", catId, "@SubCatId", subCatId, "@ChildCatId", childCatId);
            return ps;
        }

        /// <summary>Tables[0] the customer's orders (OrderId, Basket_Product, ...); status 1 when there is one, else 2.</summary>
        public static ProcStatus showordertoCustomerbal(int custId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.dsReturnEntity = Fill(conn, "SELECT OrderId, Order_Date, Basket_Product, Order_Total, Order_Status FROM tbl_Order_Master WHERE Cust_ID = @CustId ORDER BY OrderId DESC", "@CustId", custId);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 2;
            return ps;
        }

        /// <summary>Tables[0] the orders holding the vendor's products or baskets (OrderId, Basket_Product, ...); Tables[1] every line the
        /// vendor sold (products and baskets: OrderId, Order_Date, Basket_Product, ItemId, ItemName, Quantity, Selling_Price, Order_Status).
        /// status 1 when there is an order, else 2.</summary>
        public static ProcStatus showordertoVendorbal(int vendorId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            ps.dsReturnEntity = Fill(conn, "SELECT OrderId, Order_Date, Cust_ID, Basket_Product, Order_Total, Order_Status FROM tbl_Order_Master " +
                "WHERE VendorId = @VendorId ORDER BY OrderId DESC; " +
                "SELECT m.OrderId AS OrderId, m.Order_Date, m.Basket_Product, d.ProductId AS ItemId, d.ProductName AS ItemName, d.Quantity, d.Selling_Price, m.Order_Status " +
                "FROM tbl_OrderProduct_Details d INNER JOIN tbl_Order_Master m ON m.OrderId = d.OrderId WHERE m.VendorId = @VendorId " +
                "UNION ALL SELECT m.OrderId, m.Order_Date, m.Basket_Product, b.BasketId, b.BasketName, b.Quantity, b.Selling_Price, m.Order_Status " +
                "FROM tbl_BasketOrderProduct_Details b INNER JOIN tbl_Order_Master m ON m.OrderId = b.OrderId WHERE b.VendorId = @VendorId ORDER BY OrderId DESC",
                "@VendorId", vendorId);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 2;
            return ps;
        }

        // The category filter; 0 in an id means any.
        private static string InCategory(int catId, int subCatId, int childCatId)
        {
            return (catId == 0 ? "" : "AND p.Pro_CatId = @CatId ") + (subCatId == 0 ? "" : "AND p.Sub_Pro_CatId = @SubCatId ") + (childCatId == 0 ? "" : "AND p.SubSub_Pro_CatId = @ChildCatId ");
        }
    }
}

using System;
using System.Data;
using System.Data.SqlClient;

namespace GroceryStorebll
{
    /// <summary>New products in the product master (tbl_ProductDetail_Master_Test).</summary>
    public static class GstoreBal
    {
        /// <summary>Adds a product under the category, sub- and child category (their names copied in); returns the new ProductId, 0 when
        /// the categories do not match.</summary>
        public static int InsertNewrProductbll(int catId, int subCatId, int childCatId, string productName, string description, string image, string manufacturer,
            string modelNo, string mrp, string comment, string featuresTitle, string sku, string variantName, string variantValue, string variantUnit, bool status,
            string featuresDesc, int adminId, SqlConnection conn)
        {
            SqlCommand cmd = new SqlCommand("INSERT INTO tbl_ProductDetail_Master_Test (Pro_CatId, Sub_Pro_CatId, SubSub_Pro_CatId, Pro_CategorytName, Sub_Pro_CategorytName, " +
                "SubSub_Pro_CategorytName, ProductName, Description, Manufacturer, ModelNo, Price_MRP, Comment, txtFeatures_Title1, txtFeatures_Desc1, SKU, txtVariant_Name, " +
                "txtVariant_Value, txtVariant_Unit, txtImage1_Url, Product_Status, AdminId) " +
                "SELECT c.Pro_CatId, s.Sub_Pro_CatId, ss.SubSub_Pro_CatId, c.Pro_CategorytName, s.Sub_Pro_CategorytName, ss.SubSub_Pro_CategorytName, @Name, @Description, " +
                "@Manufacturer, @ModelNo, @Mrp, @Comment, @FeaturesTitle, @FeaturesDesc, @Sku, @VariantName, @VariantValue, @VariantUnit, @Image, @Status, @AdminId " +
                "FROM Product_Category c INNER JOIN Sub_Product_Category s ON s.Pro_CatId = c.Pro_CatId INNER JOIN SubSub_Product_Category ss ON ss.Sub_Pro_CatId = s.Sub_Pro_CatId " +
                "WHERE c.Pro_CatId = @CatId AND s.Sub_Pro_CatId = @SubCatId AND ss.SubSub_Pro_CatId = @ChildCatId; " +
                "SELECT ProductId FROM tbl_ProductDetail_Master_Test WHERE ProductId = SCOPE_IDENTITY() AND SubSub_Pro_CatId = @ChildCatId AND ProductName = @Name", conn);
            cmd.Parameters.AddWithValue("@Name", productName);
            cmd.Parameters.AddWithValue("@Description", description ?? "");
            cmd.Parameters.AddWithValue("@Manufacturer", manufacturer);
            cmd.Parameters.AddWithValue("@ModelNo", modelNo);
            cmd.Parameters.AddWithValue("@Mrp", Convert.ToDecimal(mrp));
            cmd.Parameters.AddWithValue("@Comment", comment);
            cmd.Parameters.AddWithValue("@FeaturesTitle", featuresTitle);
            cmd.Parameters.AddWithValue("@FeaturesDesc", featuresDesc);
            cmd.Parameters.AddWithValue("@Sku", sku);
            cmd.Parameters.AddWithValue("@VariantName", variantName);
            cmd.Parameters.AddWithValue("@VariantValue", variantValue);
            cmd.Parameters.AddWithValue("@VariantUnit", variantUnit);
            cmd.Parameters.AddWithValue("@Image", image);
            cmd.Parameters.AddWithValue("@Status", status);
            cmd.Parameters.AddWithValue("@AdminId", adminId);
            cmd.Parameters.AddWithValue("@CatId", catId);
            cmd.Parameters.AddWithValue("@SubCatId", subCatId);
            cmd.Parameters.AddWithValue("@ChildCatId", childCatId);
            bool open = conn.State == ConnectionState.Closed;
            if (open) conn.Open();
            try { return Convert.ToInt32(cmd.ExecuteScalar()); }
            finally { if (open) conn.Close(); }
        }
    }
}

/*
 * Adds one master product in a single SQL batch. The batch copies the category, sub- and child
 * category ids and names from their own tables and reads back the new ProductId, giving 0 when
 * nothing was inserted.
 */
using System;
using System.Data.SqlClient;
using static GroceryStorebll.SqlHelper;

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
            // The INSERT ... SELECT takes its row from the join of the three category tables, so
            // it inserts only when the ids form one chain. For example, cat 1, sub 5 and child 9
            // insert only if sub 5 belongs to cat 1 and child 9 belongs to sub 5. The closing
            // SELECT also checks the child category and name of the SCOPE_IDENTITY() row, so with
            // no insert it returns no row. A null description is stored as an empty string, and
            // mrp goes through Convert.ToDecimal before anything runs.
            return Convert.ToInt32(Scalar(conn, "INSERT INTO tbl_ProductDetail_Master_Test (Pro_CatId, Sub_Pro_CatId, SubSub_Pro_CatId, Pro_CategorytName, Sub_Pro_CategorytName, " +
                "SubSub_Pro_CategorytName, ProductName, Description, Manufacturer, ModelNo, Price_MRP, Comment, txtFeatures_Title1, txtFeatures_Desc1, SKU, txtVariant_Name, " +
                "txtVariant_Value, txtVariant_Unit, txtImage1_Url, Product_Status, AdminId) " +
                "SELECT c.Pro_CatId, s.Sub_Pro_CatId, ss.SubSub_Pro_CatId, c.Pro_CategorytName, s.Sub_Pro_CategorytName, ss.SubSub_Pro_CategorytName, @Name, @Description, " +
                "@Manufacturer, @ModelNo, @Mrp, @Comment, @FeaturesTitle, @FeaturesDesc, @Sku, @VariantName, @VariantValue, @VariantUnit, @Image, @Status, @AdminId " +
                "FROM Product_Category c INNER JOIN Sub_Product_Category s ON s.Pro_CatId = c.Pro_CatId INNER JOIN SubSub_Product_Category ss ON ss.Sub_Pro_CatId = s.Sub_Pro_CatId " +
                "WHERE c.Pro_CatId = @CatId AND s.Sub_Pro_CatId = @SubCatId AND ss.SubSub_Pro_CatId = @ChildCatId; " +
                "SELECT ProductId FROM tbl_ProductDetail_Master_Test WHERE ProductId = SCOPE_IDENTITY() AND SubSub_Pro_CatId = @ChildCatId AND ProductName = @Name",
                "@Name", productName, "@Description", description ?? "", "@Manufacturer", manufacturer, "@ModelNo", modelNo, "@Mrp", Convert.ToDecimal(mrp), "@Comment", comment,
                "@FeaturesTitle", featuresTitle, "@FeaturesDesc", featuresDesc, "@Sku", sku, "@VariantName", variantName, "@VariantValue", variantValue, "@VariantUnit", variantUnit,
                "@Image", image, "@Status", status, "@AdminId", adminId, "@CatId", catId, "@SubCatId", subCatId, "@ChildCatId", childCatId));
        }
    }
}

/*
 * Maintains a three-level category tree of categories, sub-categories and child categories, plus
 * variant units, for list controls and admin grids. Adds first count case-insensitive name matches
 * under the same parent and report 2 instead of inserting a duplicate. Renames also rewrite the
 * name copied into tbl_ProductDetail_Master_Test, so the status sums rows from both tables.
 * Deletes put the "nothing below" test inside the DELETE itself, so a blocked delete simply
 * reports 0 rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using static GroceryStorebll.SqlHelper;
using Utility;

namespace GroceryStorebll
{
    /// <summary>Categories (Product_Category), sub-categories (Sub_Product_Category), child categories (SubSub_Product_Category), variants.</summary>
    public static class manageCategorybll
    {
        const string SubRows = "SELECT Pro_CatId, Sub_Pro_CatId, Sub_Pro_CategorytName, Sub_Pro_Type, Sub_Pro_Image, Sub_Pro_Status FROM Sub_Product_Category WHERE Pro_CatId = @CatId ORDER BY Sub_Pro_CategorytName";

        /// <summary>Tables[0] all categories, Tables[1] variants (Id, Variant); status 1 when there is a category, else 0.</summary>
        public static ProcStatus findproductCategorybal(int id, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The two statements fill Tables[0] with categories and Tables[1] with variants; no
            // parameters are sent.
            ps.dsReturnEntity = Fill(conn, "SELECT Pro_CatId, Pro_CategorytName, Pro_Cat_Type, Pro_Image, Pro_Cat_Comment, Pro_Status FROM Product_Category ORDER BY Pro_CategorytName; " +
                "SELECT Id, Variant FROM tbl_Variant ORDER BY Id");
            // status reflects categories only; the variant table may be empty while status is 1.
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 0;
            return ps;
        }

        /// <summary>Tables[0] the category's sub-categories for lists, Tables[1] the same for the admin grid; status 1.</summary>
        public static ProcStatus findSubproductCategorybal(int catId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // SubRows is appended as a second statement using the same @CatId, so Tables[0] (id
            // and name for lists) and Tables[1] (full grid rows) list the same sub-categories in
            // the same order.
            ps.dsReturnEntity = Fill(conn, "SELECT Sub_Pro_CatId, Sub_Pro_CategorytName FROM Sub_Product_Category WHERE Pro_CatId = @CatId ORDER BY Sub_Pro_CategorytName; " + SubRows, "@CatId", catId);
            // status is 1 even when the category has no sub-categories; callers check row counts
            // themselves.
            ps.status = 1;
            return ps;
        }

        /// <summary>The admin grid of the category's sub-categories again (the grid's edit index points into it); status 1.</summary>
        public static ProcStatus findSubproductCategoryEditbal(int catId, int subCatId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The grid is rebuilt from the same query, so an edit index taken from Tables[1] of
            // findSubproductCategorybal selects the same row here.
            ps.dsReturnEntity = Fill(conn, SubRows, "@CatId", catId);
            ps.status = 1;
            return ps;
        }

        /// <summary>Tables[0] the child categories of a sub-category; status 1 when there is one.</summary>
        public static ProcStatus findChildCategorybal(int catId, int subCatId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // Both ids are required, so a sub-category id paired with the wrong category returns
            // no rows and status 0.
            ps.dsReturnEntity = Fill(conn, "SELECT SubSub_Pro_CatId, SubSub_Pro_CategorytName FROM SubSub_Product_Category WHERE Pro_CatId = @CatId AND Sub_Pro_CatId = @SubCatId ORDER BY SubSub_Pro_CategorytName",
                "@CatId", catId, "@SubCatId", subCatId);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 0;
            return ps;
        }

        /// <summary>Tables[0] the chosen child category for the admin grid; status 1.</summary>
        public static ProcStatus findSubSubCategorybal(int catId, int subCatId, int childCatId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // All three ids must match, so the table holds the one chosen child category or
            // nothing; status is 1 either way.
            ps.dsReturnEntity = Fill(conn, "SELECT Pro_CatId, Sub_Pro_CatId, SubSub_Pro_CatId, SubSub_Pro_CategorytName, SubSub_Pro_Type, SubSub_Pro_Image, SubSub_Pro_Status FROM SubSub_Product_Category " +
                "WHERE Pro_CatId = @CatId AND Sub_Pro_CatId = @SubCatId AND SubSub_Pro_CatId = @ChildCatId", "@CatId", catId, "@SubCatId", subCatId, "@ChildCatId", childCatId);
            ps.status = 1;
            return ps;
        }

        /// <summary>Tables[0] the units (UId, Unitname) of a variant.</summary>
        public static ProcStatus loadvariantvaluebal(int variantId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // Units are keyed by the variant's Id; status 0 means the variant has no units.
            ps.dsReturnEntity = Fill(conn, "SELECT UId, Unitname FROM tbl_Variant_Unit WHERE Id = @Id ORDER BY UId", "@Id", variantId);
            ps.status = ps.dsReturnEntity.Tables[0].Rows.Count > 0 ? 1 : 0;
            return ps;
        }

        /// <summary>status = new Pro_CatId.</summary>
        public static ProcStatus addCategorybal(string name, bool status, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // Unlike the sub-level adds, no duplicate-name check runs here; status is the new
            // Pro_CatId from SCOPE_IDENTITY.
            ps.status = Convert.ToInt32(Scalar(conn, "INSERT INTO Product_Category (Pro_CategorytName, Pro_Status) VALUES (@Name, @Status); SELECT SCOPE_IDENTITY()", "@Name", name, "@Status", status));
            return ps;
        }

        /// <summary>status 1 added, 2 the name exists under that category.</summary>
        public static ProcStatus addSubCategorybal(int catId, string name, bool status, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // LOWER on both sides treats "Fruits" and "fruits" as the same name. The count is
            // limited to this Pro_CatId, so the same name may exist under another category.
            if (Convert.ToInt32(Scalar(conn, "SELECT COUNT(*) FROM Sub_Product_Category WHERE Pro_CatId = @CatId AND LOWER(Sub_Pro_CategorytName) = LOWER(@Name)", "@CatId", catId, "@Name", name)) > 0)
            {
                ps.status = 2;
                return ps;
            }
            // status is the row count of the insert, 1 on success.
            ps.status = Execute(conn, "INSERT INTO Sub_Product_Category (Pro_CatId, Sub_Pro_CategorytName, Sub_Pro_Status) VALUES (@CatId, @Name, @Status)", "@CatId", catId, "@Name", name, "@Status", status);
            return ps;
        }

        /// <summary>status 1 added, 2 the name exists under that sub-category.</summary>
        public static ProcStatus addSubSubCategorybal(int catId, int subCatId, string name, bool status, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The duplicate test is scoped to this category and sub-category pair, again ignoring
            // letter case.
            if (Convert.ToInt32(Scalar(conn, "SELECT COUNT(*) FROM SubSub_Product_Category WHERE Pro_CatId = @CatId AND Sub_Pro_CatId = @SubCatId AND LOWER(SubSub_Pro_CategorytName) = LOWER(@Name)",
                "@CatId", catId, "@SubCatId", subCatId, "@Name", name)) > 0)
            {
                ps.status = 2;
                return ps;
            }
            // As in addSubCategorybal, status is 1 when the row is inserted.
            ps.status = Execute(conn, "INSERT INTO SubSub_Product_Category (Pro_CatId, Sub_Pro_CatId, SubSub_Pro_CategorytName, SubSub_Pro_Status) VALUES (@CatId, @SubCatId, @Name, @Status)",
                "@CatId", catId, "@SubCatId", subCatId, "@Name", name, "@Status", status);
            return ps;
        }

        /// <summary>Renames the category (also in the product master's copy of the name); status = rows changed.</summary>
        public static ProcStatus UpdateCategorybal(int catId, string name, string type, bool status, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // status is the sum of both updates. Example: renaming a category that 12 products
            // refer to gives 1 + 12 = 13, so values above 1 are normal, and 0 means the id matched
            // nothing.
            ps.status = Execute(conn, "UPDATE Product_Category SET Pro_CategorytName = @Name, Pro_Cat_Type = @Type, Pro_Status = @Status WHERE Pro_CatId = @CatId; " +
                "UPDATE tbl_ProductDetail_Master_Test SET Pro_CategorytName = @Name WHERE Pro_CatId = @CatId", "@Name", name, "@Type", type, "@Status", status, "@CatId", catId);
            return ps;
        }

        public static ProcStatus UpdateSubCategorybal(int adminId, int catId, int subCatId, string name, string type, bool status, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The sub-category row is matched on both ids, but product rows are matched on
            // Sub_Pro_CatId alone; status sums both updates.
            ps.status = Execute(conn, "UPDATE Sub_Product_Category SET Sub_Pro_CategorytName = @Name, Sub_Pro_Type = @Type, Sub_Pro_Status = @Status WHERE Pro_CatId = @CatId AND Sub_Pro_CatId = @SubCatId; " +
                "UPDATE tbl_ProductDetail_Master_Test SET Sub_Pro_CategorytName = @Name WHERE Sub_Pro_CatId = @SubCatId",
                "@Name", name, "@Type", type, "@Status", status, "@CatId", catId, "@SubCatId", subCatId);
            return ps;
        }

        public static ProcStatus UpdateSubSubCategorybal(int adminId, int catId, int subCatId, int childCatId, string name, string type, bool status, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // Product rows are matched on SubSub_Pro_CatId alone; status is the category row plus
            // every product row renamed.
            ps.status = Execute(conn, "UPDATE SubSub_Product_Category SET SubSub_Pro_CategorytName = @Name, SubSub_Pro_Type = @Type, SubSub_Pro_Status = @Status " +
                "WHERE Pro_CatId = @CatId AND Sub_Pro_CatId = @SubCatId AND SubSub_Pro_CatId = @ChildCatId; " +
                "UPDATE tbl_ProductDetail_Master_Test SET SubSub_Pro_CategorytName = @Name WHERE SubSub_Pro_CatId = @ChildCatId",
                "@Name", name, "@Type", type, "@Status", status, "@CatId", catId, "@SubCatId", subCatId, "@ChildCatId", childCatId);
            return ps;
        }

        /// <summary>status 0 (nothing deleted) while the category still has sub-categories.</summary>
        public static ProcStatus DeleteCategorybal(int catId, int adminId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The existence test and the delete are one statement. status is 1 when the category
            // was removed, and 0 when it still has sub-categories or the id is unknown.
            ps.status = Execute(conn, "DELETE FROM Product_Category WHERE Pro_CatId = @CatId AND NOT EXISTS (SELECT 1 FROM Sub_Product_Category WHERE Pro_CatId = @CatId)", "@CatId", catId);
            return ps;
        }

        /// <summary>status 0 (nothing deleted) while the sub-category still has child categories.</summary>
        public static ProcStatus DeleteSubCategorybal(int adminId, int catId, int subCatId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // The blocking test looks for any child category with this Sub_Pro_CatId, without
            // regard to Pro_CatId.
            ps.status = Execute(conn, "DELETE FROM Sub_Product_Category WHERE Pro_CatId = @CatId AND Sub_Pro_CatId = @SubCatId " +
                "AND NOT EXISTS (SELECT 1 FROM SubSub_Product_Category WHERE Sub_Pro_CatId = @SubCatId)", "@CatId", catId, "@SubCatId", subCatId);
            return ps;
        }

        /// <summary>status 0 (nothing deleted) while products are filed under the child category.</summary>
        public static ProcStatus DeleteSubSubCategorybal(int adminId, int catId, int subCatId, int childCatId, SqlConnection conn)
        {
            ProcStatus ps = new ProcStatus();
            // Products that name this child category in tbl_ProductDetail_Master_Test block the
            // delete, giving status 0.
            ps.status = Execute(conn, "DELETE FROM SubSub_Product_Category WHERE Pro_CatId = @CatId AND Sub_Pro_CatId = @SubCatId AND SubSub_Pro_CatId = @ChildCatId " +
                "AND NOT EXISTS (SELECT 1 FROM tbl_ProductDetail_Master_Test WHERE SubSub_Pro_CatId = @ChildCatId)", "@CatId", catId, "@SubCatId", subCatId, "@ChildCatId", childCatId);
            return ps;
        }
    }
}

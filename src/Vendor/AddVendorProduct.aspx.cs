/*
 * Lets a vendor add catalog products to their own listing. Three cascading dropdowns narrow the
 * catalog: the category list is bound once for the session vendor, a category loads its
 * subcategories, a subcategory loads child categories, and a child category fills the product
 * grid. Each list starts with a "--Select--" item valued "0", which the category handlers treat as
 * no choice. Checking rows reveals their entry controls and the add button. Update saves every
 * checked row for the session vendor, then reloads the grid.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Configuration;

namespace GroceryStore.Vendor
{
    public partial class AddVendorProduct : System.Web.UI.Page
    {
        /// <summary>
        /// Used only by Update. The lookup methods each open their own connection through
        /// Connection.dbconnection().
        /// </summary>
        SqlConnection conn = Connection.dbconnection();
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // Bound once. On postbacks the dropdowns keep their items and selections through view
            // state, which the cascade handlers depend on.
            if (!IsPostBack)
            {
                BindCategory();
            }
        }
        /// <summary>
        /// Needs Session["vendor"]: without it the cast yields null, reading Vendorid throws, and
        /// the catch redirects to the error page. When rows come back, placeholders are added to
        /// all three lists. When none come back, an alert shows and the lists stay empty.
        /// </summary>
        public void BindCategory()
        {
            SqlConnection con;
            Utility.ProcStatus p_svc = new Utility.ProcStatus();
            try
            {
                con = Connection.dbconnection();
                p_svc = new Utility.ProcStatus();
                GroceryStore.Common.VendorProfile vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                p_svc = GroceryStorebll.manageCategorybll.findproductCategorybal(vendor.Vendorid, con);
                if (p_svc.dsReturnEntity.Tables[0].Rows.Count > 0)
                {
                    ddlCategory.DataTextField = "Pro_CategorytName";
                    ddlCategory.DataValueField = "Pro_CatId";
                    ddlCategory.DataSource = p_svc.dsReturnEntity.Tables[0];
                    ddlCategory.DataBind();
                    ddlCategory.Items.Insert(0, new ListItem("--Select--", "0"));
                    ddlSubCategory.Items.Insert(0, new ListItem("--Select--", "0"));
                    ddlChildCategory.Items.Insert(0, new ListItem("--Select--", "0"));
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Category Not Found');", true);
                }
            }
            catch (Exception ex)
            {
                // A fresh profile is used for logging, so the vendor id recorded is always 0, the
                // int default.
                GroceryStore.Common.VendorProfile vendor = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "BindCategory", 0, vendor.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }
        }
        protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            SqlConnection con;
            Utility.ProcStatus p_svc = new Utility.ProcStatus();
            try
            {
                con = Connection.dbconnection();
                // ClearSelection only unselects. The lower lists keep their old items until they
                // are rebound below.
                ddlSubCategory.ClearSelection();
                ddlChildCategory.ClearSelection();
                p_svc = new Utility.ProcStatus();
                GroceryStore.Common.VendorProfile vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                int Category_Id = Convert.ToInt32(ddlCategory.SelectedItem.Value.ToString());
                // Choosing the placeholder again skips the lookup and leaves the subcategory and
                // child lists as they were.
                if (Category_Id != 0)
                {
                    p_svc = GroceryStorebll.manageCategorybll.findSubproductCategorybal(Category_Id, con);
                    if (p_svc.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        ddlSubCategory.DataTextField = "Sub_Pro_CategorytName";
                        ddlSubCategory.DataValueField = "Sub_Pro_CatId";
                        ddlSubCategory.DataSource = p_svc.dsReturnEntity.Tables[0];
                        ddlSubCategory.DataBind();
                        ddlSubCategory.Items.Insert(0, new ListItem("--Select--", "0"));
                        // After rebinding, the placeholder is normally the selected item. Child
                        // categories from the previous category are then dropped and replaced by a
                        // lone placeholder.
                        if (ddlSubCategory.SelectedValue == "0")
                        {
                            ddlChildCategory.Items.Clear();
                            ddlChildCategory.Items.Insert(0, new ListItem("--Select--", "0"));
                        }
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Category Not Found');", true);
                    }
                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.VendorProfile vendor = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "ddlCategory_SelectedIndexChanged", 0, vendor.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }

        }
        protected void ddlSubCategory_SelectedIndexChanged(object sender, EventArgs e)
        {

            SqlConnection con;
            Utility.ProcStatus p_svc = new Utility.ProcStatus();
            try
            {
                con = Connection.dbconnection();
                ddlChildCategory.ClearSelection();
                p_svc = new Utility.ProcStatus();
                GroceryStore.Common.VendorProfile vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                int Category_Id = Convert.ToInt32(ddlCategory.SelectedItem.Value.ToString());
                int SubCategory_Id = Convert.ToInt32(ddlSubCategory.SelectedItem.Value.ToString());
                // Both parent ids must be real choices, because the child lookup is keyed by the
                // pair, e.g. category 3 with subcategory 7.
                if (SubCategory_Id != 0 && Category_Id != 0)
                {
                    p_svc = GroceryStorebll.manageCategorybll.findChildCategorybal(Category_Id, SubCategory_Id, con);
                    if (p_svc.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        ddlChildCategory.DataTextField = "SubSub_Pro_CategorytName";
                        ddlChildCategory.DataValueField = "SubSub_Pro_CatId";
                        ddlChildCategory.DataSource = p_svc.dsReturnEntity.Tables[0];
                        ddlChildCategory.DataBind();
                        ddlChildCategory.Items.Insert(0, new ListItem("--Select--", "0"));
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Category Not Found');", true);
                    }
                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.VendorProfile vendor = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "ddlSubCategory_SelectedIndexChanged", 0, vendor.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }
        }

        /// <summary>
        /// Choosing a child category is what triggers the product load.
        /// </summary>
        protected void ddlChildCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        /// <summary>
        /// Reads all three selections without a zero check, so picking the child placeholder still
        /// queries with child id 0.
        /// </summary>
        private void BindGrid()
        {
            SqlConnection con;
            try
            {
                con = Connection.dbconnection();
                int Category_id = Convert.ToInt32(ddlCategory.SelectedItem.Value.ToString());
                int Subcategory_Id = Convert.ToInt32(ddlSubCategory.SelectedItem.Value.ToString());
                int ChildCat_id = Convert.ToInt32(ddlChildCategory.SelectedItem.Value.ToString());
                Utility.ProcStatus p_svc = new Utility.ProcStatus();
                GroceryStore.Common.VendorProfile vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                p_svc = GroceryStorebll.ManageProductbll.loadProductByCategorybal(Category_id, Subcategory_Id, ChildCat_id, con);
                if (p_svc.dsReturnEntity.Tables[0].Rows.Count > 0)
                {
                    gvAddVenPro.DataSource = p_svc.dsReturnEntity.Tables[0];
                    gvAddVenPro.DataBind();
                }
                else
                {
                    // An empty result would render no data rows, so one blank row is added and
                    // bound. Its cells are then collapsed into a single cell spanning every column
                    // that reads "No Records Found", e.g. six columns become one cell with
                    // ColumnSpan 6.
                    p_svc.dsReturnEntity.Tables[0].Rows.Add(p_svc.dsReturnEntity.Tables[0].NewRow());
                    gvAddVenPro.DataSource = p_svc.dsReturnEntity;
                    gvAddVenPro.DataBind();

                    int columnsCount = gvAddVenPro.Rows[0].Cells.Count;
                    gvAddVenPro.Rows[0].Cells.Clear();
                    gvAddVenPro.Rows[0].Cells.Add(new TableCell());
                    gvAddVenPro.Rows[0].Cells[0].ColumnSpan = columnsCount;
                    gvAddVenPro.Rows[0].Cells[0].Text = "No Records Found";
                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.VendorProfile vendor = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "Bindgrid", 0, vendor.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }
        }
        /// <summary>
        /// Shared by the header checkbox chkAll and each row checkbox. A header click first copies
        /// its state to every row. Then every row is re-scanned to show or hide its entry controls,
        /// recompute the header and decide whether the add button appears.
        /// </summary>
        protected void OnCheckedChanged(Object sender, EventArgs e)
        {
            bool setFlag = false;
            CheckBox chkBoxHeader = sender as CheckBox;
            if (chkBoxHeader.ID == "chkAll")
            {
                foreach (GridViewRow row in gvAddVenPro.Rows)
                {
                    if (row.RowType == DataControlRowType.DataRow)
                    {
                        row.Cells[0].Controls.OfType<CheckBox>().FirstOrDefault().Checked = chkBoxHeader.Checked;
                    }
                }
            }

            CheckBox headerCheckBox = ((this.gvAddVenPro.HeaderRow.FindControl("chkAll") as CheckBox));
            // The header starts checked and any unchecked row clears it, so it ends checked only
            // when every data row is checked. With no data rows it stays checked.
            headerCheckBox.Checked = true;

            foreach (GridViewRow row in gvAddVenPro.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    bool value = row.Cells[0].Controls.OfType<CheckBox>().FirstOrDefault().Checked;
                    // Cells from index 3 on hold the editable text box and dropdown, which are
                    // visible only while the row is checked. The header and button flags are
                    // updated inside this loop, so a row with three or fewer cells never affects
                    // them.
                    for (int cellCount = 3; cellCount < row.Cells.Count; cellCount++)
                    {
                        if (row.Cells[cellCount].Controls.OfType<TextBox>().ToList().Count > 0)
                        {
                            row.Cells[cellCount].Controls.OfType<TextBox>().FirstOrDefault().Visible = value;
                        }
                        if (row.Cells[cellCount].Controls.OfType<DropDownList>().ToList().Count > 0)
                        {
                            row.Cells[cellCount].Controls.OfType<DropDownList>().FirstOrDefault().Visible = value;
                        }
                        if (value==true && setFlag != true)
                        {
                            setFlag=true;
                        }
                        if (value == false)
                        { headerCheckBox.Checked = false; }
                    }
                }
            }
            // Example: three rows with only rows 1 and 3 checked leave the header unchecked and
            // the button visible.
            btnaddVproduct.Visible = setFlag;
        }

        /// <summary>
        /// Saves each checked row separately and skips unchecked rows. The product id comes from
        /// the grid's DataKeys at the row's index, the title from cell 1 and the selling price from
        /// cell 3. Stock quantity and unit come from the text boxes in cells 4 and 5.
        /// </summary>
        protected void Update(object sender, EventArgs e)
        {
            foreach (GridViewRow row in gvAddVenPro.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    bool result = row.Cells[0].Controls.OfType<CheckBox>().FirstOrDefault().Checked;
                    if (result)
                    {
                        Utility.ProcStatus p_svc = new Utility.ProcStatus();
                        int Prod_Id = Convert.ToInt32(gvAddVenPro.DataKeys[row.RowIndex].Value);
                        string Prod_Title = row.Cells[1].Controls.OfType<Label>().FirstOrDefault().Text;
                        string Selling_Price = row.Cells[3].Controls.OfType<Label>().FirstOrDefault().Text;
                        string Stock_Qty = row.Cells[4].Controls.OfType<TextBox>().FirstOrDefault().Text;
                        string Unit_key = row.Cells[5].Controls.OfType<TextBox>().FirstOrDefault().Text;
                        // Every row is sent with this same fixed string.
                        string Unit_ValuesCost = "XYZ1";
                        try
                        {
                            GroceryStore.Common.VendorProfile vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                            p_svc = GroceryStorebll.ManageProductbll.addProductByVendor(vendor.Vendorid,Prod_Id, Prod_Title, Selling_Price, Stock_Qty, Unit_key, Unit_ValuesCost, conn);
                            if (p_svc.status > 0)
                            {
                                // All successes register the same script key, and ASP.NET ignores
                                // a repeated key, so at most one alert appears however many rows
                                // were saved.
                                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Done !!');", true);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure logs vendor 0 and redirects. Response.Redirect ends the
                            // response, so rows after the failing one are not saved, while earlier
                            // rows stay saved.
                            GroceryStore.Common.VendorProfile vendor = new GroceryStore.Common.VendorProfile();
                            TellavanError.SendExcepToDB(ex, "update", 0, vendor.Vendorid, 0);
                            Response.Redirect("../Error.aspx?code=XX03");
                        }
                    }
                }
            }
            // The button is hidden and the rows are rebuilt from fresh data, so the button stays
            // hidden until a row is checked again.
            btnaddVproduct.Visible = false;
            BindGrid();
        }
    }
}

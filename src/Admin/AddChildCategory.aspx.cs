/*
 * Admin page for managing third-level categories through three cascading drop-downs. ddlPCat lists
 * top categories, and its change loads ddlChildCat; that change loads ddlChildCategory, whose
 * change fills the GVChildCategory grid. In every list the value "0" belongs to the inserted
 * "--Select--" item and means no choice. btnSubmit_Click adds a new third-level name under the
 * chosen pair, and the grid's edit, cancel, update, paging and delete handlers each end by calling
 * gvChildbind, which re-reads all three selections. The admin comes from Session["super"]; errors
 * are logged with that admin's id, or 0 without one, and then redirect to the error page with a
 * code.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace GroceryStore.Admin
{
    public partial class AddChildCategory : System.Web.UI.Page
    {
        /// <summary>
        /// Created once per page instance, so once per request. btnSubmit_Click, gvChildbind,
        /// UpdateCategory and DeleteCategory use it, while the drop-down loaders open their own
        /// connection from the same factory.
        /// </summary>
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps ddlPCat's view-state items and selection
            // across postbacks. Rebinding on every load would reset the user's choice before the
            // change handlers read it.
            if (!IsPostBack)
            {                
                BindCategory();               
            }
        }

        /// <summary>
        /// Fills ddlPCat with the top-level categories returned for the session admin's id, showing
        /// Pro_CategorytName and using Pro_CatId as the value.
        /// </summary>
        public void BindCategory()
        {
            SqlConnection con;
            Utility.ProcStatus product;
            GroceryStore.Common.AdminProfile admin;
            try
            {
                con = Connection.dbconnection();
                product = new Utility.ProcStatus();
                // If Session["super"] is null, admin.adminId on the next line throws and control
                // goes to the catch, which logs with id 0.
                admin = (GroceryStore.Common.AdminProfile)Session["super"];
                product = GroceryStorebll.manageCategorybll.findproductCategorybal(admin.adminId, con);
                if(product.dsReturnEntity.Tables[0].Rows.Count>0)
                {
                    this.ddlPCat.DataTextField = "Pro_CategorytName";
                    this.ddlPCat.DataValueField = "Pro_CatId";
                    this.ddlPCat.DataSource = product.dsReturnEntity.Tables[0];
                    this.ddlPCat.DataBind();
                    // Inserted after DataBind because DataBind replaces the items. With three
                    // categories the list ends with four entries, with "--Select--" valued "0" at
                    // index 0.
                    this.ddlPCat.Items.Insert(0, new ListItem("--Select--", "0"));
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Category Not Found');", true);
                }

            }
            catch (Exception ex)
            {
                admin = (GroceryStore.Common.AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "BindCategory",0, 0, admin == null ? 0 : admin.adminId);
                Response.Redirect("../Error.aspx?code=XX05");
            }
        }

        /// <summary>
        /// Runs when a new top category is chosen. Both lower lists are emptied and the grid hidden
        /// first, so entries from the previous parent never remain; then ddlChildCat is loaded for
        /// the new parent.
        /// </summary>
        protected void ddlPCat_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ddlChildCat.ClearSelection();
            this.ddlChildCategory.ClearSelection();
            this.ddlChildCat.Items.Clear();
            this.ddlChildCategory.Items.Clear();
            this.GVChildCategory.Visible = false;
            SqlConnection con;
            Utility.ProcStatus product;
            GroceryStore.Common.AdminProfile admin;
            try
            {
                con = Connection.dbconnection();
                product = new Utility.ProcStatus();
                admin = (GroceryStore.Common.AdminProfile)Session["super"];
                int ParentCatId = Convert.ToInt32(ddlPCat.SelectedItem.Value.ToString());                            
                // Choosing "--Select--" (0) leaves ddlChildCat and ddlChildCategory with no items
                // at all.
                if (ParentCatId != 0)
                {
                  product = GroceryStorebll.manageCategorybll.findSubproductCategorybal(ParentCatId, con);
                  if (product.dsReturnEntity.Tables[0].Rows.Count > 0)
                  {
                      this.ddlChildCat.DataTextField = "Sub_Pro_CategorytName";
                      this.ddlChildCat.DataValueField = "Sub_Pro_CatId";
                      this.ddlChildCat.DataSource = product.dsReturnEntity.Tables[0];
                      this.ddlChildCat.DataBind();
                      ddlChildCat.Items.Insert(0, new ListItem("--Select--", "0"));
                  }
                  else
                  {
                      ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Category Not Found');", true);
                  }
                }
            } 

             
            catch (Exception ex)
            {
                admin = (GroceryStore.Common.AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "ddlPCat_SelectedIndexChanged", 0,0,admin == null ? 0 : admin.adminId);
                Response.Redirect("../Error.aspx?code=XX05");
            }
        }

        /// <summary>
        /// Adds a third-level category under the selected top and second-level categories. The name
        /// comes from the raw form field "catname" read through Request.Form, not from a server
        /// control, and the active flag comes from chkStatus.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                int ParentCatId = Convert.ToInt32(ddlPCat.SelectedItem.Value.ToString());
                int ChildCatId = Convert.ToInt32(ddlChildCat.SelectedItem.Value.ToString());
                string catName = Request.Form["catname"];
                bool CatStatus = false;
                if (chkStatus.Checked)
                {
                    CatStatus = true;
                }
                else
                {
                    CatStatus = false;
                }
                // Nothing is saved unless both selections are real; with either one at 0 the click
                // does nothing and shows no message.
                if (ParentCatId != 0)
                {
                    if (ChildCatId != 0)
                    {
                        Utility.ProcStatus product = new Utility.ProcStatus();
                        product = GroceryStorebll.manageCategorybll.addSubSubCategorybal(ParentCatId,ChildCatId, catName, CatStatus,conn);
                        // Status 1 means the row was added and runs the page's client function
                        // myfunctionSubSubCat. Status 2 means the name already exists. Any other
                        // status shows nothing.
                        if (product.status == 1)
                        {

                           
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "myfunctionSubSubCat();", true);

                        }
                        else if (product.status == 2)
                        {
                            Response.Write("<script> alert('Category already exists')</script>");
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.AdminProfile admin = (GroceryStore.Common.AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "btnSubmit",0, 0, admin == null ? 0 : admin.adminId);
                Response.Redirect("../Error.aspx?code=XX04");

            }

        }

        #region GridView 

        /// <summary>
        /// Binds GVChildCategory for the three current selections and is the shared refresh for
        /// every grid handler. With the third list at 0 it alerts and hides the grid; otherwise it
        /// shows the grid and fetches the rows.
        /// </summary>
        protected void gvChildbind()
        {
            Utility.ProcStatus product;
            GroceryStore.Common.AdminProfile admin;
            try
            {
                product = new Utility.ProcStatus();
                admin = (GroceryStore.Common.AdminProfile)Session["super"];
                int ParentCatId = Convert.ToInt32(ddlPCat.SelectedItem.Value.ToString());
                int ChildCatId = Convert.ToInt32(ddlChildCat.SelectedItem.Value.ToString());
                int ChildCategory = Convert.ToInt32(ddlChildCategory.SelectedItem.Value.ToString());
                if(ChildCategory==0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Select Category');", true);
                    GVChildCategory.Visible = false;
                }
                else
                {
                GVChildCategory.Visible = true;
                product = GroceryStorebll.manageCategorybll.findSubSubCategorybal(ParentCatId,ChildCatId, ChildCategory, conn);
                    if (product.status != 0)
                    {
                        if (product.dsReturnEntity.Tables[0].Rows.Count > 0)
                        {
                            this.GVChildCategory.DataSource = product.dsReturnEntity.Tables[0];
                            this.GVChildCategory.DataBind();
                        }
                        else
                        {
                            // An empty table would leave the grid with no rows, so a blank row is
                            // added to make it render one. After binding, that row's cells are
                            // replaced by a single cell spanning every column: with five columns
                            // the row ends with one cell of ColumnSpan 5 reading "No Records
                            // Found".
                            product.dsReturnEntity.Tables[0].Rows.Add(product.dsReturnEntity.Tables[0].NewRow());
                            // The DataSet itself is bound here. With no DataMember set, the grid
                            // takes its first table, which is the one just given the blank row.
                            this.GVChildCategory.DataSource = product.dsReturnEntity;
                            this.GVChildCategory.DataBind();
                            int columncount = GVChildCategory.Rows[0].Cells.Count;
                            GVChildCategory.Rows[0].Cells.Clear();
                            GVChildCategory.Rows[0].Cells.Add(new TableCell());
                            GVChildCategory.Rows[0].Cells[0].ColumnSpan = columncount;
                            GVChildCategory.Rows[0].Cells[0].Text = "No Records Found";
                        }
                    }
                    else
                    {
                        // Same single-row placeholder as above, used when the lookup reports
                        // status 0.
                        product.dsReturnEntity.Tables[0].Rows.Add(product.dsReturnEntity.Tables[0].NewRow());
                        this.GVChildCategory.DataSource = product.dsReturnEntity;
                        this.GVChildCategory.DataBind();
                        int columncount = GVChildCategory.Rows[0].Cells.Count;
                        GVChildCategory.Rows[0].Cells.Clear();
                        GVChildCategory.Rows[0].Cells.Add(new TableCell());
                        GVChildCategory.Rows[0].Cells[0].ColumnSpan = columncount;
                        GVChildCategory.Rows[0].Cells[0].Text = "No Records Found";
                    }
                }

            }
            catch (Exception ex)
            {
                admin = (GroceryStore.Common.AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "gvChildbind",0, 0, admin == null ? 0 : admin.adminId);
                Response.Redirect("../Error.aspx?code=XX05");
            }
        }

        /// <summary>
        /// Puts the clicked row into edit mode and rebinds, because a new EditIndex only takes
        /// effect on the next DataBind.
        /// </summary>
        protected void EditCategory(object sender, GridViewEditEventArgs e)
        {
            GridViewRow row = GVChildCategory.Rows[e.NewEditIndex];
            Label lblCat_IDTXT = (Label)row.FindControl("lblCat_ID");
            int CatId = Convert.ToInt32(lblCat_IDTXT.Text.ToString());
            Label lblCat_subIDTXT = (Label)row.FindControl("lblSubCat_ID");
            int SubcatId = Convert.ToInt32(lblCat_subIDTXT.Text.ToString());

            Label lblCat_subchildIDTXT = (Label)row.FindControl("lblChildCat_ID");
            int SubcatChildId = Convert.ToInt32(lblCat_subchildIDTXT.Text.ToString());

            GVChildCategory.EditIndex = e.NewEditIndex;
            gvChildbind();
        }
        /// <summary>
        /// Leaves edit mode by resetting EditIndex to -1, then rebinds so the row shows its
        /// read-only templates again.
        /// </summary>
        protected void CancelEdit(object sender, GridViewCancelEditEventArgs e)
        {
            GVChildCategory.EditIndex = -1;
            gvChildbind();
        }

        /// <summary>
        /// gvChildbind sets the DataSource. The second DataBind, after PageIndex changes, reuses
        /// that source to render the new page, so this order of calls matters.
        /// </summary>
        protected void OnPaging(object sender, GridViewPageEventArgs e)
        {

            gvChildbind();


            GVChildCategory.PageIndex = e.NewPageIndex;
            this.GVChildCategory.DataBind();

        }


        /// <summary>
        /// Saves the edited row. The ids come from the row's labels, the name and type from its
        /// text boxes and the status from checkbox chkbox3, and all are passed along with the admin
        /// id.
        /// </summary>
        protected void UpdateCategory(object sender, GridViewUpdateEventArgs e)
        {
            // These reads come before the try below, so a missing control or a non-numeric label
            // throws without reaching its catch.
            int CatId = Convert.ToInt32(((Label)GVChildCategory.Rows[e.RowIndex].FindControl("lblCat_ID")).Text);

            int subCatId = Convert.ToInt32(((Label)GVChildCategory.Rows[e.RowIndex].FindControl("lblSubCat_ID")).Text);

            int subChildCatId = Convert.ToInt32(((Label)GVChildCategory.Rows[e.RowIndex].FindControl("lblChildCat_ID")).Text);

            string subSubCatName = ((TextBox)GVChildCategory.Rows[e.RowIndex].FindControl("txtchildCat_Name")).Text;
            string subSubCatType = ((TextBox)GVChildCategory.Rows[e.RowIndex].FindControl("txtChildCat_Type")).Text;
            CheckBox chkstatus = (CheckBox)GVChildCategory.Rows[e.RowIndex].FindControl("chkbox3");
            bool subSubStatus = false;
            if (chkstatus.Checked)
            {
                subSubStatus = true;
            }
            else
            {
                subSubStatus = false;
            }

            Utility.ProcStatus product;
            GroceryStore.Common.AdminProfile admin;
            try
            {
                product = new Utility.ProcStatus();
                admin = (GroceryStore.Common.AdminProfile)Session["super"];
                product = GroceryStorebll.manageCategorybll.UpdateSubSubCategorybal(admin.adminId, CatId, subCatId,subChildCatId, subSubCatName, subSubCatType,subSubStatus,conn);
                // On non-zero status the grid leaves edit mode and is rebound. On status 0 nothing
                // changes and the row stays in edit mode.
                if (product.status != 0)
                {
                    GVChildCategory.EditIndex = -1;
                    gvChildbind();
                }
                else
                {

                }
            }
            catch (Exception ex)
            {
                admin = (GroceryStore.Common.AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "updateCategory",0, 0, admin == null ? 0 : admin.adminId);
                Response.Redirect("../Error.aspx?code=XX03");

            }


        }

        /// <summary>
        /// Raised by a LinkButton inside a grid row. FindControl on the button searches its naming
        /// container, the row, so the three labels hold that row's ids.
        /// </summary>
        protected void DeleteCategory(Object sender, EventArgs e)
        {
            LinkButton btndlt = (LinkButton)sender;
            Label lblCat_IDTXT = (Label)btndlt.FindControl("lblCat_ID");
            int CatId = Convert.ToInt32(lblCat_IDTXT.Text.ToString());
            Label lblsubCat_IDTXT = (Label)btndlt.FindControl("lblSubCat_ID");
            int subCatId = Convert.ToInt32(lblsubCat_IDTXT.Text.ToString());

            Label lblsubchildCat_IDTXT = (Label)btndlt.FindControl("lblChildCat_ID");
            int childsubCatId = Convert.ToInt32(lblsubchildCat_IDTXT.Text.ToString());


            Utility.ProcStatus product;
            GroceryStore.Common.AdminProfile admin;
            try
            {
                product = new Utility.ProcStatus();
                admin = (GroceryStore.Common.AdminProfile)Session["super"];
                product = GroceryStorebll.manageCategorybll.DeleteSubSubCategorybal(admin.adminId, CatId, subCatId,childsubCatId,conn);
                // Non-zero status rebinds the grid without the deleted row; status 0 keeps the
                // grid as it is and alerts that the delete failed.
                if (product.status != 0)
                {
                    gvChildbind();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Can\\'t Delete Category');", true);
                }
            }
            catch (Exception ex)
            {
                admin = (GroceryStore.Common.AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "DeleteCategory",0, 0, admin == null ? 0 : admin.adminId);
                Response.Redirect("../Error.aspx?code=XX12");
            }
        }

        #endregion


        /// <summary>
        /// Runs when a new second-level category is chosen. It resets ddlChildCategory to just
        /// "--Select--" and hides the grid, then loads the third-level categories for the selected
        /// parent and second-level pair.
        /// </summary>
        protected void ddlChildCat_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ddlChildCategory.ClearSelection();
            this.ddlChildCategory.Items.Clear();
            this.ddlChildCategory.Items.Insert(0, new ListItem("--Select--", "0"));
            this.GVChildCategory.Visible = false;
            SqlConnection con;
            Utility.ProcStatus product;
            GroceryStore.Common.AdminProfile admin;
            try
            {
                con = Connection.dbconnection();
                product = new Utility.ProcStatus();
                admin = (GroceryStore.Common.AdminProfile)Session["super"];
                int ParentCatId = Convert.ToInt32(ddlPCat.SelectedItem.Value.ToString());
                int ChildCatId = Convert.ToInt32(ddlChildCat.SelectedItem.Value.ToString());
                // With the second level at 0, this block runs and its gvChildbind sees the third
                // list at 0. The else further down then runs as well, because the combined check
                // below fails.
                if(ChildCatId==0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Select Sub-Category');", true);
                    this.ddlChildCategory.ClearSelection();
                    gvChildbind();
                }
                if (ParentCatId != 0 && ChildCatId != 0)
                {
                    product = GroceryStorebll.manageCategorybll.findChildCategorybal(ParentCatId,ChildCatId,con);
                    if (product.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        this.ddlChildCategory.DataTextField = "SubSub_Pro_CategorytName";
                        this.ddlChildCategory.DataValueField = "SubSub_Pro_CatId";
                        this.ddlChildCategory.DataSource = product.dsReturnEntity.Tables[0];
                        this.ddlChildCategory.DataBind();
                        ddlChildCategory.Items.Insert(0, new ListItem("--Select--", "0"));
                    }
                    else
                    {
                        // No third-level categories exist yet for this pair, so ddlChildCategory
                        // keeps only the "--Select--" entry from the reset above.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Add Sub-ChildCategory');", true);
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Select Category');", true);
                }

            }
            catch (Exception ex)
            {
                admin = (GroceryStore.Common.AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "ddlChildCat_SelectedIndexChanged",0, 0, admin == null ? 0 : admin.adminId);
                Response.Redirect("../Error.aspx?code=XX05");
            }
        }

        /// <summary>
        /// Every new third-level choice refreshes the grid; picking "--Select--" hides it through
        /// gvChildbind's check for 0.
        /// </summary>
        protected void ddlChildCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            gvChildbind();
        }




    }
}

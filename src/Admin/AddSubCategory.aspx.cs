/*
 * Admin page for adding and maintaining product subcategories under a chosen category. On first
 * load the category drop-down is filled from the data layer for the admin held in
 * Session["super"]. Choosing a category fills the subcategory grid through gv2bind, and grid edit,
 * cancel, update, delete and paging events all rebind it the same way. Editing a row instead binds
 * just that subcategory through gv3bind. Each failure is logged with the admin id, or 0 when no
 * admin is in session, and the request is redirected to the error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data.SqlClient;

using Utility;
using GroceryStorebll;
using GroceryStore;
using GroceryStore.Common;

namespace GroceryStore.Admin
{
    public partial class AddSubCategory : System.Web.UI.Page
    {
        /// <summary>
        /// One connection object per page instance, shared by the grid, submit, update and delete
        /// calls; BindCategory makes its own.
        /// </summary>
        SqlConnection conn = Connection.dbconnection();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request fills the drop-down; on postbacks its items come back from
            // view state, and rebinding would lose the selection.
            if (!IsPostBack)
            {
                BindCategory();
            }
        }
        /// <summary>
        /// Loads the categories for the session admin into the drop-down. If no admin is in
        /// session, reading adminId throws inside the try and ends in the error redirect.
        /// </summary>
        public void BindCategory()
        {
            try
            {
                SqlConnection myconn = Connection.dbconnection();

                ProcStatus objProc = new ProcStatus();
                AdminProfile admin = (AdminProfile)Session["super"];
                objProc = manageCategorybll.findproductCategorybal(admin.adminId,myconn);

                
                if (objProc.dsReturnEntity.Tables[0].Rows.Count > 0)
                {
                    ProCategry.DataTextField = "Pro_CategorytName";
                    ProCategry.DataValueField = "Pro_CatId";

                    ProCategry.DataSource = objProc.dsReturnEntity.Tables[0];
                    ProCategry.DataBind();

                    // The placeholder is inserted after DataBind because binding replaces the
                    // list's items; its value "0" is what btnSubmit_Click treats as "no category
                    // chosen".
                    ProCategry.Items.Insert(0, new ListItem("--Select--", "0"));
                }
                else
                {
                    // With no categories the drop-down is left as it was, with no placeholder.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Category Not Found');", true);
                }
            }
            catch (Exception excp)
            {
                AdminProfile admin = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(excp, "BindCategory", 0, 0, admin == null ? 0 : admin.adminId);
                Response.Redirect("../Error.aspx?code=XX06");
            }
        }


        /// <summary>
        /// Fills the subcategory grid for category C_Id. A non-zero status means the list is in the
        /// second result table; a zero status falls back to the first table.
        /// </summary>
        protected void gv2bind(int C_Id)
        {
            try
            {
                ProcStatus objProc = new ProcStatus();
                AdminProfile admin = (AdminProfile)Session["super"];

                objProc = manageCategorybll.findSubproductCategorybal(C_Id, conn);
                if (objProc.status != 0)
                {
                    if (objProc.dsReturnEntity.Tables[1].Rows.Count > 0)
                    {
                        GVSubCategory.DataSource = objProc.dsReturnEntity.Tables[1];
                        GVSubCategory.DataBind();
                    }
                    else
                    {

                        // A GridView with no rows renders no body, so one blank row is added to
                        // get a row to work on. Its cells are then swapped for a single cell
                        // spanning every column, e.g. five columns become one cell with ColumnSpan
                        // 5 that shows "No Records Found".
                        objProc.dsReturnEntity.Tables[1].Rows.Add(objProc.dsReturnEntity.Tables[1].NewRow());
                        GVSubCategory.DataSource = objProc.dsReturnEntity.Tables[1];
                        GVSubCategory.DataBind();
                        int columncount = GVSubCategory.Rows[0].Cells.Count;
                        GVSubCategory.Rows[0].Cells.Clear();
                        GVSubCategory.Rows[0].Cells.Add(new TableCell());
                        GVSubCategory.Rows[0].Cells[0].ColumnSpan = columncount;
                        GVSubCategory.Rows[0].Cells[0].Text = "No Records Found";

                       
                    }
                }
                else
                {

                    objProc.dsReturnEntity.Tables[0].Rows.Add(objProc.dsReturnEntity.Tables[0].NewRow());
                    // Binding the whole DataSet makes the grid use its first table, the one the
                    // blank row was just added to.
                    GVSubCategory.DataSource = objProc.dsReturnEntity;
                    GVSubCategory.DataBind();
                    int columncount = GVSubCategory.Rows[0].Cells.Count;
                    GVSubCategory.Rows[0].Cells.Clear();
                    GVSubCategory.Rows[0].Cells.Add(new TableCell());
                    GVSubCategory.Rows[0].Cells[0].ColumnSpan = columncount;
                    GVSubCategory.Rows[0].Cells[0].Text = "No Records Found";

                }
                    
            }
            catch (Exception excp)
            {
                AdminProfile admin = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(excp, "gv2bind", 0, 0, admin == null ? 0 : admin.adminId);
                Response.Redirect("../Error.aspx?code=XX06");
            }
        }
       
    
        /// <summary>
        /// Binds the grid with the record returned for one category/subcategory pair, which
        /// EditCategory uses to show the row being edited. On a zero status or an empty table the
        /// grid is not rebound.
        /// </summary>
        protected void gv3bind(int C_Id ,int SubC_Id)
        {
            try
            {
                ProcStatus objProc = new ProcStatus();
                AdminProfile admin = (AdminProfile)Session["super"];

                objProc = manageCategorybll.findSubproductCategoryEditbal(C_Id,SubC_Id, conn);
                if (objProc.status != 0)
                {
                    if (objProc.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        GVSubCategory.DataSource = objProc.dsReturnEntity.Tables[0];
                        GVSubCategory.DataBind();
                    }
                }

            }
            catch (Exception excp)
            {
                AdminProfile admin = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(excp, "gv3bind",0,0,admin == null ? 0 : admin.adminId);
                Response.Redirect("../Error.aspx?code=XX06");
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // The drop-down value is the category id; the "--Select--" entry yields 0, which
                // the check below rejects.
                int cat_id = Convert.ToInt32(ProCategry.SelectedItem.Value.ToString());
                // The name is read straight from the posted form field "catname", not from a
                // server control.
                string pro_name = Request.Form["catname"];
                bool status = false;
                if (chkStatus.Checked)
                {
                    status = true;
                }
                else
                {
                    status = false;
                }

                if (cat_id != 0)
                {
                  
                    if (pro_name != "")
                    {
                        ProcStatus objProc = new ProcStatus();
                       objProc = manageCategorybll.addSubCategorybal(cat_id, pro_name, status, conn);
                        // Status 1 calls the page's client function myfunctionSubCat and status 2
                        // reports a duplicate; any other status shows nothing.
                        if (objProc.status == 1)
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "myfunctionSubCat();", true);
                        }
                        else if (objProc.status == 2)
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Category already exists');", true);
                        }
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Provide Sub Category Name');", true);
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Select Category');", true);
                }
                    
            }
            catch (Exception excp)
            {
                AdminProfile admin = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(excp, "btnSubmit", 0, 0, admin == null ? 0 : admin.adminId);
                Response.Redirect("../Error.aspx?code=XX06");
            }
        }

        /// <summary>
        /// Reads the category and subcategory ids from the hidden labels of the row being edited.
        /// It puts the grid into edit mode at that index and rebinds through gv3bind.
        /// </summary>
        protected void EditCategory(object sender, GridViewEditEventArgs e)
        {
            GridViewRow row = GVSubCategory.Rows[e.NewEditIndex];

            Label lblcat_ID = (Label)row.FindControl("lblCat_ID");
            int C_Id = Convert.ToInt32(lblcat_ID.Text.ToString());

            Label lblsubCatID = (Label)row.FindControl("lblSubCat_ID");
            int SubC_Id = Convert.ToInt32(lblsubCatID.Text.ToString());

            // EditIndex is set before binding so that the bound row renders with its edit
            // template.
            GVSubCategory.EditIndex = e.NewEditIndex;
            gv3bind(C_Id, SubC_Id);
        }

        /// <summary>
        /// Leaves edit mode, then reloads the full subcategory list of the row's category.
        /// </summary>
        protected void CancelEdit(object sender, GridViewCancelEditEventArgs e)
        {
            GVSubCategory.EditIndex = -1;

            GridViewRow row = GVSubCategory.Rows[e.RowIndex];
            Label lblcat_ID = (Label)row.FindControl("lblCat_ID");
            int C_Id = Convert.ToInt32(lblcat_ID.Text.ToString());
            gv2bind(C_Id);
        }

        /// <summary>
        /// A handler's data source is not kept across postbacks, so the list is reloaded before the
        /// page index changes. The category is taken from the drop-down because TempID starts fresh
        /// on each request.
        /// </summary>
        protected void OnPaging(object sender, GridViewPageEventArgs e)
        {
            int.TryParse(ProCategry.SelectedValue, out TempID);

            gv2bind(TempID);

            // The second DataBind is what renders the newly selected page from the source gv2bind
            // just set.
            GVSubCategory.PageIndex = e.NewPageIndex;
            GVSubCategory.DataBind();
        }
     
        /// <summary>
        /// Collects the edited row's ids, name, type and status checkbox and sends them with the
        /// session admin's id. On a non-zero status it leaves edit mode and reloads that category's
        /// list.
        /// </summary>
        protected void UpdateCategory(object sender, GridViewUpdateEventArgs e)
        {
            int id =Convert.ToInt32(((Label)GVSubCategory.Rows[e.RowIndex].FindControl("lblCat_ID")).Text);
            int subCatID = Convert.ToInt32(((Label)GVSubCategory.Rows[e.RowIndex].FindControl("lblSubCat_ID")).Text);
            string subCat_Name = ((TextBox)GVSubCategory.Rows[e.RowIndex].FindControl("txtsubCat_Name")).Text;
            string subCat_Type = ((TextBox)GVSubCategory.Rows[e.RowIndex].FindControl("txtSubCat_Type")).Text;
            CheckBox Status = (CheckBox)GVSubCategory.Rows[e.RowIndex].FindControl("chkbox2");

            bool status = false;
            if (Status.Checked)
            {
             status = true;
            }
            else
            {
            status = false;
            }
           
            try
            {
                ProcStatus objProc = new ProcStatus();
                AdminProfile admin = (AdminProfile)Session["super"];
                objProc = manageCategorybll.UpdateSubCategorybal(admin.adminId,id, subCatID, subCat_Name, subCat_Type, status, conn);
                if (objProc.status != 0)
                {
                    GVSubCategory.EditIndex = -1;

                   
                    gv2bind(id);
               }

            }
            catch (Exception excp)
            {
                AdminProfile admin = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(excp, "updateCategory", 0, 0, admin == null ? 0 : admin.adminId);
                Response.Redirect("../Error.aspx?code=XX06");
            }
        }

       /// <summary>
       /// The sender is the row's delete LinkButton. FindControl searches that button's naming
       /// container, the GridViewRow, so the labels found belong to the same row.
       /// </summary>
       protected void DeleteCategory(object sender, EventArgs e)
        {
            LinkButton lnkDelete = (LinkButton)sender;
            Label lblcat_ID = (Label)lnkDelete.FindControl("lblCat_ID");
            int C_Id = Convert.ToInt32(lblcat_ID.Text.ToString());

            Label lblsubCatID = (Label)lnkDelete.FindControl("lblSubCat_ID");
            int SubC_Id = Convert.ToInt32(lblsubCatID.Text.ToString());

            try
            {
                ProcStatus objProc = new ProcStatus();
                AdminProfile admin = (AdminProfile)Session["super"];

                objProc = manageCategorybll.DeleteSubCategorybal(admin.adminId, C_Id, SubC_Id, conn);
                // After a successful delete the grid is rebound for the same category so the
                // removed row disappears.
                if (objProc.status != 0)
                {
                    gv2bind(C_Id);
                    
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Provide Category Name');", true);

                }


            }
            catch (Exception excp)
            {
                AdminProfile admin = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(excp, "DeleteCategory", 0, 0, admin == null ? 0 : admin.adminId);
                Response.Redirect("../Error.aspx?code=XX06");
            }
            
        }
       /// <summary>
       /// Category id of the current drop-down choice, set by the selection and paging handlers;
       /// the page object, and so this field, is new on every request.
       /// </summary>
       protected int TempID;
       protected void ProCategry_SelectedIndexChanged(object sender, EventArgs e)
       {
           // Choosing the "--Select--" entry gives 0, so gv2bind is asked for category 0.
           TempID = Convert.ToInt32(ProCategry.SelectedItem.Value.ToString());
           gv2bind(TempID);          

       }

    }
}

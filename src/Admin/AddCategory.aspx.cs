/*
 * This admin page creates product categories and lists, edits and deletes them in the
 * GVMainCategory grid through manageCategorybll, passing the page's connection to each call.
 * gvbind fills the grid from the logged-in admin's categories. It is run again after each
 * successful change, edit-mode switch or page change, so it is the only place that binds fresh
 * data. A ProcStatus with a nonzero status counts as success. Exceptions are logged through
 * TellavanError.SendExcepToDB with the admin id from Session["super"], and the user is redirected
 * to the error page with a code for each action.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GroceryStorebll;
using Utility;
using System.Data.SqlClient;
using GroceryStore;
using GroceryStore.Common;

namespace GroceryStore.Admin
{
    public partial class AddCategory : System.Web.UI.Page
    {
        /// <summary>
        /// One connection is created per page instance when the page object is built, and it is
        /// handed to every business-layer call on this page.
        /// </summary>
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
            
                // The grid is bound only on first load; on postbacks the handlers rebind it
                // themselves after changing EditIndex or PageIndex.
                gvbind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            
            try
            {
                // The category name is read from the raw posted field named catname, not from a
                // server control.
                string categoryName = Request.Form["catname"];
                bool status = false;
                if (chkStatus.Checked)
                {
                    status = true;
                }
                else
                {
                    status = false;
                }
               
                // Only the empty string is rejected here; a null from an absent field takes the
                // add branch.
                if (categoryName != "")
                {
                    ProcStatus pstatus = new ProcStatus();
                    pstatus = manageCategorybll.addCategorybal(categoryName, status, conn);
                    if (pstatus.status != 0)
                    {
                        // On success the client function myfunctioncat runs after the page loads;
                        // a zero status shows nothing and leaves the grid as it was.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "myfunctioncat();", true);
                       
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Provide Category Name');", true);
                }
            }
            catch (Exception ex)
            {
                // login may be null here, in which case 0 is logged as the admin id.
                AdminProfile login = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "btnSubmit", 0, 0, login == null ? 0 : login.adminId);
                Response.Redirect("../Error.aspx?code=XX04");
            }
        }
        protected void gvbind()
        {
            ProcStatus pstatus;
            try
            {
                pstatus = new ProcStatus();
                AdminProfile login = (AdminProfile)Session["super"];
                // login.adminId is read without a null check, so listing categories needs an admin
                // profile in Session["super"].
                pstatus = manageCategorybll.findproductCategorybal(login.adminId, conn);
                if (pstatus.status != 0)
                {
                    GVMainCategory.DataSource = pstatus.dsReturnEntity;
                    GVMainCategory.DataBind();
                }
                else
                {
                    // With no data, one blank row is added so the GridView renders a row. That
                    // row's cells are then replaced by a single cell spanning every column that
                    // reads No Records Found. This needs dsReturnEntity to hold a first table even
                    // when the status is zero.
                    pstatus.dsReturnEntity.Tables[0].Rows.Add(pstatus.dsReturnEntity.Tables[0].NewRow());
                    GVMainCategory.DataSource = pstatus.dsReturnEntity;
                    GVMainCategory.DataBind();
                    int columncount = GVMainCategory.Rows[0].Cells.Count;
                    GVMainCategory.Rows[0].Cells.Clear();
                    GVMainCategory.Rows[0].Cells.Add(new TableCell());
                    GVMainCategory.Rows[0].Cells[0].ColumnSpan = columncount;
                    GVMainCategory.Rows[0].Cells[0].Text = "No Records Found";

                }
            }
            catch (Exception ex)
            {
                AdminProfile login = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "bindgrid", 0, 0, login == null ? 0 : login.adminId);
                Response.Redirect("../Error.aspx?code=XX13");
            }

        }


        protected void EditCategory(object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex before rebinding makes the grid render the chosen row with its
            // edit template.
            GVMainCategory.EditIndex = e.NewEditIndex;
            gvbind();

        }

        protected void CancelEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // An EditIndex of -1 takes the grid out of edit mode.
            GVMainCategory.EditIndex = -1;
            gvbind();
        }

        protected void UpdateCategory(object sender, GridViewUpdateEventArgs e)
        {
            // The values come from edit-template controls in the updated row, found by ID, so
            // these IDs must match the markup.
            int catId = Convert.ToInt32(((Label)GVMainCategory.Rows[e.RowIndex].FindControl("lblCat_ID")).Text);
            string catName = (((TextBox)GVMainCategory.Rows[e.RowIndex].FindControl("txtCatName")).Text);
            string CatType = (((TextBox)GVMainCategory.Rows[e.RowIndex].FindControl("txtCat_Type")).Text);
            CheckBox isactive = (CheckBox)GVMainCategory.Rows[e.RowIndex].FindControl("CheckBox1");
            bool status = false;
            if (isactive.Checked)
            {
                status = true;
            }
            else
            {
                status = false;
            }
            ProcStatus pStatus;
            try
            {
                pStatus = new ProcStatus();
                AdminProfile login = (AdminProfile)Session["super"];
                pStatus = manageCategorybll.UpdateCategorybal(catId, catName, CatType, status, conn);

                if (pStatus.status != 0)
                {
                    // The grid leaves edit mode only after a successful update; on a zero status
                    // the row stays editable.
                    GVMainCategory.EditIndex = -1;
                    gvbind();
                }
            }
            catch (Exception ex)
            {
                AdminProfile login = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "UpdateCategory", 0, 0, login == null ? 0 : login.adminId);
                Response.Redirect("../Error.aspx?code=XX03");
            }
        }

        protected void DeleteCategory(object sender, EventArgs e)
        {
            LinkButton lb = (LinkButton)sender;
            // The category id travels in the clicked link button's CommandArgument.
            int catId = Convert.ToInt32(lb.CommandArgument);
            ProcStatus pStatus;
            try
            {
                pStatus = new ProcStatus();
                AdminProfile login = (AdminProfile)Session["super"];
                pStatus = manageCategorybll.DeleteCategorybal(catId,login.adminId, conn);
                if (pStatus.status != 0)
                {
                    gvbind();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Provide Category Name');", true);
                }
            }
            catch (Exception ex)
            {
                AdminProfile login = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "deleteCategory", 0, 0, login == null ? 0 : login.adminId);
                Response.Redirect("../Error.aspx?code=XX12");
            }
        }

        protected void OnPaging(object sender, GridViewPageEventArgs e)
        {
            // Fresh data is bound first, then PageIndex is set and the grid bound again, so the
            // requested page shows current rows.
            gvbind();
            GVMainCategory.PageIndex = e.NewPageIndex;
            GVMainCategory.DataBind();
        }
      
       
    }
}

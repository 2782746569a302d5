/*
 * This admin page manages subscription plans. It lists them in the GVPlans grid, creates them from
 * three text fields, and edits or deletes grid rows through ManagePlanSubscriptionbll and
 * AdminProfilebll. LoadPlan fills the grid and is run again after each successful change,
 * edit-mode switch or page change. A nonzero ProcStatus.status counts as success, and exceptions
 * are logged through TellavanError.SendExcepToDB before a redirect to the error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GroceryStorebll;
using Utility;
using GroceryStore.Common;
using System.Data.SqlClient;
using GroceryStore;

namespace GroceryStore.Admin
{
    public partial class CreatePlans : System.Web.UI.Page
    {
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // On first visit the grid is loaded only when an admin profile is in session;
                // otherwise it stays unbound.
                if (Session["super"] != null)
                {
                    LoadPlan();
                }
            }
        }
        public void LoadPlan()
        {
            ProcStatus procstatus;

            try
            {
                procstatus = new ProcStatus();
                AdminProfile login = (AdminProfile)Session["super"];
                int adminID = 0;
                // The listing call is passed the constant 0 as its admin id, not the session
                // admin's id.
                procstatus = ManagePlanSubscriptionbll.verifyVendorSubscriptionbll(adminID, conn);
                // Here the result is judged by row count rather than status, so the returned set
                // must contain a first table.
                if (procstatus.dsReturnEntity.Tables[0].Rows.Count > 0)
                {
                    GVPlans.DataSource = procstatus.dsReturnEntity.Tables[0];
                    GVPlans.DataBind();
                }
                else
                {
                    // An empty result gets one blank row whose cells are merged into a single No
                    // Records Found cell spanning all columns.
                    procstatus.dsReturnEntity.Tables[0].Rows.Add(procstatus.dsReturnEntity.Tables[0].NewRow());
                    GVPlans.DataSource = procstatus.dsReturnEntity;
                    GVPlans.DataBind();
                    int columncount = GVPlans.Rows[0].Cells.Count;
                    GVPlans.Rows[0].Cells.Clear();
                    GVPlans.Rows[0].Cells.Add(new TableCell());
                    GVPlans.Rows[0].Cells[0].ColumnSpan = columncount;
                    GVPlans.Rows[0].Cells[0].Text = "No Records Found";
                }
            }
            catch (Exception ex)
            {
                AdminProfile login = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "loadPlan", 0, 0, login == null ? 0 : login.adminId);
                Response.Redirect("../Error.aspx?code=XX05");
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // All three fields must be non-empty; otherwise the click does nothing and shows no
            // message.
            if (txtplan.Value != "" && txtplanRs.Value != "" && txtcommission.Value != "")
            {
                ProcStatus procstatus;
                try
                {
                    procstatus = new ProcStatus();
                    AdminProfile login = (AdminProfile)Session["super"];

                    // The field values are passed on as raw strings, and any parsing happens in
                    // the business layer.
                    procstatus = ManagePlanSubscriptionbll.createPlanbll(txtplan.Value,txtplanRs.Value,txtcommission.Value,login.adminId,conn);
                    if (procstatus.status != 0)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage","alert('Created Successfully');", true);
                        LoadPlan();
                        // The grid is reloaded and the fields cleared only after a successful
                        // create, so a failed create keeps the typed values.
                        clearAll();
                    }
                }
                catch (Exception ex)
                {
                    AdminProfile login = (AdminProfile)Session["super"];
                    TellavanError.SendExcepToDB(ex, "btnSubmit", 0, 0, login == null ? 0 : login.adminId);
                    Response.Redirect("../Error.aspx?code=XX04");
                }
            }
        }
        public void clearAll()
        {
            txtplan.Value = "";
            txtplanRs.Value = "";
            txtcommission.Value = "";
        }
        protected void EditPlan(object sender, GridViewEditEventArgs e)
        {
            GVPlans.EditIndex = e.NewEditIndex;
            LoadPlan();
        }

        protected void CancelEdit(object sender, GridViewCancelEditEventArgs e)
        {
            GVPlans.EditIndex = -1;
            LoadPlan();
        }

        protected void UpdatePlan(object sender, GridViewUpdateEventArgs e)
        {
            // The edited values come from the row's edit-template controls by ID. For the
            // DropDownList, Text returns the selected value.
            int planid = Convert.ToInt32(((Label)GVPlans.Rows[e.RowIndex].FindControl("lblPlan_ID")).Text);
            string plan = (((TextBox)GVPlans.Rows[e.RowIndex].FindControl("txtplanName")).Text);
            string planvalid = (((TextBox)GVPlans.Rows[e.RowIndex].FindControl("txtPlanvalid")).Text);
            string Price = (((TextBox)GVPlans.Rows[e.RowIndex].FindControl("txtPrice")).Text);
            string plcommissionDays = (((TextBox)GVPlans.Rows[e.RowIndex].FindControl("txtplcomm")).Text);
            string Subscriptiontype = (((DropDownList)GVPlans.Rows[e.RowIndex].FindControl("ddl1")).Text);
            ProcStatus pStatus;
            try
            {
                pStatus = new ProcStatus();
                AdminProfile login = (AdminProfile)Session["super"];

                // The argument order puts the commission value before the validity value.
                pStatus = AdminProfilebll.UpdatePlanbal(planid, plan, plcommissionDays, planvalid, Price, Subscriptiontype, conn);
                if (pStatus.status != 0)
                {
                    GVPlans.EditIndex = -1;
                    LoadPlan();
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Plan Updated Successfully');", true);

                }
            }
            catch (Exception ex)
            {
                AdminProfile login = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "updateplan", 0, 0, login == null ? 0 : login.adminId);
                Response.Redirect("../Error.aspx?code=XX03");
            }
        }

        protected void DeletePlan(object sender, EventArgs e)
        {
            Control ctl = (Control)sender;
            // The clicked control's NamingContainer is its GridViewRow, and the plan id label is
            // looked up there.
            GridViewRow item = (GridViewRow)ctl.NamingContainer;

            Label lblPlanId = (Label)item.FindControl("lblPlan_ID");
            int planId = Convert.ToInt32(lblPlanId.Text);
            ProcStatus procstatus;
            try
            {
                procstatus = new ProcStatus();
                AdminProfile login = (AdminProfile)Session["super"];
                procstatus = AdminProfilebll.DeletePlanBal(planId, conn);
                if (procstatus.status != 0)
                {
                    LoadPlan();
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Plan Deleted Successfully');", true);
                }
                else
                {
                    // A zero status shows a refusal alert and leaves the grid as it was.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Can not delete plan');", true);
                }
            }
            catch (Exception ex)
            {
                AdminProfile login = (AdminProfile)Session["super"];
                // This handler logs under the name updateplan with code XX03, the same as the
                // update handler, so log entries do not tell the two apart.
                TellavanError.SendExcepToDB(ex, "updateplan", 0, 0, login == null ? 0 : login.adminId);
                Response.Redirect("../Error.aspx?code=XX03");
            }
        }

        protected void OnPaging(object sender, GridViewPageEventArgs e)
        {
            // Data is bound again before the new PageIndex is set, so the second DataBind shows
            // the requested page of current rows.
            LoadPlan();
            GVPlans.PageIndex = e.NewPageIndex;
            GVPlans.DataBind();
        }
    }
}

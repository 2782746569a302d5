/*
 * This admin page creates a coupon from form fields and fills the coupon code with a new GUID
 * string on first load and after each submit. The submit handler parses the amount, dates and use
 * count. It then calls AdminProfilebll.AddCouponbal with the logged-in admin id and a newly
 * created connection, shows a success alert on a nonzero status, and clears the form. Any
 * exception, including dates or counts that cannot be parsed, is logged and sends the user to the
 * error page with code XX04.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using GroceryStore;
using Utility;
using GroceryStore.Common;
using GroceryStorebll;


namespace GroceryStore.Admin
{
    public partial class CreateCoupon : System.Web.UI.Page
    {
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GenrateCode();
            }
        }
        protected void GenrateCode()
        {
            // Guid.NewGuid().ToString() gives a 36-character hyphenated string in the 8-4-4-4-12
            // form.
            this.txtcouponcode.Value = Guid.NewGuid().ToString();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // This local variable hides the page field of the same name, so the coupon call uses a
            // connection created for this click.
            SqlConnection conn;
            ProcStatus procstatus;
            try
            {
                conn = Connection.dbconnection();
                procstatus = new ProcStatus();
                AdminProfile login = (AdminProfile)Session["super"];
                int adminid = Convert.ToInt32(login.adminId);
                // An empty amount becomes 0, but the guard below then skips the insert entirely.
                int amt = string.IsNullOrEmpty(txtamount.Value) ? 0 : Convert.ToInt32(txtamount.Value);
                DateTime startdate = Convert.ToDateTime(txtSrtDate.Text);
                DateTime Enddate = Convert.ToDateTime(txtEnddate.Text);
                // The use count has no empty default, so an empty or non-numeric value throws and
                // lands in the catch.
                int Count = Convert.ToInt32(txtuseCount.Value);
                if (!string.IsNullOrEmpty(txtamount.Value))
                {
                    procstatus = AdminProfilebll.AddCouponbal(adminid, txtcouponcode.Value, txtcomment.Value, amt, Count, rdl1.SelectedValue, startdate, Enddate, Rbl2.SelectedValue, conn);
                }
               
                // When the amount was empty, procstatus is still the ProcStatus constructed above,
                // and its status decides whether the alert appears.
                if (procstatus.status != 0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Coupon Created Successfully');", true);
                   
                }
                // The form is cleared whether or not a coupon was added.
                ClearForm();
            }
            catch (Exception ex)
            {
                AdminProfile login = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "btnSubmit_ClickCreateCoupon", 0, 0,login == null ? 0 : login.adminId);
                Response.Redirect("../Error.aspx?code=XX04");
            }
        }
        protected void ClearForm()
        {
            txtcouponcode.Value = string.Empty;
            // After clearing, a new code is generated so the field is ready for the next coupon.
            GenrateCode();
            txtcomment.Value = string.Empty;
            txtamount.Value = string.Empty;
            txtSrtDate.Text = string.Empty;
            txtEnddate.Text = string.Empty;
        }
    }
}

/*
 * Shows a logged-in shopper the order summary and places the order. On first load, Page_Load
 * checks the session user and cart, then bindorder binds the session's finalOrder table to GVfinal
 * and the address id in MyAddress to AddressRpt. While GVfinal binds, GVfinal_RowDataBound adds
 * each data row's selling price, discount, quantity and MRP into page fields and writes the sums
 * into the footer. ConfirmOrder asks the business layer to finalise the customer's order and, on
 * success, runs a client script and clears the checkout session keys.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Utility;
using System.Data;
using System.Web.Security;

namespace GroceryStore.Cart
{
    public partial class Order_Summery : System.Web.UI.Page
    {
        /// <summary>
        /// One connection per page instance, passed to every business-layer call on this page.
        /// </summary>
        SqlConnection conn = Connection.dbconnection();

        /// <summary>
        /// Running totals kept across the RowDataBound calls of a single DataBind; they start at
        /// zero on each request because a new page instance serves it.
        /// </summary>
        float totalSelling1 = 0;
        float totaldis1 = 0;
        float TotalMRP = 0;
        int totalQuantity1 = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                if (Session["user"] != null)
                {

                    GroceryStore.Common.UserProfile LogInUser = (GroceryStore.Common.UserProfile)Session["user"];
                    lblUserName.InnerText = LogInUser.firstName;

                    // Binding needs the ShoppingCart key, though bindorder itself reads finalOrder
                    // and MyAddress.
                    if (HttpContext.Current.Session["ShoppingCart"] != null)
                    {
                        bindorder();
                    }

                }
            }
        }
        protected void bindorder()
        {
            try
            {
                if (Session["finalOrder"] != null)
                {
                    DataTable billnItemdetails = new DataTable();

                    // The table created just above is replaced by the one stored in session.
                    billnItemdetails = (DataTable)Session["finalOrder"];

                    GVfinal.DataSource = billnItemdetails;
                    GVfinal.DataBind();


                }

                if (Session["MyAddress"] != null)
                {
                    ProcStatus procobj = new ProcStatus();
                    // The session value must be a numeric address id; a non-numeric value throws,
                    // which the catch below turns into the error-page redirect.
                    procobj = GroceryStorebll.ManageOrderBal.getAddressBal(Convert.ToInt32(Session["MyAddress"].ToString()), conn);
                    // A non-zero status means the lookup succeeded; on zero the repeater is left
                    // unbound.
                    if (procobj.status != 0)
                    {
                        AddressRpt.DataSource = procobj.dsReturnEntity;
                        AddressRpt.DataBind();
                    }
                }
            }
            catch (Exception ex)
            {

                GroceryStore.Common.UserProfile LogInUser = new GroceryStore.Common.UserProfile();
                // The exception is logged under the tag btnConfirmOrder with the custid of a newly
                // created profile, not the session user.
                TellavanError.SendExcepToDB(ex, "btnConfirmOrder", LogInUser.custid);
                Response.Redirect("../Error.aspx?code=XX17");

            }
        }
        protected void GVfinal_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label lblSellingprice = (Label)e.Row.FindControl("lblSellingPrice");
                Label lblDiscount = (Label)e.Row.FindControl("lbldiscount");
                Label lblQuantity = (Label)e.Row.FindControl("lblQuantity");
                Label lblMRP = (Label)e.Row.FindControl("lblMRP");

                float totalSelling = 0;
                float totaldis = 0;
                float Mrp = 0;
                int TotalQuant = 0;
                // The text NA stands for a missing value and counts as 0 in the totals.
                if (lblSellingprice.Text == "NA")
                {

                    totalSelling = 0;
                }
                else
                {
                    totalSelling = Convert.ToSingle(lblSellingprice.Text);
                }

                if (lblDiscount.Text == "NA")
                {
                    totaldis = 0;
                }
                else
                {
                    totaldis = Convert.ToSingle(lblDiscount.Text);
                }
                if (lblQuantity.Text == "NA")
                {
                    TotalQuant = 0;
                }
                else
                {
                    TotalQuant = Convert.ToInt32(lblQuantity.Text);

                }
                // MRP is parsed without the NA check, so its label must hold a number.
                Mrp = Convert.ToSingle(lblMRP.Text);

                // For data rows with selling prices 40, NA and 25, totalSelling1 ends at 65, which
                // the footer then shows.
                totalSelling1 = totalSelling1 + totalSelling;
                totaldis1 = totaldis1 + totaldis;

                totalQuantity1 = totalQuantity1 + TotalQuant;
                TotalMRP = TotalMRP + Mrp;


            }

            // GridView binds the footer after all data rows, so the fields hold complete sums
            // here.
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                Label lblFooterSellingPrice = (Label)e.Row.FindControl("lblTotalPrice");
                Label lblFooterDiscount = (Label)e.Row.FindControl("lbltotalDiscount");
                Label lblFooterquanti = (Label)e.Row.FindControl("lbltotalquantity");

                Label lblFooterMRP = (Label)e.Row.FindControl("lblTotalMRP");
                lblFooterSellingPrice.Text = totalSelling1.ToString();
                lblFooterDiscount.Text = totaldis1.ToString();
                lblFooterquanti.Text = totalQuantity1.ToString();
                lblFooterMRP.Text = TotalMRP.ToString();

            }

        }
        //Place an order
        protected void ConfirmOrder(object sender, EventArgs e)
        {
            try
            {
                if (Session["user"] != null)
                {
                    GroceryStore.Common.UserProfile LogInUser = (GroceryStore.Common.UserProfile)Session["user"];
                    ProcStatus procobj = new ProcStatus();

                    // Finalises the order of the session customer, by custid.
                    procobj = GroceryStorebll.ManageOrderBal.FinalOrderBal(LogInUser.custid, conn);


                    // Only on success are the script registered and the session cleared; a zero
                    // status leaves the checkout state in place.
                    if (procobj.status != 0)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "myfunction();", true);
                        // With these keys gone, reloading this page binds nothing.
                        Session.Remove("finalOrder");
                        Session.Remove("BasketOrderCart");
                        Session.Remove("ShoppingCart");
                        Session.Remove("MyAddress");
                        Session.Remove("mob");
                    }

                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.UserProfile LogInUser = new GroceryStore.Common.UserProfile();
                TellavanError.SendExcepToDB(ex, "btnPlaceOrder", LogInUser.custid);
                Response.Redirect("../Error.aspx?code=XX17");
            }
        }

    }
}

/*
 * Shows the logged-in customer's orders with a nested detail grid for each order. On first load,
 * bindorder fills GVOrders from showordertoCustomerbal. As each parent row binds, OnRowDataBound
 * picks a detail query from the row's Basket_Product value. BindGrid then runs that query,
 * parameterized by order id, on its own connection and fills the row's GVOrder_Details grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GroceryStore.Common;
using GroceryStorebll;
using Utility;
using System.Data;
using System.Data.SqlClient;
namespace GroceryStore.Customer
{
    public partial class MyOrder : System.Web.UI.Page
    {
        #region Global declaration
        /// <summary>
        /// Passed to the business layer in bindorder. BindGrid does not use it, because a static
        /// method cannot reach instance fields.
        /// </summary>
        SqlConnection conn = Utility.Connection.dbconnection();
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Without a session user nothing is bound, so no orders are listed.
                if (Session["user"] != null)
                {
                    UserProfile purchbol = (UserProfile)Session["user"];
                    bindorder();
                 
                }
            }

        }
        protected void bindorder()
        {
            try
            {
                ProcStatus returnEntity = new ProcStatus();
                UserProfile retrievebol = (UserProfile)Session["user"];
                int custId = retrievebol.custid;
                // Only status 1 binds Table 0; any other status leaves the grid unbound.
                returnEntity = ManageProductbll.showordertoCustomerbal(custId,conn);
                if (returnEntity.status == 1)
                {
                    GVOrders.DataSource = returnEntity.dsReturnEntity.Tables[0];
                    GVOrders.DataBind();
                }
            }
            catch (Exception ex)
            {
                UserProfile retrievebol = (UserProfile)Session["user"];
                int userId = retrievebol.custid;
                TellavanError.SendExcepToDB(ex, "gvChildbind", userId, 0, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }
        }

        /// <summary>
        /// Fires for every row while GVOrders.DataBind runs, so each child grid is filled while the
        /// parent is binding. Header and footer rows are skipped.
        /// </summary>
        protected void OnRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                try
                {
                    // The row's DataKeys value is the order id passed to the detail query.
                    string orderid = GVOrders.DataKeys[e.Row.RowIndex].Value.ToString();
                    string ccode = DataBinder.Eval(e.Row.DataItem, "Basket_Product").ToString();
                    GridView childGrid = e.Row.FindControl("GVOrder_Details") as GridView;
                    // "Products" selects the product line table and "Basket" the basket line
                    // table. An empty value falls back to the product query, and any other
                    // non-empty value binds no detail rows.
                    if (!string.IsNullOrEmpty(ccode))
                    {
                            if(ccode == "Products")
                        {
                            // Joins the order lines to the delivery address by Cust_Add_ID and to
                            // the phone numbers by Cust_Id, filtered by the @orderId parameter.
                            BindGrid(childGrid, "select a.ProductId,a.ProductName,a.Quantity,a.Selling_Price,b.Cust_Address_1,b.Cust_Address_2,b.Cust_Address_3,b.Cust_Id,b.Cust_City,b.Cust_Zip,b.Cust_State,c.Cust_Phone_Number,c.Cust_Alternate_Mobile from dbo.tbl_OrderProduct_Details a inner join dbo.tbl_Address b on a.Cust_Add_ID=b.Cust_Add_ID inner join dbo.tbl_phone c on b.Cust_Id=c.Cust_Id where  orderId = @orderId", orderid);
                        }
                        else if(ccode == "Basket")
                        {
                             BindGrid(childGrid, "select a.BasketId,a.BasketName,a.Quantity,a.Selling_Price,b.Cust_Address_1,b.Cust_Address_2,b.Cust_Address_3,b.Cust_Id,b.Cust_City,b.Cust_Zip,b.Cust_State,c.Cust_Phone_Number,c.Cust_Alternate_Mobile from dbo.tbl_BasketOrderProduct_Details a inner join dbo.tbl_Address b on a.Cust_Add_ID=b.Cust_Add_ID inner join dbo.tbl_phone c on b.Cust_Id=c.Cust_Id where  orderId = @orderId", orderid);
                        }
                                               
                    }
                    else
                    {
                            BindGrid(childGrid, "select a.ProductId,a.ProductName,a.Quantity,a.Selling_Price,b.Cust_Address_1,b.Cust_Address_2,b.Cust_Address_3,b.Cust_Id,b.Cust_City,b.Cust_Zip,b.Cust_State,c.Cust_Phone_Number,c.Cust_Alternate_Mobile from dbo.tbl_OrderProduct_Details a inner join dbo.tbl_Address b on a.Cust_Add_ID=b.Cust_Add_ID inner join dbo.tbl_phone c on b.Cust_Id=c.Cust_Id where  orderId = @orderId", orderid);
                    }
                }
                catch (Exception ex)
                {

                    UserProfile retrievebol = (UserProfile)Session["user"];
                    int userId = retrievebol.custid;
                    TellavanError.SendExcepToDB(ex, "gvChildbind_OnRowDataBound", userId, 0, 0);
                    Response.Redirect("../Error.aspx?code=XX13");
                }
            }
        }

        /// <summary>
        /// Static, so it opens a connection from the "myconnectionstring" setting and reaches the
        /// response through HttpContext.Current. It binds every returned row to gdv.
        /// </summary>
        private static void BindGrid(GridView gdv, string strsql, string orderId)
        {
            try
            {
                string dbConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["myconnectionstring"].ConnectionString;

                using (SqlConnection con = new SqlConnection(dbConnectionString))

                    using (SqlCommand cmd = new SqlCommand())
                {

                    {
                        cmd.CommandText = strsql;
                        // AddWithValue with a string value makes @orderId an nvarchar parameter.
                        cmd.Parameters.AddWithValue("@orderId", orderId);

                        using (SqlDataAdapter sda = new SqlDataAdapter())
                        {
                            cmd.Connection = con;
                            sda.SelectCommand = cmd;
                            using (DataSet ds = new DataSet())
                            {
                                DataTable myOrder = new DataTable();
                                // Fill opens and closes the connection itself.
                                sda.Fill(myOrder);
                                gdv.DataSource = myOrder;
                                gdv.DataBind();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                TellavanError.SendExcepToDB(ex, "MyOrderBindsecondGrid",0,0,0);
                // Redirect without false ends the request, which also stops the parent grid from
                // binding.
                HttpContext.Current.Response.Redirect("../Error.aspx?code=XX13");
            }

        }
    }
}

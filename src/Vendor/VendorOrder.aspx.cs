/*
 * Shows a signed-in vendor their orders, and inside each order row a child grid listing its lines
 * with the customer's address and phone numbers. BindGrid fills the order and basket grids from
 * one business-layer call. As each order row is bound, OnRowDataBound chooses a product or basket
 * query from the row's Basket_Product value, and BindGrids runs that query on a separate
 * connection into the row's nested grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GroceryStore.localhost;
using GroceryStore;
using GroceryStorebll;
using System.Data.SqlClient;

namespace GroceryStore.Vendor
{
    public partial class VendorOrder : System.Web.UI.Page
    {

        /// <summary>
        /// Used only by the business-layer call in BindGrid; the detail queries in BindGrids open
        /// their own connection.
        /// </summary>
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on the first GET, not on postbacks.
            if (!IsPostBack)
            {
              
               BindGrid();

            }
        }

        protected void BindGrid()
        {
            try
            {
                Utility.ProcStatus psGetIns = new Utility.ProcStatus();
                // A missing vendor session makes user null, so the next line throws and the catch
                // turns that into the error redirect.
                GroceryStore.Common.VendorProfile user = (GroceryStore.Common.VendorProfile)Session["vendor"];
                psGetIns = ManageProductbll.showordertoVendorbal(user.Vendorid, conn);
                // Status 1 carries orders in table 0 and baskets in table 1. Status 2 binds
                // GVOrder to null so it shows no rows. Any other status only raises a browser
                // alert.
                if (psGetIns.status == 1)
                {
                    GVOrder.DataSource = psGetIns.dsReturnEntity.Tables[0];
                    GVOrder.DataBind();
                    GVBasket.DataSource = psGetIns.dsReturnEntity.Tables[1];
                    GVBasket.DataBind();
                }
                else if (psGetIns.status == 2)
                {

                    GVOrder.DataSource = null;
                    GVOrder.DataBind();

                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Something Went wrong..');", true);

                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.VendorProfile user;
                user = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "BindGrid", 0, user.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }

        }

        protected void OnRowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {

                // Header, footer and pager rows are skipped; only data rows carry an order key and
                // a nested grid.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    string orderId = GVOrder.DataKeys[e.Row.RowIndex].Value.ToString();
                    GridView gvChild = e.Row.FindControl("GVOrder_Details") as GridView;
                    // 'Basket' selects the basket query, while 'Products' or an empty value
                    // selects the product query; a DBNull value becomes an empty string and takes
                    // the product path. Any other value leaves the nested grid unbound.
                    string value = DataBinder.Eval(e.Row.DataItem, "Basket_Product").ToString();
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (value == "Products")
                        {
                            // Both detail queries filter by this order and by the signed-in vendor
                            // through parameters, so each vendor sees only its own lines of an
                            // order.
                            BindGrids(gvChild, "select a.ProductId,a.Quantity,a.Selling_Price,b.Cust_Address_1,b.Cust_Address_2,b.Cust_Address_3,b.Cust_Id,b.Cust_City,b.Cust_Zip,b.Cust_State,c.Cust_Phone_Number,c.Cust_Alternate_Mobile from dbo.tbl_OrderProduct_Details a inner join dbo.tbl_Address b on a.Cust_Add_ID=b.Cust_Add_ID inner join dbo.tbl_phone c on b.Cust_Id=c.Cust_Id where  orderId = @OrderId and a.VendorId = @VendorId", new SqlParameter("@OrderId", orderId), new SqlParameter("@VendorId", ((GroceryStore.Common.VendorProfile)Session["vendor"]).Vendorid));
                        }
                        else if (value == "Basket")
                        {
                            GroceryStore.Common.VendorProfile user;
                            user = (GroceryStore.Common.VendorProfile)Session["vendor"];
                            BindGrids(gvChild, "Select distinct a.Cust_ID,b.BasketId,b.BasketName,b.Quantity,b.Selling_Price,c.Cust_Address_1,c.Cust_Address_2,c.Cust_Address_3,c.Cust_City,c.Cust_Zip,c.Cust_State,d.Cust_Phone_Number,d.Cust_Alternate_Mobile from tbl_Order_Master a inner join dbo.tbl_BasketOrderProduct_Details b on a.OrderId = b.OrderId inner join dbo.tbl_Address c on a.Cust_Add_ID=c.Cust_Add_ID inner join dbo.tbl_phone d on a.Cust_ID = d.Cust_ID where b.VendorId=@VendorId and a.OrderId=@OrderId", new SqlParameter("@VendorId", user.Vendorid.ToString()), new SqlParameter("@OrderId", orderId));
                        }
                    }
                    else
                    {
                        BindGrids(gvChild, "select a.ProductId,a.Quantity,a.Selling_Price,b.Cust_Address_1,b.Cust_Address_2,b.Cust_Address_3,b.Cust_Id,b.Cust_City,b.Cust_Zip,b.Cust_State,c.Cust_Phone_Number,c.Cust_Alternate_Mobile from dbo.tbl_OrderProduct_Details a inner join dbo.tbl_Address b on a.Cust_Add_ID=b.Cust_Add_ID inner join dbo.tbl_phone c on b.Cust_Id=c.Cust_Id where  orderId = @OrderId and a.VendorId = @VendorId", new SqlParameter("@OrderId", orderId), new SqlParameter("@VendorId", ((GroceryStore.Common.VendorProfile)Session["vendor"]).Vendorid));

                    }


                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.VendorProfile user;
                user = (GroceryStore.Common.VendorProfile)Session["vendor"];
                TellavanError.SendExcepToDB(ex, "gvChildbind_OnRowDataBound", 0, user.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }
        }
        /// <summary>
        /// Runs a parameterised query on a new connection built from the 'myconnectionstring'
        /// setting and binds the result table to gdv. Fill opens and closes the connection itself,
        /// and the using blocks dispose the connection, command and adapter.
        /// </summary>
        private static void BindGrids(GridView gdv, string strsql, params SqlParameter[] parameters)
        {

            try
            {

                String ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["myconnectionstring"].ConnectionString;

                using (SqlConnection sqlConnection1 = new SqlConnection(ConnectionString))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandText = strsql;
                        // The given SqlParameter objects are attached to this command; a parameter
                        // object can belong to only one command's collection at a time.
                        cmd.Parameters.AddRange(parameters);
                        using (SqlDataAdapter sda = new SqlDataAdapter())
                        {
                            cmd.Connection = sqlConnection1;

                            sda.SelectCommand = cmd;

                            using (DataSet ds = new DataSet())
                            {
                                DataTable dt1 = new DataTable();

                                sda.Fill(dt1);



                                gdv.DataSource = dt1;
                                gdv.DataBind();


                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Being static, this method reaches the response through HttpContext.Current
                // rather than through the page.
                TellavanError.SendExcepToDB(ex, "MyOrderBindsecondGrid", 0, 0, 0);
                System.Web.HttpContext.Current.Response.Redirect("../Error.aspx?code=XX13");
            }



        }


    }
}

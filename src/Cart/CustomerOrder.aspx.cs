/*
 * Works out the vendor lines for the session's product cart at the pincode of the chosen delivery
 * address. It keeps them in Session["finalOrder"] for ManageOrderBal.FinalOrderBal, then moves on
 * to Order_Summery.aspx unless an exception sends the customer to the error page.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using GroceryStore.Common;
using GroceryStorebll;
using Utility;

namespace GroceryStore.Cart
{
    public partial class CustomerOrder : System.Web.UI.Page
    {
        SqlConnection conn = Connection.dbconnection();

        // the cart's vendor matching at the chosen address's pincode: the first table is the chosen vendor's
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                ShoppingCartModel cart = (ShoppingCartModel)Session["ShoppingCart"];
                // Cleared first, so an empty cart or a failure leaves behind no vendor table from
                // an earlier visit.
                Session.Remove("finalOrder");
                if (cart != null && cart._shoppingCartItem.Count > 0)
                {
                    // Session["MyAddress"] must hold an address id. Without it, ToString throws
                    // and the catch sends the customer to the error page.
                    ProcStatus address = ManageOrderBal.getAddressBal(Convert.ToInt32(Session["MyAddress"].ToString()), conn);
                    int pincode = Convert.ToInt32(address.dsReturnEntity.Tables[0].Rows[0]["Cust_Zip"].ToString());
                    // The three arrays run in cart order. For example, items A×2 and B×1 give ids
                    // {A, B}, quantities {2, 1} and names {A's, B's}.
                    DataSet vendors = new WebApplication3.Program().main2(pincode, cart._shoppingCartItem.Select(p => p.ProductId).ToArray(),
                        cart._shoppingCartItem.Select(p => p.Quantity).ToArray(), cart._shoppingCartItem.Select(p => p.ProductName).ToArray());
                    Session["finalOrder"] = vendors.Tables[0];
                }
            }
            catch (Exception ex)
            {
                TellavanError.SendExcepToDB(ex, "CustomerOrder");
                Response.Redirect("../Error.aspx?code=XX08");
            }
            Response.Redirect("Order_Summery.aspx");
        }
    }
}

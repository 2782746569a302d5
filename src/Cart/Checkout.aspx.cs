/*
 * Shows the session's cart on the first request, then hands the customer on to pick a delivery
 * address.
 */
using System;
using GroceryStore.Common;

namespace GroceryStore.Cart
{
    public partial class Checkout : System.Web.UI.Page
    {
        protected global::System.Web.UI.WebControls.GridView GVCart;
        protected global::System.Web.UI.WebControls.Label lblTotal;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request binds the grid. Postbacks keep the grid from view state.
            if (!IsPostBack)
            {
                ShoppingCartModel cart = (ShoppingCartModel)Session["ShoppingCart"];
                BasketOrderModel basket = (BasketOrderModel)Session["BasketOrderCart"];
                // A product cart wins over a basket cart when both are in the session. With
                // neither, the grid is bound with no data source.
                if (cart != null)
                {
                    GVCart.DataSource = cart._shoppingCartItem;
                    lblTotal.Text = cart.AllTotal.ToString();
                }
                else if (basket != null)
                {
                    GVCart.DataSource = basket._BasketOrderItem;
                    lblTotal.Text = basket.AllTotal.ToString();
                }
                GVCart.DataBind();
            }
        }

        protected void btnAddress_Click(object sender, EventArgs e)
        {
            Response.Redirect("../Customer/CustomerAddress.aspx?vbtn=Checkout");
        }
    }
}

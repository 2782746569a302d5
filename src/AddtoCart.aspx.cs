/*
 * Page methods, callable from client script, keep a shopping cart in session state under the key
 * "ShoppingCart" and return the whole cart after each change. Each method that changes the cart
 * follows the same steps. It reads the ShoppingCartModel from session and finds the line for a
 * product id in its _shoppingCartItem list. It then changes that line's quantity and price,
 * recomputes AllTotal as the sum of the line TotalPrice values, and stores the model back. These
 * methods share no state except that session entry, and they need it to already hold a model with
 * a list. The page does nothing on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using GroceryStore.Common;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.Script.Services;

namespace GroceryStore
{
    public partial class AddtoCart : System.Web.UI.Page
    {
        protected int min, max, Id, subId;
        SqlConnection conn = Connection.dbconnection();
        string pin = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
            }
        }
        /// <summary>
        /// The true argument turns on session state for this static page method, which is what
        /// makes HttpContext.Current.Session usable inside it.
        /// </summary>
        [WebMethod(true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ShoppingCartModel AddProduct(int ProductId, string ProductName, string UnitPrice)
        {
            ShoppingCartModel order = (ShoppingCartModel)System.Web.HttpContext.Current.Session["ShoppingCart"];
            List<ShoppingCart> itemList = order._shoppingCartItem;
            // FirstOrDefault gives null when the product is not in the cart yet, and that null
            // selects the add-new-line branch below. If the list held two lines with the same id,
            // only the first would be updated.
            ShoppingCart item = itemList.Where(p => p.ProductId == ProductId).FirstOrDefault();
            if (item != null)
            {
                item.Quantity = item.Quantity + 1;
                // The line price is recomputed from quantity, so at UnitPrice 2.50 a second add
                // makes Quantity 2 and TotalPrice 5.00. The UnitPrice and ProductName sent with
                // the request are ignored for a line that already exists.
                item.TotalPrice = item.Quantity * item.UnitPrice;
            }
            else
                itemList.Add(new ShoppingCart
                {
                    ProductId = ProductId,
                    ProductName = ProductName,
                    Quantity = 1,
                    UnitPrice = Convert.ToDecimal(UnitPrice),
                    TotalPrice=Convert.ToDecimal(UnitPrice)
                });
            order._shoppingCartItem = itemList;
            // The grand total is rebuilt from every line after each change; for example, lines of
            // 5.00 and 3.00 give an AllTotal of 8.00.
            order.AllTotal = itemList.Sum(p => p.TotalPrice);
            System.Web.HttpContext.Current.Session["ShoppingCart"] = order;
          
            return order;
        }

        [WebMethod(true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ShoppingCartModel DelProduct(int ProductId)
        {

            ShoppingCartModel order = (ShoppingCartModel)System.Web.HttpContext.Current.Session["ShoppingCart"];
            List<ShoppingCart> itemList = order._shoppingCartItem;
            ShoppingCart item = itemList.Where(p => p.ProductId == ProductId).FirstOrDefault();
            // If the id is not in the cart, the item is null, and List.Remove with null finds
            // nothing and leaves the list unchanged.
            itemList.Remove(item);
            order._shoppingCartItem = itemList;
            order.AllTotal = itemList.Sum(p => p.TotalPrice);
            // AllTotalWithVat receives the same line sum as AllTotal; the other methods here leave
            // it untouched.
            order.AllTotalWithVat = itemList.Sum(p => p.TotalPrice);
            System.Web.HttpContext.Current.Session["ShoppingCart"] = order;
            return order;
        }
        [WebMethod(true)]
        public static ShoppingCartModel loadProducts()
        {
            // Returns whatever the session holds, including null when no cart was stored; writing
            // it back changes nothing.
            ShoppingCartModel order = (ShoppingCartModel)System.Web.HttpContext.Current.Session["ShoppingCart"];
            System.Web.HttpContext.Current.Session["ShoppingCart"] = order;
            return order;
        }

        [WebMethod(true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ShoppingCartModel UpdateProduct(int ProductId)
        {
            ShoppingCartModel order = (ShoppingCartModel)System.Web.HttpContext.Current.Session["ShoppingCart"];
            List<ShoppingCart> itemList = order._shoppingCartItem;
            ShoppingCart item = itemList.Where(p => p.ProductId == ProductId).FirstOrDefault();
            // Quantity only decreases while it is above 1, so a line never reaches zero here. At
            // quantity 1 the cart comes back unchanged, and removing the line is left to
            // DelProduct.
            if (item.Quantity > 1)
            {
                item.Quantity = item.Quantity - 1;
                // The line total is adjusted by one unit price rather than recomputed, so 3 x 2.50
                // = 7.50 becomes 5.00.
                item.TotalPrice = item.TotalPrice - item.UnitPrice;
            }
            order._shoppingCartItem = itemList;
            order.AllTotal = itemList.Sum(p => p.TotalPrice);
            System.Web.HttpContext.Current.Session["ShoppingCart"] = order;
            return order;
        }
        [WebMethod(true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ShoppingCartModel AddQuantity(int ProductId)
        {
            ShoppingCartModel order = (ShoppingCartModel)System.Web.HttpContext.Current.Session["ShoppingCart"];
            List<ShoppingCart> itemList = order._shoppingCartItem;
            ShoppingCart item = itemList.Where(p => p.ProductId == ProductId).FirstOrDefault();
            // Unlike AddProduct, this handler never creates a line; the product must already be in
            // the cart.
            item.Quantity = item.Quantity + 1;
            // Adding one unit price keeps TotalPrice equal to Quantity x UnitPrice, so 2 x 2.50 =
            // 5.00 becomes 7.50.
            item.TotalPrice = item.TotalPrice + item.UnitPrice;
            order._shoppingCartItem = itemList;
            order.AllTotal = itemList.Sum(p => p.TotalPrice);
            System.Web.HttpContext.Current.Session["ShoppingCart"] = order;
            return order;
        }
    }
}

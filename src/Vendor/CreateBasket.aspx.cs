/*
 * Page methods called from client script with JSON results. They keep a basket being built in
 * Session["Basket"] as a BasketModal. AddProduct adds one unit or a new line, DelProduct removes a
 * line, and loadProducts returns the current basket. Both AddProduct and DelProduct recompute
 * AllTotal as the sum of line NetPrice values and write the model back to session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GroceryStorebll;
using Utility;
using System.Data.SqlClient;
using System.Data;
using GroceryStore.Common;
using ClosedXML.Excel;
using System.Web.Services;
using System.Web.Script.Services;
using System.Web.Script.Serialization;


namespace GroceryStore.Vendor
{
    public partial class CreateBasket : System.Web.UI.Page
    {

        SqlConnection conn = Utility.Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// WebMethod(true) turns on session state, which these static methods need in order to read
        /// HttpContext.Current.Session.
        /// </summary>
        [WebMethod(true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]

        public static BasketModal AddProduct(int ProductId, string ProductName, string UnitPrice, string Discount, string SellingPrice)
        {
            // Starts an empty basket when the session has none. From here on, _BasketItem is used
            // as a list without a null check.
            BasketModal model = HttpContext.Current.Session["Basket"] as BasketModal ?? new BasketModal();
            List<Basket> cartBasket = model._BasketItem;
            // Lines are matched by ProductId, so adding the same product again raises its quantity
            // instead of adding a second line.
            Basket item = cartBasket.Where(p => p.ProductId == ProductId).FirstOrDefault();
            if (item != null)
            {
                item.Quantity = item.Quantity + 1;
                // Uses the line's original SellingPrice, and this call's price arguments are
                // ignored. Example: SellingPrice 40 added a third time gives 3 × 40 = 120.
                item.NetPrice = item.Quantity * item.SellingPrice;
            }
            else
            {
                // Prices are parsed with Convert.ToDecimal under the current culture; text that is
                // not numeric throws.
                cartBasket.Add(new Basket()
                {

                    ProductId = ProductId,
                    ProductName = ProductName,
                    Quantity = 1,
                    UnitPrice = Convert.ToDecimal(UnitPrice),
                    SellingPrice = Convert.ToDecimal(SellingPrice),
                    NetPrice = Convert.ToDecimal(SellingPrice)

                });
            }

            model._BasketItem = cartBasket;
            // Example: lines of 120 and 25 give AllTotal 145.
            model.AllTotal = cartBasket.Sum(p => p.NetPrice);
            HttpContext.Current.Session["Basket"] = model;
            return model;
        }

        [WebMethod(true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static BasketModal DelProduct(int ProductId)
        {
            BasketModal model = HttpContext.Current.Session["Basket"] as BasketModal ?? new BasketModal();
            List<Basket> cartBasket = model._BasketItem;
            Basket item = cartBasket.Where(p => p.ProductId == ProductId).FirstOrDefault();
            // For an unknown ProductId, item is null and Remove changes nothing, so the basket
            // comes back unchanged.
            cartBasket.Remove(item);
            model._BasketItem = cartBasket;
            model.AllTotal = cartBasket.Sum(p => p.NetPrice);
            HttpContext.Current.Session["Basket"] = model;
            return model;
        }
        [WebMethod(true)]
        public static BasketModal loadProducts()
        {
            // Unlike the other two methods, this one has no fallback, so it returns null when no
            // basket has been started.
            BasketModal model = HttpContext.Current.Session["Basket"] as BasketModal;

            HttpContext.Current.Session["Basket"] = model;
            return model;

        }

    }
}

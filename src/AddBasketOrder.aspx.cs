/*
 * Keeps a basket-order cart in session state and exposes page methods that client script calls to
 * add, decrement, remove and list baskets. Each method reads the BasketOrderModel stored under
 * "BasketOrderCart", changes its item list in place, recomputes the total from the item net
 * prices, writes the model back and returns it. None of these methods creates the cart, so a model
 * must already be in session before any of them is called.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.Web.Services;
using System.Web.Script.Services;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using GroceryStore.Common;
using System.Collections.Generic;

namespace GroceryStore
{
    public partial class AddBasketOrder : System.Web.UI.Page
    {
        /// <summary>
        /// Each page instance gets its own new, unopened connection here; the static page methods
        /// below cannot reach an instance field.
        /// </summary>
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {


        }
        /// <summary>
        /// Passing true to WebMethod turns on session state for this static page method, which the
        /// session cart depends on; ScriptMethod returns the result as JSON.
        /// </summary>
        [WebMethod(true), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static BasketOrderModel AddProduct(int BasketId, string BasketName, string UnitPrice)
        {
            BasketOrderModel model = (BasketOrderModel)HttpContext.Current.Session["BasketOrderCart"];
            List<BasketOrder> basketOrder = model._BasketOrderItem;
            // Items are matched by BasketId alone; FirstOrDefault gives null when nothing matches,
            // which leads to the new-item branch.
            var existingItem = basketOrder.Where(d => d.BasketId == BasketId).FirstOrDefault();
            if (existingItem != null)
            {
                // For an item already in the cart, the passed name and price are ignored and the
                // stored UnitPrice is used: quantity 2 at 3.50 becomes quantity 3 with NetPrice
                // 10.50.
                existingItem.Quantity = existingItem.Quantity + 1;
                existingItem.NetPrice = existingItem.Quantity * existingItem.UnitPrice;

            }
            else
            {
                BasketOrder item = new BasketOrder();
                item.BasketId = BasketId;
                item.BasketName = BasketName;
                item.Quantity = 1;
                // UnitPrice arrives as a string and is parsed with Convert.ToDecimal under the
                // current culture; a new item starts at quantity 1, so its net price equals its
                // unit price.
                item.UnitPrice = Convert.ToDecimal(UnitPrice);
                item.NetPrice = Convert.ToDecimal(UnitPrice);
                basketOrder.Add(item);
            }
            model._BasketOrderItem = basketOrder;
            // The total is summed again over every item rather than adjusted by the change.
            model.AllTotal = basketOrder.Sum(p => p.NetPrice);
            HttpContext.Current.Session["BasketOrderCart"] = model;
            return model;
        }
        [WebMethod(true), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static BasketOrderModel UpdateProduct(int BasketId)
        {
            BasketOrderModel model = (BasketOrderModel)HttpContext.Current.Session["BasketOrderCart"];
            List<BasketOrder> basketOrder = model._BasketOrderItem;
            var existingItem = basketOrder.Where(d => d.BasketId == BasketId).FirstOrDefault();
            // An item already at zero quantity is removed without being decremented.
            if (existingItem.Quantity == 0)
            {
                basketOrder.Remove(existingItem);
            }
            else
            {
                existingItem.Quantity = existingItem.Quantity - 1;
                // NetPrice is lowered by one unit price instead of being recomputed: quantity 3,
                // net 10.50 at 3.50 becomes quantity 2, net 7.00; at quantity 1 it drops to 0 and
                // is removed.
                existingItem.NetPrice = existingItem.NetPrice - existingItem.UnitPrice;
                if (existingItem.Quantity == 0)
                {
                    basketOrder.Remove(existingItem);
                }
            }
            model._BasketOrderItem = basketOrder;
            model.AllTotal = basketOrder.Sum(p => p.NetPrice);
            HttpContext.Current.Session["BasketOrderCart"] = model;
            return model;
        }
        [WebMethod(true), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static BasketOrderModel DelProduct(int BasketId)
        {
            BasketOrderModel model = (BasketOrderModel)HttpContext.Current.Session["BasketOrderCart"];
            List<BasketOrder> basketOrder = model._BasketOrderItem;
            var existingItem = basketOrder.Where(d => d.BasketId == BasketId).FirstOrDefault();
            basketOrder.Remove(existingItem);

            model._BasketOrderItem = basketOrder;
            model.AllTotal = basketOrder.Sum(p => p.NetPrice);
            // Here AllTotalWithVat gets the same plain sum as AllTotal; of these methods, only
            // DelProduct writes it.
            model.AllTotalWithVat = basketOrder.Sum(p => p.NetPrice);
            HttpContext.Current.Session["BasketOrderCart"] = model;
            return model;
        }
        [WebMethod(true)]
        public static BasketOrderModel loadProducts()
        {
            // The cart is returned unchanged; the session is given back the same reference.
            BasketOrderModel model = (BasketOrderModel)HttpContext.Current.Session["BasketOrderCart"];
            HttpContext.Current.Session["BasketOrderCart"] = model;
            return model;
        }
    }
}

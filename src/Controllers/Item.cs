/*
 * One cart line, a product and its unit count, kept in lists under Session["cart"].
 */
using GroceryStore.Models;
using System.Web;


namespace GroceryStore.Controllers
{
    public class Item
    {
        public Product p;
        public int Qty;
        public Item() { }
        public Item(Product p1,int Qty1) {
            p = p1;
            Qty = Qty1;
        }
    }
}

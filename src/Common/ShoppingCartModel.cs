/*
 * Cart kept in session: a list of ShoppingCart items plus two totals, both starting at zero and
 * never recomputed here when items change.
 */
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
namespace GroceryStore.Common
{
    public class ShoppingCartModel
    {
        public ShoppingCartModel()
        {
            // Assigning through the property gives every new model an empty list, so items can be
            // added without a null check.
            this._shoppingCartItem = new List<ShoppingCart>();
        }
        private decimal _allTotal;
        public decimal AllTotal
        {
            get { return _allTotal; }
            set { _allTotal = value; }
        }
                      
        private decimal _allTotalWithVat;      
        public decimal AllTotalWithVat
        {
            get { return _allTotalWithVat; }
            set { _allTotalWithVat = value; }
        }
        private List<ShoppingCart> _ShoppingCartItem;
        public List<ShoppingCart> _shoppingCartItem
        {
            get { return _ShoppingCartItem; }
            set { _ShoppingCartItem = value; }
        }
        
    }
}

/*
 * Plain container for a basket's items and two decimal totals. Nothing here computes the totals,
 * and the constructor sets the item list to an empty list, so a new instance never starts with
 * null.
 */
namespace GroceryStore.Common
{
    public class BasketModal
    {
        public BasketModal()

        {
            _BasketItem = new System.Collections.Generic.List<Basket>();
        }

        private decimal _AllTotal;
        public decimal AllTotal
        {
            get { return _AllTotal; }
            set { _AllTotal = value; }
        }
        private decimal _AllTotalWithVat;
        public decimal AllTotalWithVat
        {
            get { return _AllTotalWithVat; }
            set { _AllTotalWithVat = value; }
        }
        private System.Collections.Generic.List<Basket> _BasketItemList;
        public System.Collections.Generic.List<Basket> _BasketItem
        {
            get { return _BasketItemList; }
            set { _BasketItemList = value; }
        }
    }
}

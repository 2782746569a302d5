/*
 * Holds a basket's items with an overall total and a VAT-inclusive total, each exposed through a
 * property over a private field.
 */
using System.Collections.Generic;

namespace GroceryStore.Common
{
    public class BasketOrderModel
    {
        #region attributes
        decimal AllTotal1;
        decimal AllTotalWithVat1;
        List<BasketOrder> BasketOrderItem;
        #endregion attributes

        #region properties
        /// <summary>
        /// The item list starts empty rather than null, so callers can add to it at once.
        /// </summary>
        public BasketOrderModel() {
            _BasketOrderItem = new List<BasketOrder>();
        }
        public decimal AllTotal
        {
            get { return AllTotal1; }
            set { AllTotal1 = value; }
        }
        public decimal AllTotalWithVat
        {
            get { return AllTotalWithVat1; }
            set { AllTotalWithVat1 = value; }
        }
        public List<BasketOrder> _BasketOrderItem
        {
            get { return BasketOrderItem; }
            set { BasketOrderItem = value; }
        }
        #endregion properties
    }
}

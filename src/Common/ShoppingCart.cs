/*
 * Holds one cart line: product id, name, quantity, unit price, total price and an image value.
 * Each value is exposed through a get/set property over its own private field.
 */
using Utility;
using System.Data.SqlClient;

namespace GroceryStore.Common
{
    public class ShoppingCart
    {
        private int _Productid;
        private string _Productname;
        private int _Quantity;
        private decimal _unitprice;
        private decimal _totalprice;
        private string imz;

        public int ProductId
        {
            get { return _Productid; }
            set { _Productid = value; }
        }
        public string ProductName
        {
            get { return _Productname; }
            set { _Productname = value; }
        }
        public int Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value; }
        }
        public decimal UnitPrice
        {
            get { return _unitprice; }
            set { _unitprice = value; }
        }
        /// <summary>
        /// TotalPrice is stored exactly as assigned. Nothing here derives it from UnitPrice and
        /// Quantity, so callers keep the three consistent themselves.
        /// </summary>
        public decimal TotalPrice
        {
            get { return _totalprice; }
            set { _totalprice = value; }
        }
        public string ProductImz
        {
            get { return imz; }
            set { imz = value; }
        }
    }
}

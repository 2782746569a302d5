/*
 * Holds one product line of a basket: id, name, quantity, image path and three prices. Each
 * property reads and writes its backing field unchanged, so no range is enforced, and a zero or
 * negative quantity or price is stored as given.
 */
namespace GroceryStore.Common
{
    public class Basket
    {
        #region constructor    
        #endregion
        
        #region properties
        private int _productId;
        
        public int ProductId
        {
            get { return _productId; }
            set { _productId = value; }
        }

        private string _productName;
        
        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }

        private int _quantity;

        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        private string _image;

        public string Image
        {
            get { return _image; }
            set { _image = value; }
        }

        private decimal _unitPrice;
        
        public decimal UnitPrice
        {
            get { return _unitPrice; }
            set { _unitPrice = value; }
        }

        private decimal _sellingPrice;

        public decimal SellingPrice
        {
            get { return _sellingPrice; }
            set { _sellingPrice = value; }
        }

        /// <summary>
        /// Nothing here derives NetPrice from UnitPrice, SellingPrice or Quantity; whoever fills
        /// the basket must set it.
        /// </summary>
        private decimal _netPrice;
        
        public decimal NetPrice
        {
            get { return _netPrice; }
            set { _netPrice = value; }
        }
        #endregion
    }
}

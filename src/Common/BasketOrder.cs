/*
 * Holds the data for one basket line: an id, a name, a quantity, an image value and three decimal
 * prices. Each value is a get/set property over a private field, with no checks or calculations.
 */
namespace GroceryStore.Common
{
    public class BasketOrder
    {
        private int basketIdField;

        private string basketNameField;

        private int quantityField;

        private string imageField;

        private decimal unitPriceField;

        private decimal offerPriceField;

        /// <summary>
        /// The net price is stored exactly as given. It is not worked out from UnitPrice,
        /// OfferPrice or Quantity.
        /// </summary>
        private decimal netPriceField;

        public int BasketId
        {
            get
            {
                return this.basketIdField;
            }
            set
            {
                this.basketIdField = value;
            }
        }

        public string BasketName
        {
            get
            {
                return this.basketNameField;
            }
            set
            {
                this.basketNameField = value;
            }
        }

        /// <summary>
        /// Any int is accepted, including zero and negative values.
        /// </summary>
        public int Quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
            }
        }

        public string Image
        {
            get
            {
                return this.imageField;
            }
            set
            {
                this.imageField = value;
            }
        }

        public decimal UnitPrice
        {
            get
            {
                return this.unitPriceField;
            }
            set
            {
                this.unitPriceField = value;
            }
        }

        public decimal OfferPrice
        {
            get
            {
                return this.offerPriceField;
            }
            set
            {
                this.offerPriceField = value;
            }
        }

        public decimal NetPrice
        {
            get
            {
                return this.netPriceField;
            }
            set
            {
                this.netPriceField = value;
            }
        }
    }
}

using System;

namespace GroceryStore.Cart
{
    public partial class BasketOffer : System.Web.UI.UserControl
    {
    }
}

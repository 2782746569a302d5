namespace GroceryStore.Vendor
{
    public partial class VendorOrder
    {
        protected global::System.Web.UI.WebControls.GridView GVOrder;

        protected global::System.Web.UI.WebControls.GridView GVBasket;
    }
}

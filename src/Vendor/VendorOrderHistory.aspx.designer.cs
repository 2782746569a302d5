namespace GroceryStore.Vendor
{
    public partial class VendorOrderHistory
    {
        protected global::System.Web.UI.WebControls.GridView GVOrderHistory;
    }
}

namespace GroceryStore.Customer
{
    public partial class MyOrder
    {
        protected global::System.Web.UI.WebControls.GridView GVOrders;
    }
}

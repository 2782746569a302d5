namespace GroceryStore.Customer
{
    public partial class ConfirmOrder
    {
        protected global::System.Web.UI.WebControls.Literal Literal1;
    }
}

namespace GroceryStore.Vendor
{
    public partial class Activation
    {
        protected global::System.Web.UI.WebControls.Label lblerror;
    }
}

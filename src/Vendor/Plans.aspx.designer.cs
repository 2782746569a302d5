namespace GroceryStore.Vendor
{
    public partial class Plans
    {
        protected global::System.Web.UI.WebControls.GridView GVPlans;

        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}

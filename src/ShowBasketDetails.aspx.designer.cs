namespace GroceryStore
{
    public partial class ShowBasketDetails
    {
        protected global::System.Web.UI.WebControls.ListView ListView1;
        protected global::System.Web.UI.WebControls.ListView ListViewBasketDetails;
    }
}

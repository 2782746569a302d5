namespace GroceryStore.Cart
{
    public partial class Login
    {
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    }
}

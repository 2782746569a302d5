namespace GroceryStore.Vendor
{
    public partial class CreateBasket
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

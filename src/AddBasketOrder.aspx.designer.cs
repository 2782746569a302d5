namespace GroceryStore
{
    public partial class AddBasketOrder
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

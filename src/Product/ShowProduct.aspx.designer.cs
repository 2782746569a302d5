namespace GroceryStore.Product
{
    public partial class ShowProduct
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor A3;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loggedinLI;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lisignup;

        protected global::GroceryStore.Cart.BasketOffer Basket1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Subscriptonalert;
    }
}

namespace GroceryStore.Vendor
{
    public partial class Vendor
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Subscriptonalert;
    }
}

namespace GroceryStore.Customer
{
    public partial class Customer
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName1;
    }
}

namespace GroceryStore.Product
{
    public partial class ProductMasterPage
    {
        protected global::System.Web.UI.WebControls.TextBox txtsearch;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl txtpin;
        protected global::System.Web.UI.WebControls.TextBox txtpin1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl LoginNav;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl login2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loginNavbar;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loggedinLI;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName1;
    }
}

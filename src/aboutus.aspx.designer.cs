namespace GroceryStore
{
    public partial class AboutUs
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lisignup;
    }
}

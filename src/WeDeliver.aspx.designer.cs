namespace GroceryStore
{
    public partial class WeDeliver
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loginfromdeliver;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loggedinLI;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lisignup;
    }
}

namespace GroceryStore
{
    public partial class Logout
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loggedinLI;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lisignup;
    }
}

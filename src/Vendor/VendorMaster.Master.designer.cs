namespace GroceryStore.Vendor
{
    public partial class VendorMaster
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName;
        protected global::System.Web.UI.WebControls.Label lblbalance;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Subscriptonalert;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}

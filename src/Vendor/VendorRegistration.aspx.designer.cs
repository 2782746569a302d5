namespace GroceryStore.Vendor
{
    public partial class VendorRegistration
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;

        protected global::System.Web.UI.HtmlControls.HtmlForm VForm;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtVEmail;

        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}

namespace GroceryStore.Vendor
{
    public partial class VendorProfilePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName;
        protected global::System.Web.UI.HtmlControls.HtmlForm VendorProfileForm;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtFirstName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtLastName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtemail;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtmobile1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtmobile2;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtFax;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtlogo;
        protected global::System.Web.UI.WebControls.FileUpload vendorLogoUpload1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAddress1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAddress2;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAddress3;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtcity;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtZip;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtState;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtCountry;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.HiddenField img;
    }
}

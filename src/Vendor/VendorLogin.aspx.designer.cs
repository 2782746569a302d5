namespace GroceryStore.Vendor {
    
    
    public partial class VendorLogin {
        
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        
        protected global::System.Web.UI.HtmlControls.HtmlForm loginVenForm;
        
        protected global::System.Web.UI.WebControls.Button btnlogin;
        
        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
    }
}

namespace GroceryStore {
    
    
    public partial class OurPartnre {
        
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lisignup;
    }
}

namespace GroceryStore {
    
    
    public partial class CustomerLogin {
        
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        
        protected global::System.Web.UI.HtmlControls.HtmlForm loginCustomerForm;
        
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        
        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
    }
}

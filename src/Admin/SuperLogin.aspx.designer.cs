namespace GroceryStore.Admin {
    
    
    public partial class SuperLogin {
        
        protected global::System.Web.UI.WebControls.TextBox txtLoginId;
        
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        
        protected global::System.Web.UI.WebControls.Button btnLogin;
        
        protected global::System.Web.UI.WebControls.Label lblMessage;
    }
}

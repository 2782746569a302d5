namespace GroceryStore.Admin {
    
    
    public partial class AddCategory {
        
        protected global::System.Web.UI.WebControls.CheckBox chkStatus;
        
        protected global::System.Web.UI.WebControls.GridView GVMainCategory;
    }
}

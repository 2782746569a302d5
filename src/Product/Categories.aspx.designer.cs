namespace GroceryStore.Product {
    
    
    public partial class Categories {
        
        protected menu Menu1;
        
        protected global::System.Web.UI.WebControls.Button btnReset;
        
        protected global::System.Web.UI.WebControls.BulletedList blPriceRange1;
        
        protected global::System.Web.UI.WebControls.Button btnbrand13;
        
        protected global::System.Web.UI.WebControls.RadioButtonList RDList3;
        
        protected global::System.Web.UI.WebControls.ListView listViewCategories;
    }
}

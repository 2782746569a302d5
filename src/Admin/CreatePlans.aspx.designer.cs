namespace GroceryStore.Admin {
    
    
    public partial class CreatePlans {
        
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtplan;
        
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtplanRs;
        
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtcommission;
        
        protected global::System.Web.UI.WebControls.GridView GVPlans;
    }
}

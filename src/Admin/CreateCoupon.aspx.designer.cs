namespace GroceryStore.Admin {
    
    
    public partial class CreateCoupon {
        
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtcouponcode;
        
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtcomment;
        
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtamount;
        
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtuseCount;
        
        protected global::System.Web.UI.WebControls.RadioButtonList rdl1;
        
        protected global::System.Web.UI.WebControls.TextBox txtSrtDate;
        
        protected global::System.Web.UI.WebControls.TextBox txtEnddate;
        
        protected global::System.Web.UI.WebControls.RadioButtonList Rbl2;
    }
}

namespace GroceryStore {
    
    
    public partial class Invite {
        
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl login2;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl signup;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl logonHeader;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName;
        
        protected global::System.Web.UI.WebControls.Label lblname;
        
        protected global::System.Web.UI.WebControls.TextBox txtname;
        
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        
        protected global::System.Web.UI.WebControls.Label lblEmail;
        
        protected global::System.Web.UI.WebControls.TextBox txtemail;
        
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        
        protected global::System.Web.UI.WebControls.Label lblFriendName;
        
        protected global::System.Web.UI.WebControls.TextBox txtFriendName;
        
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        
        protected global::System.Web.UI.WebControls.Label lblFriendEmail;
        
        protected global::System.Web.UI.WebControls.TextBox txtFriendEmail;
        
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        
        protected global::System.Web.UI.WebControls.Label lblPersnolMessage;
        
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtarea;
        
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        
        protected global::System.Web.UI.WebControls.Button btnContinue;
        
        protected global::System.Web.UI.WebControls.Button btnCancle;
        
        protected global::GroceryStore.Cart.Login LoginModel;
    }
}

namespace GroceryStore
{
    public partial class BasketMaster
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblPinOffer;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loginBO;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loginDropDown;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loginSignup;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected global::System.Web.UI.WebControls.TextBox txtPin1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Button btnBPincode;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator rexNumber;
        protected global::System.Web.UI.WebControls.Label ItemsNo;
        protected global::System.Web.UI.WebControls.Button btncheckout;
    }
}

namespace GroceryStore.Customer
{
    public partial class ForgetPassword
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl login2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loggedinLI;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lisignup;
        protected global::System.Web.UI.WebControls.TextBox txtemail;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}

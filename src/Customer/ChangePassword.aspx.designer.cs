namespace GroceryStore.Customer
{
    public partial class ChangePassword
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl msgDiv;
        protected global::System.Web.UI.WebControls.Label lblMSG;
        protected global::System.Web.UI.WebControls.TextBox txtold;
        protected global::System.Web.UI.WebControls.TextBox txtNewPwd;
    }
}

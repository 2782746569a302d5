namespace GroceryStore.Cart
{
    public partial class ConfirmOrder
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl confirmDiv;
        protected global::System.Web.UI.WebControls.Label lblstatus;
        protected global::System.Web.UI.WebControls.Label lblOrderDate;
        protected global::System.Web.UI.WebControls.Label Amount;
        protected global::System.Web.UI.WebControls.Label lblContact;
        protected global::System.Web.UI.WebControls.Label lblbank;
        protected global::System.Web.UI.WebControls.Label lblmsg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl AfterHideConfirm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Subscriptonalert;
    }
}

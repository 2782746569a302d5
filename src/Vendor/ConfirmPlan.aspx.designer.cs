namespace GroceryStore.Vendor
{
    public partial class ConfirmPlan
    {
        protected global::System.Web.UI.WebControls.Label lblstatus;
        protected global::System.Web.UI.WebControls.Label lblOrderDate;
        protected global::System.Web.UI.WebControls.Label Amount;
        protected global::System.Web.UI.WebControls.Label lblContact;
        protected global::System.Web.UI.WebControls.Label lblbank;
        protected global::System.Web.UI.WebControls.Label lblmsg;
    }
}

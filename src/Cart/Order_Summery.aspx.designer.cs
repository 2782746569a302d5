namespace GroceryStore.Cart
{
    public partial class Order_Summery
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName;
        protected global::System.Web.UI.WebControls.GridView GVfinal;
        protected global::System.Web.UI.WebControls.Repeater AddressRpt;
        protected global::System.Web.UI.WebControls.Button btnConfirmOrder;
    }
}

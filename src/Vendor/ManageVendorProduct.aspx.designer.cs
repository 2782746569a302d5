namespace GroceryStore.Vendor
{
    public partial class ManageVendorProduct
    {
        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.GridView Gv1;
        protected global::System.Web.UI.WebControls.Panel P1;
        protected global::System.Web.UI.WebControls.TextBox txtProductid;
        protected global::System.Web.UI.WebControls.TextBox txtproductname;
        protected global::System.Web.UI.WebControls.TextBox txtMRP;
        protected global::System.Web.UI.WebControls.TextBox txtdiscount;
        protected global::System.Web.UI.WebControls.TextBox txtSelling_price;
        protected global::System.Web.UI.WebControls.TextBox txtcomment;
        protected global::System.Web.UI.WebControls.Button Sbumit;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.LinkButton lnkFake;
        protected global::AjaxControlToolkit.ModalPopupExtender popup;
    }
}

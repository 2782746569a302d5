namespace GroceryStore.Vendor
{
    public partial class AddVendorProduct
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
        protected global::System.Web.UI.WebControls.DropDownList ddlSubCategory;
        protected global::System.Web.UI.WebControls.DropDownList ddlChildCategory;
        protected global::System.Web.UI.WebControls.GridView gvAddVenPro;
        protected global::System.Web.UI.WebControls.Button btnaddVproduct;
    }
}

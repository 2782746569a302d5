namespace GroceryStore.Vendor
{
    public partial class CreateBasketOffer
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
        protected global::System.Web.UI.WebControls.DropDownList ddlSubCategory;
        protected global::System.Web.UI.WebControls.DropDownList ddlChildCategory;
        protected global::System.Web.UI.WebControls.ListView ListViewBasketOffer;
        protected global::System.Web.UI.WebControls.TextBox txtdiscout;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblnetBasketAmount;
        protected global::System.Web.UI.WebControls.TextBox txtBasketName;
        protected global::System.Web.UI.WebControls.Button btncreatebasket;
        protected global::System.Web.UI.WebControls.HiddenField HFDiscount;
        protected global::System.Web.UI.WebControls.HiddenField HFTotal;
    }
}

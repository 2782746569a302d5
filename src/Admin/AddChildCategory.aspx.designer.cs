namespace GroceryStore.Admin
{
    public partial class AddChildCategory
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.DropDownList ddlPCat;
        protected global::System.Web.UI.WebControls.DropDownList ddlChildCat;
        protected global::System.Web.UI.WebControls.CheckBox chkStatus;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.DropDownList ddlChildCategory;
        protected global::System.Web.UI.WebControls.GridView GVChildCategory;
    }
}

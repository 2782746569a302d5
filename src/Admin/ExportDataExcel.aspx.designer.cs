namespace GroceryStore.Admin
{
    public partial class ExportDataExcel
    {
        protected global::System.Web.UI.WebControls.Button btnExport;
    }
}

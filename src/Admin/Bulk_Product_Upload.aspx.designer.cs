namespace GroceryStore.Admin
{
    public partial class BulkProductUpload
    {
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.FileUpload bulkuploadexcel;
        protected global::System.Web.UI.WebControls.Button btnuploadexcel;
        protected global::System.Web.UI.WebControls.Label lblMessage;
    }
}

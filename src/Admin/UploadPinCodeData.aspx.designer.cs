namespace GroceryStore.Admin {
    
    
    public partial class UploadPinCodeData {
        
        protected global::System.Web.UI.WebControls.Panel Panel1;
        
        protected global::System.Web.UI.WebControls.FileUpload bulkuploadPincodeexcel;
        
        protected global::System.Web.UI.WebControls.Button btnuploadPincodeExcel;
        
        protected global::System.Web.UI.WebControls.Label lblMessage;
    }
}

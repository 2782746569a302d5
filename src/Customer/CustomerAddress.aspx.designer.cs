namespace GroceryStore.Customer
{
    public partial class CustomerAddress
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName;
        protected global::System.Web.UI.HtmlControls.HtmlForm alladdress;
        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName1;
        protected global::System.Web.UI.WebControls.ListView listViewAddress1;
        protected global::System.Web.UI.WebControls.LinkButton lnkFake;
        protected global::AjaxControlToolkit.ModalPopupExtender MPEUpdate;
        protected global::System.Web.UI.WebControls.Panel pnlPopupaddress;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtnickname;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtaddress01;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtaddress02;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtaddress03;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtcityedit;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtStateEdit;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtPincodeEdit;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtCountryEdit;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnClose;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl add_Address_Panel;
        protected global::System.Web.UI.HtmlControls.HtmlInputText AddType;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAddress1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAddress2;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAddress3;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtcity;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtZip;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtState;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtCountry;
        protected global::System.Web.UI.WebControls.Button btnaddnewadd;
    }
}

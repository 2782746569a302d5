namespace GroceryStore
{
    public partial class SiteMaster
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl logonHeader;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.WebControls.TextBox txtsearch;
        protected global::System.Web.UI.WebControls.Button btnsearch;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Pin;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl login2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loggedinLI;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
        protected global::System.Web.UI.WebControls.ListView PanelCatList;
        protected global::System.Web.UI.WebControls.TextBox txtpin;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Button btnPincode;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator rexNumber;
        protected global::System.Web.UI.WebControls.HiddenField hdnProcess;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    }
}

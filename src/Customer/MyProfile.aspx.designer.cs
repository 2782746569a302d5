namespace GroceryStore.Customer
{
    public partial class MyProfile
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUserName1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblname;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblemail;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblphone;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblNickName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblAddress1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblAddress2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblAddress3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblAddress4;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtFirstName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtLastName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtemail;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtmobile1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtmobile2;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAddtype;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAddress1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAddress2;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAddress3;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtcity;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtState;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtZip;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtCountry;
    }
}

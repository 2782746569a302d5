namespace GroceryStore.Product
{
    public partial class Category
    {
        protected menu Menu1;

        protected global::System.Web.UI.WebControls.Button btnReset11;

        protected global::System.Web.UI.WebControls.BulletedList blPriceRange;

        protected global::System.Web.UI.WebControls.Button btnbrand11;

        protected global::System.Web.UI.WebControls.RadioButtonList RDList;

        protected global::System.Web.UI.WebControls.ListView listViewCategory;
    }
}

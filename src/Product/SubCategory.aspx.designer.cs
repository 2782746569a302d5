namespace GroceryStore.Product
{
    public partial class SubCategory
    {
        protected menu Menu1;
        protected global::System.Web.UI.WebControls.Button btnReset;
        protected global::System.Web.UI.WebControls.BulletedList blPriceRange;
        protected global::System.Web.UI.WebControls.Button Resetbtn;
        protected global::System.Web.UI.WebControls.RadioButtonList RDListSB;
        protected global::System.Web.UI.WebControls.ListView listViewSubCategory;
    }
}

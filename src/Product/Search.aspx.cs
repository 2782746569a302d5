/*
 * Product search results page. Page_Load takes the pincode from the "Pincodecookie" cookie or from
 * the master page's txtpin1 box and makes sure the session holds a ShoppingCartModel. It then
 * calls GroceryListView, which searches with the first query string value and the pincode and
 * binds the results to listViewSearch.
 */
namespace GroceryStore.Product
{
    using System;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using GroceryStore.Common;
    using GroceryStorebll;

    public class Search : System.Web.UI.Page
    {
        /// <summary>
        /// Pincode used by GroceryListView; it stays empty when neither the cookie nor the master
        /// page box supplies one.
        /// </summary>
        private string pin = string.Empty;
        protected global::System.Web.UI.WebControls.ListView listViewSearch;
        private SqlConnection conn = Connection.dbconnection();
        protected int Id;
        protected int subId;
        protected int min;
        protected int max;
        protected void Page_Load(object sender, EventArgs e)
        {

            // A multi-value cookie's Value is its whole subkey string, so this only checks that
            // the cookie is not empty; reading the "Pincode" subkey still throws if that subkey is
            // absent.
            if (Request.Cookies["Pincodecookie"] != null && !string.IsNullOrEmpty(Request.Cookies["Pincodecookie"].Value))
            {
                pin = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
            }
            // If the master page has no txtpin1 control, the cast yields null and the Text read
            // below throws.
            TextBox txtpincode = (TextBox)this.Page.Master.FindControl("txtpin1");

            if (!IsPostBack)
            {
                if (Request.Cookies["Pincodecookie"] != null && !string.IsNullOrEmpty(Request.Cookies["Pincodecookie"].Value))
                {
                    pin = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
                    GroceryListView();
                }



            }

            // A typed pincode overrides the cookie for this request: it is written into the
            // request's cookie collection and read straight back into pin.
            if (txtpincode.Text != "")
            {
                Request.Cookies.Set(new HttpCookie("Pincodecookie") { ["Pincode"] = txtpincode.Text });
                pin = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
                GroceryListView();
            }
            // Creates the cart model once per session and keeps it for later requests.
            if (Session["ShoppingCart"] == null)
            {
                Session["ShoppingCart"] = new ShoppingCartModel();
            }
            // Runs at the end of every load, so the list is bound with the final pin even when an
            // earlier call in this method already bound it.
            GroceryListView();
        }

        private void GroceryListView()
        {
            try
            {
                min = 5;
                max = 10000;

                Utility.ProcStatus getResult = new Utility.ProcStatus();

                // Takes the first query string value, whatever its name. With no query string the
                // index throws, and the catch redirects with XX10.
                String searchkey = Request.QueryString[0].ToString();

                // With a pincode, rows are bound only when there are some; without one, the same
                // search runs with the empty pin and binds whenever the status is nonzero.
                if (!string.IsNullOrEmpty(pin))
                {

                    getResult = ManageProductbll.searchProductbll(searchkey, pin, conn);
                    if (getResult.status != 0)
                    {

                        if (getResult.dsReturnEntity.Tables[0].Rows.Count > 0)
                        {
                            listViewSearch.DataSource = getResult.dsReturnEntity.Tables[0];
                            listViewSearch.DataBind();
                        }
                        else
                        {
                        }
                    }
                }
                else
                {
                    getResult = ManageProductbll.searchProductbll(searchkey, pin, conn);
                    if (getResult.status != 0)
                    {
                        listViewSearch.DataSource = getResult.dsReturnEntity.Tables[0];
                        listViewSearch.DataBind();
                    }
                }
            }
            catch (Exception ex)
            {
                TellavanError.SendExcepToDB(ex, "GroceryListView", 0, 0, 0);
                Response.Redirect("Error.aspx?code=XX10");
            }
        }


    }
}

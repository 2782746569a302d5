/*
 * Shows a category's products filtered by the visitor's pincode, with price-range and brand
 * filters on top. The pincode comes from the Pincodecookie cookie or from a text box on the master
 * page and is held in the pin field for one request. Page_Load sets pin before any postback
 * handler reads it. Every load path takes the category id from the query string, calls a
 * product-loading method of ManageProductbll and binds table 0 of the returned data set to
 * listViewCategory. When a handler's try block fails, it logs through TellavanError and redirects
 * to an error page with its own code.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;



namespace GroceryStore.Product
{
    public partial class Category : System.Web.UI.Page
    {
        /// <summary>
        /// Passed to every business-layer call below; like the other fields, it is set again on
        /// each request because the page object is rebuilt per request.
        /// </summary>
        SqlConnection conn = Connection.dbconnection();
        string pin = string.Empty;
        /// <summary>
        /// Default price bounds sent with pincode queries. Field initializers run on every request,
        /// so a range chosen in blPriceRange_Click is not carried into later postbacks.
        /// </summary>
        protected int min = 5;
        protected int max = 10000;
        protected int Id;
        protected int subId;
        /// <summary>
        /// Typed access to the master page; the cast throws InvalidCastException if the page runs
        /// under a different master.
        /// </summary>
        public new ProductMasterPage Master
        {
            get { return (ProductMasterPage)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            // The cookie's value is checked before the Pincode subkey is read, so an absent cookie
            // is skipped. This runs on every request, postbacks included, so the handlers below
            // see pin.
            if (Request.Cookies["Pincodecookie"] != null && !string.IsNullOrEmpty(Request.Cookies["Pincodecookie"].Value))
            {
                pin = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
               
            }

            // The master page must contain a TextBox with this ID; otherwise txtPincode is null
            // and the Text check below throws.
            TextBox txtPincode = (TextBox)this.Page.Master.FindControl("txtpin1");
            
            if (!IsPostBack)
            {

                // Creates the cart object on the first GET of a session, so later code that reads
                // this session entry finds one.
                if (Session["ShoppingCart"] == null)
                {
                    Session["ShoppingCart"] = new GroceryStore.Common.ShoppingCartModel();
                }

                if (Request.Cookies["Pincodecookie"] != null && !string.IsNullOrEmpty(Request.Cookies["Pincodecookie"].Value))
                {
                    pin = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
                    GroceryListView();
                   
                }


            }


            // A typed pincode takes priority over the cookie. It replaces the Pincodecookie entry
            // in the request's cookie collection, is read back into pin, and the list is reloaded.
            // On a postback this runs before the clicked control's handler, which may then bind
            // again.
            if (txtPincode.Text != "")
            {

                Request.Cookies.Set(new HttpCookie("Pincodecookie") { ["Pincode"] = txtPincode.Text });
                pin = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
                GroceryListView();
            }


        }



        /// <summary>
        /// Loads the pincode listing without a price filter. pin must be non-empty or nothing is
        /// bound. The range is reset to 5..10000, table 0 fills the list and, when table 2 has
        /// rows, its Manufacturer column fills the brand radio list.
        /// </summary>
        private void GroceryListView()
        {
            try
            {

                Utility.ProcStatus status = new Utility.ProcStatus();
                // Throws when the id parameter is missing, is not numeric or lies outside
                // -32768..32767; the catch below then logs the exception and redirects.
                int Id = Convert.ToInt16(Request.QueryString["id"].ToString());
                int subid = 0;
                int subCatId = 0;
                if (!string.IsNullOrEmpty(pin))
                {

                    min = 5;
                    max = 10000;
                    status = GroceryStorebll.ManageProductbll.loadProductByPincodebal(Id, subid, subCatId, pin, min, max, conn);
                    if (status.status != 0)
                    {
                        listViewCategory.DataSource = status.dsReturnEntity.Tables[0];
                        listViewCategory.DataBind();
                        if (status.dsReturnEntity.Tables[2].Rows.Count > 0)
                        {
                            RDList.DataSource = status.dsReturnEntity.Tables[2];
                            RDList.DataTextField = "Manufacturer";
                            RDList.DataValueField = "Manufacturer";
                            RDList.DataBind();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TellavanError.SendExcepToDB(ex, "GroceryListView", 0, 0, 0);
                Response.Redirect("Error.aspx?code=XX08");
            }
        }



        public void GetProductInList()
        {


        }




        protected void listViewCategory_ItemDataBound(object sender, ListViewItemEventArgs e)
        {


        }
        /// <summary>
        /// Returns the path from the last 'ProductImages' occurrence up to the first '^'. For
        /// example, 'up/ProductImages/a.jpg^b.jpg' gives 'ProductImages/a.jpg'. Null or empty input
        /// returns null, and a value without 'ProductImages' passes -1 to Substring, which throws.
        /// </summary>
        protected string FormatImageUrl(string Images)
        {
            if (Images != null && Images.Length > 0)
            {
                string strimg1 = Images.Substring(Images.LastIndexOf("ProductImages"));
                string[] singleimg = strimg1.Split('^');
                return singleimg[0];
            }
            return null;


        }

        /// <summary>
        /// Clears the brand choice so only the price filter applies, parses the clicked item's
        /// value into min and max, then reloads with the pincode query. If that query returns
        /// status 0, it falls back to the plain category query.
        /// </summary>
        protected void blPriceRange_Click(object sender, BulletedListEventArgs e)
        {

            RDList.ClearSelection();
            string priceRange = blPriceRange.Items[e.Index].Value;
            // This label needs its own case: splitting it would strip 'Less than' and 'Rs.' and
            // leave only '50', which the general path would treat as a minimum.
            if (priceRange == "Less than Rs.50")
            {
                min = 0;
                max = 50;
            }
            else
            {
                string[] separators = { "=", ">", "<", " ", "Rs.", "to", "Less than" };
                // Separators are removed and empty pieces dropped. For example, 'Rs.50 to Rs.100'
                // yields ['50','100'], so min is 50 and max is 100; '>Rs.500' yields ['500'], so
                // min is 500 and max takes the default 10000. These conversions run before the
                // try, so a piece that is not a number within Int16 range throws out of the
                // handler.
                string[] valuesarr = priceRange.Split(separators, StringSplitOptions.RemoveEmptyEntries);

                min = Convert.ToInt16(valuesarr[0].ToString());
                if (valuesarr.Length > 0)
                {
                    if (valuesarr.Length > 1 && valuesarr[1] != null)
                    {
                        max = Convert.ToInt16(valuesarr[1].ToString());
                    }
                    else
                    {
                        max = 10000;
                    }
                }

            }
            try
            {
                Utility.ProcStatus status = new Utility.ProcStatus();


                int Id = Convert.ToInt16(Request.QueryString["id"].ToString());
                int subid = 0;
                int subCatId = 0;
                // Without a pincode, neither query runs and the list is not rebound.
                if (!string.IsNullOrEmpty(pin))
                {
                    status = GroceryStorebll.ManageProductbll.loadProductByPincodebal(Id, subid, subCatId, pin, min, max, conn);
                    if (status.status != 0)
                    {
                        listViewCategory.DataSource = status.dsReturnEntity.Tables[0];
                        listViewCategory.DataBind();
                    }
                    else
                    {
                        status = GroceryStorebll.ManageProductbll.loadProductByCategorybal(Id, subid, subCatId,conn);
                        if (status.status != 0)
                        {
                            listViewCategory.DataSource = status.dsReturnEntity.Tables[0];
                            listViewCategory.DataBind();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TellavanError.SendExcepToDB(ex, "blPriceRange", 0, 0, 0);
                Response.Redirect("../Error.aspx?code=XX09");
            }

        }




        /// <summary>
        /// Filters by the selected brand within min..max, which hold the 5 and 10000 defaults on
        /// this request. Without a pincode it shows the whole category instead, and an empty
        /// selection falls back to GroceryListView.
        /// </summary>
        protected void RDList_SelectedIndexChanged(object sender, EventArgs e)
        {
            string brand = RDList.SelectedValue;
          if(brand!="")
            {
            
            try
            {
                Utility.ProcStatus status = new Utility.ProcStatus();
                int Id = Convert.ToInt16(Request.QueryString["id"].ToString());
                int subid = 0;
                int subCatId = 0;
                if (!string.IsNullOrEmpty(pin))
                {
                    status = GroceryStorebll.ManageProductbll.loadProductByBrandnamebal(Id, subid, subCatId, pin, min, max, brand, conn);
                    if (status.status != 0)
                    {
                        listViewCategory.DataSource = status.dsReturnEntity.Tables[0];
                        listViewCategory.DataBind();


                    }
                }
                else
                {
                    status = GroceryStorebll.ManageProductbll.loadProductByCategorybal(Id, subid, subCatId,conn);
                    if (status.status != 0)
                    {
                        listViewCategory.DataSource = status.dsReturnEntity.Tables[0];
                        listViewCategory.DataBind();
                    }

                }

            }
            catch (Exception ex)
            {
                TellavanError.SendExcepToDB(ex, "CategoryPage-RDList_SelectedIndexChanged", 0, 0, 0);
                Response.Redirect("Error.aspx?code=XX13");
            }
        }
            else
            {
                GroceryListView();
            }
        
        }

        /// <summary>
        /// Reloads the default pincode listing, which drops any price range for this request.
        /// </summary>
        protected void btnReset11_Click(object sender, EventArgs e)
        {
            GroceryListView();
        }
        /// <summary>
        /// Clears the brand selection before reloading, so no brand appears chosen in the freshly
        /// bound list.
        /// </summary>
        protected void btnbrand11_Click(object sender, EventArgs e)
        {

            RDList.ClearSelection();

            GroceryListView();


        }



    }



}

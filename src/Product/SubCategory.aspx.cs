/*
 * Lists the products of a category and subcategory for the shopper's pincode, with price-range and
 * brand filters. Page_Load takes the pincode from the Pincodecookie cookie or from the master
 * page's txtpin1 box and then calls GroceryListView, which binds products and fills the brand
 * radio list. blPriceRange_Click reloads with the chosen price bounds,
 * RDListSB_SelectedIndexChanged reloads for a brand, and the reset buttons fall back to the
 * default listing. Every load reads the id and sid query-string values and needs a non-empty pin
 * to show products.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Utility;

namespace GroceryStore.Product
{
    public partial class SubCategory : System.Web.UI.Page
    {
        SqlConnection conn = Connection.dbconnection();
        protected int Id;
        protected int subId;
        /// <summary>
        /// Filled from the cookie or text box on each request; while empty, the pin-based loads are
        /// skipped.
        /// </summary>
        string pin = string.Empty;
        /// <summary>
        /// Default price bounds; each request gets a new page instance, so they are back to 5 and
        /// 10000 unless set earlier in the same request.
        /// </summary>
        protected int min = 5;
        protected int max = 10000;
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Request.Cookies["Pincodecookie"] != null && !string.IsNullOrEmpty(Request.Cookies["Pincodecookie"]["Pincode"].ToString()))
            {
                pin = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
            }
            else
            { }
            // The pincode box lives on the master page, so it is found through Page.Master.
            TextBox pincode = (TextBox)this.Page.Master.FindControl("txtpin1");
            if (!IsPostBack)
            {
                // Creates an empty cart on first visit so later pages find a ShoppingCart in
                // session.
                if (Session["ShoppingCart"] == null)
                {
                    Session["ShoppingCart"] = new Common.ShoppingCartModel();
                }

                if (Request.Cookies["Pincodecookie"] != null && !string.IsNullOrEmpty(Request.Cookies["Pincodecookie"].Value))
                {
                    pin = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
                    GroceryListView();
                }
            }
            // This check runs on postbacks too, so a pincode typed in the box replaces the
            // cookie's value for the rest of this request and reloads the list.
            if (pincode.Text != "")
            {
                Request.Cookies.Set(new HttpCookie("Pincodecookie") { ["Pincode"] = pincode.Text });
                pin = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
                GroceryListView();
            }
            else
            { }

        }
        private void GroceryListView()
        {
            try
            {
                ProcStatus procobj = new ProcStatus();
                // Query values are parsed as Int16; a missing, non-numeric or too large id throws
                // and ends in the catch's error redirect.
                int id = Convert.ToInt16(Request.QueryString["id"].ToString());
                int sid = Convert.ToInt16(Request.QueryString["sid"].ToString());

                int childCatId = 0;
                if (!string.IsNullOrEmpty(pin))
                {
                    // The first load always uses the fixed range 5 to 10000, not the min and max
                    // fields.
                    int start = 5;
                    int end = 10000;
                    procobj = GroceryStorebll.ManageProductbll.loadProductByPincodebal(id, sid, childCatId, pin, start, end, conn);

                    if (procobj.status != 0)
                    {
                        listViewSubCategory.DataSource = procobj.dsReturnEntity.Tables[0];
                        listViewSubCategory.DataBind();

                        // Table 0 holds the products and table 2 the manufacturers; the brand list
                        // is bound only when table 2 has rows.
                        if (procobj.dsReturnEntity.Tables[2].Rows.Count > 0)
                        {

                            RDListSB.DataSource = procobj.dsReturnEntity.Tables[2];
                            // Text and value are both the manufacturer, so SelectedValue is the
                            // brand name used by the brand filter.
                            RDListSB.DataTextField = "Manufacturer";
                            RDListSB.DataValueField = "Manufacturer";
                            RDListSB.DataBind();

                        }

                    }
                    else
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                TellavanError.SendExcepToDB(ex, "GroceryListView");
                Response.Redirect("Error.aspx?code=XX08");
            }
        }
        /// <summary>
        /// Cuts the path down to the part from the last ProductImages and keeps the text before the
        /// first ^, so a value such as x/ProductImages/a.jpg^b.jpg gives ProductImages/a.jpg; the
        /// string must contain ProductImages, since LastIndexOf otherwise returns -1 and Substring
        /// throws.
        /// </summary>
        protected string FormatImageUrl(string Images)
        {
            if (Images != null && Images.Length > 0)
            {

                string imagePath = Images.Substring(Images.LastIndexOf("ProductImages"));
                string[] fname = imagePath.Split('^');
                return fname[0];
            }
            return null;

        }
        protected void blPriceRange_Click(object sender, BulletedListEventArgs e)
        {
            string values = blPriceRange.Items[e.Index].Value;
            // Needs its own case: splitting this label removes Less than and Rs., leaving only 50,
            // which would become the minimum with no maximum.
            if (values == "Less than Rs.50")
            {
                min = 0;
                max = 50;
            }
            else
            {
                string[] separators = new string[] { "=", ">", "<", " ", "Rs.", "to", "Less than" };
                // Splitting a value such as Rs.50 to Rs.100 on these separators with empty entries
                // removed gives 50 and 100; a single number gives only a minimum, and max becomes
                // 10000.
                string[] result = values.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                min = Convert.ToInt16(result[0].ToString());
                if (result.Length > 0)
                {
                    if (result.Length > 1 && result[1] != null)
                    {
                        max = Convert.ToInt16(result[1].ToString());

                    }
                    else
                    {
                        max = 10000;
                    }
                }
                else
                { }

            }
            try
            {
                ProcStatus procobj = new ProcStatus();
                int id = Convert.ToInt16(Request.QueryString["id"].ToString());
                int sid = Convert.ToInt16(Request.QueryString["sid"].ToString());
                int childCatId = 0;
                if (!string.IsNullOrEmpty(pin))
                {
                    // Only the price bounds change here; the brand list is not rebound and no
                    // brand is applied.
                    procobj = GroceryStorebll.ManageProductbll.loadProductByPincodebal(id, sid, childCatId, pin, min, max, conn);

                    if (procobj.status != 0)
                    {
                        listViewSubCategory.DataSource = procobj.dsReturnEntity.Tables[0];
                        listViewSubCategory.DataBind();
                    }
                    else
                    { }
                }
                else
                { }
            }
            catch (Exception ex)
            {
                TellavanError.SendExcepToDB(ex, "blPriceRange");
                Response.Redirect("Error.aspx?code=XX09");
            }
        }

        /// <summary>
        /// Reloads with the default range and leaves any brand selection in place.
        /// </summary>
        protected void btnReset_Click(object sender, EventArgs e)
        {
            GroceryListView();
        }
        protected void RDListSB_SelectedIndexChanged(object sender, EventArgs e)
        {
            string Brandname = RDListSB.SelectedValue;
            // An empty selection falls back to the default listing.
            if (Brandname == "")
            {
                GroceryListView();
            }
            else
            {
                try
                {
                    ProcStatus procobj = new ProcStatus();
                    int id = Convert.ToInt16(Request.QueryString["id"].ToString());
                    int sid = Convert.ToInt16(Request.QueryString["sid"].ToString());
                    int childCatId = 0;
                    if (!string.IsNullOrEmpty(pin))
                    {
                        // Uses the min and max fields as they stand in this request, so a price
                        // range chosen in an earlier postback is not carried over.
                        procobj = GroceryStorebll.ManageProductbll.loadProductByBrandnamebal(id, sid, childCatId, pin, min, max, Brandname, conn);
                        if (procobj.status != 0)
                        {
                            listViewSubCategory.DataSource = procobj.dsReturnEntity.Tables[0];
                            listViewSubCategory.DataBind();
                        }
                        else
                        {

                        }
                    }
                    else
                    {
                        // Without a pincode, the list falls back to the plain category listing,
                        // which takes no price or brand.
                        procobj = GroceryStorebll.ManageProductbll.loadProductByCategorybal(id, sid, childCatId, conn);
                        if (procobj.status != 0)
                        {
                            listViewSubCategory.DataSource = procobj.dsReturnEntity.Tables[0];
                            listViewSubCategory.DataBind();
                        }
                        else
                        {

                        }

                    }
                }
                catch (Exception ex)
                {
                    TellavanError.SendExcepToDB(ex, "RDListSB_SelectedIndexChanged");
                    Response.Redirect("Error.aspx?code=XX13");
                }
            }
        }
        protected void Resetbtn_Click(object sender, EventArgs e)
        {
            // Clears the brand choice first so the reloaded list and the radio list agree.
            RDListSB.ClearSelection();
            GroceryListView();
        }


    }
}

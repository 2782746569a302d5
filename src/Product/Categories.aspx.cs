/*
 * Lists the products of the category path given by the id, sid and ssid query values, limited to
 * the delivery pin code. The pin comes from the Pincodecookie cookie or, when filled, the master
 * page's txtpin1 box. GroceryListView loads products with the default 5 to 10000 price range and
 * fills the brand list. The price bullets and brand radio list reload the same list with a chosen
 * range or brand. A new page instance serves each request, so min, max and pin start over on every
 * postback and are rebuilt from the cookie, box or clicked item.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GroceryStore.Product
{
 public partial class Categories : System.Web.UI.Page
 {
     System.Data.SqlClient.SqlConnection conn = Connection.dbconnection();
     protected int Id;
     protected int subId;
     /// <summary>
     /// Default price range in rupees; a brand postback never sets them, so the brand filter always
     /// runs with these values.
     /// </summary>
     protected int min = 5;
     protected int max = 10000;
     string pin = string.Empty;

     protected void Page_Load(object sender, EventArgs e)
     {
         // The pin is read before the postback check so every event handler below can use it.
         if (Request.Cookies["Pincodecookie"] != null && !string.IsNullOrEmpty(Request.Cookies["Pincodecookie"]["Pincode"].ToString()))
         {
             pin = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
         }
         else
         {
         }
         TextBox txtPin = (TextBox)this.Page.Master.FindControl("txtpin1");

         if (!IsPostBack)
         {
             // Creates the session cart on first visit so a cart model exists from then on.
             if (Session["ShoppingCart"] == null)
             {
                 Session["ShoppingCart"] = new Common.ShoppingCartModel();
             }

             if (Request.Cookies["Pincodecookie"] != null && !string.IsNullOrEmpty(Request.Cookies["Pincodecookie"]["Pincode"].ToString()))
             {
                 pin = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
                 GroceryListView();
             }
         }
         // A value in the master page box overrides the cookie pin for this request and reloads
         // the list; a postback event handler runs after Page_Load and may rebind again.
         if (txtPin.Text != "")
         {
             Request.Cookies.Set(new HttpCookie("Pincodecookie") { ["Pincode"] = txtPin.Text });
             pin = Request.Cookies["Pincodecookie"]["Pincode"].ToString();
             GroceryListView();
         }
     }

     private void GroceryListView()
     {
         try
         {
             Utility.ProcStatus status = new Utility.ProcStatus();
             // Each query value is parsed as Int16 and must lie within -32768 to 32767; a missing
             // value throws and leads to the error page.
             int topMenu = Convert.ToInt16(Request.QueryString["id"].ToString());
             int subMenu = Convert.ToInt16(Request.QueryString["sid"].ToString());
             int subMenu1 = Convert.ToInt16(Request.QueryString["ssid"].ToString());

             // Without a pin nothing is bound, so the list stays empty until a pin is known.
             if (!string.IsNullOrEmpty(pin))
             {
                 min = 5;
                 max = 10000;
                 status = GroceryStorebll.ManageProductbll.loadProductByPincodebal(topMenu, subMenu, subMenu1, pin, min, max, conn);

                 if (status.status != 0)
                 {
                     listViewCategories.DataSource = status.dsReturnEntity.Tables[0];
                     listViewCategories.DataBind();
                     
                     // Table 0 holds the products and table 2 the manufacturers, so the result
                     // must carry at least three tables.
                     if (status.dsReturnEntity.Tables[2].Rows.Count>0)
                    {
                         RDList3.DataSource = status.dsReturnEntity.Tables[2];
                         RDList3.DataTextField = "Manufacturer";
                         RDList3.DataValueField = "Manufacturer";
                         RDList3.DataBind();
                     }
                 }
             }
             else
             {
             }
         }
         catch (Exception ex)
         {
             TellavanError.SendExcepToDB(ex, "GroceryListView");
             Response.Redirect("Error.aspx?code=XX08");
         }
     }

     /// <summary>
     /// Returns the path unchanged when it has text, and null for null or empty input.
     /// </summary>
     protected string FormatImageUrl(string Images)
     {
         if (Images != null && Images.Length > 0)
         {
             return Images;
         }
         else
             return null;
     }
     protected void blPriceRange_Click(object sender, BulletedListEventArgs e)
     { 
         string item = blPriceRange1.Items[e.Index].Value; 
         

         // This entry is matched as exact text and maps to the range 0 to 50.
         if (item == "Less than Rs.50")
         {
             min = 0;
             max = 50;
         }
         else
         {
             string[] delimiters = { "=", ">", "<"," ", "Rs.", "to","Less than" };
             // Splitting on the symbols, spaces, "Rs.", "to" and "Less than" leaves only numbers:
             // "Rs.100 to Rs.200" yields 100 and 200, while "> Rs.500" yields just 500, so max
             // falls back to 10000.
             string[] parts = item.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
             // Bounds are parsed as Int16, so neither may exceed 32767.
             min = Convert.ToInt16(parts[0].ToString());
             if (parts.Length>0)
             {
                 if (parts.Length > 1 && parts[1]!=null)
                 {
                     max = Convert.ToInt16(parts[1].ToString());
                 }
                 else
                 {
                  max = 10000;
                 }
             }
             else
             {

             }
         }
         try
         {
             Utility.ProcStatus status = new Utility.ProcStatus();
             int topMenu = Convert.ToInt16(Request.QueryString["id"].ToString());
             int subMenu = Convert.ToInt16(Request.QueryString["sid"].ToString());
             int subMenu1 = Convert.ToInt16(Request.QueryString["ssid"].ToString());

             // Without a pin the chosen price range is ignored and the whole category is loaded.
             if (!string.IsNullOrEmpty(pin))
             {
                 status = GroceryStorebll.ManageProductbll.loadProductByPincodebal(topMenu, subMenu, subMenu1, pin, min, max, conn);

                 if (status.status != 0)
                 {
                     listViewCategories.DataSource = status.dsReturnEntity.Tables[0];
                     listViewCategories.DataBind();
                 }
             }
             else
             {
                 status = GroceryStorebll.ManageProductbll.loadProductByCategorybal(topMenu, subMenu, subMenu1, conn);

                 if (status.status != 0)
                 {
                     listViewCategories.DataSource = status.dsReturnEntity.Tables[0];
                     listViewCategories.DataBind();
                 }
             }
         }
         catch (Exception ex)
         {
             TellavanError.SendExcepToDB(ex, "blPriceRange");
             Response.Redirect("Error.aspx?code=XX09");
         }
     }


     /// <summary>
     /// Reloads with the default 5 to 10000 range, which is what a new request starts with.
     /// </summary>
     protected void btnReset_Click(object sender, EventArgs e)
     {
         GroceryListView();

         
     }
     /// <summary>
     /// Clears the chosen brand, then reloads the list without a brand filter.
     /// </summary>
     protected void btnbrand13_Click(object sender, EventArgs e)
     {
         RDList3.ClearSelection();
         GroceryListView();
     }
     protected void RDList3_SelectedIndexChanged(object sender, EventArgs e)
     {
         string brand = RDList3.SelectedValue;

         // Choosing the empty value acts as a reset and reloads the default list.
         if (brand == "")
         {
             GroceryListView();
         }
         else
         {
             try
             {
                 Utility.ProcStatus status = new Utility.ProcStatus();
                 int topMenu = Convert.ToInt16(Request.QueryString["id"].ToString());
                 int subMenu = Convert.ToInt16(Request.QueryString["sid"].ToString());
                 int subMenu1 = Convert.ToInt16(Request.QueryString["ssid"].ToString());

                 if (!string.IsNullOrEmpty(pin))
                 {
                     // The brand query gets the default price range because this postback leaves
                     // min and max unset.
                     status = GroceryStorebll.ManageProductbll.loadProductByBrandnamebal(topMenu, subMenu, subMenu1, pin,min, max, brand, conn);

                     if (status.status != 0)
                     {
                         listViewCategories.DataSource = status.dsReturnEntity.Tables[0];
                         listViewCategories.DataBind();
                     }
                 }
                 else
                 {
                     status = GroceryStorebll.ManageProductbll.loadProductByCategorybal(topMenu, subMenu, subMenu1, conn);

                     if (status.status != 0)
                     {
                         listViewCategories.DataSource = status.dsReturnEntity.Tables[0];
                         listViewCategories.DataBind();
                     }
                 }
             }
             catch (Exception ex)
             {
                 TellavanError.SendExcepToDB(ex, "RDList3_SelectedIndexChanged");
                 Response.Redirect("Error.aspx?code=XX13");
             }
         }      
     }

 }
}

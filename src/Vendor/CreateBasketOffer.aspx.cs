/*
 * Vendor page for building a basket offer. A three-level category cascade narrows the list of the
 * vendor's products shown in ListViewBasketOffer. The basket is kept in Session["Basket"] as a
 * BasketModal; it is created on first load and replaced with an empty one after a basket is saved.
 * btncreatebasket_Click joins the basket items into "^"-terminated strings and sends them, with
 * the name, total and discounts, to CreateBasketOfferBal. Lookup errors are logged and redirect to
 * the error page, while errors during the save are rethrown.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace GroceryStore.Vendor
{
    public partial class CreateBasketOffer : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindCategory();
                // An existing basket is kept, so items gathered earlier in the session survive a
                // fresh load of this page.
                if (Session["Basket"] == null)
                    Session["Basket"] = new Common.BasketModal();
            }
        }

        /// <summary>
        /// Loads the vendor's top categories. The two lower lists get only a "--Select--" item, so
        /// each has a 0 entry before any choice.
        /// </summary>
        public void BindCategory()
        {
            SqlConnection con;
            Utility.ProcStatus product;
            GroceryStore.Common.VendorProfile vendor;
            try
            {
                con = Connection.dbconnection();
                product = new Utility.ProcStatus();
                vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                product = GroceryStorebll.manageCategorybll.findproductCategorybal(vendor.Vendorid, con);
                if (product.dsReturnEntity.Tables[0].Rows.Count > 0)
                {
                    this.ddlCategory.DataTextField = "Pro_CategorytName";
                    this.ddlCategory.DataValueField = "Pro_CatId";
                    this.ddlCategory.DataSource = product.dsReturnEntity.Tables[0];
                    this.ddlCategory.DataBind();
                    this.ddlCategory.Items.Insert(0, new ListItem("--Select--", "0"));

                    this.ddlSubCategory.Items.Insert(0, new ListItem("--Select--", "0"));
                    this.ddlChildCategory.Items.Insert(0, new ListItem("--Select--", "0"));
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Category Not Found');", true);
                }

            }
            catch (Exception ex)
            {
                vendor = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "BindCategory", 0, vendor.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }
        }

        /// <summary>
        /// Binds the second-level list for the chosen top category. With the top list at 0 nothing
        /// changes, and both lower lists keep their current items.
        /// </summary>
        protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            SqlConnection con;
            Utility.ProcStatus product;
            GroceryStore.Common.VendorProfile vendor;
            try
            {
                con = Connection.dbconnection();
                this.ddlSubCategory.ClearSelection();
                this.ddlChildCategory.ClearSelection();
                product = new Utility.ProcStatus();
                vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                int ParentCatId = Convert.ToInt32(ddlCategory.SelectedItem.Value.ToString());
                if (ParentCatId != 0)
                {
                    product = GroceryStorebll.manageCategorybll.findSubproductCategorybal(ParentCatId, con);
                    if (product.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        this.ddlSubCategory.DataTextField = "Sub_Pro_CategorytName";
                        this.ddlSubCategory.DataValueField = "Sub_Pro_CatId";
                        this.ddlSubCategory.DataSource = product.dsReturnEntity.Tables[0];
                        // DataBind replaces the old second-level items, so no separate Clear is
                        // needed before "--Select--" is inserted at index 0.
                        this.ddlSubCategory.DataBind();
                        ddlSubCategory.Items.Insert(0, new ListItem("--Select--", "0"));

                        // Right after the rebind, SelectedValue reports the first item,
                        // "--Select--". The third list is therefore cut back to its own
                        // "--Select--" entry, dropping children of the previous sub-category.
                        if (ddlSubCategory.SelectedValue == "0")
                        {
                            ddlChildCategory.Items.Clear();
                            this.ddlChildCategory.Items.Insert(0, new ListItem("--Select--", "0"));
                        }
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Category Not Found');", true);
                    }
                }

            }
            catch (Exception ex)
            {
                vendor = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "ddlCategory_SelectedIndexChanged", 0, vendor.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }
        }

        /// <summary>
        /// Loads third-level categories only when both upper selections are non-zero; otherwise the
        /// third list is left as it is.
        /// </summary>
        protected void ddlSubCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            SqlConnection con;
            Utility.ProcStatus product;
            GroceryStore.Common.VendorProfile vendor;
            try
            {
                con = Connection.dbconnection();
                this.ddlChildCategory.ClearSelection();
                product = new Utility.ProcStatus();
                vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                int ParentCatId = Convert.ToInt32(ddlCategory.SelectedItem.Value.ToString());
                int SubCatId = Convert.ToInt32(ddlSubCategory.SelectedItem.Value.ToString());
                if (SubCatId != 0 && ParentCatId != 0)
                {
                    product = GroceryStorebll.manageCategorybll.findChildCategorybal(ParentCatId, SubCatId, con);
                    if (product.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        this.ddlChildCategory.DataTextField = "SubSub_Pro_CategorytName";
                        this.ddlChildCategory.DataValueField = "SubSub_Pro_CatId";
                        this.ddlChildCategory.DataSource = product.dsReturnEntity.Tables[0];
                        this.ddlChildCategory.DataBind();
                        ddlChildCategory.Items.Insert(0, new ListItem("--Select--", "0"));
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Category Not Found');", true);
                    }
                }

            }
            catch (Exception ex)
            {
                vendor = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "ddlSubCategory_SelectedIndexChanged", 0, vendor.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }
        }

        protected void ddlChildCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindListview();
        }

        /// <summary>
        /// Lists the vendor's products for the three selected ids. An empty result binds null, so
        /// products from the previous choice disappear.
        /// </summary>
        private void BindListview()
        {
            SqlConnection conn;
            int parentId, sutcatID, subsubcatID;
            Utility.ProcStatus product;
            GroceryStore.Common.VendorProfile vendor;
            try
            {
                conn = Connection.dbconnection();
                parentId = Convert.ToInt32(ddlCategory.SelectedItem.Value.ToString());
                sutcatID = Convert.ToInt32(ddlSubCategory.SelectedItem.Value.ToString());
                subsubcatID = Convert.ToInt32(ddlChildCategory.SelectedItem.Value.ToString());
                product = new Utility.ProcStatus();
                vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                product = GroceryStorebll.ManageProductbll.RetrieveAllVendorProductBal(vendor.Vendorid, parentId, sutcatID, subsubcatID, conn);
                if (product.dsReturnEntity.Tables[0].Rows.Count > 0)
                {
                    ListViewBasketOffer.DataSource = product.dsReturnEntity.Tables[0];
                    ListViewBasketOffer.DataBind();
                }
                else
                {
                    ListViewBasketOffer.DataSource = null;
                    ListViewBasketOffer.DataBind();
                }
            }
            catch (Exception ex)
            {
                vendor = new GroceryStore.Common.VendorProfile();
                TellavanError.SendExcepToDB(ex, "checkVendorSubscription", 0, vendor.Vendorid, 0);
                Response.Redirect("../Error.aspx?code=XX013");
            }
        }

        /// <summary>
        /// These fields start empty on every request, because each request gets a new page object;
        /// btncreatebasket_Click appends to them.
        /// </summary>
        string PId = string.Empty;
        string productname = string.Empty;
        string Quantity = string.Empty;
        string selling_Price = string.Empty;
        string unit_Price = string.Empty;
        string total_Price = string.Empty;
        SqlConnection conn = Connection.dbconnection();
        /// <summary>
        /// Builds parallel strings from the basket items, adding one value plus "^" per item. For
        /// two items with ProductId 3 and 7 and Quantity 2 and 1, PId becomes "3^7^" and Quantity
        /// "2^1^", and positions line up across all the strings.
        /// </summary>
        protected void btncreatebasket_Click(object sender, EventArgs e)
        {
            Common.BasketModal _basket = (Common.BasketModal)HttpContext.Current.Session["Basket"];
            List<Common.Basket> BasketItem = _basket._BasketItem;

            string discountPercent = HFDiscount.Value;
            for (int i = 0; i < BasketItem.Count; i++)
            {
                PId = PId + BasketItem[i].ProductId + "^";
                productname = productname + BasketItem[i].ProductName + "^";
                Quantity = Quantity + BasketItem[i].Quantity + "^";
                selling_Price = selling_Price + BasketItem[i].SellingPrice + "^";
                unit_Price = unit_Price + BasketItem[i].UnitPrice + "^";
            }
            // Nothing is saved while HFDiscount is empty; with items in the basket but no discount
            // value, the click does nothing.
            if (!string.IsNullOrEmpty(discountPercent))
            {
                try
                {
                    Utility.ProcStatus product = new Utility.ProcStatus();
                    GroceryStore.Common.VendorProfile vendor = (GroceryStore.Common.VendorProfile)Session["vendor"];
                    // float.Parse uses the current culture and throws on empty or non-numeric
                    // text. HFTotal and txtdiscout must therefore hold numbers whenever HFDiscount
                    // is set, and the catch below rethrows any such error.
                    product = GroceryStorebll.ManagePlanSubscriptionbll.CreateBasketOfferBal(vendor.Vendorid,
                                                    txtBasketName.Text, PId, selling_Price, Quantity, unit_Price,
                                                    float.Parse(HFTotal.Value), 
                                                    float.Parse(txtdiscout.Text.Trim()), 
                                                    float.Parse( discountPercent),
                                                    conn);
                    // On success the inputs are cleared and the session basket is replaced, so the
                    // next basket starts empty.
                    if (product.status > 0)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Basket Created Successfully');", true);
                        txtBasketName.Text = string.Empty;
                        txtdiscout.Text = string.Empty;
                        HFTotal.Value = string.Empty;
                        HFDiscount.Value = string.Empty;
                        Session["Basket"] = new Common.BasketModal();
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Basket Not Created. Try Again');", true);
                    }
                }
                catch (Exception)
                {
                    throw;
                }


            }
        }
    }
}

/*
 * Vendor page for reviewing and repricing the vendor's own products. The grid is loaded for the
 * vendor in Session["vendor"]. A row's edit link copies that row's cells into a modal popup with
 * the id, name and MRP read-only. Submit accepts the new price only when selling price plus
 * discount equals the MRP, saves it through the product data layer and reloads the grid. Failures
 * are logged and redirect to the error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Utility;
using GroceryStorebll;
using GroceryStore;
using GroceryStore.Common;
using AjaxControlToolkit;

namespace GroceryStore.Vendor
{
    public partial class ManageVendorProduct : System.Web.UI.Page
    {
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no vendor in session nothing is bound on first load.
            if (!IsPostBack && Session["vendor"] != null)
            {
                BindGrid(); 
            }
        }

        protected void BindGrid()
        {
            try
            {
                ProcStatus objProc = new ProcStatus();
                VendorProfile vendor = (VendorProfile)(Session["vendor"]);

                objProc = ManageProductbll.ManageVendorProduct(vendor.Vendorid, conn);

                if (objProc.dsReturnEntity.Tables[0].Rows.Count > 0)
                {
                    Gv1.DataSource = objProc.dsReturnEntity.Tables[0];
                    Gv1.DataBind();
                }
                else
                {
                    // Response.Write puts the alert script into the response stream ahead of the
                    // page markup.
                    Response.Write("<script>alert('No Product found')</script>");
                }
            }
            catch (Exception excp)
            {
                VendorProfile vendor = new VendorProfile();
              TellavanError.SendExcepToDB(excp,"BindGrid_MVP",0,vendor.Vendorid,0);
              Response.Redirect("../Error.aspx?code=XX13");
            }
        }

        protected void Edit(object sender, EventArgs e)
        {
            try
            {
                // The edit LinkButton sits in a cell whose parent is the GridViewRow, hence two
                // Parent steps.
                using (GridViewRow row = (GridViewRow)((LinkButton)sender).Parent.Parent)
                {
                    P1.Visible = true;
                    txtProductid.ReadOnly = true;
                    txtproductname.ReadOnly = true;
                    txtMRP.ReadOnly = true;

                    // Cells are read by position: 1 id, 2 name, 3 MRP, 4 discount, 5 selling
                    // price, 6 comment.
                    txtProductid.Text = row.Cells[1].Text;
                    txtproductname.Text = row.Cells[2].Text;
                    txtMRP.Text = row.Cells[3].Text;
                    txtdiscount.Text = row.Cells[4].Text;
                    txtSelling_price.Text = row.Cells[5].Text;
                    // An empty cell renders as "&nbsp;", so that text is replaced with "No
                    // Comment" before it is shown for editing.
                    txtcomment.Text = row.Cells[6].Text.Replace("&nbsp;", "No Comment");
                    popup.Show();

                }
            }
            catch (Exception excp)
            {
                VendorProfile vendor = new VendorProfile();
              TellavanError.SendExcepToDB(excp,"onEditMVP",0,vendor.Vendorid,0);
              Response.Redirect("../Error.aspx?code=XX13");
            }
        }

        protected void Submit(object sender, EventArgs e)
        {
            try
            {
                decimal mrp = Convert.ToDecimal(txtMRP.Text);
                decimal discount = Convert.ToDecimal(txtdiscount.Text);
                decimal selling = Convert.ToDecimal(txtSelling_price.Text);
                int productId = Convert.ToInt32(txtProductid.Text);

                // The three amounts must balance exactly, e.g. MRP 100 with discount 10 and
                // selling price 90 passes, but selling price 85 is rejected. Non-numeric text
                // throws in Convert and goes to the catch.
                if (selling + discount == mrp)
                {
                    ProcStatus objProc = new ProcStatus();
                    VendorProfile vendor = (VendorProfile)(Session["vendor"]);

                    // The original text of the selling price and discount boxes is sent, not the
                    // parsed decimals.
                    objProc = ManageProductbll.UpdateVendorProduct(vendor.Vendorid, productId, txtSelling_price.Text, txtdiscount.Text, txtcomment.Text, conn);

                    if (objProc.status != 0)
                    {
                        BindGrid();
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Please Provide a valid input');", true);
                }
            }
            catch (Exception excp)
            {
                VendorProfile vendor = new VendorProfile(); 
              TellavanError.SendExcepToDB(excp,"Submit_Vendor_Product_MVP",0,vendor.Vendorid,0);
              Response.Redirect("../Error.aspx?code=XX13");
            }
        }

        protected void OnPaging(object sender, GridViewPageEventArgs e)
        {

            // The grid's source is reloaded first because it is not kept across postbacks; the
            // second DataBind renders the new page.
            BindGrid();

            Gv1.PageIndex = e.NewPageIndex;
            Gv1.DataBind();
        }
    }
}

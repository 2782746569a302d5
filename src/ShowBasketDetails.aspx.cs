/*
 * Shows one basket offer. On first load it makes sure Session["BasketOrderCart"] exists, reads the
 * basket id from the "SolreLix" query value, and calls RetrieveBasketOfferBal. Table 1 of the
 * result goes to ListViewBasketDetails and Table 0 to ListView1.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GroceryStorebll;
using Utility;
using System.Data.SqlClient;
using System.Data;
using GroceryStore.Common;

namespace GroceryStore
{
    public partial class ShowBasketDetails : System.Web.UI.Page
    {
        SqlConnection conn = Utility.Connection.dbconnection();
        /// <summary>
        /// Overwritten by BasketDetails with the procedure result.
        /// </summary>
        ProcStatus returnEntity = new ProcStatus();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Once this model exists, BasketMaster's checkout button treats a basket order as
                // present and goes to checkout.
                if (Session["BasketOrderCart"] == null)
                    Session["BasketOrderCart"] = new BasketOrderModel();

                BasketDetails();

            }

        }
        public void BasketDetails()
        {
            try
            {
                // ToInt16 accepts only -32768 to 32767, so "40000" throws OverflowException. A
                // missing query value throws on ToString. Both cases end in the catch and its
                // redirect.
                int basketId = Convert.ToInt16(Request.QueryString["SolreLix"].ToString());
                returnEntity = ManagePlanSubscriptionbll.RetrieveBasketOfferBal(basketId,conn);
                // Any positive status binds both lists; otherwise they stay empty.
                if (returnEntity.status > 0)
                {
                    ListViewBasketDetails.DataSource = returnEntity.dsReturnEntity.Tables[1];
                    ListViewBasketDetails.DataBind();

                    ListView1.DataSource = returnEntity.dsReturnEntity.Tables[0];
                    ListView1.DataBind();
                }
            }
            catch (Exception ex)
            {
                TellavanError.SendExcepToDB(ex, "ShowBasketOffer",0,0,0);
                Response.Redirect("Error.aspx?code=XX24");
            }

        }
    }
}

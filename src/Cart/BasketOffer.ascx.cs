/*
 * On every load, fills the basket offer list with all offers, newest first, from
 * ManagePlanSubscriptionbll.RetrieveBasketOfferBal. Failures are logged and redirected to an error
 * page.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using GroceryStorebll;
using Utility;

namespace GroceryStore.Cart
{
    public partial class BasketOffer : System.Web.UI.UserControl
    {
        protected ListView ListViewBasketOffer;
        SqlConnection conn = Utility.Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Id 0 asks for every offer. Status is the offer count, so with no offers the list
                // is left unbound.
                ProcStatus returnEntity = ManagePlanSubscriptionbll.RetrieveBasketOfferBal(0, conn);
                if (returnEntity.status > 0)
                {
                    ListViewBasketOffer.DataSource = returnEntity.dsReturnEntity.Tables[0];
                    ListViewBasketOffer.DataBind();
                }
            }
            catch (Exception ex)
            {
                TellavanError.SendExcepToDB(ex, "BasketOffer", 0, 0, 0);
                Response.Redirect("Error.aspx?code=XX24");
            }
        }
    }
}

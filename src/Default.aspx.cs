/*
 * Code-behind for the home page plus a page method used for sign-in. Each load copies a non-empty
 * pincode from the master page's txtpin box into Session["Pincode"]. CheckUser checks a username
 * and password through the user data layer. On a match it stores a UserProfile in Session["user"]
 * and returns "1"; otherwise it returns "0".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Utility;
using GroceryStorebll;
using System.Web.Services;
using AjaxControlToolkit;
using GroceryStore;
using GroceryStore.Common;
using GroceryStore.Cart;

namespace GroceryStore
{
    public partial class _Default : System.Web.UI.Page
    {
        SqlConnection conn = Connection.dbconnection();
        protected menu Menu1;
        protected BasketOffer Basket1;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the latest pincode typed in the master
            // page is always kept in session.
            TextBox txtpin = (TextBox)Page.Master.FindControl("txtpin");
            if (txtpin.Text != "") {
                Session["Pincode"] = txtpin.Text;
            }
            if (!IsPostBack)
            {
            }
        }
        /// <summary>
        /// EnableSession lets this static page method reach HttpContext.Current.Session, which it
        /// needs to store the signed-in user.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string CheckUser(string username, string password)
        {
            // "0" is returned for empty input, a zero status, no matching row or any exception;
            // only a found row sets "1".
            string responseString = "0";
            try
            {
                if (username != "")
                {
                    if (password != "")
                    {
                        SqlConnection conn = Connection.dbconnection();
                        ProcStatus objProc = new ProcStatus();
                        UserProfile customerInfo = new UserProfile();
                        objProc = UserProfilebll.VerifyProfileBll(username, password, conn);
                        if (objProc.status != 0)
                        {
                            if (objProc.dsReturnEntity.Tables[0].Rows.Count > 0)
                            {
                                // Columns are read by position: 0 id, 1 user id, 2 first name, 3
                                // last name, 4 email.
                                customerInfo.custid = Convert.ToInt32(objProc.dsReturnEntity.Tables[0].Rows[0][0]);
                                customerInfo.userId = (objProc.dsReturnEntity.Tables[0].Rows[0][1]).ToString();
                                customerInfo.firstName = (objProc.dsReturnEntity.Tables[0].Rows[0][2]).ToString();
                                customerInfo.lastName = (objProc.dsReturnEntity.Tables[0].Rows[0][3]).ToString();
                                customerInfo.email = (objProc.dsReturnEntity.Tables[0].Rows[0][4]).ToString();
                                HttpContext.Current.Session["user"] = customerInfo;
                                responseString = "1";
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                TellavanError.SendExcepToDB(exc, "CheckUser", 0, 0, 0);
            }
            return responseString;
        }

    }
}

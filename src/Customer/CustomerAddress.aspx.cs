/*
 * Page where a signed-in customer sees, adds, edits and deletes saved addresses, each change going
 * through UserProfilebll on the page's one connection. After each successful change, fillUserInfo
 * rebinds the list from the customer profile result sets. The customer always comes from
 * Session["user"]. Editing takes two postbacks: EditAdress fills the popup and stores the row's
 * locNo in Session["AddressId"], and Update later reads it back. When the query string carries
 * vbtn, each row shows a deliver-to button whose command stores the address and returns to the
 * order page with the same vbtn.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GroceryStorebll;

namespace GroceryStore.Customer
{
    public partial class CustomerAddress : System.Web.UI.Page
    {
        /// <summary>
        /// Created with the page instance and passed to every bll call this request makes.
        /// </summary>
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
           
            // Labels and list are bound only on the first request; the postback handlers rebind
            // through fillUserInfo after their own changes.
            if (!Page.IsPostBack)
            {
                if (Session["user"] != null)
                {
                    GroceryStore.Common.UserProfile cust = (GroceryStore.Common.UserProfile)Session["user"];
                    lblUserName.InnerText = cust.firstName;
                    lblUserName1.InnerText = cust.firstName;
                    fillUserInfo();
                }
            }
           
        }

        protected void btnaddnewadd_Click(object sender, EventArgs e)
        {
            try
            {
                // Both the nickname/type and the zip must be non-empty; the other address fields
                // may be blank. If either is empty the click does nothing.
                if (AddType.Value != "" && txtZip.Value != "")
                {
                    Utility.ProcStatus procStatus = new Utility.ProcStatus();
                    // Casting a null session value yields null, so the check below still guards
                    // the call that uses cust.
                    GroceryStore.Common.UserProfile cust = (GroceryStore.Common.UserProfile)Session["user"];
                    if (Session["user"] != null)
                    {
                        procStatus = GroceryStorebll.UserProfilebll.NewAddressBal(cust.custid, AddType.Value, txtAddress1.Value, txtAddress2.Value, txtAddress3.Value, txtcity.Value, txtState.Value, txtZip.Value, txtCountry.Value, conn);
                        
                        // Status 0 counts as failure and leaves the typed values in place; any
                        // other status rebinds the list and empties the form.
                        if (procStatus.status != 0)
                        {
                            fillUserInfo();
                            
                            Clearfield();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GroceryStore.Common.UserProfile cust = (GroceryStore.Common.UserProfile)Session["user"];
                // Logged under the label "btnupdate", then the user is sent to the shared error
                // page with code XX03.
                TellavanError.SendExcepToDB(ex, "btnupdate", cust.custid, 0, 0);
                Response.Redirect("../Error.aspx?code=XX03");
            }
        
    }
       protected void fillUserInfo()
        {
            
            try
            {
                Utility.ProcStatus proc = new Utility.ProcStatus();
                GroceryStore.Common.UserProfile cust = (GroceryStore.Common.UserProfile)Session["user"];
                // The profile call returns several tables: table 1 feeds the address list, table
                // 2's first cell is cached as the mobile number, and table 3's first cell is the
                // value compared with 5 below.
                proc = GroceryStorebll.UserProfilebll.RetreiveCustomerPrifilebll(cust.custid, conn);
                if (proc.status != 0)
                {
                    listViewAddress1.DataSource = proc.dsReturnEntity.Tables[1];
                    listViewAddress1.DataBind();
                }
                if (proc.dsReturnEntity.Tables[2].Rows.Count > 0)
                {
                    Session["mob"] = proc.dsReturnEntity.Tables[2].Rows[0][0].ToString();
                }
                // The add-address panel is made visible only when that value parses below 5: 4
                // shows it, and 5 leaves it as the markup set it. A non-numeric value or an empty
                // table throws and lands in the catch.
                if (Convert.ToInt16(proc.dsReturnEntity.Tables[3].Rows[0][0].ToString()) < 5)
                {
                    add_Address_Panel.Visible = true;
                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.UserProfile cust = (GroceryStore.Common.UserProfile)Session["user"];
                TellavanError.SendExcepToDB(ex, "filluserinfoChkout", cust.custid, 0, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }
        } //address maintain
       /// <summary>
       /// Maps the clicked row to its data item index to read the locNo data key, then deletes that
       /// address for the session customer.
       /// </summary>
       protected void listViewAddress1_ItemDeleting(Object sender, ListViewDeleteEventArgs e)
       {
           try
           {
               //Delete the data field that is retrieved from the DataKeys property.
               ListViewItem item =listViewAddress1.Items[e.ItemIndex];
               // Convert.ToInt16 throws for keys above 32767; that exception goes to the catch and
               // the error page.
               int AddId = Convert.ToInt16(listViewAddress1.DataKeys[item.DataItemIndex]["locNo"].ToString());
               GroceryStore.Common.UserProfile cust = (GroceryStore.Common.UserProfile)Session["user"];
               Utility.ProcStatus pocdel = new Utility.ProcStatus();
               pocdel = UserProfilebll.DeleteCustomerAddressbll(cust.custid, AddId, conn);
               // Only a positive status shows the alert and rebinds; 0 or a negative status leaves
               // the list as it was.
               if (pocdel.status > 0)
               {
                   ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Deleted Successfully..');", true);
                   fillUserInfo();
               }
           }
           catch (Exception ex)
           {
               GroceryStore.Common.UserProfile cust = (GroceryStore.Common.UserProfile)Session["user"];
               TellavanError.SendExcepToDB(ex, "Listview_Deleting_Item", cust.custid, 0, 0);
               Response.Redirect("../Error.aspx?code=XX03");
           }

       }
       /// <summary>
       /// Runs for each bound row: the deliver-to button is hidden unless the page was opened with
       /// a vbtn query value.
       /// </summary>
       protected void dataBound(object sender, ListViewItemEventArgs e)
       {
           if (e.Item.ItemType == ListViewItemType.DataItem)
           {
               Button btnDeliveryChoose = (Button)e.Item.FindControl("DelivertoThis");
               if (Request.QueryString["vbtn"] == null)
               {
                   btnDeliveryChoose.Visible = false;
               }
           }
       } //databound
       #region "EditUpdate"
       /// <summary>
       /// Copies the clicked row's label texts into the popup inputs, keeps the row's locNo in
       /// session for Update, and opens the MPEUpdate modal.
       /// </summary>
       protected void EditAdress(object sender, EventArgs e)
       {
           ListViewItem item = (sender as LinkButton).NamingContainer as ListViewItem;
           txtnickname.Value = (((item.FindControl("lblNickname") as Label).Text.ToString()));
           txtaddress01.Value = (((item.FindControl("lblAddress10") as Label).Text.ToString()));
           txtaddress02.Value = (((item.FindControl("lblAddress11") as Label).Text.ToString()));
           txtaddress03.Value = (((item.FindControl("lblAddress12") as Label).Text.ToString()));
           txtcityedit.Value = (((item.FindControl("lblCity13") as Label).Text.ToString()));
           txtStateEdit.Value = (((item.FindControl("lblState14") as Label).Text.ToString()));
           txtPincodeEdit.Value = (((item.FindControl("lblPincode15") as Label).Text.ToString()));
           txtCountryEdit.Value = (((item.FindControl("lblCountry16") as Label).Text.ToString()));
           int AddId = Convert.ToInt16(listViewAddress1.DataKeys[item.DataItemIndex]["locNo"].ToString());
           Session["AddressId"] = AddId;
           MPEUpdate.Show();
       }
       //This is where you would call to update the data in your database.
       protected void Update(object sender, EventArgs e)
       {
           try
           {
               // Relies on EditAdress having run first. If Session["AddressId"] is missing,
               // ToString on null throws and the catch redirects to the error page.
               int locid = Convert.ToInt32(Session["AddressId"].ToString());
               Utility.ProcStatus procupdate = new Utility.ProcStatus();
               GroceryStore.Common.UserProfile cust = (GroceryStore.Common.UserProfile)Session["user"];
               // A missing user or a zero id shows an alert instead of calling the update.
               if (Session["user"] != null && locid != 0)
               {
                   procupdate = GroceryStorebll.UserProfilebll.UpdateNewAddressBal(cust.custid, locid,  txtnickname.Value, txtaddress01.Value, txtaddress02.Value, txtaddress03.Value, txtcityedit.Value, txtStateEdit.Value, txtPincodeEdit.Value, txtCountryEdit.Value, conn);
                   if (procupdate.status != 0)
                   {
                       fillUserInfo();
                   }
               }
               else
               {
                   ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Somthing Went Wrong..');", true);
               }
           }

           catch (Exception ex)
           {
               GroceryStore.Common.UserProfile cust = (GroceryStore.Common.UserProfile)Session["user"];
               TellavanError.SendExcepToDB(ex, "update", cust.custid, 0, 0);
               Response.Redirect("../Error.aspx?code=XX03");
           }
       }
       #endregion //end
       /// <summary>
       /// Empties only the add-address inputs; the edit popup's inputs are untouched.
       /// </summary>
       public void Clearfield()
        {
            AddType.Value = string.Empty;
            txtAddress1.Value = string.Empty;
            txtAddress2.Value = string.Empty;
            txtAddress3.Value = string.Empty;
            txtcity.Value = string.Empty;
            txtState.Value = string.Empty;
            txtZip.Value = string.Empty;
            txtCountry.Value = string.Empty;
        }//after first entering address clear field
       /// <summary>
       /// Handles only the SelectAddress command. The row's CommandArgument is stored as
       /// Session["MyAddress"] for the order page.
       /// </summary>
       protected void SelectDeliveryAddress(object sender, ListViewCommandEventArgs e)
        {
            if (e.CommandName == "SelectAddress")
            {
                Session["MyAddress"] = e.CommandArgument.ToString();
                // ToString on a missing vbtn would throw, but dataBound shows this button only
                // when vbtn is present.
                string Jobname = Request.QueryString["vbtn"].ToString();
                if (!string.IsNullOrEmpty(Jobname))
                {
                    Response.Redirect("../Cart/CustomerOrder.aspx?vbtn=" + Jobname + "");
                }

            }
        }//end(select address from list view)
    }
}

/*
 * Shows and edits the signed-in customer's profile. fillUserInfo asks the business layer for a
 * three-table DataSet (name and email, address, phone numbers) and copies the first row of each
 * table into display labels and edit fields. btnupdate_Click sends the edited values back with the
 * customer id. On a nonzero result it reloads the data, so the labels match what was saved. Both
 * methods rely on Session["user"] being set, which Page_Load checks on first load.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace GroceryStore.Customer
{
    public partial class MyProfile : System.Web.UI.Page
    {
        
        /// <summary>
        /// Page-level connection shared by fillUserInfo and btnupdate_Click during one request.
        /// </summary>
        SqlConnection conn = Connection.dbconnection();
      
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on first load matters: on a postback the edit fields keep what the user
            // typed, and refilling here would overwrite it before btnupdate_Click reads it.
            if (!IsPostBack)
            {
                if (Session["user"] != null)
                {
                    GroceryStore.Common.UserProfile user = (GroceryStore.Common.UserProfile)Session["user"];
                    lblUserName.InnerText = user.firstName;
                    lblUserName1.InnerText = user.firstName;
                    fillUserInfo();
                }
                else
                {
                    Response.Redirect("../Default.aspx");
                }
            }
        }
        protected void fillUserInfo()
        {
            Utility.ProcStatus p_svc;

            try
            {
                p_svc = new Utility.ProcStatus();
                GroceryStore.Common.UserProfile user = (GroceryStore.Common.UserProfile)Session["user"];
                p_svc = GroceryStorebll.UserProfilebll.RetreiveCustomerPrifilebll(user.custid, conn);

                // Any nonzero status is treated as usable data. A zero status leaves every field
                // blank with no message.
                if (p_svc.status != 0)
                {
                    if (p_svc.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        // First and last name are joined with no separator, so "AB" and "CD"
                        // display as "ABCD".
                        lblname.InnerText = p_svc.dsReturnEntity.Tables[0].Rows[0][1].ToString() + p_svc.dsReturnEntity.Tables[0].Rows[0][2].ToString();
                        lblemail.InnerText = p_svc.dsReturnEntity.Tables[0].Rows[0][3].ToString();
                        txtFirstName.Value = p_svc.dsReturnEntity.Tables[0].Rows[0][1].ToString();
                        txtLastName.Value = p_svc.dsReturnEntity.Tables[0].Rows[0][2].ToString();
                        txtemail.Value = p_svc.dsReturnEntity.Tables[0].Rows[0][3].ToString();
                    }
                    else
                    {
                        lblname.InnerText = "No Detail Found.";
                    }

                    if (p_svc.dsReturnEntity.Tables[1].Rows.Count > 0)
                    {
                        // Column 5 serves as both the address nickname label and the address type
                        // field. An empty value shows a prompt instead.
                        lblNickName.InnerText = p_svc.dsReturnEntity.Tables[1].Rows[0][5].ToString();
                        if (lblNickName.InnerText == string.Empty)
                        {
                            lblNickName.InnerText = "Give a Nick Name to your Address";
                        }
                        
                        string Lane = p_svc.dsReturnEntity.Tables[1].Rows[0][2].ToString();
                        string Sector = p_svc.dsReturnEntity.Tables[1].Rows[0][3].ToString();
                        string Street = p_svc.dsReturnEntity.Tables[1].Rows[0][4].ToString();
                        // Builds one line from lane, sector and street, comma-joined, skipping
                        // empty parts. "12","","Main" gives "12,Main", and all three present gives
                        // "12,S5,Main". When only Lane is empty, neither branch runs and the label
                        // keeps its existing text.
                        if (Lane != string.Empty && Sector != string.Empty && Street != string.Empty)
                        {
                            lblAddress1.InnerText = Lane + "," + Sector + "," + Street;
                        }
                        else if (Sector == string.Empty || Street == string.Empty)
                        {
                            lblAddress1.InnerText = Lane + (Sector != string.Empty ? "," + Sector : "") + (Street != string.Empty ? "," + Street : "");
                        }
                        // City (column 6) is shown alone or as "city,state". If city is empty, the
                        // label is left untouched even when a state exists.
                        if (p_svc.dsReturnEntity.Tables[1].Rows[0][6].ToString() != "")
                        {
                            lblAddress2.InnerText = p_svc.dsReturnEntity.Tables[1].Rows[0][6].ToString();
                            if (p_svc.dsReturnEntity.Tables[1].Rows[0][6].ToString() != "" && p_svc.dsReturnEntity.Tables[1].Rows[0][7].ToString() != "")
                            {
                                lblAddress2.InnerText = p_svc.dsReturnEntity.Tables[1].Rows[0][6].ToString() + "," + p_svc.dsReturnEntity.Tables[1].Rows[0][7].ToString();
                            }
                        }
                        lblAddress3.InnerText = p_svc.dsReturnEntity.Tables[1].Rows[0][8].ToString();
                        lblAddress4.InnerText = "Pincode : " + p_svc.dsReturnEntity.Tables[1].Rows[0][9].ToString();


                        // Edit fields take the raw column values, not the formatted label text, so
                        // an update posts the parts back separately.
                        txtAddress1.Value = Lane;
                        txtAddress2.Value = Sector;
                        txtAddress3.Value = Street;
                        txtcity.Value = p_svc.dsReturnEntity.Tables[1].Rows[0][6].ToString();
                        txtState.Value = p_svc.dsReturnEntity.Tables[1].Rows[0][7].ToString();
                        txtZip.Value = p_svc.dsReturnEntity.Tables[1].Rows[0][9].ToString();
                        txtCountry.Value = p_svc.dsReturnEntity.Tables[1].Rows[0][8].ToString();
                        txtAddtype.Value = p_svc.dsReturnEntity.Tables[1].Rows[0][5].ToString();
                    }

                    // Only the first phone row is read. Both numbers fill edit fields, but only
                    // the first appears in the phone label.
                    if (p_svc.dsReturnEntity.Tables[2].Rows.Count > 0)
                    {

                        txtmobile1.Value = p_svc.dsReturnEntity.Tables[2].Rows[0][0].ToString();
                        txtmobile2.Value = p_svc.dsReturnEntity.Tables[2].Rows[0][1].ToString();
                        lblphone.InnerText = p_svc.dsReturnEntity.Tables[2].Rows[0][0].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Falls back to an empty profile so the error can still be logged when the session
                // is gone.
                GroceryStore.Common.UserProfile user = (GroceryStore.Common.UserProfile)Session["user"] ?? new GroceryStore.Common.UserProfile();
                TellavanError.SendExcepToDB(ex, "fillUserInfo", user.custid, 0, 0);
                Response.Redirect("../Error.aspx?code=XX13");
            }

        }

        protected void btnupdate_Click(object sender, EventArgs e)
        {
            Utility.ProcStatus p_svc;
            try
            {
                p_svc = new Utility.ProcStatus();
                GroceryStore.Common.UserProfile user = (GroceryStore.Common.UserProfile)Session["user"];
                int result = 0;
                result = GroceryStorebll.UserProfilebll.UpdateCustomerProfileBal(user.custid, txtFirstName.Value, txtLastName.Value, txtemail.Value, txtmobile1.Value, txtmobile2.Value, txtAddtype.Value, txtAddress1.Value, txtAddress2.Value, txtAddress3.Value, txtcity.Value, txtState.Value, txtZip.Value, txtCountry.Value, conn);
                // A zero result is treated as nothing saved and shows no message.
                if (result != 0)
                {
                    // Reloading is needed because Page_Load skips filling on postbacks. It
                    // refreshes the labels from the database after the save.
                    fillUserInfo();
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Profile Updated Successfully');", true);

                }
            }
            catch (Exception ex)
            {
                GroceryStore.Common.UserProfile user = (GroceryStore.Common.UserProfile)Session["user"] ?? new GroceryStore.Common.UserProfile();
                TellavanError.SendExcepToDB(ex, "btnupdate", user.custid, 0, 0);
                Response.Redirect("../Error.aspx?code=XX03");
            }
        }
    }
}

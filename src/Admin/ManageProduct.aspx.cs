/*
 * Admin page for editing products picked through a three-level category cascade. Page_Load fills
 * the top list through BindCategory, each list's change handler fills the next level, and choosing
 * a child category calls BindGrid, which lists the admin's products under the three chosen names.
 * Edit copies a grid row into the modal form and stores its id in Session["Pid"]. Sbumit_Click
 * saves any uploaded images, sends the edited fields with that id to the update call and rebinds
 * the grid. Every list uses a "Select" item with value "0" as its no-choice marker, and failures
 * are logged with SendExcepToDB before a redirect to Error.aspx with a code.
 */
namespace GroceryStore.Admin
{
    using System;
    using System.Data.SqlClient;
    using System.IO;
    using GroceryStore.Common;
    using GroceryStorebll;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web;
    using AjaxControlToolkit;
    using System.Linq;

    public class ManageProduct : System.Web.UI.Page
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
        protected global::System.Web.UI.WebControls.DropDownList ddlSubCategory;
        protected global::System.Web.UI.WebControls.DropDownList ddlChildCategory;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl GVDiv;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.GridView gvmanageProduct;
        protected global::System.Web.UI.WebControls.Panel P1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl showForm;
        protected global::System.Web.UI.WebControls.TextBox txtid;
        protected global::System.Web.UI.WebControls.TextBox txtProductName;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.TextBox txtbrand;
        protected global::System.Web.UI.WebControls.TextBox txtModelNo;
        protected global::System.Web.UI.WebControls.TextBox txtPriseMrp;
        protected global::System.Web.UI.WebControls.TextBox txtVarientName;
        protected global::System.Web.UI.WebControls.TextBox txtunit;
        protected global::System.Web.UI.WebControls.TextBox txtVarientValue;
        protected global::System.Web.UI.WebControls.TextBox txtImage1;
        protected global::System.Web.UI.WebControls.FileUpload ImageUpload1;
        protected global::System.Web.UI.WebControls.TextBox txtImage2;
        protected global::System.Web.UI.WebControls.TextBox txtProductStatus;
        protected global::System.Web.UI.WebControls.TextBox txtFeaturesTitle1;
        protected global::System.Web.UI.WebControls.TextBox txtdesc;
        /// <summary>
        /// Carries the "ProductImages/..." paths built from uploads in Sbumit_Click; it is cleared
        /// at the start of each submit, so it never keeps paths from an earlier postback.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField img;
        protected global::System.Web.UI.WebControls.Button Sbumit;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.LinkButton lnkFake;
        protected global::AjaxControlToolkit.ModalPopupExtender popup;

        /// <summary>
        /// Created with the page and used by BindGrid and Sbumit_Click; the dropdown handlers open
        /// their own local connection under the same name instead.
        /// </summary>
        private SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Categories are bound only on the first request; postbacks from the lists keep their
            // items through view state, and rebinding on every postback would replace the items
            // the change handlers read.
            if (!IsPostBack)
            {

                // Without an admin profile in the session nothing is bound and all three lists
                // stay empty.
                if (Session["super"] != null)
                {
                    BindCategory();
                }

            }
        }

        /// <summary>
        /// Fills the top category list for the session's admin and puts the "Select"/"0" item at
        /// index 0 of all three lists. When the query returns no rows, only an alert is shown and
        /// none of the lists gets its "Select" item.
        /// </summary>
        public void BindCategory()
        {
            try
            {
                SqlConnection conn = Connection.dbconnection();
                Utility.ProcStatus getCategory = new Utility.ProcStatus();
                AdminProfile adminProfile = (AdminProfile)Session["super"];
                getCategory = manageCategorybll.findproductCategorybal(adminProfile.adminId, conn);
                if (getCategory.dsReturnEntity.Tables[0].Rows.Count > 0)
                {
                    ddlCategory.DataTextField = "Pro_CategorytName";
                    ddlCategory.DataValueField = "Pro_CatId";
                    ddlCategory.DataSource = getCategory.dsReturnEntity.Tables[0];
                    ddlCategory.DataBind();
                    ddlCategory.Items.Insert(0, new ListItem("Select", "0"));
                    ddlSubCategory.Items.Insert(0, new ListItem("Select", "0"));
                    ddlChildCategory.Items.Insert(0, new ListItem("Select", "0"));
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Category Not Found');", true);
                }

            }
            catch (Exception ex)
            {
                AdminProfile adminProfile = (AdminProfile)Session["super"];
                // The session may have ended by now, so a null profile is logged with admin id 0
                // instead of throwing again.
                TellavanError.SendExcepToDB(ex, "BindCategory", 0, 0, adminProfile == null ? 0 : adminProfile.adminId);
                Response.Redirect("../Error.aspx?code=XX05");
            }

        }

        /// <summary>
        /// Rebinds the subcategory list for the chosen top category. Picking "Select" gives catID 0
        /// and skips the lookup, leaving the subcategory items as they were. A value that is not
        /// numeric makes Convert.ToInt32 throw and ends in the XX05 redirect.
        /// </summary>
        protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SqlConnection conn = Connection.dbconnection();
                ddlSubCategory.ClearSelection();
                ddlChildCategory.ClearSelection();
                Utility.ProcStatus getSubCategory = new Utility.ProcStatus();
                AdminProfile adminProfile = (AdminProfile)Session["super"];
                int catID = Convert.ToInt32(ddlCategory.SelectedItem.Value.ToString());
                if (catID != 0)
                {

                    getSubCategory = manageCategorybll.findSubproductCategorybal(catID, conn);

                    if (getSubCategory.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        ddlSubCategory.DataTextField = "Sub_Pro_CategorytName";
                        ddlSubCategory.DataValueField = "Sub_Pro_CatId";
                        ddlSubCategory.DataSource = getSubCategory.dsReturnEntity.Tables[0];
                        // DataBind replaces the old subcategory items, and "Select" is then put
                        // back on top.
                        ddlSubCategory.DataBind();
                        ddlSubCategory.Items.Insert(0, new ListItem("Select", "0"));
                        // When the rebound list is on "Select", the child list is cut down to just
                        // "Select"; otherwise it would still hold children of the previous
                        // subcategory.
                        if (ddlSubCategory.SelectedValue == "0")
                        {
                            ddlChildCategory.Items.Clear();
                            ddlChildCategory.Items.Insert(0, new ListItem("Select", "0"));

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
                AdminProfile adminProfile = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "ddlCategory_SelectedIndexChange", 0, 0, adminProfile == null ? 0 : adminProfile.adminId);
                Response.Redirect("../Error.aspx?code=XX05");
            }

        }

        /// <summary>
        /// Fills the child list for the chosen category and subcategory. The child items are
        /// cleared first, so when either id is 0 or the lookup finds nothing the child list ends up
        /// empty, without even a "Select" item.
        /// </summary>
        protected void ddlSubCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SqlConnection conn = Connection.dbconnection();
                ddlChildCategory.ClearSelection();
                ddlChildCategory.Items.Clear();
                Utility.ProcStatus getSubCategory = new Utility.ProcStatus();
                AdminProfile adminProfile = (AdminProfile)Session["super"];
                int catID = Convert.ToInt32(ddlCategory.SelectedItem.Value.ToString());
                int subCatID = Convert.ToInt32(ddlSubCategory.SelectedItem.Value.ToString());
                if (subCatID != 0 && catID != 0)
                {
                    // Both ids go to the lookup; for example, category 3 with subcategory 12
                    // returns only the children under that pair.
                    getSubCategory = manageCategorybll.findChildCategorybal(catID, subCatID, conn);
                    if (getSubCategory.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        ddlChildCategory.DataTextField = "SubSub_Pro_CategorytName";
                        ddlChildCategory.DataValueField = "SubSub_Pro_CatId";
                        ddlChildCategory.DataSource = getSubCategory.dsReturnEntity.Tables[0];
                        ddlChildCategory.DataBind();
                        ddlChildCategory.Items.Insert(0, new ListItem("Select", "0"));
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Child Category Not Found');", true);
                    }
                }
            }
            catch (Exception ex)
            {
                AdminProfile adminProfile = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "ddlSubCategory_Selected/ManageProduct", 0, 0, adminProfile == null ? 0 : adminProfile.adminId);
                Response.Redirect("../Error.aspx?code=XX05");

            }
        }

        /// <summary>
        /// Values are compared as strings, so the grid loads only when none of the three lists is
        /// on "Select"; any exception inside BindGrid is handled there.
        /// </summary>
        protected void ddlChildCategory_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (ddlChildCategory.SelectedItem.Value != "0" && ddlCategory.SelectedItem.Value != "0" && ddlSubCategory.SelectedItem.Value != "0")
            {
                BindGrid();
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Select Category First');", true);
            }


        }

        /// <summary>
        /// Loads the grid with the session admin's products under the three chosen categories. It
        /// passes the display texts of the selected items, not their ids, so the lookup goes by
        /// category names, and it uses the page-level conn.
        /// </summary>
        public void BindGrid()
        {
            try
            {
                Utility.ProcStatus getResult = new Utility.ProcStatus();
                AdminProfile adminProfile = (AdminProfile)Session["super"];
                string cat = ddlCategory.SelectedItem.Text;
                string subCat = ddlSubCategory.SelectedItem.Text;
                string childCat = ddlChildCategory.SelectedItem.Text;
                getResult = ManageProductbll.RetrieveAllProductBal(adminProfile.adminId, cat, subCat, childCat, conn);
                // A status of 0 or less leaves the grid and its container exactly as they were.
                if (getResult.status > 0)
                {
                    GVDiv.Visible = true;
                    if (getResult.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        gvmanageProduct.DataSource = getResult.dsReturnEntity.Tables[0];
                        gvmanageProduct.DataBind();
                    }
                    else
                    {
                        GVDiv.Visible = true;
                        // Binding null clears the rows from a previous category, so the grid
                        // renders its empty state.
                        gvmanageProduct.DataSource = null;
                        gvmanageProduct.DataBind();
                    }
                }

            }
            catch (Exception ex)
            {
                AdminProfile adminProfile = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "BindGrid", 0, 0, adminProfile == null ? 0 : adminProfile.adminId);
                Response.Redirect("../Error.aspx?code=XX13");
            }
            finally
            {

            }
        }

        /// <summary>
        /// Saves the modal form. It stores accepted images, sends every text field plus the image
        /// paths and Session["Pid"] to UpdateAllProductbal, then reloads the grid. Without an
        /// earlier Edit, Session["Pid"] is null, ToString throws, and the handler ends in the XX06
        /// redirect.
        /// </summary>
        protected void Sbumit_Click(object sender, EventArgs e)
        {
            try
            {
                img.Value = "";
                Utility.ProcStatus getResult = new Utility.ProcStatus();
                AdminProfile adminProfile = (AdminProfile)Session["super"];
                // Set by Edit when the modal was opened; the id shown in txtid is not read back.
                int pid = Convert.ToInt32(Session["Pid"].ToString());

                // Resolved under the site root and created on first use, so SaveAs below has a
                // folder to write to.
                string folderPath = Server.MapPath("~/ProductImages/");
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                // HasFile is checked only on ImageUpload1, but the loop walks every file in
                // Request.Files, so any other file inputs posted with the form are handled the
                // same way.
                if (ImageUpload1.HasFile)
                {
                    string filename = Path.GetFileName(ImageUpload1.PostedFile.FileName);
                    HttpFileCollection hfc = Request.Files;
                    for (int i = 0; i <= hfc.Count - 1; i++)
                    {
                        HttpPostedFile hpf = hfc[i];

                        // A file is taken only when it is non-empty and its content type starts
                        // with "image" and is not the generic octet-stream type.
                        if (hpf.ContentType != "application/octet-stream" && hpf.ContentLength != 0 && (hpf.ContentType.StartsWith("image")))
                        {
                            // The extension is whatever follows the last dot of the lowercased
                            // name. "Green.Apple.JPG" gives "jpg" and passes, while a name with no
                            // dot yields the whole name and fails.
                            string[] extension = hpf.FileName.ToLower().Split('.');
                            if (extension[extension.Length - 1] == "jpg" || extension[extension.Length - 1] == "gif" || extension[extension.Length - 1] == "bmp" || extension[extension.Length - 1] == "jpeg" || extension[extension.Length - 1] == "png")
                            {

                                // The timestamp suffix keeps uploads that share an original name
                                // from overwriting each other, unless they arrive in the same
                                // millisecond.
                                string newFileName = AppendTimeStamp(hpf.FileName);
                                hpf.SaveAs(folderPath + "/" + newFileName);
                                // Each accepted path is appended directly to img.Value with
                                // nothing between paths; one image gives
                                // "ProductImages/name_stamp.ext".
                                img.Value = img.Value + "ProductImages/" + newFileName;
                            }
                        }
                    }
                }

                // img.Value is passed as the first image path and txtImage1 is not read, so a
                // submit without a new image sends an empty first path. The second image path
                // comes from its text box as typed, and every other field, price included, goes as
                // raw text.
                getResult = ManageProductbll.UpdateAllProductbal(adminProfile.adminId, pid, txtProductName.Text, txtDescription.Text, txtbrand.Text, txtModelNo.Text, txtPriseMrp.Text, txtVarientName.Text,
                                                                txtunit.Text, txtVarientValue.Text, img.Value, txtImage2.Text, txtProductStatus.Text, txtFeaturesTitle1.Text, txtdesc.Text, conn);
                if (getResult.status > 0)
                {
                    // The grid is rebound with the current list selections, so the edited row
                    // shows its saved values; a status of 0 or less changes nothing on the page.
                    BindGrid();
                }
                else
                {
                }
            }
            catch (Exception ex)
            {
                AdminProfile adminProfile = (AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "SbumitUpdateProductadmin", 0, 0, adminProfile == null ? 0 : adminProfile.adminId);
                Response.Redirect("../Error.aspx?code=XX06");
            }
        }

        /// <summary>
        /// Format the image url ,that will be displayed to the user on the 
        /// web page.
        /// If the image is not avalible then a default "image not avalible"
        /// image will be displayed
        /// </summary>
        /// <param name="Images"></param>
        /// <returns></returns>
        protected string FormatImageUrl(string Images)
        {
            // Stored paths are relative to the site root while this page sits one folder down, so
            // "ProductImages/a.png" becomes "../ProductImages/a.png". Null or "" give the fallback
            // path, which is relative to this page.
            if (Images != null && Images.Length > 0)
            {
                return "../" + Images;
            }
            else
            {
                return "img/INA.png";
            }
        }

        /// <summary>
        /// Handler for a grid row's LinkButton. The button's parent is the table cell and that
        /// cell's parent is the row, so Parent.Parent is cast to GridViewRow.
        /// </summary>
        protected void Edit(object sender, EventArgs e)
        {
            using (GridViewRow gvRow = (GridViewRow)((LinkButton)sender).Parent.Parent)
            {
                Label lblpid = (Label)gvRow.FindControl("lblpid");
                // Kept in the session for Sbumit_Click. A label text that is not a whole number
                // throws here, and this handler has no catch.
                Session["Pid"] = Convert.ToInt32(lblpid.Text);
                P1.Visible = true;
                txtid.Text = lblpid.Text;

                Label lblPname = (Label)gvRow.FindControl("lblPname");
                txtProductName.Text = lblPname.Text;

                Label lbldes = (Label)gvRow.FindControl("lbldes");
                txtDescription.Text = lbldes.Text;

                Label lblBrand = (Label)gvRow.FindControl("lblBrand");
                txtbrand.Text = lblBrand.Text;

                Label lblModelNo = (Label)gvRow.FindControl("lblModelNo");
                txtModelNo.Text = lblModelNo.Text;

                Label lblPrise = (Label)gvRow.FindControl("lblPrise");
                txtPriseMrp.Text = lblPrise.Text;

                Label lblVarientName = (Label)gvRow.FindControl("lblVarientName");
                txtVarientName.Text = lblVarientName.Text;

                Label lblVarientValue = (Label)gvRow.FindControl("lblVarientValue");
                txtVarientValue.Text = lblVarientValue.Text;

                Label lblunit = (Label)gvRow.FindControl("lblunit");
                txtunit.Text = lblunit.Text;

                Label lblImgurl1 = (Label)gvRow.FindControl("lblImgurl1");
                // The current first image path is shown in txtImage1, but Sbumit_Click takes the
                // first path from the upload instead.
                txtImage1.Text = lblImgurl1.Text;

                Label lblImgurl2 = (Label)gvRow.FindControl("lblImgurl2");
                txtImage2.Text = lblImgurl2.Text;

                Label lblProductStatus = (Label)gvRow.FindControl("lblProductStatus");
                txtProductStatus.Text = lblProductStatus.Text;

                Label lblFteaturesTitle = (Label)gvRow.FindControl("lblFteaturesTitle");
                txtFeaturesTitle1.Text = lblFteaturesTitle.Text;

                Label lbldesc = (Label)gvRow.FindControl("lbldesc");
                txtdesc.Text = lbldesc.Text;



                // The modal opens only after every text box is filled, so it shows the selected
                // row's values.
                popup.Show();
            }
        }

        /// <summary>
        /// Inserts an underscore and the local time down to the millisecond before the extension:
        /// "apple.png" becomes "apple_" plus 17 digits plus ".png". The extension keeps its
        /// original case, and a name without an extension just gets the suffix.
        /// </summary>
        public string AppendTimeStamp(string fileName)
        {
            return string.Concat(
                Path.GetFileNameWithoutExtension(fileName), "_",
                DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                Path.GetExtension(fileName));
        }

        
    }
}

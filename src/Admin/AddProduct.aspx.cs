/*
 * Lets an admin add one product. The admin picks it through three linked category lists, picks a
 * variant and unit, and may upload image files; the files are saved under ProductImages and the
 * data is passed to GroceryStorebll.GstoreBal.InsertNewrProductbll. On the first request
 * BindCategory fills the top category list and the variant list from one data set. After that,
 * choosing a category fills the sub-category list, choosing a sub-category fills the child list,
 * and choosing a variant fills the unit list. Each database handler reads the admin profile from
 * Session["super"], logs any exception through TellavanError.SendExcepToDB and redirects to the
 * error page. Submit only saves when all three category lists hold a value other than "0".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Net.Mail;
using System.IO;
using AjaxControlToolkit;
using System.Security.Cryptography;
using ASPSnippets.FaceBookAPI;
using System.Web.Security;
using System.Web.UI;
using System.Net.Mail;
using System.Data.OleDb;
namespace GroceryStore.Admin
{
    public class AddProduct : System.Web.UI.Page
    {
        protected ToolkitScriptManager ToolkitScriptManager1;
        protected DropDownList ddlCategory;
        protected DropDownList ddlSubCategory;
        protected DropDownList ddlChildCategory;
        protected TextBox txtproductname;
        protected RequiredFieldValidator rfvname;
        protected AjaxControlToolkit.HTMLEditor.Editor Editor1;
        protected FileUpload ImageUpload1;
        protected HtmlInputText txtmanufacturer;
        protected RequiredFieldValidator rfvMaker;
        protected HtmlInputText txtmodelno;
        protected HtmlInputText txtMRP;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected HtmlTextArea txtcomment;
        protected UpdatePanel UpdatePanel1;
        protected DropDownList ddlvarientname;
        protected DropDownList ddlunit;
        protected HtmlInputText txtcolor;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected CheckBox chkStatus;
        protected HtmlInputText txtfeatitle;
        protected HtmlTextArea txtarea;
        protected HiddenField img;
        protected Button btnSubmit;

        /// <summary>
        /// A connection is created with each page instance. Only the insert in btnSubmit_Click uses
        /// it; the other handlers create their own conn1.
        /// </summary>
        SqlConnection conn = Connection.dbconnection();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are bound only on the first request. On postbacks they keep their items from
            // view state, so binding again would throw away the user's choices.
            if (!Page.IsPostBack)
            {

                BindCategory();
            }
        }
        /// <summary>
        /// Bind Category
        /// </summary>
        /// 
        public void BindCategory()
        {
            try 
            {
                SqlConnection conn1 = Connection.dbconnection();
                Utility.ProcStatus obj = new Utility.ProcStatus();
                 
                // If the session holds no profile, obj2 is null and obj2.adminId throws. Control
                // then goes to the catch, which logs admin id 0.
                Common.AdminProfile obj2 = (Common.AdminProfile)Session["super"];
                // The returned data set is read as two tables. Table 0 holds the top categories
                // and table 1 holds the variants.
                obj = GroceryStorebll.manageCategorybll.findproductCategorybal(obj2.adminId, conn1);
                if (obj.dsReturnEntity.Tables[0].Rows.Count > 0)
                {
                    ddlCategory.DataTextField = "Pro_CategorytName";
                    ddlCategory.DataValueField = "Pro_CatId";
                    ddlCategory.DataSource = obj.dsReturnEntity.Tables[0];
                    ddlCategory.DataBind();
                    // The "Select"/"0" placeholder is inserted after DataBind so that it stays
                    // first. Every handler treats "0" as no choice. The sub and child lists get
                    // only this placeholder until a parent is chosen.
                    ddlCategory.Items.Insert(0, new ListItem("Select", "0"));
                    ddlSubCategory.Items.Insert(0, new ListItem("Select", "0"));
                    ddlChildCategory.Items.Insert(0, new ListItem("Select", "0"));
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Category Not Found');", true);
                }
                // The variant table is checked even when there are no categories, so the variant
                // list is bound on its own.
                if (obj.dsReturnEntity.Tables[1].Rows.Count > 0)
                {
                    ddlvarientname.DataTextField = "Variant";
                    ddlvarientname.DataValueField = "Id";
                    ddlvarientname.DataSource = obj.dsReturnEntity.Tables[1];
                    ddlvarientname.DataBind();
                    ddlvarientname.Items.Insert(0, new ListItem("Select", "0"));
                    // The unit list starts with only the placeholder;
                    // ddlvarientname_SelectedIndexChanged fills it.
                    ddlunit.Items.Insert(0, new ListItem("Select", "0"));
                }
                else
                {
                   
                }
               
            }
            catch (Exception ex)
            {

                Common.AdminProfile obj1 = (Common.AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "BindCategory", 0, 0, obj1 == null ? 0 : obj1.adminId);
                // Response.Redirect ends the request here, so nothing after the catch runs.
                Response.Redirect("../Error.aspx?code=XX05");
            }
           
        }

        protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SqlConnection conn1 = Connection.dbconnection();
                // Only the selections are cleared here. The sub-category items are replaced below
                // only when the id is non-zero.
                ddlSubCategory.ClearSelection();
                ddlChildCategory.ClearSelection();
                Utility.ProcStatus obj = new Utility.ProcStatus();
                
                Common.AdminProfile obj1 = (Common.AdminProfile)Session["super"];
                // Choosing the "0" placeholder skips the lookup, so the sub and child lists keep
                // their old items.
                int id = Convert.ToInt32(ddlCategory.SelectedItem.Value.ToString());
                if (id != 0)
                {
                    obj = GroceryStorebll.manageCategorybll.findSubproductCategorybal(id, conn1);
                    if (obj.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        ddlSubCategory.DataTextField = "Sub_Pro_CategorytName";
                        ddlSubCategory.DataValueField = "Sub_Pro_CatId";
                        ddlSubCategory.DataSource = obj.dsReturnEntity.Tables[0];
                        ddlSubCategory.DataBind();
                        ddlSubCategory.Items.Insert(0, new ListItem("Select", "0"));
                        // When the placeholder is selected after the rebind, the child list is
                        // reset to only its placeholder. This stops it showing children of a
                        // sub-category chosen earlier.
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
                Common.AdminProfile obj1 = (Common.AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "ddlCategory_SelectedIndexChange", 0, 0, obj1 == null ? 0 : obj1.adminId);
                Response.Redirect("../Error.aspx?code=XX05");
            }
        }

        protected void ddlSubCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            try 
            {
                SqlConnection conn1 = Connection.dbconnection();
                ddlChildCategory.ClearSelection();
                // The child list is emptied before the lookup. If either id is 0 or no children
                // are found, it is left with no items at all, not even a placeholder.
                ddlChildCategory.Items.Clear();
                Utility.ProcStatus obj = new Utility.ProcStatus();

                Common.AdminProfile obj1 = (Common.AdminProfile)Session["super"];
                // Both parent ids are read because findChildCategorybal filters on the category
                // and the sub-category.
                int id1 = Convert.ToInt32(ddlCategory.SelectedItem.Value.ToString());
                int id = Convert.ToInt32(ddlSubCategory.SelectedItem.Value.ToString());
                if (id != 0 && id1 != 0)
                {
                    obj = GroceryStorebll.manageCategorybll.findChildCategorybal(id1, id, conn1);
                    if (obj.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        ddlChildCategory.DataTextField = "SubSub_Pro_CategorytName";
                        ddlChildCategory.DataValueField = "SubSub_Pro_CatId";
                        ddlChildCategory.DataSource = obj.dsReturnEntity.Tables[0];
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
                Common.AdminProfile obj1 = (Common.AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "ddlSubCategory_SelectedIndexChange", 0, 0, obj1 == null ? 0 : obj1.adminId);
                Response.Redirect("../Error.aspx?code=XX05");
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // If any of the three lists is still on "0", the handler does nothing and shows no
            // message.
            if (ddlChildCategory.SelectedItem.Value != "0"  && ddlCategory.SelectedItem.Value != "0" && ddlSubCategory.SelectedItem.Value != "0")
            {
                try
                {
                    // The hidden field is reset so that only images accepted by this submit are
                    // collected.
                    img.Value = "";
                    int ProductCatId = Convert.ToInt32(ddlCategory.SelectedItem.Value.ToString());
                    int Pro_Sub_Cat_ID = Convert.ToInt32(ddlSubCategory.SelectedItem.Value.ToString());
                    int Pro_SubSub_Cat_ID = Convert.ToInt32(ddlChildCategory.SelectedItem.Value.ToString());
                    // The SKU is always sent as an empty string.
                    string pro_SKU = string.Empty; ;
                   
                    // Variant and unit are sent as display text, not as the list values. If the
                    // placeholder is still selected, "Select" is sent.
                    string variant_name=ddlvarientname.SelectedItem.Text;
                    string variant_Unit = ddlunit.SelectedItem.Text;

                    string pro_Desc = Editor1.Content;
                    
                    bool pro_Status = false;
                    if (chkStatus.Checked == true)
                    {
                        pro_Status = true;
                    }
                    else
                    {
                        pro_Status = false;
                    }
                    Common.AdminProfile obj2 = (Common.AdminProfile)Session["super"];
                    #region Image Upload
                    // The physical folder is found from the site root and created if it is absent.
                    string directoryName = Server.MapPath("~/ProductImages");
                    if (!Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }

                    // The check is on ImageUpload1, but the loop below goes through every file in
                    // Request.Files. Any other file input posted with the form is therefore
                    // treated the same way.
                    if (ImageUpload1.PostedFile != null)
                    {
                        string FileName = Path.GetFileName(ImageUpload1.PostedFile.FileName);
                        HttpFileCollection hfc = Request.Files;

                        for (int i = 0; i <= hfc.Count - 1; i++)
                        {
                            HttpPostedFile hpf = hfc[i];
                            // A file is kept only if it is non-empty, its declared content type
                            // starts with "image", and that type is not
                            // "application/octet-stream".
                            if (hpf.ContentType != "application/octet-stream" && (hpf.ContentLength > 0) && hpf.ContentType.StartsWith("image"))
                            {
                                // The extension is the lower-cased text after the last dot; for
                                // example "Front.View.JPG" gives "jpg". A name with no dot yields
                                // the whole name, which then fails the check below.
                                string[] ext = hpf.FileName.ToLower().Split('.');
                                if ((ext[ext.Length - 1] == "jpg") || (ext[ext.Length - 1] == "gif") || (ext[ext.Length - 1] == "bmp") || (ext[ext.Length - 1] == "jpeg") || (ext[ext.Length - 1] == "png"))
                                {
                                    // Each stored file gets a time stamp added to its name;
                                    // AppendTimeStamp shows the format.
                                    string fnm = AppendTimeStamp(hpf.FileName);
                                    hpf.SaveAs(directoryName + "/" + fnm);
                                    // Each accepted file's relative path is appended to img.Value
                                    // with no separator. The result is passed as the product's
                                    // image value.
                                    img.Value += "ProductImages/" + fnm;
                                }

                            }

                        }
                    }
                    #endregion
                    int cnt = 0;
                    // With an empty product name nothing is inserted and cnt stays 0, so the error
                    // alert shows. Images already saved in this request stay on disk.
                    if (!string.IsNullOrEmpty(txtproductname.Text))
                    {
                        // This call uses the page-level conn field. Its return value is treated as
                        // a count, and any non-zero value means success.
                        cnt = GroceryStorebll.GstoreBal.InsertNewrProductbll(ProductCatId, Pro_Sub_Cat_ID, Pro_SubSub_Cat_ID, txtproductname.Text,  pro_Desc,
                        img.Value, txtmanufacturer.Value, txtmodelno.Value, txtMRP.Value, txtcomment.Value,txtfeatitle.Value, pro_SKU, variant_name, txtcolor.Value, variant_Unit, pro_Status,txtarea.Value, obj2.adminId, conn);
                    }
                    else
                    {

                    }
                    
                   
                    if (cnt != 0)
                    {
                        // On success Clearall empties the text fields. The category, variant and
                        // unit selections and chkStatus are left unchanged.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Product Added Successfully');", true);
                        Clearall();
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Error ! Try Again');", true);
                    }
                }
                catch (Exception ex)
                {
                    Common.AdminProfile obj1 = (Common.AdminProfile)Session["super"];
                    TellavanError.SendExcepToDB(ex, "btnSubmit", 0, 0, obj1 == null ? 0 : obj1.adminId);
                    // Submit failures redirect with code XX04; the list handlers use XX05.
                    Response.Redirect("../Error.aspx?code=XX04");
                }

            }

            else
            {
             
            }
        }
        //Image append timestamp
        public string AppendTimeStamp(string fileName)
        {
            // Builds name + "_" + a 17-digit time stamp to the millisecond + the original
            // extension. For example "apple.png" becomes "apple_" followed by the
            // yyyyMMddHHmmssfff stamp and ".png".
            return String.Concat(
                Path.GetFileNameWithoutExtension(fileName),
                "_",
                DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                Path.GetExtension(fileName)
                );
        }
        //clear textbox
        public void Clearall()
        {
            // Resets the text inputs, the editor and the collected image path. It leaves the
            // dropdown lists and the status checkbox alone.
            txtproductname.Text = string.Empty;
            Editor1.Content = string.Empty;
            img.Value = string.Empty;
            txtmanufacturer.Value = string.Empty;
            txtarea.Value = string.Empty;
            txtcolor.Value = string.Empty;
            txtmodelno.Value = string.Empty;
            txtMRP.Value = string.Empty;
            txtcomment.Value = string.Empty;
            txtfeatitle.Value = string.Empty;
            
        }
        #region On Selected Child Category change
        protected void ddlChildCategory_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Takes no action when all three lists have a value; it only warns when one of them is
            // still on the placeholder.
            if (ddlChildCategory.SelectedItem.Value != "0" && ddlCategory.SelectedItem.Value != "0" && ddlSubCategory.SelectedItem.Value != "0")
            {
                
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Select Category First');", true);
            }
           
        }
        #endregion

        protected void ddlvarientname_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SqlConnection conn1 = Connection.dbconnection();
               
                Utility.ProcStatus obj = new Utility.ProcStatus();
                // There is no check for "0" here, so choosing the placeholder also queries
                // loadvariantvaluebal with id 0.
                int id = Convert.ToInt32(ddlvarientname.SelectedItem.Value.ToString());                  
                    obj = GroceryStorebll.manageCategorybll.loadvariantvaluebal(id, conn1);
                    if (obj.dsReturnEntity.Tables[0].Rows.Count > 0)
                    {
                        // The unit list is replaced by the bound units with no "Select"
                        // placeholder. When no units are found, it keeps its previous items.
                        ddlunit.DataTextField = "Unitname";
                        ddlunit.DataValueField = "UId";
                        ddlunit.DataSource = obj.dsReturnEntity.Tables[0];
                        ddlunit.DataBind();                       

                    }
                    else
                    {
                       
                    } 
               
            }
            catch (Exception ex)
            {
                Common.AdminProfile obj1 = (Common.AdminProfile)Session["super"];
                TellavanError.SendExcepToDB(ex, "ddlvarientname_SelectedIndexChanged", 0, 0, obj1 == null ? 0 : obj1.adminId);
                Response.Redirect("../Error.aspx?code=XX05");
            }
        }
       
    }
}

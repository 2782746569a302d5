/*
 * Renders the storefront category menu as nested list markup. On the first load, load_it reads the
 * active top categories into allcat and binds them to rptCategories. For each bound row,
 * Categories_ItemDataBound queries that category's active sub-categories and writes <li> items
 * into the row's ltrlSubMenu literal. For each sub-category, buildsubcats appends its active child
 * categories to the same StringBuilder. Every query opens its own connection from dbConn and
 * closes it in finally. SQL errors are logged and redirect to the error page.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using AjaxControlToolkit;
using System.Net.Mail;
using System.Text;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Web.UI.WebControls.Expressions;

namespace GroceryStore
{
    public class menu : System.Web.UI.UserControl
    {
        protected Repeater rptCategories;

        /// <summary>
        /// Holds the top categories. Submenus are built only while this is non-null.
        /// </summary>
        private DataTable allcat = new DataTable();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                load_it();
            }
        }
        //Databinfing****************
        private SqlConnection dbConn()
        {
            string connString;
            ConnectionStringSettings connectionstring = ConfigurationManager.ConnectionStrings["myconnectionstring"];
            // A missing or empty "myconnectionstring" entry stops the control with an exception
            // before any query runs.
            if (connectionstring == null || string.IsNullOrEmpty(connectionstring.ConnectionString))
                throw new Exception("Fatal error: missing connecting string in web.config file");
            connString = connectionstring.ConnectionString;
            SqlConnection con = new SqlConnection(connString);
            return con;
        }
        //Databinfing****************
        private void load_it()
        {
            allcat = getMainCat();
            rptCategories.DataSource = allcat;
            rptCategories.DataBind();
        }
        //load the main category
        private DataTable getMainCat()
        {
            SqlConnection conn = dbConn();
            // Only categories with Pro_Status=1 are read, and DISTINCT removes duplicate rows.
            string sql = "Select distinct Pro_CatId,Pro_CategorytName,Pro_Image from Product_Category where Pro_Status=1";
            SqlCommand cmd = new SqlCommand(sql, conn);
            DataTable dt = new DataTable();
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // With no rows the table stays empty with no columns, and the repeater renders no
                // items.
                if (dr.HasRows)
                {
                    dt.Load(dr);
                }
                dr.Close();
            }
            catch (SqlException ex)
            {
                TellavanError.SendExcepToDB(ex, "getMainCat", 0, 0, 0);
                Response.Redirect("../Error.aspx?code=XX19");
            }
            finally
            {
                conn.Close();
            }
            return dt;

        }
        protected void Categories_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {

            // Header, footer and separator items carry no DataItem, so only data rows build a
            // submenu.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                if (allcat != null)
                {
                    DataRowView dr = e.Item.DataItem as DataRowView;
                    // The category id is used both as the query filter and as the "id" value in
                    // every link below.
                    string id = dr["Pro_CatId"].ToString();
                    //get child category
                    SqlConnection conn = dbConn();
                    string sql = "select Sub_Pro_CatId, Sub_Pro_CategorytName,Sub_Pro_Image  from dbo.Sub_Product_Category where Sub_Pro_Status=1 and Pro_CatId=@id ";
                    SqlCommand cmd1 = new SqlCommand(sql, conn);
                    cmd1.Parameters.AddWithValue("@id", id);
                   
                    DataTable dt1 = new DataTable();
                    try
                    {
                        conn.Open();
                        SqlDataReader dr1 = cmd1.ExecuteReader();
                        if (dr1.HasRows)
                        {
                            dt1.Load(dr1);
                        }
                        dr1.Close();
                    }
                    catch (SqlException ex)
                    {
                        TellavanError.SendExcepToDB(ex, "Categories_ItemDataBound", 0, 0, 0);
                        Response.Redirect("../Error.aspx?code=XX19");
                    }
                    finally
                    {
                        conn.Close();
                    }
                    DataView dv1 = new DataView(dt1);
                    StringBuilder sb = new StringBuilder();
                   
                    string sub_id;
                    string subcat;
                    string image = null;
                    foreach (DataRowView dr1 in dv1)
                    {
                        sub_id = dr1["Sub_Pro_CatId"].ToString();
                        subcat = dr1["Sub_Pro_CategorytName"].ToString();
                        image = dr1["Sub_Pro_Image"].ToString();
                        // Each sub-category becomes <li><a
                        // href="{image}?id={id}&sid={sub_id}">name </a><ul>children</ul></li>. For
                        // example, image "page.aspx", id 3 and sub_id 7 give href
                        // "page.aspx?id=3&sid=7".
                        sb.Append("<li><a href=\"" + image + "?id=" + id + "&sid=" + sub_id + "" + "\">" + subcat + " </a> <ul>");
                        buildsubcats(sub_id, id, ref sb);
                        sb.Append("</ul></li>");
                        // The literal is given the whole accumulated string on each pass, so after
                        // the loop it holds every sub-category. With no sub-categories it is left
                        // unchanged.
                        Literal SubMenu = e.Item.FindControl("ltrlSubMenu") as Literal;
                        SubMenu.Text = sb.ToString();
                    }
                }
            }
        }
        private void buildsubcats(string sub_id, string id, ref StringBuilder sb)
        {
            SqlConnection conn = dbConn();
            // Child categories are filtered by both parent ids. Their status is compared with
            // 'True', while the other queries compare with 1.
            string sql = "select SubSub_pro_CatId,SubSub_Pro_CategorytName,SubSub_Pro_Image from dbo.SubSub_Product_Category where SubSub_Pro_Status='True' and Pro_CatId=@id and Sub_Pro_CatId= @sub_id ";
            SqlCommand cmd1 = new SqlCommand(sql, conn);
            cmd1.Parameters.AddWithValue("@id", id);
            cmd1.Parameters.AddWithValue("@sub_id", sub_id);
            DataTable dt1 = new DataTable();
            try
            {
                conn.Open();
                SqlDataReader dr1 = cmd1.ExecuteReader();
                if (dr1.HasRows)
                {
                    dt1.Load(dr1);
                }
                dr1.Close();
            }
            catch (SqlException ex)
            {
                TellavanError.SendExcepToDB(ex, "buildsubcats", 0, 0, 0);
                Response.Redirect("../Error.aspx?code=XX19");
            }
            finally
            {
                conn.Close();
            }
            DataView dv1 = new DataView(dt1);
            string subsub_id;
            string subsubcat;
            string image = null;
            foreach (DataRowView dr1 in dv1)
            {
                subsub_id = dr1["SubSub_Pro_CatId"].ToString();
                // These names differ in case from the selected columns. DataRow lookup falls back
                // to a case-insensitive match, so they still find them.
                subsubcat = dr1["Subsub_Pro_CategorytName"].ToString();
                image = dr1["Subsub_Pro_Image"].ToString();
                // Child links add the child id as "ssid" after the two parent ids.
                sb.Append("<li><a href=\"" + image + "?id=" + id + "&sid=" + sub_id + "&ssid=" + subsub_id + "" + "\">" + subsubcat + "</a></li>");
            }
        }

        //Returns a relative or absolute link based on the availability
        protected string FormatPageUrl(string Url)
        {
            // Returns a non-empty Url unchanged, and returns null for null or an empty string.
            if (Url != null && Url.Length > 0)
                return Url;
            else
                return null;
        }
    
    }
}

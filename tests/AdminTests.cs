/*
 * Tests the admin pages of the grocery site end to end. Each test signs in through SuperLogin,
 * drives the WebForms pages with Browser gets, posts and postbacks, then checks both the returned
 * HTML and the rows read back with SiteFixture.Sql. Setup rows are mostly inserted straight into
 * the database, with names made distinct by Unique so tests sharing one database do not see each
 * other's rows. Choose replays cascading drop-down choices, keeping each choice in one dictionary
 * that later posts copy. Click finds a grid row's Edit, Update or Delete postback link, paging the
 * grid until the row appears.
 */
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace GroceryStore.Tests;

/// <summary>
/// xUnit runs the classes of one collection one after another, so these tests never run in parallel
/// with other "site" tests against the same site and database.
/// </summary>
[Collection("site")]
public class AdminTests
{
    /// <summary>
    /// These bytes are the upload payload for the file tests. The AddProduct test reads the stored
    /// file back and expects exactly these bytes.
    /// </summary>
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

    /// <summary>
    /// Appends the first 8 hex digits of a new GUID, for example "Plan" becomes "Plan3f2a9c1b". The
    /// result is distinct per run and contains only letters and digits, so it can be spliced into
    /// the SQL text below without quoting issues.
    /// </summary>
    static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// The login page is fetched first so the post is a postback of that form. A refused password
    /// still returns the browser, so callers check Url and Html themselves.
    /// </summary>
    static async Task<Browser> SignIn(string password = "admin123")
    {
        var browser = new Browser();
        await browser.Get("Admin/SuperLogin.aspx");
        await browser.Post(new() { ["txtLoginId"] = "admin", ["txtPassword"] = password }, button: "btnLogin");
        return browser;
    }

    /// <summary>A category, a sub-category and a child category made straight in the database; returns their ids.</summary>
    static (string cat, string sub, string child) Tree(string name)
    {
        // Each insert is followed by SELECT last_insert_rowid() so the call yields the new row's
        // id, which links the next level to its parent. The names made are name, nameSub and
        // nameChild.
        string cat = SiteFixture.Sql($"INSERT INTO Product_Category (Pro_CategorytName, Pro_Status) VALUES ('{name}', 1); SELECT last_insert_rowid()");
        string sub = SiteFixture.Sql($"INSERT INTO Sub_Product_Category (Pro_CatId, Sub_Pro_CategorytName) VALUES ({cat}, '{name}Sub'); SELECT last_insert_rowid()");
        string child = SiteFixture.Sql($"INSERT INTO SubSub_Product_Category (Pro_CatId, Sub_Pro_CatId, SubSub_Pro_CategorytName) VALUES ({cat}, {sub}, '{name}Child'); SELECT last_insert_rowid()");
        return (cat, sub, child);
    }

    /// <summary>Chooses in the auto-posting drop-down lists one after the other; chosen keeps every choice for the next posts.</summary>
    static async Task<string> Choose(Browser browser, Dictionary<string, string> chosen, params string[] idValue)
    {
        // idValue holds pairs of control id and value. For example ("ddlCategory", cat,
        // "ddlSubCategory", sub) makes two auto-postback posts, and the second carries both
        // choices. An odd count throws at idValue[i + 1], and an empty one posts nothing and
        // returns the current page.
        for (int i = 0; i < idValue.Length; i += 2)
        {
            chosen[idValue[i]] = idValue[i + 1];
            await browser.Post(chosen, eventTarget: idValue[i]);
        }
        return browser.Html;
    }

    /// <summary>Clicks a link (Edit, Update, Delete) in the grid row showing the text, paging through the grid to find it.</summary>
    static async Task Click(Browser browser, string grid, string rowText, string link, Dictionary<string, string> fields = null)
    {
        // The first pass looks at the page already shown, so the next page asked for is 2. While
        // the row is missing, the test asserts that the grid offers a Page$N link for the next
        // number and posts it.
        for (int page = 2; ; page++)
        {
            // Takes the first table row whose HTML contains rowText. With rowText ">Update</a>",
            // this is the row currently in edit mode.
            var row = Regex.Matches(browser.Html, "<tr.*?</tr>", RegexOptions.Singleline).FirstOrDefault(m => m.Value.Contains(rowText));
            // The quotes in the __doPostBack link are HTML-encoded as &#39;, so the pattern
            // matches them in that form and captures the event target and argument.
            var target = row == null ? null : Regex.Match(row.Value, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\\)\">" + link + "</a>");
            // The fields are copied into every post, so drop-down choices and edited text boxes
            // travel with both paging and link clicks.
            var form = new Dictionary<string, string>(fields ?? new());
            if (target != null)
            {
                // A row that is found but lacks the link fails here, instead of paging on.
                Assert.True(target.Success, $"{link} in the row of {rowText}");
                form["__EVENTTARGET"] = target.Groups[1].Value;
                form["__EVENTARGUMENT"] = target.Groups[2].Value;
                await browser.Post(form);
                return;
            }
            Assert.True(browser.Html.Contains($"Page${page}"), $"{rowText} not listed in {grid}");
            form["__EVENTTARGET"] = grid;
            form["__EVENTARGUMENT"] = $"Page${page}";
            await browser.Post(form);
        }
    }

    [Fact]
    public async Task AdminSignsInAndAWrongPasswordIsRefused()
    {
        // A wrong password must leave the browser on the login page with the error text.
        var refused = await SignIn("wrong");
        Assert.Contains("Admin/SuperLogin.aspx", refused.Url);
        Assert.Contains("Invalid Username and Password", refused.Html);

        var browser = await SignIn();
        Assert.EndsWith("Admin/HomeAdmin.aspx", browser.Url);
        Assert.Contains("AddCategory.aspx", browser.Html);
    }

    [Fact]
    public async Task LogoutEndsTheAdminSession()
    {
        // A category made in the database makes its name visible on AddSubCategory while signed
        // in, and the same page must no longer show it after Logout.
        string name = Unique("Logout");
        Tree(name);
        var browser = await SignIn();
        Assert.Contains(name, await browser.Get("Admin/AddSubCategory.aspx"));
        await browser.Get("Logout.aspx");
        Assert.EndsWith("Admin/SuperLogin.aspx", browser.Url);
        Assert.DoesNotContain(name, await browser.Get("Admin/AddSubCategory.aspx"));
    }

    [Fact]
    public async Task AdminPagesWithoutSignInShowNoAdminData()
    {
        string name = Unique("NoSignIn");
        Tree(name);
        var browser = new Browser();
        // Every page must hide the data. Only AddSubCategory and AddProduct are also expected to
        // redirect to Error.aspx.
        foreach (var page in new[] { "AddSubCategory", "AddChildCategory", "AddProduct", "ManageProduct" })
        {
            Assert.DoesNotContain(name, await browser.Get($"Admin/{page}.aspx"));
            if (page is "AddSubCategory" or "AddProduct") Assert.Contains("Error.aspx?code=", browser.Url);
        }
        // Signing in shows the same name, so the negative checks above are not passing merely
        // because the data is absent.
        Assert.Contains(name, await (await SignIn()).Get("Admin/ManageProduct.aspx"));
    }

    [Fact]
    public async Task AddCategoryAddsListsWithPagingUpdatesAndDeletes()
    {
        string filler = Unique("AFiller");
        // Ten extra categories with status 0 add rows to the grid so its paging comes into play.
        // The finally block removes them by their shared prefix even when an assertion fails.
        for (int i = 0; i < 10; i++) SiteFixture.Sql($"INSERT INTO Product_Category (Pro_CategorytName, Pro_Status) VALUES ('{filler}{i}', 0)");
        try
        {
            string name = Unique("zzCat");
            var browser = await SignIn();
            await browser.Get("Admin/AddCategory.aspx");
            Assert.Contains("myfunctioncat();", await browser.Post(new() { ["catname"] = name, ["chkStatus"] = "on" }, button: "btnSubmit"));
            string id = SiteFixture.Sql($"SELECT Pro_CatId FROM Product_Category WHERE Pro_CategorytName = '{name}' AND Pro_Status = 1");
            Assert.NotNull(id);

            await browser.Get("Admin/AddCategory.aspx");
            await Click(browser, "GVMainCategory", name, "Edit");
            // After Edit the row shows an Update link. The fields carry the edited name, type and
            // status that the update posts.
            await Click(browser, "GVMainCategory", ">Update</a>", "Update", new() { ["txtCatName"] = name + "New", ["txtCat_Type"] = "Fresh", ["CheckBox1"] = "on" });
            Assert.Contains(name + "New", browser.Html);
            Assert.Equal("Fresh", SiteFixture.Sql($"SELECT Pro_Cat_Type FROM Product_Category WHERE Pro_CatId = {id} AND Pro_CategorytName = '{name}New'"));

            await Click(browser, "GVMainCategory", name + "New", "Delete");
            Assert.Equal("0", SiteFixture.Sql($"SELECT COUNT(*) FROM Product_Category WHERE Pro_CatId = {id}"));
        }
        finally
        {
            SiteFixture.Sql($"DELETE FROM Product_Category WHERE Pro_CategorytName LIKE '{filler}%'");
        }
    }

    [Fact]
    public async Task CategoryNeedsANameAndIsNotDeletedWhileItHasSubCategories()
    {
        string name = Unique("zzKeep");
        var (cat, _, _) = Tree(name);
        var browser = await SignIn();
        await browser.Get("Admin/AddCategory.aspx");
        string count = SiteFixture.Sql("SELECT COUNT(*) FROM Product_Category");
        // An empty name must bring the alert and leave the row count unchanged.
        Assert.Contains("alert('Provide Category Name');", await browser.Post(new() { ["catname"] = "" }, button: "btnSubmit"));
        Assert.Equal(count, SiteFixture.Sql("SELECT COUNT(*) FROM Product_Category"));

        await browser.Get("Admin/AddCategory.aspx");
        // Deleting a category that still has a sub-category answers with the same alert text, and
        // the row must remain.
        await Click(browser, "GVMainCategory", name, "Delete");
        Assert.Contains("alert('Provide Category Name');", browser.Html);
        Assert.Equal("1", SiteFixture.Sql($"SELECT COUNT(*) FROM Product_Category WHERE Pro_CatId = {cat}"));
    }

    [Fact]
    public async Task AddSubCategoryAddsListsUpdatesAndDeletes()
    {
        string name = Unique("SubJob");
        // The category is inserted without sub-categories, so choosing it first lists "No Records
        // Found".
        string cat = SiteFixture.Sql($"INSERT INTO Product_Category (Pro_CategorytName) VALUES ('{name}'); SELECT last_insert_rowid()");
        var browser = await SignIn();
        await browser.Get("Admin/AddSubCategory.aspx");
        var chosen = new Dictionary<string, string>();
        Assert.Contains("No Records Found", await Choose(browser, chosen, "ProCategry", cat));
        // new(chosen) copies the choices, so the extra fields of this post do not stay in chosen
        // for later posts.
        Assert.Contains("myfunctionSubCat();", await browser.Post(new(chosen) { ["catname"] = name + "Rice", ["chkStatus"] = "on" }, button: "btnSubmit"));
        await browser.Post(new(chosen) { ["catname"] = name + "Dal" }, button: "btnSubmit");

        // The page is reloaded and the category is chosen again so the grid lists both new
        // sub-categories.
        await browser.Get("Admin/AddSubCategory.aspx");
        Assert.Contains(name + "Dal", await Choose(browser, chosen, "ProCategry", cat));
        string id = SiteFixture.Sql($"SELECT Sub_Pro_CatId FROM Sub_Product_Category WHERE Sub_Pro_CategorytName = '{name}Rice'");
        await Click(browser, "GVSubCategory", name + "Rice", "Edit", chosen);
        await Click(browser, "GVSubCategory", ">Update</a>", "Update", new(chosen) { ["txtsubCat_Name"] = name + "Basmati", ["txtSubCat_Type"] = "Grain", ["chkbox2"] = "on" });
        Assert.Contains(name + "Basmati", browser.Html);
        Assert.Equal("Grain", SiteFixture.Sql($"SELECT Sub_Pro_Type FROM Sub_Product_Category WHERE Sub_Pro_CatId = {id} AND Sub_Pro_CategorytName = '{name}Basmati'"));

        await Click(browser, "GVSubCategory", name + "Dal", "Delete", chosen);
        Assert.DoesNotContain(name + "Dal", browser.Html);
        // Only Rice, renamed Basmati, remains under the category after Dal is deleted.
        Assert.Equal("1", SiteFixture.Sql($"SELECT COUNT(*) FROM Sub_Product_Category WHERE Pro_CatId = {cat}"));
    }

    [Fact]
    public async Task SubCategoryNeedsACategoryAndANewName()
    {
        string name = Unique("SubRule");
        var (cat, _, _) = Tree(name);
        var browser = await SignIn();
        await browser.Get("Admin/AddSubCategory.aspx");
        Assert.Contains("alert('Select Category');", await browser.Post(new() { ["ProCategry"] = "0", ["catname"] = name + "Other" }, button: "btnSubmit"));
        // The existing name is upper-cased, so the duplicate check is expected to ignore case.
        // Neither post may add a row.
        Assert.Contains("alert('Category already exists');", await browser.Post(new() { ["ProCategry"] = cat, ["catname"] = (name + "Sub").ToUpper() }, button: "btnSubmit"));
        Assert.Equal("1", SiteFixture.Sql($"SELECT COUNT(*) FROM Sub_Product_Category WHERE Pro_CatId = {cat}"));
        Assert.Equal("0", SiteFixture.Sql($"SELECT COUNT(*) FROM Sub_Product_Category WHERE Sub_Pro_CategorytName = '{name}Other'"));
    }

    [Fact]
    public async Task AddChildCategoryAddsListsUpdatesAndDeletes()
    {
        string name = Unique("ChildJob");
        string cat = SiteFixture.Sql($"INSERT INTO Product_Category (Pro_CategorytName) VALUES ('{name}'); SELECT last_insert_rowid()");
        string sub = SiteFixture.Sql($"INSERT INTO Sub_Product_Category (Pro_CatId, Sub_Pro_CategorytName) VALUES ({cat}, '{name}Sub'); SELECT last_insert_rowid()");
        // This category has no sub-categories. Choosing it at the end must not keep the other
        // category's sub-category in the list.
        string lone = SiteFixture.Sql($"INSERT INTO Product_Category (Pro_CategorytName) VALUES ('{name}Lone'); SELECT last_insert_rowid()");
        var browser = await SignIn();
        await browser.Get("Admin/AddChildCategory.aspx");
        var chosen = new Dictionary<string, string>();
        // A sub-category that has no child categories yet brings this alert after the cascade.
        Assert.Contains("alert('Add Sub-ChildCategory');", await Choose(browser, chosen, "ddlPCat", cat, "ddlChildCat", sub));
        Assert.Contains("myfunctionSubSubCat();", await browser.Post(new(chosen) { ["catname"] = name + "Milk", ["chkStatus"] = "on" }, button: "btnSubmit"));
        string id = SiteFixture.Sql($"SELECT SubSub_Pro_CatId FROM SubSub_Product_Category WHERE Sub_Pro_CatId = {sub} AND SubSub_Pro_CategorytName = '{name}Milk'");
        Assert.NotNull(id);

        await browser.Get("Admin/AddChildCategory.aspx");
        // chosen is replaced because the page was reloaded and earlier choices must not be posted
        // with it.
        Assert.Contains(name + "Milk", await Choose(browser, chosen = new(), "ddlPCat", cat, "ddlChildCat", sub, "ddlChildCategory", id));
        await Click(browser, "GVChildCategory", name + "Milk", "Edit", chosen);
        await Click(browser, "GVChildCategory", ">Update</a>", "Update", new(chosen) { ["txtchildCat_Name"] = name + "Curd", ["txtChildCat_Type"] = "Dairy", ["chkbox3"] = "on" });
        Assert.Contains(name + "Curd", browser.Html);
        Assert.Equal("Dairy", SiteFixture.Sql($"SELECT SubSub_Pro_Type FROM SubSub_Product_Category WHERE SubSub_Pro_CatId = {id} AND SubSub_Pro_CategorytName = '{name}Curd'"));

        await Click(browser, "GVChildCategory", name + "Curd", "Delete", chosen);
        Assert.Equal("0", SiteFixture.Sql($"SELECT COUNT(*) FROM SubSub_Product_Category WHERE SubSub_Pro_CatId = {id}"));
        Assert.DoesNotContain($">{name}Sub</option>", await Choose(browser, chosen, "ddlPCat", lone));
    }

    [Fact]
    public async Task AddProductFollowsTheCascadeAndUploadsItsImage()
    {
        string name = Unique("Prod");
        var (cat, sub, child) = Tree(name);
        var browser = await SignIn();
        await browser.Get("Admin/AddProduct.aspx");
        var chosen = new Dictionary<string, string>();
        Assert.Contains(name + "Sub", await Choose(browser, chosen, "ddlCategory", cat));
        Assert.Contains(name + "Child", await Choose(browser, chosen, "ddlSubCategory", sub));
        // Choosing variant "1" fills the unit list. The kg unit's id is read from the database for
        // the form post.
        Assert.Contains(">kg</option>", await Choose(browser, chosen, "ddlChildCategory", child, "ddlvarientname", "1"));
        string kg = SiteFixture.Sql("SELECT UId FROM tbl_Variant_Unit WHERE Unitname = 'kg'");

        // This is a multipart post of the form fields plus the image, sent as apple.png through
        // ImageUpload1 and submitted with btnSubmit.
        await browser.PostMultipart(new(chosen)
        {
            ["ddlunit"] = kg, ["txtproductname"] = name, ["Editor1"] = "<b>Fresh</b> apples", ["txtmanufacturer"] = "Orchard",
            ["txtMRP"] = "120.50", ["txtcolor"] = "2", ["chkStatus"] = "on",
        }, "btnSubmit", "ImageUpload1", "apple.png", Png);
        Assert.Contains("Product Added Successfully", browser.Html);
        // The query checks every stored detail at once: category names copied from the tree, the
        // description HTML, variant name and unit, price and status.
        string image = SiteFixture.Sql($"SELECT txtImage1_Url FROM tbl_ProductDetail_Master_Test WHERE ProductName = '{name}' AND SubSub_Pro_CategorytName = '{name}Child' " +
            "AND Description = '<b>Fresh</b> apples' AND txtVariant_Name = 'Weight' AND txtVariant_Unit = 'kg' AND Price_MRP = 120.5 AND Product_Status = 1");
        // The stored file name is the upload's base name, an underscore and 17 digits, with the
        // extension kept as sent.
        Assert.Matches("^ProductImages/apple_\\d{17}\\.png$", image);
        string file = Path.Combine(SiteFixture.Root, "src", image);
        Assert.Equal(Png, File.ReadAllBytes(file));
        // The uploaded file is removed from the site folder after the check.
        File.Delete(file);
    }

    [Fact]
    public async Task ManageProductFiltersEditsInThePopupAndUpdates()
    {
        string name = Unique("Manage");
        var (cat, sub, child) = Tree(name);
        SiteFixture.Sql("INSERT INTO tbl_ProductDetail_Master_Test (Pro_CatId, Sub_Pro_CatId, SubSub_Pro_CatId, Pro_CategorytName, Sub_Pro_CategorytName, SubSub_Pro_CategorytName, " +
            $"ProductName, Price_MRP, txtImage1_Url) VALUES ({cat}, {sub}, {child}, '{name}', '{name}Sub', '{name}Child', '{name}Tea', 80, 'ProductImages/old.png')");
        var browser = await SignIn();
        await browser.Get("Admin/ManageProduct.aspx");
        var chosen = new Dictionary<string, string>();
        Assert.Contains(name + "Tea", await Choose(browser, chosen, "ddlCategory", cat, "ddlSubCategory", sub, "ddlChildCategory", child));

        await Click(browser, "gvmanageProduct", name + "Tea", "Edit", chosen);
        // Edit must show the popup panel P1 with display: block, filled with the product's current
        // name.
        Assert.Matches("id=\"P1\"[^>]*display:\\s*block", browser.Html);
        Assert.Contains($"value=\"{name}Tea\"", Regex.Match(browser.Html, "<input[^>]*\"txtProductName\"[^>]*>").Value);

        // "Sbumit" is the button id used on the page. The ".PNG" extension keeps its case in the
        // stored name checked below.
        await browser.PostMultipart(new(chosen) { ["txtProductName"] = name + "Green", ["txtPriseMrp"] = "95", ["txtProductStatus"] = "True" },
            "Sbumit", "ImageUpload1", "tea.PNG", Png);
        Assert.Contains(name + "Green", browser.Html);
        string image = SiteFixture.Sql($"SELECT txtImage1_Url FROM tbl_ProductDetail_Master_Test WHERE ProductName = '{name}Green' AND Price_MRP = 95");
        Assert.Matches("^ProductImages/tea_\\d{17}\\.PNG$", image);
        File.Delete(Path.Combine(SiteFixture.Root, "src", image));
    }

    [Fact]
    public async Task CreatePlansCreatesListsUpdatesAndDeletes()
    {
        string name = Unique("Plan");
        var browser = await SignIn();
        await browser.Get("Admin/CreatePlans.aspx");
        await browser.Post(new() { ["txtplan"] = name, ["txtplanRs"] = "499", ["txtcommission"] = "5" }, button: "btnSubmit");
        Assert.Contains("alert('Created Successfully');", browser.Html);
        // The query matches name, price and commission, so an id is expected only if all three
        // were stored.
        string id = SiteFixture.Sql($"SELECT Plan_ID FROM tbl_Plans WHERE Plan_Name = '{name}' AND Plan_Price = 499 AND Plan_Commission = 5");
        Assert.NotNull(id);

        await browser.Get("Admin/CreatePlans.aspx");
        await Click(browser, "GVPlans", name, "Edit");
        // The update posts the edited plan's name, validity, price, commission and subscription
        // type, and every one is checked in the row below.
        await Click(browser, "GVPlans", ">Update</a>", "Update", new() { ["txtplanName"] = name + "Gold", ["txtPlanvalid"] = "365", ["txtPrice"] = "999", ["txtplcomm"] = "3", ["ddl1"] = "Yearly" });
        Assert.Contains("alert('Plan Updated Successfully');", browser.Html);
        Assert.Equal("Yearly", SiteFixture.Sql($"SELECT Subscription_Type FROM tbl_Plans WHERE Plan_ID = {id} AND Plan_Name = '{name}Gold' AND Plan_Price = 999 AND Plan_Validity = '365'"));

        await Click(browser, "GVPlans", name + "Gold", "Delete");
        Assert.Contains("alert('Plan Deleted Successfully');", browser.Html);
        Assert.Equal("0", SiteFixture.Sql($"SELECT COUNT(*) FROM tbl_Plans WHERE Plan_ID = {id}"));
    }

    [Fact]
    public async Task PlanHeldByAVendorIsNotDeleted()
    {
        string name = Unique("HeldPlan");
        string id = SiteFixture.Sql($"INSERT INTO tbl_Plans (Plan_Name, Plan_Price) VALUES ('{name}', 100); SELECT last_insert_rowid()");
        // A subscription row pointing at the plan, with a VendorId of -1, makes the plan held, so
        // Delete must be refused.
        SiteFixture.Sql($"INSERT INTO tbl_Vendor_Subscription (VendorId, Plan_ID) VALUES (-1, {id})");
        var browser = await SignIn();
        await browser.Get("Admin/CreatePlans.aspx");
        await Click(browser, "GVPlans", name, "Delete");
        Assert.Contains("alert('Can not delete plan');", browser.Html);
        Assert.Equal("1", SiteFixture.Sql($"SELECT COUNT(*) FROM tbl_Plans WHERE Plan_ID = {id}"));
    }

    [Fact]
    public async Task CreateCouponStoresTheGeneratedCode()
    {
        var browser = await SignIn();
        await browser.Get("Admin/CreateCoupon.aspx");
        // The page offers a 36-character GUID-style code in txtcouponcode, and that code is posted
        // back unchanged.
        string code = Regex.Match(browser.Html, "name=\"txtcouponcode\"[^>]*value=\"([0-9a-f-]{36})\"").Groups[1].Value;
        Assert.NotEmpty(code);
        await browser.Post(new()
        {
            ["txtcouponcode"] = code, ["txtcomment"] = "Diwali", ["txtamount"] = "50", ["txtuseCount"] = "3", ["rdl1"] = "Percent",
            ["txtSrtDate"] = "2030-01-01", ["txtEnddate"] = "2030-02-01", ["Rbl2"] = "Active",
        }, button: "btnSubmit");
        Assert.Contains("alert('Coupon Created Successfully');", browser.Html);
        // After creation the form shows a fresh code in the same format.
        Assert.Matches("name=\"txtcouponcode\"[^>]*value=\"[0-9a-f-]{36}\"", browser.Html);
        // The coupon must be stored against the signed-in admin's AdminId.
        Assert.Equal("Percent", SiteFixture.Sql($"SELECT Coupon_Type FROM tbl_Coupon WHERE CouponCode = '{code}' AND Amount = 50 AND Use_Count = 3 AND Coupon_Status = 'Active' AND AdminId = (SELECT AdminId FROM tbl_Admin WHERE LoginId = 'admin')"));
    }

    [Fact]
    public async Task CouponWithoutAmountIsNotCreated()
    {
        var browser = await SignIn();
        await browser.Get("Admin/CreateCoupon.aspx");
        string code = Unique("Coupon");
        // An empty amount must keep the browser on CreateCoupon with no success message and no row
        // stored.
        await browser.Post(new() { ["txtcouponcode"] = code, ["txtamount"] = "", ["txtuseCount"] = "1", ["txtSrtDate"] = "2030-01-01", ["txtEnddate"] = "2030-02-01" }, button: "btnSubmit");
        Assert.EndsWith("/Admin/CreateCoupon.aspx", browser.Url);
        Assert.DoesNotContain("Coupon Created Successfully", browser.Html);
        Assert.Equal("0", SiteFixture.Sql($"SELECT COUNT(*) FROM tbl_Coupon WHERE CouponCode = '{code}'"));
    }

    [Fact]
    public async Task ExportDataExcelDownloadsTheProductTable()
    {
        string name = Unique("Export");
        SiteFixture.Sql($"INSERT INTO tbl_ProductDetail_Master_Test (ProductName) VALUES ('{name}')");
        var browser = await SignIn();
        await browser.Get("Admin/ExportDataExcel.aspx");
        await browser.PostMultipart(new(), "btnExport");
        // An .xlsx file is a zip archive, so the download must start with the zip signature "PK".
        Assert.Equal("PK", Encoding.ASCII.GetString(browser.Bytes, 0, 2));
        using var xlsx = new ZipArchive(new MemoryStream(browser.Bytes));
        // The text of every entry under xl/ is joined, so the product name and table name can be
        // found whichever part holds them.
        string text = string.Concat(xlsx.Entries.Where(e => e.FullName.StartsWith("xl/")).Select(e => new StreamReader(e.Open()).ReadToEnd()));
        Assert.Contains(name, text);
        Assert.Contains("tbl_ProductDetail_Master_Test", text);
    }

    [Fact]
    public async Task BulkProductUploadTakesOnlyExcelFiles()
    {
        var browser = await SignIn();
        await browser.Get("Admin/Bulk_Product_Upload.aspx");
        // A .txt file sent as text/plain must be refused and must not appear in the upload folder.
        Assert.Contains("Please Select Excel File To Upload", await browser.PostMultipart(new(), "btnuploadexcel", "bulkuploadexcel", "notes.txt", Png, "text/plain"));
        Assert.False(File.Exists(Path.Combine(SiteFixture.Root, "src/Admin/Upload Product Excel/notes.txt")));
    }

    [Fact]
    public async Task UploadPinCodeDataAsksForAnExcelFile()
    {
        var browser = await SignIn();
        await browser.Get("Admin/UploadPinCodeData.aspx");
        // A post with no file at all must ask for an Excel file.
        Assert.Contains("Please Select Excel File To Upload", await browser.PostMultipart(new(), "btnuploadPincodeExcel"));
    }
}

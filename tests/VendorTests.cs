/*
 * Exercises the vendor side of the site. It covers registration with a mailed activation link,
 * sign-in, the profile with logo upload, plan purchase through the payment gateway and its return
 * page, adding products through cascading category lists, the product grid and its edit popup,
 * basket offers, and the order and upload pages. Helpers write vendors, category trees and
 * products straight into the database, and each test tags what it makes with a fresh suffix from
 * U. Pages are driven by posting back the current page, so each step works on the HTML the
 * previous one returned. Row and In find control names inside grid rows, and MailTo reads the
 * saved outgoing mails.
 */
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace GroceryStore.Tests;

[Collection("site")]
public class VendorTests
{
    /// <summary>
    /// A second base address of the site. Browsers made on it keep cookies apart from Browser.Base,
    /// and the plan flows sign in here because the gateway and activation links come back to this
    /// host.
    /// </summary>
    const string Solrelix = "http://www.Solrelix.com/";
    /// <summary>
    /// Fixed bytes used as upload content and later compared byte for byte with the saved file.
    /// </summary>
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

    static string U() => Guid.NewGuid().ToString("N")[..8];
    /// <summary>
    /// The id must be read in the same call, since each Sql call opens a new connection and
    /// last_insert_rowid() is kept per connection.
    /// </summary>
    static string Insert(string sql) => SiteFixture.Sql(sql + "; SELECT last_insert_rowid()");

    /// <summary>An active vendor made in the database (password pw1), with an address unless told otherwise; returns its id.</summary>
    static string NewVendor(string email, bool address = true)
    {
        string id = Insert($"INSERT INTO tbl_Vendor_Profile (Ven_First_Name, Ven_Last_Name, Ven_Email, Ven_Password, Ven_Mobile_1, Ven_Active) VALUES ('Sam', 'Seller', '{email}', 'pw1', '9000000001', 1)");
        // Leaving the address out lets tests reach the plan page's address alert and the profile
        // save that creates an address.
        if (address) SiteFixture.Sql($"INSERT INTO tbl_Vendor_Address (VendorId, Ven_City, Ven_Pincode) VALUES ({id}, 'Town', 560001)");
        return id;
    }

    static async Task<Browser> SignIn(string email, string password = "pw1", string site = Browser.Base)
    {
        // The login page is loaded first because Post sends that page's hidden fields back to its
        // own URL. The browser returned holds whatever page the login post ended on.
        var browser = new Browser(site);
        await browser.Get("Vendor/VendorLogin.aspx");
        await browser.Post(new() { ["email"] = email, ["password"] = password }, button: "btnlogin");
        return browser;
    }

    /// <summary>A category tree with master products under its child category; returns the ids (cat, sub, child).</summary>
    static (string cat, string sub, string child) Tree(string u, params string[] products)
    {
        string cat = Insert($"INSERT INTO Product_Category (Pro_CategorytName, Pro_Status) VALUES ('Cat{u}', 1)");
        string sub = Insert($"INSERT INTO Sub_Product_Category (Pro_CatId, Sub_Pro_CategorytName) VALUES ({cat}, 'Sub{u}')");
        string child = Insert($"INSERT INTO SubSub_Product_Category (Pro_CatId, Sub_Pro_CatId, SubSub_Pro_CategorytName) VALUES ({cat}, {sub}, 'Child{u}')");
        foreach (string p in products)
            SiteFixture.Sql($"INSERT INTO tbl_ProductDetail_Master_Test (Pro_CatId, Sub_Pro_CatId, SubSub_Pro_CatId, ProductName, Price_MRP) VALUES ({cat}, {sub}, {child}, '{p}', 50)");
        return (cat, sub, child);
    }

    /// <summary>Chooses category, sub and child category in the auto-posting lists one after the other; returns the choices.</summary>
    static async Task<Dictionary<string, string>> Cascade(Browser browser, (string cat, string sub, string child) t)
    {
        // chosen keeps every earlier choice, because each list's postback must resend the lists
        // above it, which are not hidden fields. For example, the sub list's post carries both the
        // category and the sub value.
        var chosen = new Dictionary<string, string>();
        foreach (var (list, value) in new[] { ("ddlCategory", t.cat), ("ddlSubCategory", t.sub), ("ddlChildCategory", t.child) })
        {
            // The name is looked up on the page as it stands before this post, which is the page
            // filled by the previous list's postback.
            chosen[browser.Name(list)] = value;
            await browser.Post(chosen, eventTarget: list);
        }
        return chosen;
    }

    /// <summary>The HTML of the (flat) table row showing the text.</summary>
    static string Row(string html, string text) => Regex.Matches(html, "<tr.*?</tr>", RegexOptions.Singleline).First(m => m.Value.Contains(text)).Value;

    /// <summary>The form name of the control with the ID inside the row.</summary>
    static string In(string row, string id) => WebUtility.HtmlDecode(Regex.Match(row, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value);

    /// <summary>The mail stand-in's message to the address (kept before it answers the client), its body decoded; null when none.</summary>
    static string MailTo(string email)
    {
        // Takes the first file in the mail folder whose text names the address as recipient; the
        // suffixed addresses keep other tests' mails from matching.
        string mail = Directory.GetFiles(Path.Combine(SiteFixture.Root, "src/App_Data/Mail")).Select(File.ReadAllText).FirstOrDefault(m => m.Contains("To: " + email));
        if (mail == null) return null;
        // The headers end at the first blank line, CRLF CRLF, and the body follows it.
        int split = mail.IndexOf("\r\n\r\n");
        string head = mail[..split];
        // A base64 body is decoded and placed after the headers; otherwise the raw text is kept.
        // HTML-decoding then turns entities back into characters, so checks such as the accented
        // name compare plain text.
        return WebUtility.HtmlDecode(Regex.IsMatch(head, "Content-Transfer-Encoding: base64", RegexOptions.IgnoreCase) ? head + Encoding.UTF8.GetString(Convert.FromBase64String(mail[split..].Trim())) : mail);
    }

    [Fact]
    public async Task RegistrationChecksTheAddressAndMailsAnActivationLinkThatActivates()
    {
        string email = $"v{U()}@shop.local";
        var browser = new Browser();
        await browser.Get("Vendor/VendorRegistration.aspx");
        // VerifyVendorEmailID answers "0" for an unused address and "1" once that address is
        // registered.
        Assert.Equal("{\"d\":\"0\"}", await browser.Call("Vendor/VendorRegistration.aspx/VerifyVendorEmailID", $"{{\"emailid\":\"{email}\"}}"));
        var fields = new Dictionary<string, string> { ["txtVEmail"] = email, ["password"] = "pw1", ["Firstname"] = "Renée", ["Lastname"] = "Shop", ["Mobile"] = "9000000002", ["city"] = "Town", ["State"] = "KA", ["BusType"] = "Grocer" };
        // Success shows as the page's myfunction1() call, and the account is stored inactive until
        // the link is opened.
        Assert.Contains("myfunction1();", await browser.Post(fields, button: "btnSubmit"));
        Assert.Equal("{\"d\":\"1\"}", await browser.Call("Vendor/VendorRegistration.aspx/VerifyVendorEmailID", $"{{\"emailid\":\"{email}\"}}"));
        Assert.Equal("0", SiteFixture.Sql($"SELECT Ven_Active FROM tbl_Vendor_Profile WHERE Ven_Email = '{email}'"));

        string mail = MailTo(email);
        Assert.NotNull(mail);
        Assert.Contains("Subject: SolreLix Seller Account Confirmation", mail);
        Assert.Contains("Renée Shop", mail);
        // The mail must carry the subject and the full name but not the password.
        Assert.DoesNotContain("pw1", mail);
        // The link is taken from the href and opened on the second host, as a mail reader would
        // open it.
        string link = Regex.Match(mail, "href='(http://www.Solrelix.com/Vendor/Activation.aspx[^']*)'").Groups[1].Value;
        Assert.Contains("Account Activated Successfully", await new Browser(Solrelix).Get(link));
        Assert.Equal("1", SiteFixture.Sql($"SELECT Ven_Active FROM tbl_Vendor_Profile WHERE Ven_Email = '{email}'"));
    }

    [Fact]
    public async Task AddressTakenIsNotRegisteredTwiceAndAWrongTokenDoesNotActivate()
    {
        string email = $"v{U()}@shop.local";
        NewVendor(email);
        // The account is made inactive with a known code, so the token checks below have a right
        // value to miss.
        SiteFixture.Sql($"UPDATE tbl_Vendor_Profile SET Ven_Active = 0, Ven_Activation_Code = 'right' WHERE Ven_Email = '{email}'");
        var browser = new Browser();
        await browser.Get("Vendor/VendorRegistration.aspx");
        // Registering a taken address stays on the registration form, adds no row and sends no
        // mail.
        string html = await browser.Post(new() { ["txtVEmail"] = email, ["password"] = "pw2", ["Firstname"] = "Other" }, button: "btnSubmit");
        Assert.EndsWith("/Vendor/VendorRegistration.aspx", browser.Url);
        Assert.Contains("value=\"Register\"", html);
        Assert.DoesNotContain("myfunction1();", html);
        Assert.Equal("1", SiteFixture.Sql($"SELECT COUNT(*) FROM tbl_Vendor_Profile WHERE Ven_Email = '{email}'"));
        Assert.Null(MailTo(email));

        // A wrong token, and the right token with another address, are both refused. The account
        // stays inactive and cannot sign in.
        Assert.Contains("Invalid activation link.", await browser.Get($"Vendor/Activation.aspx?email={email}&token=wrong"));
        Assert.Contains("Invalid activation link.", await browser.Get($"Vendor/Activation.aspx?email=x{email}&token=right"));
        Assert.Equal("0", SiteFixture.Sql($"SELECT Ven_Active FROM tbl_Vendor_Profile WHERE Ven_Email = '{email}'"));
        Assert.Contains("alert('Invalid Username or Password')", (await SignIn(email)).Html);
    }

    [Fact]
    public async Task SignInShowsTheBalanceAndDownloadsTheTemplate()
    {
        string email = $"v{U()}@shop.local", id = NewVendor(email);
        // Balance 345.5 must appear with two decimals as Rs.:345.50.
        SiteFixture.Sql($"INSERT INTO tbl_Vendor_Subscription (VendorId, Plan_ID, Plan_Name, Balance_Amount) VALUES ({id}, 1, 'Gold', 345.5)");
        var browser = await SignIn(email);
        Assert.EndsWith("/Vendor/Vendor.aspx", browser.Url);
        Assert.Contains("Seller Sam", browser.Html);
        Assert.Contains("Rs.:345.50", browser.Html);
        // PostMultipart is used because it alone keeps the raw body in Bytes, which must equal the
        // template file.
        await browser.PostMultipart(new(), "btnDownload");
        Assert.Equal(File.ReadAllBytes(Path.Combine(SiteFixture.Root, "src/DownloadFile/Upload_Product.xlsx")), browser.Bytes);
    }

    [Fact]
    public async Task WrongPasswordAlertsAndALowBalanceIsShownAsCurrentBalance()
    {
        string email = $"v{U()}@shop.local", id = NewVendor(email);
        // A wrong password keeps the browser on the login page with an alert.
        var refused = await SignIn(email, "wrong");
        Assert.Contains("alert('Invalid Username or Password')", refused.Html);
        Assert.EndsWith("/Vendor/VendorLogin.aspx", refused.Url);
        // Without a session, both the vendor page and the download post end on the login page.
        await refused.Get("Vendor/Vendor.aspx");
        await refused.PostMultipart(new(), "btnDownload");
        Assert.EndsWith("/Vendor/VendorLogin.aspx", refused.Url);

        // With a balance of 80 the page shows it under a Current Balance label, not in the Rs.:
        // form seen for 345.50.
        SiteFixture.Sql($"INSERT INTO tbl_Vendor_Subscription (VendorId, Plan_ID, Plan_Name, Balance_Amount) VALUES ({id}, 1, 'Gold', 80)");
        Assert.Contains("Current Balance Rs.80.00", (await SignIn(email)).Html);
    }

    [Fact]
    public async Task ProfileUpdateSavesTheAddressAndTheUploadedLogo()
    {
        // The vendor is created without an address, so the profile save must create one.
        string u = U(), email = $"v{u}@shop.local", id = NewVendor(email, address: false);
        var browser = await SignIn(email);
        Assert.Contains(email, await browser.Get("Vendor/VendorProfile.aspx"));
        var fields = new Dictionary<string, string> { ["txtFirstName"] = "Sam", ["txtLastName"] = "Seller", ["txtemail"] = email, ["txtmobile1"] = "9000000003",
            ["txtAddress1"] = "1 Main Road", ["txtcity"] = "Town" + u, ["txtZip"] = "560002", ["txtState"] = "KA", ["txtCountry"] = "India" };
        // The logo goes under the FileUpload's ID, and the fields carry the address with pincode
        // 560002.
        await browser.PostMultipart(fields, "btnSubmit", "vendorLogoUpload1", "logo.png", Png);
        Assert.EndsWith("/Vendor/Vendor.aspx", browser.Url);
        string saved = Assert.Single(Directory.GetFiles(Path.Combine(SiteFixture.Root, "src/Vendor/Uploads", id)));
        Assert.Equal(Png, File.ReadAllBytes(saved));
        Assert.Equal("~/Vendor/Uploads/" + id + "/" + Path.GetFileName(saved), SiteFixture.Sql($"SELECT Ven_Logo FROM tbl_Vendor_Profile WHERE VendorId = {id}"));
        Assert.Equal("560002", SiteFixture.Sql($"SELECT Ven_Pincode FROM tbl_Vendor_Address WHERE VendorId = {id}"));

        // Reloading the profile shows the saved city and the logo's file name.
        string html = await browser.Get("Vendor/VendorProfile.aspx");
        Assert.Contains("Town" + u, html);
        Assert.Contains(Path.GetFileName(saved), html);
    }

    /// <summary>A plan of the given price; signs the vendor in on the gateway's return host, chooses the plan and pays.</summary>
    static async Task<(Browser browser, string plan)> BuyPlan(string email, string u, int price)
    {
        // Each call makes a new plan row with the given price; the suffixed name lets Row find its
        // line on the plans page.
        string plan = Insert($"INSERT INTO tbl_Plans (Plan_Name, Plan_Price, Plan_Validity) VALUES ('Plan{u}', {price}, '30 days')");
        var browser = await SignIn(email, site: Solrelix);
        await browser.Get("Vendor/Plans.aspx");
        // The plan's checkbox is named inside its row of the plans grid, and "on" is what a
        // browser sends for a ticked checkbox.
        await browser.Post(new() { [In(Row(browser.Html, "Plan" + u), "chkCtrl")] = "on" }, button: "btnSubmit");
        return (browser, plan);
    }

    [Fact]
    public async Task PlanPaymentThroughTheGatewaySavesTheFailedTransaction()
    {
        string u = U(), email = $"v{u}@shop.local", id = NewVendor(email);
        var (browser, plan) = await BuyPlan(email, u, 250);
        // The submit ends on the gateway's page. Its form action is then posted back with that
        // form's hidden fields, which must land on ConfirmPlan on the second host.
        Assert.StartsWith("https://payment.atomtech.in/paynetz/epi/fts?", browser.Url);
        browser.Url = Regex.Match(browser.Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value;
        string html = await browser.Post(new());
        Assert.Equal(Solrelix + "Vendor/ConfirmPlan.aspx", browser.Url, ignoreCase: true);
        Assert.Contains("Transaction Failed", html);
        Assert.Contains(">failed<", html);
        // A failed result stores the transaction as failed with amount 250 and the vendor's first
        // name, and it creates no subscription.
        Assert.Equal("failed|250|Sam", SiteFixture.Sql($"SELECT Txn_Status || '|' || CAST(Amount AS INT) || '|' || First_Name FROM tbl_Payment_Transaction WHERE Payer_Id = {id} AND Ref_Id = {plan}"));
        Assert.Equal("0", SiteFixture.Sql($"SELECT COUNT(*) FROM tbl_Vendor_Subscription WHERE VendorId = {id}"));
    }

    [Fact]
    public async Task PaidResultUpdatesTheSubscriptionAndShowsTheBalance()
    {
        string u = U(), email = $"v{u}@shop.local", id = NewVendor(email);
        // An old subscription with balance 40 exists, so the new balance must be the plan price
        // added to it.
        SiteFixture.Sql($"INSERT INTO tbl_Vendor_Subscription (VendorId, Plan_ID, Plan_Name, Balance_Amount) VALUES ({id}, 1, 'Old', 40)");
        string plan = Insert($"INSERT INTO tbl_Plans (Plan_Name, Plan_Price) VALUES ('Plan{u}', 300)");
        var browser = await SignIn(email, site: Solrelix);
        // The test plays the gateway: the paid result fields, posted to the ru URL as the gateway's page does.
        browser.Url = Solrelix + "Vendor/ConfirmPlan.aspx";
        // Emptying Html keeps Post from sending the previous page's hidden fields, so only the
        // listed result fields go.
        browser.Html = "";
        string html = await browser.Post(new() { ["f_code"] = "Ok", ["mmp_txn"] = "9" + u, ["mer_txn"] = "7", ["amt"] = "300.00", ["date"] = "01/02/2025 10:00:00",
            ["bank_name"] = "Test <Bank>", ["bank_txn"] = "B1", ["CardNumber"] = "NA", ["udf1"] = id, ["udf2"] = email, ["udf3"] = "9000000001", ["udf4"] = plan });
        Assert.Contains("Congratulations !!!", html);
        Assert.Contains(">Success<", html);
        // The balance is 40 + 300 = 340. It is shown as Rs.:340.00 and saved on the newest
        // subscription row (highest Sub_Id) under the new plan's name.
        Assert.Contains("Rs.:340.00", html);
        // The bank name is shown HTML-encoded but stored as received.
        Assert.Contains("Test &lt;Bank&gt;", html);
        Assert.Equal("Successfull|Test <Bank>", SiteFixture.Sql($"SELECT Txn_Status || '|' || Bank_Name FROM tbl_Payment_Transaction WHERE Mmp_Txn = '9{u}'"));
        Assert.Equal($"Plan{u}|340", SiteFixture.Sql($"SELECT Plan_Name || '|' || CAST(Balance_Amount AS INT) FROM tbl_Vendor_Subscription WHERE VendorId = {id} ORDER BY Sub_Id DESC"));
    }

    [Fact]
    public async Task PlanNeedsAnAddressAndAChosenPlan()
    {
        string u = U(), email = $"v{u}@shop.local";
        NewVendor(email, address: false);
        var (browser, _) = await BuyPlan(email, u, 120);
        // Without an address, choosing a plan ends in the alert asking for address details.
        // Submitting with no plan ticked gives Select a Plan.
        Assert.Contains("alert('Update Your Mobile and Address Details');", browser.Html);
        await browser.Get("Vendor/Plans.aspx");
        Assert.Contains("alert('Select a Plan');", await browser.Post(new(), button: "btnSubmit"));
        // A browser that never signed in is sent to the login page.
        var anonymous = new Browser();
        await anonymous.Get("Vendor/Plans.aspx");
        Assert.EndsWith("/Vendor/VendorLogin.aspx", anonymous.Url);
    }

    [Fact]
    public async Task AddVendorProductCascadesAndAddsTheChosenProductsWithStockAndUnit()
    {
        string u = U(), email = $"v{u}@shop.local", id = NewVendor(email);
        var tree = Tree(u, "Rice" + u, "Oil" + u);
        var browser = await SignIn(email);
        await browser.Get("Vendor/AddVendorProduct.aspx");
        var chosen = await Cascade(browser, tree);
        Assert.Contains("Rice" + u, browser.Html);
        Assert.Contains("Oil" + u, browser.Html);
        // Ticking the row's checkbox posts back. The stock and unit boxes are then looked up in
        // that row of the refreshed page.
        string check = In(Row(browser.Html, "Rice" + u), "chkRow");
        chosen[check] = "on";
        await browser.Post(chosen, eventTarget: check);
        string row = Row(browser.Html, "Rice" + u);
        chosen[In(row, "txtStock")] = "12";
        chosen[In(row, "txtUnit")] = "kg";
        Assert.Contains("alert('Done !!');", await browser.Post(chosen, button: "btnaddVproduct"));
        // Only Rice is saved, with the master MRP 50 as selling price and the entered stock and
        // unit.
        Assert.Equal($"Rice{u}|50|12|kg", SiteFixture.Sql($"SELECT ProductName || '|' || CAST(selling_Price AS INT) || '|' || Stock_Qty || '|' || Unit_Key FROM Vendor_Product_Master WHERE VendorId = {id}"));
        Assert.Equal("1", SiteFixture.Sql($"SELECT COUNT(*) FROM Vendor_Product_Master WHERE VendorId = {id}"));
    }

    /// <summary>The vendor's products P00..P(n-1) in a new category tree, made in the database (MRP 100, discount 10, selling 90).</summary>
    static ((string, string, string) tree, List<string> ids) VendorProducts(string id, string u, int n)
    {
        var tree = Tree(u);
        var ids = new List<string>();
        for (int i = 0; i < n; i++)
        {
            // Names use a two-digit index, e.g. i = 3 gives P03 followed by the suffix; each
            // vendor row has MRP 100, discount 10 and selling price 90.
            string p = Insert($"INSERT INTO tbl_ProductDetail_Master_Test (Pro_CatId, Sub_Pro_CatId, SubSub_Pro_CatId, ProductName, Price_MRP) VALUES ({tree.cat}, {tree.sub}, {tree.child}, 'P{i:00}{u}', 100)");
            SiteFixture.Sql($"INSERT INTO Vendor_Product_Master (ProductId, VendorId, ProductName, MRP, Product_Discount, selling_Price) VALUES ({p}, {id}, 'P{i:00}{u}', 100, 10, 90)");
            ids.Add(p);
        }
        return (tree, ids);
    }

    [Fact]
    public async Task ManageVendorProductListsPagesAndUpdatesFromThePopup()
    {
        string u = U(), email = $"v{u}@shop.local", id = NewVendor(email);
        var (_, ids) = VendorProducts(id, u, 12);
        var browser = await SignIn(email);
        string html = await browser.Get("Vendor/ManageVendorProduct.aspx");
        // With twelve products the first grid page ends at P09, and page 2 holds P11 but not P09.
        Assert.Contains("P09" + u, html);
        Assert.DoesNotContain("P10" + u, html);
        // Page$2 is the argument a grid pager sends for page 2.
        html = await browser.Post(new() { ["__EVENTTARGET"] = browser.Name("Gv1"), ["__EVENTARGUMENT"] = "Page$2" });
        Assert.Contains("P11" + u, html);
        Assert.DoesNotContain("P09" + u, html);

        // The row's edit link posts back through __doPostBack with HTML-encoded quotes. Its target
        // opens the popup filled with the product's name and discount.
        var edit = Regex.Match(Row(html, "P11" + u), "__doPostBack\\(&#39;([^&]*)&#39;");
        await browser.Post(new() { ["__EVENTTARGET"] = edit.Groups[1].Value, ["__EVENTARGUMENT"] = "" });
        Assert.Matches("value=\"P11" + u + "\"[^>]*txtproductname", browser.Html);
        Assert.Matches("value=\"10.00\"[^>]*txtdiscount", browser.Html);
        // MRP 100, discount 25 and selling price 75 agree, so the popup saves the price, the
        // discount and the comment.
        html = await browser.Post(new() { ["txtProductid"] = ids[11], ["txtproductname"] = "P11" + u, ["txtMRP"] = "100.00", ["txtdiscount"] = "25", ["txtSelling_price"] = "75", ["txtcomment"] = "Fresh" + u }, button: "Sbumit");
        Assert.Equal("75|25|Fresh" + u, SiteFixture.Sql($"SELECT CAST(selling_Price AS INT) || '|' || CAST(Product_Discount AS INT) || '|' || Comment FROM Vendor_Product_Master WHERE ProductId = {ids[11]}"));
    }

    [Fact]
    public async Task PopupRefusesAPriceThatIsNotMrpLessDiscount()
    {
        string u = U(), email = $"v{u}@shop.local", id = NewVendor(email);
        var (_, ids) = VendorProducts(id, u, 1);
        var browser = await SignIn(email);
        await browser.Get("Vendor/ManageVendorProduct.aspx");
        // Discount 20 with selling price 90 does not agree with MRP 100, since 80 would. The post
        // is refused, and the stored 90 and 10 stay.
        string html = await browser.Post(new() { ["txtProductid"] = ids[0], ["txtMRP"] = "100", ["txtdiscount"] = "20", ["txtSelling_price"] = "90", ["txtcomment"] = "x" }, button: "Sbumit");
        Assert.Contains("alert('Please Provide a valid input');", html);
        Assert.Equal("90|10", SiteFixture.Sql($"SELECT CAST(selling_Price AS INT) || '|' || CAST(Product_Discount AS INT) FROM Vendor_Product_Master WHERE ProductId = {ids[0]}"));
        // A discount that is not a number ends on the error page with code XX13.
        await browser.Post(new() { ["txtProductid"] = ids[0], ["txtMRP"] = "100", ["txtdiscount"] = "ten", ["txtSelling_price"] = "90" }, button: "Sbumit");
        Assert.Contains("Error.aspx?code=XX13", browser.Url);
    }

    [Fact]
    public async Task BasketOfferFromPickedProductsIsCreatedAndManageBasketOpens()
    {
        string u = U(), email = $"v{u}@shop.local", id = NewVendor(email);
        var (tree, ids) = VendorProducts(id, u, 2);
        var browser = await SignIn(email);
        await browser.Get("Vendor/CreateBasketOffer.aspx");
        var chosen = await Cascade(browser, tree);
        // After the cascade the product list carries each product id in a data-id attribute.
        Assert.Contains($"data-id='{ids[0]}'", browser.Html);
        Assert.Contains($"data-id='{ids[1]}'", browser.Html);

        string Add(string p, int i) => $"{{\"ProductId\":{p},\"ProductName\":\"P{i:00}{u}\",\"UnitPrice\":\"100\",\"Discount\":\"10\",\"SellingPrice\":\"90\"}}";
        await browser.Call("Vendor/CreateBasket.aspx/AddProduct", Add(ids[0], 0));
        await browser.Call("Vendor/CreateBasket.aspx/AddProduct", Add(ids[0], 0));
        // Totals follow selling prices: 3 x 90 = 270 after two of P00 and one of P01, then 2 x 90
        // = 180 once P01 is removed.
        Assert.Contains("\"AllTotal\":270", await browser.Call("Vendor/CreateBasket.aspx/AddProduct", Add(ids[1], 1)));
        Assert.Contains("\"AllTotal\":180", await browser.Call("Vendor/CreateBasket.aspx/DelProduct", $"{{\"ProductId\":{ids[1]}}}"));
        Assert.Contains("\"Quantity\":2", await browser.Call("Vendor/CreateBasket.aspx/loadProducts", "{}"));

        // The basket form is posted with the cascade choices kept. Discount 30 on a total of 180
        // is 16.67 percent, and the saved offer price must be 180 - 30 = 150.
        chosen[browser.Name("txtBasketName")] = "Basket" + u;
        chosen[browser.Name("txtdiscout")] = "30";
        chosen[browser.Name("HFTotal")] = "180";
        chosen[browser.Name("HFDiscount")] = "16.67";
        Assert.Contains("alert('Basket Created Successfully');", await browser.Post(chosen, button: "btncreatebasket"));
        string basket = SiteFixture.Sql($"SELECT BasketId FROM tbl_Basket_Offer WHERE VendorId = {id} AND BasketName = 'Basket{u}' AND Offer_Price = 150");
        // The basket holds P00 alone, at quantity 2 and price 90.
        Assert.Equal($"{ids[0]}|2|90", SiteFixture.Sql($"SELECT ProductId || '|' || Quantity || '|' || CAST(Selling_Price AS INT) FROM tbl_Basket_Offer_Product WHERE BasketId = {basket}"));
        // After creation this browser's list is empty. A second sign-in keeps its own list, whose
        // total after one P01 is 90.
        Assert.Contains("\"_BasketItem\":[]", await browser.Call("Vendor/CreateBasket.aspx/loadProducts", "{}"));
        Assert.Contains("\"AllTotal\":90", await (await SignIn(email)).Call("Vendor/CreateBasket.aspx/AddProduct", Add(ids[1], 1)));

        Assert.Contains("Manage baskets", await browser.Get("Vendor/ManageBasket.aspx"));
        Assert.EndsWith("/Vendor/ManageBasket.aspx", browser.Url);
    }

    [Fact]
    public async Task VendorWithoutOrdersSeesNoOrders()
    {
        string email = $"v{U()}@shop.local";
        NewVendor(email);
        var browser = await SignIn(email);
        foreach (string page in new[] { "VendorOrder.aspx", "VendorOrderHistory.aspx" })
        {
            // With no orders the pages show no table and do not redirect.
            Assert.DoesNotContain("<table", await browser.Get("Vendor/" + page));
            Assert.EndsWith("/Vendor/" + page, browser.Url);
        }
        var anonymous = new Browser();
        await anonymous.Get("Vendor/VendorOrderHistory.aspx");
        Assert.EndsWith("/Vendor/VendorLogin.aspx", anonymous.Url);
    }

    [Fact]
    public async Task BulkUploadWithoutASignedInVendorKeepsNoFile()
    {
        string name = $"p{U()}.xlsx";
        var anonymous = new Browser();
        await anonymous.Get("Vendor/VendorBulkProductUpload.aspx");
        await anonymous.PostMultipart(new(), "btnuploadexcel", "fileupload", name, Png, "application/octet-stream");
        // The anonymous browser ends on the login page, and no file of the posted name is kept in
        // the uploads folder.
        Assert.EndsWith("/Vendor/VendorLogin.aspx", anonymous.Url);
        Assert.False(File.Exists(Path.Combine(SiteFixture.Root, "src/Vendor/Uploads", name)));
    }
}

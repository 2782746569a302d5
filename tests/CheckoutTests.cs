/*
 * Drives checkout end to end through Browser sessions on the site. Vendors, products, customers
 * and basket offers are seeded straight into its SQLite database with SiteFixture.Sql, and results
 * are read back the same way. NewShop gives each test a random pincode and an eight-character
 * suffix on every name, so its searches, queries and assertions match only its own rows. Customer
 * signs in and opens the search page, Add fills the cart, Checkout walks three buttons to the
 * order summary and PlaceOrder confirms it, while Rows turns the summary grid into comparable
 * strings. Gateway posts payment results straight to the result pages.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace GroceryStore.Tests;

/// <summary>
/// Being in the xUnit collection named site keeps these tests from running in parallel with other
/// classes in that collection.
/// </summary>
[Collection("site")]
public class CheckoutTests
{
    /// <summary>Products Apple, Bread and Cheese (MRP 45, 90, 35) of the product master; vendors are added per test at Pin.</summary>
    record Shop(string U, string Pin, string Apple, string Bread, string Cheese);

    /// <summary>
    /// Runs the insert and SQLite's last_insert_rowid in one batch, so the returned text is the id
    /// of the row just added; callers splice it unquoted into later SQL and JSON.
    /// </summary>
    static string Insert(string sql) => SiteFixture.Sql(sql + "; SELECT last_insert_rowid()");

    /// <summary>
    /// Adds three products to the product master, each named with the suffix, and pairs them with a
    /// random six-digit pincode; nothing at that pincode sells them until Vendor and Sell run.
    /// </summary>
    static Shop NewShop()
    {
        // The suffix is the first eight hex digits of a new GUID; the pincode lies from 200000 to
        // 899998, so adding one, as the unserved-pincode test does, still gives six digits.
        string u = Guid.NewGuid().ToString("N")[..8], pin = Random.Shared.Next(200000, 899999).ToString();
        string Product(string name, int mrp) => Insert($"INSERT INTO tbl_ProductDetail_Master_Test (ProductName, Manufacturer, Price_MRP) VALUES ('{name}{u}', 'Acme', {mrp})");
        return new Shop(u, pin, Product("Apple", 45), Product("Bread", 90), Product("Cheese", 35));
    }

    /// <summary>An active vendor V{name}{u} (password pw) at the pincode.</summary>
    static string Vendor(Shop s, string name)
    {
        // The vendor is stored active with password pw, which VendorOrders signs in with.
        string id = Insert($"INSERT INTO tbl_Vendor_Profile (Ven_First_Name, Ven_Email, Ven_Password, Ven_Active) VALUES ('V{name}{s.U}', 'v{name}{s.U}@x.local', 'pw', 1)");
        // The address row ties the vendor to the shop's pincode; a customer at another pincode is
        // not matched to it, as the unserved-pincode test shows.
        SiteFixture.Sql($"INSERT INTO tbl_Vendor_Address (VendorId, Ven_City, Ven_Pincode) VALUES ({id}, 'Town', {s.Pin})");
        return id;
    }

    /// <summary>The vendor sells the product at the price with the discount (MRP = price + discount).</summary>
    static void Sell(string vendor, string product, int discount, int price) =>
        SiteFixture.Sql($"INSERT INTO Vendor_Product_Master (ProductId, VendorId, ProductName, MRP, Product_Discount, selling_Price) " +
            $"SELECT ProductId, {vendor}, ProductName, {price + discount}, {discount}, {price} FROM tbl_ProductDetail_Master_Test WHERE ProductId = {product}");

    /// <summary>A signed-in customer {who}{u}@x.local with one address at the pincode (or zip), on the search page of the shop.</summary>
    static async Task<(Browser, string cust, string address)> Customer(Shop s, string zip = null, string who = "c")
    {
        // The profile has password pw and a fixed phone number that vendor A's orders page is
        // later checked for; who lets one shop have more than one customer.
        string cust = Insert("INSERT INTO tbl_Customer_Profile (Cust_UserId, Cust_First_Name, Cust_Email, Cust_Password, Cust_Phone_Number) " +
            $"VALUES ('{who}{s.U}@x.local', 'Ann{s.U}', '{who}{s.U}@x.local', 'pw', '9812345678')");
        // One address per customer, at the zip when given and the shop's pincode otherwise; its
        // type and first line carry the suffix so pages can be searched for them.
        string address = Insert($"INSERT INTO tbl_Address (Cust_Id, Cust_Add_Type, Cust_Address_1, Cust_City, Cust_Zip) VALUES ({cust}, 'Home{s.U}', '7 Lane{s.U}', 'Town', '{zip ?? s.Pin}')");
        var browser = new Browser();
        // The Pincodecookie holds Pincode= followed by the same code as the address, so both point
        // at one area.
        browser.Cookies.Add(new Uri(Browser.Base), new Cookie("Pincodecookie", "Pincode=" + (zip ?? s.Pin)));
        // CheckUser answers through the page method's d field, so a successful sign-in shows up as
        // the JSON text "1"; the browser keeps that session for every later call.
        Assert.Contains("\"1\"", await browser.Call("Default.aspx/CheckUser", $"{{\"username\":\"{who}{s.U}@x.local\",\"password\":\"pw\"}}"));
        // The search page for the suffix is opened before the cart is touched; the tests that
        // change the cart later reopen it first as well.
        await browser.Get("Search.aspx?textSearch=" + s.U);
        return (browser, cust, address);
    }

    /// <summary>
    /// Calls AddProduct once per unit, so times is the line's quantity; the UnitPrice sent is
    /// always 10.00 and never shows in the summary, whose prices come from the matched vendor.
    /// </summary>
    static async Task Add(Browser browser, Shop s, string product, string name, int times = 1)
    {
        for (int i = 0; i < times; i++)
            await browser.Call("AddtoCart.aspx/AddProduct", $"{{\"ProductId\":{product},\"ProductName\":\"{name}{s.U}\",\"UnitPrice\":\"10.00\"}}");
    }

    /// <summary>The master's checkout button, the cart's address button and the address's deliver button.</summary>
    static async Task<string> Checkout(Browser browser)
    {
        // Each post presses a button on the page the browser is on, so the order matters: master
        // page, then cart, then address list.
        await browser.Post(new(), button: "btncheckout");
        Assert.EndsWith("/Cart/Checkout.aspx", browser.Url);
        await browser.Post(new(), button: "btnAddress");
        Assert.EndsWith("/Customer/CustomerAddress.aspx?vbtn=Checkout", browser.Url);
        // Returns the page reached after delivering to the first address: the order summary, or
        // the error page when no vendor serves the pincode.
        return await browser.Post(new(), button: "DelivertoThis");
    }

    /// <summary>The summary's Place Order button; the page answers with itself.</summary>
    static async Task<string> PlaceOrder(Browser browser)
    {
        // The assertion only checks that the button is rendered again; whether an order was made
        // is told by myfunction(); in the markup, which callers look for.
        string html = await browser.Post(new(), button: "btnConfirmOrder");
        Assert.Contains("value=\"Place Order (Cash on Delivery)\"", html);
        return html;
    }

    /// <summary>The rows of the order summary's grid, cells joined with '|'.</summary>
    static List<string> Rows(string html) =>
        Regex.Matches(Regex.Match(html, "<table[^>]*id=\"GVfinal\".*?</table>", RegexOptions.Singleline).Value, "<tr.*?</tr>", RegexOptions.Singleline)
            .Select(r => string.Join("|", Regex.Matches(r.Value, "<t[dh][^>]*>(.*?)</t[dh]>", RegexOptions.Singleline)
                .Select(c => WebUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]+>", "")).Trim()))).ToList();

    /// <summary>
    /// Signs a vendor in from a fresh browser with the shared password pw and returns the given
    /// page, the current orders list by default.
    /// </summary>
    static async Task<string> VendorOrders(string email, string page = "Vendor/VendorOrder.aspx")
    {
        var vendor = new Browser();
        await vendor.Get("Vendor/VendorLogin.aspx");
        await vendor.Post(new() { ["email"] = email, ["password"] = "pw" }, button: "btnlogin");
        return await vendor.Get(page);
    }

    /// <summary>Two vendors at the pincode with the cart's products; the cheaper, A, gets a cart of 2 apples and a bread.</summary>
    static async Task<(Shop, Browser, string cust, string a)> Summary()
    {
        var s = NewShop();
        string a = Vendor(s, "A"), b = Vendor(s, "B");
        // Vendor A: apple 40 with 5 off (MRP 45), bread 80 with 10 off (MRP 90); 2 apples and a
        // bread cost 2×40+80 = 160.
        Sell(a, s.Apple, 5, 40); Sell(a, s.Bread, 10, 80);
        // Vendor B charges 2×43+85 = 171 for the same cart, so with equal coverage A, the cheaper,
        // is chosen.
        Sell(b, s.Apple, 2, 43); Sell(b, s.Bread, 5, 85);
        var (browser, cust, _) = await Customer(s);
        await Add(browser, s, s.Apple, "Apple", 2);
        await Add(browser, s, s.Bread, "Bread");
        // Checkout's result is dropped; the tests read the summary from browser.Html.
        await Checkout(browser);
        return (s, browser, cust, a);
    }

    [Fact]
    public async Task CheckoutSummaryListsTheMatchedVendorsPricesTotalsAndTheAddress()
    {
        var (s, browser, _, _) = await Summary();
        Assert.EndsWith("/Cart/Order_Summery.aspx", browser.Url);
        // Lines show unit MRP and unit discount but quantity times price, as in Apple 45|5|2|80;
        // the total row adds the columns as shown, so MRP 45+90 = 135 and discount 5+10 = 15 are
        // not multiplied by quantity, beside 3 units and 160 to pay.
        Assert.Equal(new[] { "Product|MRP|Discount|Quantity|Selling Price", $"Apple{s.U}|45|5|2|80", $"Bread{s.U}|90|10|1|80", "Total|135|15|3|160" }, Rows(browser.Html));
        // The delivery address chosen in Checkout is shown by its type and first line.
        Assert.Contains("Home" + s.U, browser.Html);
        Assert.Contains("7 Lane" + s.U, browser.Html);
    }

    [Fact]
    public async Task PlacedOrderIsStoredShownToCustomerAndVendorAndTheCartIsEmptied()
    {
        var (s, browser, cust, a) = await Summary();
        Assert.Contains("myfunction();", await PlaceOrder(browser));
        Assert.Contains("Thank you, your order has been placed", await browser.Get("Cart/ConfirmCOD.aspx"));
        // A null d from loadProducts shows that placing the order emptied the cart.
        Assert.Equal("{\"d\":null}", await browser.Call("AddtoCart.aspx/loadProducts", "{}"));
        // One order row for vendor A, marked Products with total 160, whose detail lines add up to
        // 3 units.
        Assert.Equal($"{a}|Products|160|3", SiteFixture.Sql($"SELECT m.VendorId || '|' || Basket_Product || '|' || Order_Total || '|' || SUM(d.Quantity) FROM tbl_Order_Master m JOIN tbl_OrderProduct_Details d ON d.OrderId = m.OrderId WHERE Cust_ID = {cust}"));
        string html = await browser.Get("Customer/MyOrder.aspx");
        Assert.Contains("<td>Products</td>", html);
        Assert.Contains("160.00", html);
        Assert.Contains("Apple" + s.U, html);
        Assert.Contains("7 Lane" + s.U, html);
        // Vendor A sees the product, the delivery address and the customer's phone; vendor B was
        // not matched and does not see the apple.
        html = await VendorOrders($"vA{s.U}@x.local");
        Assert.Contains("Apple" + s.U, html);
        Assert.Contains("7 Lane" + s.U, html);
        Assert.Contains("9812345678", html);
        Assert.DoesNotContain("Apple" + s.U, await VendorOrders($"vB{s.U}@x.local"));
    }

    [Fact]
    public async Task ACartEmptiedAfterItsSummaryShowsNoLinesAndOrdersNothing()
    {
        var (s, browser, cust, _) = await Summary();
        await browser.Get("Search.aspx?textSearch=" + s.U);
        // Both lines are removed after the summary was built, one call each.
        await browser.Call("AddtoCart.aspx/DelProduct", $"{{\"ProductId\":{s.Apple}}}");
        await browser.Call("AddtoCart.aspx/DelProduct", $"{{\"ProductId\":{s.Bread}}}");
        // Checkout still ends on the summary page, but Rows finds no grid lines there, not even
        // the header.
        Assert.Empty(Rows(await Checkout(browser)));
        Assert.EndsWith("/Cart/Order_Summery.aspx", browser.Url);
        // Placing from that summary makes nothing: no myfunction(); and no order row for the
        // customer.
        Assert.DoesNotContain("myfunction();", await PlaceOrder(browser));
        Assert.Equal("0", SiteFixture.Sql($"SELECT COUNT(*) FROM tbl_Order_Master WHERE Cust_ID = {cust}"));
    }

    [Fact]
    public async Task BasketOfferOrderShowsAsBasketToItsCustomerAloneAndToItsVendor()
    {
        var s = NewShop();
        string a = Vendor(s, "A");
        Sell(a, s.Apple, 5, 40);
        // Customer b first orders a plain apple from vendor A, so that vendor has an ordinary
        // order that must stay out of the basket customer's list.
        var (other, _, _) = await Customer(s, who: "b");
        await Add(other, s, s.Apple, "Apple");
        await Checkout(other);
        Assert.Contains("myfunction();", await PlaceOrder(other));
        // The offer totals 200 with 25 off, sold for 175; its one product line is 2 apples at 40,
        // 80 in all.
        string basket = Insert($"INSERT INTO tbl_Basket_Offer (VendorId, BasketName, Basket_Total, Basket_Discount, Offer_Price) VALUES ({a}, 'Basket{s.U}', 200, 25, 175)");
        SiteFixture.Sql($"INSERT INTO tbl_Basket_Offer_Product (BasketId, ProductId, Quantity, Unit_Price, Selling_Price) VALUES ({basket}, {s.Apple}, 2, 40, 80)");
        var (browser, cust, _) = await Customer(s);
        await browser.Get($"ShowBasketDetails.aspx?SolreLix={basket}");
        // The basket goes in through AddBasketOrder's page method at its offer price of 175, after
        // its detail page was opened.
        await browser.Call("AddBasketOrder.aspx/AddProduct", $"{{\"BasketId\":{basket},\"BasketName\":\"Basket{s.U}\",\"UnitPrice\":\"175.00\"}}");
        await Checkout(browser);
        Assert.EndsWith("/Cart/Order_Summery.aspx", browser.Url);
        Assert.Contains("myfunction();", await PlaceOrder(browser));
        // The customer's orders show the basket by name at 175.00 as type Basket, and not customer
        // b's apple.
        string html = await browser.Get("Customer/MyOrder.aspx");
        Assert.Contains("<td>Basket</td>", html);
        Assert.Contains("175.00", html);
        Assert.Contains("Basket" + s.U, html);
        Assert.DoesNotContain("Apple" + s.U, html);
        Assert.Contains("Basket" + s.U, await VendorOrders($"vA{s.U}@x.local"));
        // The vendor's history holds both orders: the basket and customer b's apple.
        html = await VendorOrders($"vA{s.U}@x.local", "Vendor/VendorOrderHistory.aspx");
        Assert.Contains("Basket" + s.U, html);
        Assert.Contains("Apple" + s.U, html);
        // The basket order is stored as a single basket detail row with quantity 1 under vendor A.
        Assert.Equal($"{a}|Basket{s.U}|1", SiteFixture.Sql($"SELECT m.VendorId || '|' || BasketName || '|' || Quantity FROM tbl_Order_Master m JOIN tbl_BasketOrderProduct_Details d ON d.OrderId = m.OrderId WHERE Cust_ID = {cust}"));
    }

    /// <summary>Posts the gateway's result fields to the page, as the gateway's return form does.</summary>
    static Task<string> Gateway(Browser browser, string page, string code, string txn, string cust, string address)
    {
        // Html and Url are set by hand instead of loading the page, so the post arrives at the
        // page carrying only these fields.
        browser.Html = "";
        browser.Url = Browser.Base + page;
        // mer_txn is the key the saved row is looked up by and mmp_txn is it with 9 in front; udf1
        // and udf4 carry the customer and address ids, stored as Payer_Id and Ref_Id; the bank
        // name holds angle brackets to check encoding on the page.
        return browser.Post(new() { ["f_code"] = code, ["mmp_txn"] = "9" + txn, ["mer_txn"] = txn, ["amt"] = "160.00", ["date"] = "Thu Jan 01 2026", ["bank_name"] = "Stand-in <Bank>",
            ["bank_txn"] = "NA", ["CardNumber"] = "NA", ["udf1"] = cust, ["udf2"] = "Ann", ["udf3"] = "9812345678", ["udf4"] = address });
    }

    [Fact]
    public async Task PaymentResultPagesSaveAndShowSuccessOrFailure()
    {
        var s = NewShop();
        var (browser, cust, address) = await Customer(s);
        // An Ok code gives the success page, with the bank name HTML-encoded, and a Successfull
        // row holding 160, the payer, the address id and the bank name as posted.
        string html = await Gateway(browser, "Cart/ConfirmOrder.aspx", "Ok", "ok" + s.U, cust, address);
        Assert.Contains("Success", html);
        Assert.Contains("Congratulations !!!", html);
        Assert.Contains("Stand-in &lt;Bank&gt;", html);
        Assert.Equal($"Successfull|160|{cust}|{address}|Stand-in <Bank>", SiteFixture.Sql($"SELECT Txn_Status || '|' || Amount || '|' || Payer_Id || '|' || Ref_Id || '|' || Bank_Name FROM tbl_Payment_Transaction WHERE Mer_Txn = 'ok{s.U}'"));
        // A browser with no session gets the same success page and saved row.
        Assert.Contains("Congratulations !!!", await Gateway(new Browser(), "Cart/ConfirmOrder.aspx", "Ok", "x" + s.U, cust, address));
        Assert.Equal("Successfull", SiteFixture.Sql($"SELECT Txn_Status FROM tbl_Payment_Transaction WHERE Mer_Txn = 'x{s.U}'"));
        // The F code gives the failure page and a row with status failed.
        html = await Gateway(browser, "Cart/ConfirmOrder.aspx", "F", "f" + s.U, cust, address);
        Assert.Contains("failed", html);
        Assert.Contains("Transaction Failed", html);
        Assert.Equal("failed", SiteFixture.Sql($"SELECT Txn_Status FROM tbl_Payment_Transaction WHERE Mer_Txn = 'f{s.U}'"));
        // Customer/Confirm.aspx gives the same success and failure answers, here for one mer_txn
        // posted twice.
        Assert.Contains("Success", await Gateway(browser, "Customer/Confirm.aspx", "Ok", "c" + s.U, cust, address));
        Assert.Contains("failed", await Gateway(browser, "Customer/Confirm.aspx", "F", "c" + s.U, cust, address));
        // A plain GET with no gateway fields shows no payment and no amount.
        html = await browser.Get("Cart/ConfirmOrder.aspx");
        Assert.Contains("No payment to show.", html);
        Assert.DoesNotContain("Amount:", html);
    }

    [Fact]
    public async Task AnEmptyCartOrdersNothingAndAnUnservedPincodeEndsOnTheErrorPage()
    {
        var s = NewShop();
        // The only vendor sells at the shop's pincode, while the customer's address and cookie use
        // the next pincode up.
        Sell(Vendor(s, "A"), s.Apple, 5, 40);
        var (browser, cust, _) = await Customer(s, (int.Parse(s.Pin) + 1).ToString());
        // With an empty cart the checkout button leaves the empty-cart message; the address and
        // deliver buttons pressed anyway still reach a summary that places nothing.
        await browser.Post(new(), button: "btncheckout");
        Assert.Contains("Your cart is empty.", browser.Html);
        await browser.Post(new(), button: "btnAddress");
        await browser.Post(new(), button: "DelivertoThis");
        Assert.EndsWith("/Cart/Order_Summery.aspx", browser.Url);
        Assert.DoesNotContain("myfunction();", await PlaceOrder(browser));
        Assert.Equal("0", SiteFixture.Sql($"SELECT COUNT(*) FROM tbl_Order_Master WHERE Cust_ID = {cust}"));
        await browser.Get("Search.aspx?textSearch=" + s.U);
        await Add(browser, s, s.Apple, "Apple");
        // Checkout asserts its first two steps, so with an apple in the cart the redirect to the
        // XX08 error page comes from the deliver step.
        await Checkout(browser);
        Assert.Contains("Error.aspx?code=XX08", browser.Url);
        Assert.Contains("No Product in this Pincode Area", browser.Html);
    }

    [Fact]
    public async Task MatchingPrefersTheVendorWithMoreOfTheCartThenTheCheaperAndMarksMissingProductsNA()
    {
        var s = NewShop();
        string a = Vendor(s, "A"), b = Vendor(s, "B");
        // A sells apple and bread, B bread and cheese: each covers two of the three cart products.
        Sell(a, s.Apple, 5, 40); Sell(a, s.Bread, 10, 80);
        // B's two cost 70+30 = 100 against A's 40+80 = 120, so B wins on price.
        Sell(b, s.Bread, 20, 70); Sell(b, s.Cheese, 5, 30);
        var (browser, cust, _) = await Customer(s);
        await Add(browser, s, s.Apple, "Apple");
        await Add(browser, s, s.Bread, "Bread");
        await Add(browser, s, s.Cheese, "Cheese");
        // The unmatched apple shows its MRP with NA discount and price and quantity 0; the total
        // still adds its 45 to MRP (45+90+35 = 170) but counts only B's 2 units and 100 to pay.
        Assert.Equal(new[] { "Product|MRP|Discount|Quantity|Selling Price", $"Apple{s.U}|45|NA|0|NA", $"Bread{s.U}|90|20|1|70", $"Cheese{s.U}|35|5|1|30", "Total|170|25|2|100" },
            Rows(await Checkout(browser)));
        await PlaceOrder(browser);
        // Only B's two lines are ordered, for 100.
        Assert.Equal($"{b}|100|2", SiteFixture.Sql($"SELECT m.VendorId || '|' || Order_Total || '|' || COUNT(*) FROM tbl_Order_Master m JOIN tbl_OrderProduct_Details d ON d.OrderId = m.OrderId WHERE Cust_ID = {cust}"));

        var t = NewShop();
        string c = Vendor(t, "C"), d = Vendor(t, "D");
        // C covers both products at 90 each and D only the apple, at 10; C is chosen because it
        // covers more of the cart, despite D's cheaper apple.
        Sell(c, t.Apple, 1, 90); Sell(c, t.Bread, 1, 90);
        Sell(d, t.Apple, 81, 10);
        (browser, _, _) = await Customer(t);
        await Add(browser, t, t.Apple, "Apple");
        await Add(browser, t, t.Bread, "Bread");
        // C's total: MRP 91+91 = 182 from C's own listings, not the master's 45+90, discount 1+1,
        // 2 units and 180 to pay.
        Assert.Equal("Total|182|2|2|180", Rows(await Checkout(browser)).Last());
    }
}

/*
 * Drives the storefront pages and their JSON page methods against a small shop written straight
 * into the database. NewShop gives a test its own category tree, vendors and products, all tagged
 * with a random suffix u, so tests sharing one database look only for their own names. Lists then
 * checks which of the five products a page shows. Browsers made by At carry the pincode cookie
 * that decides which vendors' products are listed. Cart and basket tests chain page-method calls
 * on one Browser and check the running totals each call returns.
 */
using System.Net;
using System.Text.Json;
using Xunit;

namespace GroceryStore.Tests;

[Collection("site")]
public class StorefrontTests
{
    /// <summary>A category with a sub- and child category; a vendor at Pin sells Apple (Acme, Rs.40, child category), Bread (Bake, Rs.80,
    /// sub category) and Cheese (Acme, Rs.300, category); Unsold is sold by no vendor, Faraway only by a vendor at Pin + 500000.</summary>
    record Shop(string U, string Pin, string Cat, string Sub, string Child, string Apple, string Bread);

    /// <summary>
    /// Each SiteFixture.Sql call opens a new connection, and last_insert_rowid() is kept per
    /// connection, so the new id has to be read in the same call as the INSERT.
    /// </summary>
    static string Insert(string sql) => SiteFixture.Sql(sql + "; SELECT last_insert_rowid()");

    static string Vendor(string pin)
    {
        // A fresh email per vendor keeps repeated runs from clashing. The pin is written as a
        // numeric literal.
        string id = Insert($"INSERT INTO tbl_Vendor_Profile (Ven_First_Name, Ven_Email, Ven_Password, Ven_Active) VALUES ('Shop', 'v{Guid.NewGuid():N}@x.local', 'pw', 1)");
        SiteFixture.Sql($"INSERT INTO tbl_Vendor_Address (VendorId, Ven_City, Ven_Pincode) VALUES ({id}, 'Town', {pin})");
        return id;
    }

    static string Product(string cat, string sub, string child, string name, string brand, int price, string vendor)
    {
        // The master row gets MRP price + 5, while the vendor row sells at price with discount 5;
        // for example, Apple has MRP 45 and selling price 40.
        string id = Insert("INSERT INTO tbl_ProductDetail_Master_Test (Pro_CatId, Sub_Pro_CatId, SubSub_Pro_CatId, ProductName, Manufacturer, Price_MRP, txtImage1_Url) " +
            $"VALUES ({cat}, {sub}, {child}, '{name}', '{brand}', {price + 5}, 'ProductImages/{name}.jpg')");
        // With vendor null the product exists only in the master table, which is how Unsold comes
        // to be sold by no vendor.
        if (vendor != null)
            SiteFixture.Sql($"INSERT INTO Vendor_Product_Master (ProductId, VendorId, ProductName, Manufacturer, MRP, Product_Discount, selling_Price) VALUES ({id}, {vendor}, '{name}', '{brand}', {price + 5}, 5, {price})");
        return id;
    }

    static Shop NewShop()
    {
        // Pins come from 100000..499998 (Next's upper bound is exclusive). Faraway's vendor sits
        // at pin + 500000, e.g. 123456 -> 623456, which lies outside that range, so it is never a
        // NewShop pin.
        string u = Guid.NewGuid().ToString("N")[..8], pin = Random.Shared.Next(100000, 499999).ToString();
        string cat = Insert($"INSERT INTO Product_Category (Pro_CategorytName, Pro_Status) VALUES ('Cat{u}', 1)");
        string sub = Insert($"INSERT INTO Sub_Product_Category (Pro_CatId, Sub_Pro_CategorytName) VALUES ({cat}, 'Sub{u}')");
        string child = Insert($"INSERT INTO SubSub_Product_Category (Pro_CatId, Sub_Pro_CatId, SubSub_Pro_CategorytName) VALUES ({cat}, {sub}, 'Child{u}')");
        string vendor = Vendor(pin);
        // Apple sits in the child category, Bread only in the sub category (child NULL), and
        // Cheese below only in the category, so the three category pages list three, two and one
        // of them.
        var shop = new Shop(u, pin, cat, sub, child, Product(cat, sub, child, "Apple" + u, "Acme" + u, 40, vendor), Product(cat, sub, "NULL", "Bread" + u, "Bake" + u, 80, vendor));
        Product(cat, "NULL", "NULL", "Cheese" + u, "Acme" + u, 300, vendor);
        Product(cat, sub, child, "Unsold" + u, "Acme" + u, 20, null);
        Product(cat, sub, child, "Faraway" + u, "Far" + u, 60, Vendor((int.Parse(pin) + 500000).ToString()));
        return shop;
    }

    static Browser At(string pin)
    {
        var browser = new Browser();
        // Sets the cookie the pincode box would set, in the same Pincode=<pin> form, so a test can
        // skip that postback.
        browser.Cookies.Add(new Uri(Browser.Base), new Cookie("Pincodecookie", "Pincode=" + pin));
        return browser;
    }

    /// <summary>Clicks an item of a bulleted list of link buttons, as its __doPostBack does.</summary>
    static Task<string> Pick(Browser browser, string list, int index) =>
        browser.Post(new() { ["__EVENTTARGET"] = browser.Name(list), ["__EVENTARGUMENT"] = index.ToString() });

    /// <summary>
    /// Page methods answer {"d": ...}; this returns the d value for property and array checks.
    /// </summary>
    static JsonElement D(string json) => JsonDocument.Parse(json).RootElement.GetProperty("d");

    static void Lists(string html, string u, params string[] names)
    {
        // Each of the five suffixed names must appear exactly when it is given in names, so
        // Lists(html, u) with no names asserts the page shows none of them.
        foreach (string name in new[] { "Apple", "Bread", "Cheese", "Unsold", "Faraway" })
            if (names.Contains(name)) Assert.Contains(name + u, html); else Assert.DoesNotContain(name + u, html);
    }

    [Fact]
    public async Task CategoryPagesListWhatVendorsAtThePincodeSellWithBrandsAndFilters()
    {
        var s = NewShop();
        var browser = At(s.Pin);
        // At the shop's pin the category page shows what its vendor sells. Unsold has no vendor
        // and Faraway's vendor is at another pin, so the brand Far is absent as well.
        Lists(await browser.Get($"Category.aspx?id={s.Cat}"), s.U, "Apple", "Bread", "Cheese");
        Assert.Contains("Acme" + s.U, browser.Html);
        Assert.Contains("Bake" + s.U, browser.Html);
        Assert.DoesNotContain("Far" + s.U, browser.Html);
        // Price range 1 leaves only Bread, so that range holds 80 but neither 40 nor 300.
        Lists(await Pick(browser, "blPriceRange", 1), s.U, "Bread");
        // Brand Acme covers Apple and Cheese, so Bake's Bread drops out.
        Lists(await browser.Post(new() { ["RDList"] = "Acme" + s.U }), s.U, "Apple", "Cheese");
        // Reset is posted with Acme still chosen, yet all three come back, so the reset drops the
        // brand filter.
        Lists(await browser.Post(new() { ["RDList"] = "Acme" + s.U }, button: "btnReset11"), s.U, "Apple", "Bread", "Cheese");
        Lists(await browser.Get($"SubCategory.aspx?id={s.Cat}&sid={s.Sub}"), s.U, "Apple", "Bread");
        Lists(await browser.Post(new() { ["RDListSB"] = "Bake" + s.U }), s.U, "Bread");
        // The child-category page lists Apple alone. Bread has no child category, so its brand
        // Bake is missing too.
        Lists(await browser.Get($"Categories.aspx?id={s.Cat}&sid={s.Sub}&ssid={s.Child}"), s.U, "Apple");
        Assert.DoesNotContain("Bake" + s.U, browser.Html);
    }

    [Fact]
    public async Task WithoutAPincodeTheMasterAsksForOneAndItsBoxListsTheProducts()
    {
        var s = NewShop();
        var browser = new Browser();
        string html = await browser.Get($"Category.aspx?id={s.Cat}");
        // Without the cookie the page asks for a pincode and lists none of the products.
        Assert.Contains("Select a pincode First.", html);
        Lists(html, s.U);
        // txtpin1 is the master page's box; posting it lists the products and stores the same
        // cookie that At sets.
        Lists(await browser.Post(new() { ["txtpin1"] = s.Pin }, button: "btnPincode"), s.U, "Apple", "Bread", "Cheese");
        Assert.Equal("Pincode=" + s.Pin, browser.Cookies.GetCookies(new Uri(Browser.Base))["Pincodecookie"]?.Value);
    }

    [Fact]
    public async Task PriceRangesOfTheBulletedListAreParsedIntoBounds()
    {
        var s = NewShop();
        var browser = At(s.Pin);
        await browser.Get($"Category.aspx?id={s.Cat}");
        // Range 0 keeps Apple (40) on the category page. The child-category page's list has the ID
        // blPriceRange1, and its range 0 also keeps Apple.
        Lists(await Pick(browser, "blPriceRange", 0), s.U, "Apple");
        await browser.Get($"SubCategory.aspx?id={s.Cat}&sid={s.Sub}");
        Lists(await Pick(browser, "blPriceRange", 1), s.U, "Bread");
        await browser.Get($"Categories.aspx?id={s.Cat}&sid={s.Sub}&ssid={s.Child}");
        Lists(await Pick(browser, "blPriceRange1", 0), s.U, "Apple");
    }

    [Fact]
    public async Task AnUnknownPincodeListsNoProductsOrBrands()
    {
        var s = NewShop();
        // Pin + 1 has no vendor of this shop, so none of its names or brands may show, and the
        // page must not end on the error page.
        var browser = At((int.Parse(s.Pin) + 1).ToString());
        Lists(await browser.Get($"Category.aspx?id={s.Cat}"), s.U);
        Assert.DoesNotContain("Acme" + s.U, browser.Html);
        Assert.DoesNotContain("Error.aspx", browser.Url);
    }

    [Fact]
    public async Task SearchListsMatchingProductsAndAutoSuggestAnswersNames()
    {
        var s = NewShop();
        var browser = At(s.Pin);
        await browser.Get($"Category.aspx?id={s.Cat}");
        // Search redirects to Search.aspx with the text in the query string and, at this pin,
        // lists only Apple.
        Lists(await browser.Post(new() { ["txtsearch"] = "Apple" + s.U }, button: "btnsearch"), s.U, "Apple");
        Assert.Contains("Search.aspx?textSearch=Apple" + s.U, browser.Url);
        // The suggestion service matches on the suffix alone and answers all five names, Unsold
        // and Faraway included, so it does not filter by vendor or pincode.
        var names = D(await browser.Call("Handler/AutocompleteHome.asmx/AutoSugg", $"{{\"names\":\"{s.U}\"}}")).EnumerateArray().Select(n => n.GetString()).ToList();
        Assert.Contains("Apple" + s.U, names);
        Assert.Contains("Unsold" + s.U, names);
        Assert.Equal(5, names.Count);
        // Text matching nothing yields a one-element array holding the placeholder.
        Assert.Equal(new[] { "No Records Found" }, D(await browser.Call("Handler/AutocompleteHome.asmx/AutoSugg", $"{{\"names\":\"zz{Guid.NewGuid():N}\"}}")).EnumerateArray().Select(n => n.GetString()));
    }

    [Fact]
    public async Task AnEmptySearchStaysOnThePage()
    {
        var s = NewShop();
        var browser = At(s.Pin);
        await browser.Get($"Category.aspx?id={s.Cat}");
        // An empty search posts back without redirecting, on the category page and on the home
        // page alike.
        await browser.Post(new() { ["txtsearch"] = "" }, button: "btnsearch");
        Assert.Contains("Category.aspx", browser.Url);
        await browser.Get("Default.aspx");
        await browser.Post(new() { ["txtsearch"] = "" }, button: "btnsearch");
        Assert.Contains("Default.aspx", browser.Url);
    }

    /// <summary>
    /// Calls the cart's page methods. json defaults to an empty object for methods without
    /// parameters.
    /// </summary>
    static async Task<JsonElement> Cart(Browser browser, string method, string json = "{}") => D(await browser.Call("AddtoCart.aspx/" + method, json));

    [Fact]
    public async Task CartPageMethodsAddProductsAndCheckoutGoesOn()
    {
        var s = NewShop();
        var browser = At(s.Pin);
        await browser.Get($"Category.aspx?id={s.Cat}");
        // The total after each add is the sum so far: 40, then 40 + 80 = 120.
        Assert.Equal(40m, (await Cart(browser, "AddProduct", $"{{\"ProductId\":{s.Apple},\"ProductName\":\"Apple{s.U}\",\"UnitPrice\":\"40.00\"}}")).GetProperty("AllTotal").GetDecimal());
        Assert.Equal(120m, (await Cart(browser, "AddProduct", $"{{\"ProductId\":{s.Bread},\"ProductName\":\"Bread{s.U}\",\"UnitPrice\":\"80.00\"}}")).GetProperty("AllTotal").GetDecimal());
        var cart = await Cart(browser, "loadProducts");
        Assert.Equal(120m, cart.GetProperty("AllTotal").GetDecimal());
        // Items come back in the order they were added, so index 1 is Bread.
        Assert.Equal("Bread" + s.U, cart.GetProperty("_shoppingCartItem")[1].GetProperty("ProductName").GetString());
        await browser.Post(new(), button: "btncheckout");
        Assert.EndsWith("/Cart/Checkout.aspx", browser.Url);
    }

    [Fact]
    public async Task CartTotalsFollowAddIncreaseDecreaseAndRemove()
    {
        var s = NewShop();
        var browser = At(s.Pin);
        await browser.Get($"Category.aspx?id={s.Cat}");
        await Cart(browser, "AddProduct", $"{{\"ProductId\":{s.Apple},\"ProductName\":\"Apple{s.U}\",\"UnitPrice\":\"40.00\"}}");
        await Cart(browser, "AddProduct", $"{{\"ProductId\":{s.Bread},\"ProductName\":\"Bread{s.U}\",\"UnitPrice\":\"80.00\"}}");
        // Adding Apple again raises the first row's quantity to 2 instead of adding a row: 2 x 40
        // + 80 = 160.
        var cart = await Cart(browser, "AddProduct", $"{{\"ProductId\":{s.Apple},\"ProductName\":\"Apple{s.U}\",\"UnitPrice\":\"40.00\"}}");
        Assert.Equal(2, cart.GetProperty("_shoppingCartItem")[0].GetProperty("Quantity").GetInt32());
        Assert.Equal(160m, cart.GetProperty("AllTotal").GetDecimal());
        // AddQuantity adds one Apple (3 x 40 + 80 = 200), and UpdateProduct takes one away (160).
        Assert.Equal(200m, (await Cart(browser, "AddQuantity", $"{{\"ProductId\":{s.Apple}}}")).GetProperty("AllTotal").GetDecimal());
        Assert.Equal(160m, (await Cart(browser, "UpdateProduct", $"{{\"ProductId\":{s.Apple}}}")).GetProperty("AllTotal").GetDecimal());
        // Bread is at quantity 1, and the total stays 160, so decreasing neither goes below one
        // nor removes the row.
        Assert.Equal(160m, (await Cart(browser, "UpdateProduct", $"{{\"ProductId\":{s.Bread}}}")).GetProperty("AllTotal").GetDecimal());
        // Removing Bread leaves 2 x 40 = 80 in one row; the total with VAT equals it here.
        cart = await Cart(browser, "DelProduct", $"{{\"ProductId\":{s.Bread}}}");
        Assert.Equal(80m, cart.GetProperty("AllTotal").GetDecimal());
        Assert.Equal(1, cart.GetProperty("_shoppingCartItem").GetArrayLength());
        Assert.Equal(80m, cart.GetProperty("AllTotalWithVat").GetDecimal());
    }

    [Fact]
    public async Task CheckoutMatchesTheVendorWithMostProductsAtTheLowerTotal()
    {
        var s = NewShop();
        string unsold = SiteFixture.Sql($"SELECT ProductId FROM tbl_ProductDetail_Master_Test WHERE ProductName = 'Unsold{s.U}'");
        // Two more vendors at the pin sell both Apple and Unsold, one for 50 + 30 = 80 and the
        // other for 45 + 20 = 65. The shop's own vendor sells only Apple, so it covers fewer of
        // the cart's products even though its Apple is cheapest.
        foreach (var (apple, other) in new[] { (50, 30), (45, 20) })
        {
            string v = Vendor(s.Pin);
            SiteFixture.Sql($"INSERT INTO Vendor_Product_Master (ProductId, VendorId, Product_Discount, selling_Price) VALUES ({s.Apple}, {v}, 5, {apple}), ({unsold}, {v}, 5, {other})");
        }
        string cust = Insert($"INSERT INTO tbl_Customer_Profile (Cust_UserId, Cust_First_Name, Cust_Email, Cust_Password) VALUES ('m{s.U}@x.local', 'Ann', 'm{s.U}@x.local', 'pw')");
        SiteFixture.Sql($"INSERT INTO tbl_Address (Cust_Id, Cust_Add_Type, Cust_Address_1, Cust_City, Cust_Zip) VALUES ({cust}, 'Home', '7 Lane', 'Town', '{s.Pin}')");
        var browser = At(s.Pin);
        // CheckUser signs the customer in on this browser's cookies, so checkout can reach the
        // address at the pin.
        await browser.Call("Default.aspx/CheckUser", $"{{\"username\":\"m{s.U}@x.local\",\"password\":\"pw\"}}");
        await browser.Get($"Category.aspx?id={s.Cat}");
        await Cart(browser, "AddProduct", $"{{\"ProductId\":{s.Apple},\"ProductName\":\"Apple{s.U}\",\"UnitPrice\":\"40.00\"}}");
        await Cart(browser, "AddProduct", $"{{\"ProductId\":{unsold},\"ProductName\":\"Unsold{s.U}\",\"UnitPrice\":\"20.00\"}}");
        // Each button is clicked on the page the previous click returned.
        foreach (string button in new[] { "btncheckout", "btnAddress", "DelivertoThis" })
            await browser.Post(new(), button: button);
        // The total is 65: among the vendors with both products the cheaper one is chosen, and the
        // cart's own unit prices (40 + 20 = 60) do not give it.
        Assert.Matches("lblTotalPrice[^>]*>65<", browser.Html);
    }

    [Fact]
    public async Task BasketOffersAreListedShownAndFillTheBasket()
    {
        var s = NewShop();
        // A basket worth 200 with discount 25 is offered at 175. Its products are Apple x 2 at 40
        // and Bread x 1 at 80.
        string basket = Insert($"INSERT INTO tbl_Basket_Offer (VendorId, BasketName, Basket_Total, Basket_Discount, Offer_Price) VALUES (1, 'Basket{s.U}', 200, 25, 175)");
        SiteFixture.Sql($"INSERT INTO tbl_Basket_Offer_Product (BasketId, ProductId, Quantity, Unit_Price, Selling_Price) VALUES ({basket}, {s.Apple}, 2, 40, 80)");
        SiteFixture.Sql($"INSERT INTO tbl_Basket_Offer_Product (BasketId, ProductId, Quantity, Unit_Price, Selling_Price) VALUES ({basket}, {s.Bread}, 1, 80, 80)");
        var browser = new Browser();
        // The home page links the basket by its id in the query string.
        Assert.Contains($"ShowBasketDetails.aspx?SolreLix={basket}'>Basket{s.U}</a>", await browser.Get("Default.aspx"));
        Assert.Contains($"Basket{s.U}", await browser.Get("ShowProduct.aspx"));
        string html = await browser.Get($"ShowBasketDetails.aspx?SolreLix={basket}");
        Assert.Contains("offer price Rs.175", html);
        Assert.Contains($"Apple{s.U} x 2", html);
        Assert.Contains($"Bread{s.U} x 1", html);
        string add = $"{{\"BasketId\":{basket},\"BasketName\":\"Basket{s.U}\",\"UnitPrice\":\"175.00\"}}";
        // Adding the same basket twice gives one row of quantity 2 and a total of 2 x 175 = 350.
        // UpdateProduct then takes one away (175).
        await browser.Call("AddBasketOrder.aspx/AddProduct", add);
        var order = D(await browser.Call("AddBasketOrder.aspx/AddProduct", add));
        Assert.Equal(2, order.GetProperty("_BasketOrderItem")[0].GetProperty("Quantity").GetInt32());
        Assert.Equal(350m, order.GetProperty("AllTotal").GetDecimal());
        Assert.Equal(175m, D(await browser.Call("AddBasketOrder.aspx/UpdateProduct", $"{{\"BasketId\":{basket}}}")).GetProperty("AllTotal").GetDecimal());
        Assert.Equal(175m, D(await browser.Call("AddBasketOrder.aspx/loadProducts", "{}")).GetProperty("AllTotal").GetDecimal());
        // Markup typed as a pincode must not come back as raw markup. A real pincode is shown and
        // stored in the same cookie as the master's box uses.
        Assert.DoesNotContain($"<{s.U}>", await browser.Post(new() { ["txtPin1"] = $"<{s.U}>" }, button: "btnBPincode"));
        Assert.Contains(s.Pin, await browser.Post(new() { ["txtPin1"] = s.Pin }, button: "btnBPincode"));
        Assert.Equal("Pincode=" + s.Pin, browser.Cookies.GetCookies(new Uri(Browser.Base))["Pincodecookie"]?.Value);
        await browser.Post(new(), button: "btncheckout");
        Assert.EndsWith("/Cart/Checkout.aspx", browser.Url);
        // A second basket (50) is added after checkout. Deleting the first one leaves one row with
        // a total with VAT of 50.
        string other = Insert($"INSERT INTO tbl_Basket_Offer (VendorId, BasketName, Basket_Total, Basket_Discount, Offer_Price) VALUES (1, 'Other{s.U}', 60, 10, 50)");
        await browser.Call("AddBasketOrder.aspx/AddProduct", $"{{\"BasketId\":{other},\"BasketName\":\"Other{s.U}\",\"UnitPrice\":\"50.00\"}}");
        order = D(await browser.Call("AddBasketOrder.aspx/DelProduct", $"{{\"BasketId\":{basket}}}"));
        Assert.Equal(1, order.GetProperty("_BasketOrderItem").GetArrayLength());
        Assert.Equal(50m, order.GetProperty("AllTotalWithVat").GetDecimal());
    }

    [Fact]
    public async Task InformationPagesAndRoutesAnswer()
    {
        var browser = new Browser();
        // Extensionless routes and one .aspx page must each show their title as an h1.
        foreach (var (url, title) in new[] { ("About-Us", "About Us"), ("Contact-Us", "Contact Us"), ("Policy", "Return and Refunds Policy"),
                     ("Where-We-Deliver", "Where We Deliver"), ("Ourpartner.aspx", "Our Partners") })
            Assert.Contains($"<h1>{title}</h1>", await browser.Get(url));
        string u = Guid.NewGuid().ToString("N")[..8];
        // A first name holding markup must come out HTML-encoded on the route page once that
        // customer is signed in.
        SiteFixture.Sql($"INSERT INTO tbl_Customer_Profile (Cust_UserId, Cust_First_Name, Cust_Email, Cust_Password) VALUES ('w{u}@x.local', '<b>Ann{u}</b>', 'w{u}@x.local', 'pw')");
        await browser.Call("Default.aspx/CheckUser", $"{{\"username\":\"w{u}@x.local\",\"password\":\"pw\"}}");
        Assert.Contains($"&lt;b&gt;Ann{u}&lt;/b&gt;", await browser.Get("Where-We-Deliver"));
    }

    [Fact]
    public async Task LogoutSignsTheCustomerOut()
    {
        string u = Guid.NewGuid().ToString("N")[..8];
        SiteFixture.Sql($"INSERT INTO tbl_Customer_Profile (Cust_UserId, Cust_First_Name, Cust_Email, Cust_Password) VALUES ('c{u}@x.local', 'Ann{u}', 'c{u}@x.local', 'pw{u}')");
        var browser = new Browser();
        // CheckUser answers "1" when the address and password match.
        Assert.Equal("1", D(await browser.Call("Default.aspx/CheckUser", $"{{\"username\":\"c{u}@x.local\",\"password\":\"pw{u}\"}}")).GetString());
        Assert.Contains("Ann" + u, await browser.Get("Default.aspx"));
        await browser.Get("Logout.aspx");
        // Logout redirects to ShowProduct.aspx, after which the home page no longer shows the
        // name.
        Assert.EndsWith("/ShowProduct.aspx", browser.Url);
        Assert.DoesNotContain("Ann" + u, await browser.Get("Default.aspx"));
    }
}

/*
 * Checks the home page against rows written straight into the database. Only categories with
 * status 1 are listed, and the pincode box stores a cookie and shows the pincode. A failing
 * category query is logged and sends visitors to the error page.
 */
using Xunit;

namespace GroceryStore.Tests;

[Collection("site")]
public class HomeTests
{
    [Fact]
    public async Task HomePageListsActiveCategoriesFromTheDatabase()
    {
        string name = "Fruits" + Guid.NewGuid().ToString("N")[..6];
        // Both rows share the prefix. DoesNotContain rules out the hidden row, so Contains can
        // pass only on the active one.
        SiteFixture.Sql($"INSERT INTO Product_Category (Pro_CategorytName, Pro_Status) VALUES ('{name}', 1)");
        SiteFixture.Sql($"INSERT INTO Product_Category (Pro_CategorytName, Pro_Status) VALUES ('{name}Hidden', 0)");
        string html = await new Browser().Get("/");
        Assert.Contains(name, html);
        Assert.DoesNotContain(name + "Hidden", html);
    }

    [Fact]
    public async Task PincodeBoxSetsTheCookieAndShowsThePincode()
    {
        var browser = new Browser();
        await browser.Get("Default.aspx");
        string html = await browser.Post(new() { ["txtpin"] = "560034" }, button: "btnPincode");
        Assert.Equal("Pincode=560034", browser.Cookies.GetCookies(new Uri(Browser.Base))["Pincodecookie"]?.Value);
        Assert.Contains("560034", html);
    }

    [Fact]
    public async Task FailingStatementIsLoggedAndEndsOnTheErrorPage()
    {
        // Renaming the table makes the category query fail. The finally block renames it back, or
        // later tests sharing the database would fail too.
        SiteFixture.Sql("ALTER TABLE Product_Category RENAME TO Product_Category_Away");
        try
        {
            var browser = new Browser();
            await browser.Get("/");
            Assert.Contains("Error.aspx?code=XX26", browser.Url);
            Assert.Contains("Category Panel Could not loaded", browser.Html);
            Assert.Equal("1", SiteFixture.Sql("SELECT COUNT(*) > 0 FROM tbl_ExceptionLogging WHERE ErrorMethod = 'BindCategorypanel'"));
            // Six fresh browsers at once, each without cookies, must also end on the error page.
            var others = Enumerable.Range(0, 6).Select(_ => new Browser()).ToArray();
            await Task.WhenAll(others.Select(b => b.Get("/")));
            Assert.All(others, b => Assert.Contains("Error.aspx?code=XX26", b.Url));
        }
        finally
        {
            SiteFixture.Sql("ALTER TABLE Product_Category_Away RENAME TO Product_Category");
        }
    }
}

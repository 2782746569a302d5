/*
 * Exercises the customer account pages through Browser sessions: sign-up, password and Facebook
 * sign-in, the profile, the address book, password change and reminder, and friend invitations.
 * Each test makes its own customer with an eight-character suffix from Unique, so its rows and
 * page text never clash with other tests. Rows are seeded and checked with SiteFixture.Sql,
 * page-method answers are unwrapped by D, and mail the site sends is read back from files under
 * src/App_Data/Mail by Mail. Posts go through Shown wherever untouched text boxes must keep the
 * values the page displays.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace GroceryStore.Tests;

[Collection("site")]
public class CustomerTests
{
    /// <summary>
    /// Eight hex digits from a new GUID, used as the suffix on every name, email and password a
    /// test creates.
    /// </summary>
    static string Unique() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Returns the new row's id by running SQLite's last_insert_rowid in the same batch as the
    /// insert.
    /// </summary>
    static string Insert(string sql) => SiteFixture.Sql(sql + "; SELECT last_insert_rowid()");

    /// <summary>A customer Ann{u} with the e-mail c{u}@x.local and the given password; returns Cust_Id.</summary>
    static string Customer(string u, string password = null) =>
        Insert("INSERT INTO tbl_Customer_Profile (Cust_UserId, Cust_First_Name, Cust_Last_Name, Cust_Email, Cust_Password, Cust_Phone_Number) " +
            $"VALUES ('c{u}@x.local', 'Ann{u}', 'Lee', 'c{u}@x.local', '{password ?? "pw" + u}', '98{u[..6]}')");

    /// <summary>
    /// The first line is Lane followed by the type, which later assertions search pages for;
    /// returns the address's row id.
    /// </summary>
    static string Address(string cust, string type, string zip) =>
        Insert($"INSERT INTO tbl_Address (Cust_Id, Cust_Add_Type, Cust_Address_1, Cust_City, Cust_Zip) VALUES ({cust}, '{type}', 'Lane {type}', 'Town', '{zip}')");

    /// <summary>
    /// Page methods wrap their result in a JSON object's d field; GetString gives null when d is
    /// JSON null and throws when it is any other non-string.
    /// </summary>
    static async Task<string> D(Task<string> call) => JsonDocument.Parse(await call).RootElement.GetProperty("d").GetString();

    /// <summary>
    /// Serializing an anonymous object escapes the user name and password; the tests here expect
    /// "1" for a match and "0" otherwise.
    /// </summary>
    static Task<string> CheckUser(Browser browser, string user, string password) =>
        D(browser.Call("Default.aspx/CheckUser", JsonSerializer.Serialize(new { username = user, password })));

    static async Task<Browser> SignIn(string u)
    {
        var browser = new Browser();
        // Uses the default pw{u} password, failing the test at once if the seeded customer is
        // refused.
        Assert.Equal("1", await CheckUser(browser, $"c{u}@x.local", "pw" + u));
        return browser;
    }

    /// <summary>Signs in with the Facebook stand-in from the page: its sign-in link, then the stand-in's form.</summary>
    static async Task<Browser> Facebook(string page, string link, string name, string email)
    {
        var browser = new Browser();
        await browser.Get(page);
        // The link is pressed as a postback with it as the event target; the page that answers
        // holds the fbName and fbEmail form the next post fills in.
        await browser.Post(new(), eventTarget: link);
        await browser.Post(new() { ["fbName"] = name, ["fbEmail"] = email });
        return browser;
    }

    /// <summary>The text of the newest message to the address in the mail stand-in's folder, headers and decoded body.</summary>
    static string Mail(string to)
    {
        // File names are sorted descending and the first file addressed to the recipient wins, so
        // the newest message is the one whose name sorts last.
        foreach (var file in Directory.GetFiles(Path.Combine(SiteFixture.Root, "src/App_Data/Mail")).OrderByDescending(f => f))
        {
            string eml = File.ReadAllText(file);
            // Headers end at the first blank CRLF line, and the body starts four characters after
            // it.
            int split = eml.IndexOf("\r\n\r\n");
            string head = eml[..split], body = eml[(split + 4)..];
            // The To header is matched at the start of any header line, case-insensitively, with
            // the address escaped so its dots are literal.
            if (!Regex.IsMatch(head, $"^To: .*{Regex.Escape(to)}", RegexOptions.Multiline | RegexOptions.IgnoreCase)) continue;
            // A base64 body is decoded as UTF-8 after the whitespace it is wrapped with is
            // removed; any other body is returned as stored.
            if (head.Contains("base64")) body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body, "\\s", "")));
            return head + "\n" + body;
        }
        // Null when no message goes to the recipient, which makes the caller's Contains assertion
        // fail.
        return null;
    }

    /// <summary>The fields as a browser posts them: every text box with the value the page shows, then the given ones.</summary>
    static Dictionary<string, string> Shown(Browser browser, Dictionary<string, string> fields)
    {
        var form = new Dictionary<string, string>();
        // Only inputs written with type="text" are collected, keyed by decoded name; one without a
        // value attribute posts an empty string.
        foreach (Match m in Regex.Matches(browser.Html, "<input[^>]*type=\"text\"[^>]*>"))
        {
            var name = Regex.Match(m.Value, "name=\"([^\"]*)\"");
            if (name.Success) form[WebUtility.HtmlDecode(name.Groups[1].Value)] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }
        // The given keys pass through browser.Name to get their form names, and their values
        // replace what the page showed.
        foreach (var f in fields) form[browser.Name(f.Key)] = f.Value;
        return form;
    }

    [Fact]
    public async Task SignUpTellsAUsedEmailAndSignsTheNewCustomerIn()
    {
        string u = Unique(), email = $"new{u}@x.local";
        var browser = new Browser();
        await browser.Get("Customer/UserRegister.aspx");
        // VerifyUserEmailID answers "0" for an unused email and "1" once it is registered.
        Assert.Equal("0", await D(browser.Call("Customer/UserRegister.aspx/VerifyUserEmailID", $"{{\"emailid\":\"{email}\"}}")));
        // The first name holds angle brackets so the home page can be checked to encode it and the
        // Invite page not to show it raw.
        await browser.Post(new() { ["txtemail"] = email, ["password"] = "pw" + u, ["firstname"] = $"Bea<{u}>", ["lastname"] = "Roe", ["Mobile"] = "9876543210", ["city"] = "Town", ["pincode"] = "560001" }, button: "btnSubmit");
        Assert.EndsWith("/Default.aspx", browser.Url);
        Assert.Contains($"Bea&lt;{u}&gt;", browser.Html);
        Assert.DoesNotContain($"<{u}>", await browser.Get("Invite.aspx"));
        Assert.Equal("1", await D(browser.Call("Customer/UserRegister.aspx/VerifyUserEmailID", $"{{\"emailid\":\"{email}\"}}")));
        // The password, last name and pincode are stored as typed.
        Assert.Equal($"pw{u}|Roe|560001", SiteFixture.Sql($"SELECT Cust_Password || '|' || Cust_Last_Name || '|' || Cust_Pincode FROM tbl_Customer_Profile WHERE Cust_Email = '{email}'"));
        Assert.Equal("1", await CheckUser(new Browser(), email, "pw" + u));
        var again = new Browser();
        await again.Get("Customer/UserRegister.aspx");
        // A second sign-up with the same email is not signed in: the home page never shows its
        // name.
        await again.Post(new() { ["txtemail"] = email, ["password"] = "x", ["firstname"] = "Cy" + u, ["lastname"] = "Roe", ["Mobile"] = "1", ["city"] = "T", ["pincode"] = "1" }, button: "btnSubmit");
        Assert.DoesNotContain("Cy" + u, await again.Get("Default.aspx"));
    }

    [Fact]
    public async Task SignInFromTheHomePageSetsTheSessionAndAWrongPasswordIsRefused()
    {
        string u = Unique();
        Customer(u);
        var browser = new Browser();
        // A wrong password and an unknown email both get "0".
        Assert.Equal("0", await CheckUser(browser, $"c{u}@x.local", "wrong"));
        Assert.Equal("0", await CheckUser(browser, $"nobody{u}@x.local", "pw" + u));
        // Before sign-in, the change-password page sends the visitor to the home page, which shows
        // no customer name.
        await browser.Get("Customer/ChangePassword.aspx");
        Assert.EndsWith("/Default.aspx", browser.Url);
        Assert.DoesNotContain("Ann" + u, browser.Html);
        // After CheckUser in the same browser, the session opens the page and shows the name.
        Assert.Equal("1", await CheckUser(browser, $"c{u}@x.local", "pw" + u));
        Assert.Contains("Ann" + u, await browser.Get("Default.aspx"));
        Assert.Contains("Ann" + u, await browser.Get("Customer/ChangePassword.aspx"));
        Assert.EndsWith("/Customer/ChangePassword.aspx", browser.Url);
    }

    [Fact]
    public async Task FacebookSignInMakesANewProfileAndSignsAKnownEmailIntoItsOwn()
    {
        string u = Unique();
        // A new email creates a profile, splitting Fay{u} Moe into first and last name, and signs
        // it in.
        var browser = await Facebook("CustomerLogin.aspx", "LinkButton1", $"Fay{u} Moe", $"fb{u}@x.local");
        Assert.EndsWith("/Default.aspx", browser.Url);
        Assert.Contains("Fay" + u, browser.Html);
        Assert.Equal($"Fay{u}|Moe", SiteFixture.Sql($"SELECT Cust_First_Name || '|' || Cust_Last_Name FROM tbl_Customer_Profile WHERE Cust_Email = 'fb{u}@x.local'"));
        // The email used as a password does not sign this profile in.
        Assert.Equal("0", await CheckUser(new Browser(), $"fb{u}@x.local", $"fb{u}@x.local"));

        Customer(u);
        // An existing customer's email signs into that profile under its stored name, with no
        // renaming and no second row.
        browser = await Facebook("Invite.aspx", "LinkButton1", $"Other{u} Name", $"c{u}@x.local");
        Assert.EndsWith("/Default.aspx", browser.Url);
        Assert.Contains("Ann" + u, browser.Html);
        Assert.DoesNotContain("Other" + u, browser.Html);
        Assert.Equal("1", SiteFixture.Sql($"SELECT COUNT(*) FROM tbl_Customer_Profile WHERE Cust_Email = 'c{u}@x.local'"));
        // The first Facebook email, sent with a new name, still opens the Fay profile.
        Assert.Contains("Fay" + u, (await Facebook("Default.aspx", "LinkButton1", $"New{u} Name", $"fb{u}@x.local")).Html);
        Assert.Equal("1", SiteFixture.Sql($"SELECT COUNT(*) FROM tbl_Customer_Profile WHERE Cust_Email = 'fb{u}@x.local'"));
    }

    [Fact]
    public async Task MyProfileShowsAndUpdatesTheProfileAndFirstAddress()
    {
        string u = Unique(), cust = Customer(u);
        Address(cust, "Home" + u, "560002");
        var browser = await SignIn(u);
        string html = await browser.Get("Customer/MyProfile.aspx");
        Assert.Contains($"c{u}@x.local", html);
        Assert.Contains("98" + u[..6], html);
        Assert.Contains("Home" + u, html);
        Assert.Contains("Pincode : 560002", html);
        // Shown carries the page's other text boxes as displayed, so only the listed fields
        // change.
        html = await browser.Post(Shown(browser, new() { ["txtFirstName"] = "Ada" + u, ["txtmobile1"] = "9000000001", ["txtmobile2"] = "9000000002", ["txtAddtype"] = "Work" + u, ["txtZip"] = "560003" }), button: "btnupdate");
        Assert.Contains("Profile Updated Successfully", html);
        Assert.Contains("Pincode : 560003", html);
        // The email is not among the posted changes and stays as it was.
        Assert.Equal($"Ada{u}|9000000001|9000000002|c{u}@x.local", SiteFixture.Sql($"SELECT Cust_First_Name || '|' || Cust_Phone_Number || '|' || Cust_Alternate_Mobile || '|' || Cust_Email FROM tbl_Customer_Profile WHERE Cust_Id = {cust}"));
        Assert.Equal($"Work{u}|560003", SiteFixture.Sql($"SELECT Cust_Add_Type || '|' || Cust_Zip FROM tbl_Address WHERE Cust_Id = {cust}"));
    }

    /// <summary>The form name of the control in the list's item at the index (Mono names them listViewAddress1$ctrl1$ID).</summary>
    static string Item(Browser browser, string id, int index) =>
        Regex.Matches(browser.Html, $"(?:name=\"|__doPostBack\\((?:&#39;|'))([^\"&']*\\${id})")[index].Groups[1].Value;

    [Fact]
    public async Task AddressesAreAddedEditedInThePopupAndDeleted()
    {
        string u = Unique(), cust = Customer(u);
        // Lists the customer's addresses as type:line:zip joined by commas; with none, an empty
        // string is expected.
        string Addresses() => SiteFixture.Sql($"SELECT GROUP_CONCAT(Cust_Add_Type || ':' || Cust_Address_1 || ':' || Cust_Zip, ',') FROM tbl_Address WHERE Cust_Id = {cust}");
        var browser = await SignIn(u);
        await browser.Get("Customer/CustomerAddress.aspx");
        // An address with an empty type is not stored.
        await browser.Post(new() { ["AddType"] = "", ["txtZip"] = "560004" }, button: "btnaddnewadd");
        Assert.Equal("", Addresses());
        await browser.Post(new() { ["AddType"] = "Home" + u, ["txtAddress1"] = "1 Road", ["txtZip"] = "560004" }, button: "btnaddnewadd");
        string html = await browser.Post(new() { ["AddType"] = "Shop" + u, ["txtAddress1"] = "3 Road", ["txtZip"] = "560006" }, button: "btnaddnewadd");
        Assert.Contains("Home" + u, html);
        Assert.Contains("Shop" + u, html);
        // Opened outside checkout, the list has no deliver buttons.
        Assert.DoesNotContain("DelivertoThis", html);

        // Index 1 picks the second edit link, the Shop address, whose nickname the popup then
        // shows.
        html = await browser.Post(new(), eventTarget: Item(browser, "lnkEdit", 1));
        Assert.Matches($"id=\"txtnickname\"[^>]*value=\"Shop{u}\"|value=\"Shop{u}\"[^>]*id=\"txtnickname\"", html);
        // Saving through Shown keeps the popup's other boxes as shown while nickname, first line
        // and pincode change.
        html = await browser.Post(Shown(browser, new() { ["txtnickname"] = "Flat" + u, ["txtaddress01"] = "2 Road", ["txtPincodeEdit"] = "560005" }), button: "btnSave");
        Assert.Contains("Flat" + u, html);
        Assert.Equal($"Home{u}:1 Road:560004,Flat{u}:2 Road:560005", Addresses());

        // A postback with the bare lnkDelete target removes the Home address and keeps Flat.
        html = await browser.Post(new(), eventTarget: "lnkDelete");
        Assert.Contains("Deleted Successfully", html);
        Assert.DoesNotContain("Home" + u, html);
        Assert.Equal($"Flat{u}:2 Road:560005", Addresses());
    }

    [Fact]
    public async Task AddressLimitHidesTheFormAndVbtnChoosesTheDeliveryAddress()
    {
        string u = Unique(), cust = Customer(u);
        // With four addresses the add form is still on the page.
        for (int i = 0; i < 4; i++) Address(cust, $"A{i}{u}", "560006");
        var browser = await SignIn(u);
        Assert.Contains("btnaddnewadd", await browser.Get("Customer/CustomerAddress.aspx"));
        // A fifth, inserted directly, hides the form; with vbtn=Checkout each of the five gets a
        // deliver button.
        Address(cust, "A4" + u, "560006");
        string html = await browser.Get("Customer/CustomerAddress.aspx?vbtn=Checkout");
        Assert.DoesNotContain("btnaddnewadd", html);
        Assert.Equal(5, Regex.Matches(html, "Deliver to this address").Count);
        await browser.Get("Search.aspx?textSearch=" + u);
        await browser.Get("Customer/CustomerAddress.aspx?vbtn=Checkout");
        // Index 2 presses the third deliver button, for A2, and the summary shows that address and
        // not A1.
        html = await browser.Post(new(), button: Item(browser, "DelivertoThis", 2));
        Assert.EndsWith("/Cart/Order_Summery.aspx", browser.Url);
        Assert.Contains("Lane A2" + u, html);
        Assert.DoesNotContain("Lane A1" + u, html);
    }

    [Fact]
    public async Task ChangePasswordNeedsTheRightOldPassword()
    {
        string u = Unique();
        Customer(u);
        var browser = await SignIn(u);
        await browser.Get("Customer/ChangePassword.aspx");
        // A wrong old password leaves the form on the page, shows no success message and keeps the
        // stored password.
        string html = await browser.Post(new() { ["txtold"] = "wrong", ["txtNewPwd"] = "new" + u }, button: "btnchangePwd");
        Assert.EndsWith("/Customer/ChangePassword.aspx", browser.Url);
        Assert.Contains("value=\"Change Password\"", html);
        Assert.DoesNotContain("Changed Successfully", html);
        Assert.Equal("pw" + u, SiteFixture.Sql($"SELECT Cust_Password FROM tbl_Customer_Profile WHERE Cust_Email = 'c{u}@x.local'"));
        // With the right old password the change succeeds, after which the old password is refused
        // and the new one accepted.
        Assert.Contains("Your Password Changed Successfully.", await browser.Post(new() { ["txtold"] = "pw" + u, ["txtNewPwd"] = "new" + u }, button: "btnchangePwd"));
        Assert.Equal("0", await CheckUser(new Browser(), $"c{u}@x.local", "pw" + u));
        Assert.Equal("1", await CheckUser(new Browser(), $"c{u}@x.local", "new" + u));
    }

    [Fact]
    public async Task ForgetPasswordMailsTheIdAndPasswordAndAnUnknownEmailGetsTheAlert()
    {
        string u = Unique();
        // The password holds a non-ASCII letter, so the mailed text checks the UTF-8 decoding in
        // Mail.
        Customer(u, "pä" + u);
        var browser = new Browser();
        await browser.Get("Customer/ForgetPassword.aspx");
        Assert.Contains("This Email Address Does not match our record", await browser.Post(new() { ["txtemail"] = $"nobody{u}@x.local" }, button: "btnSubmit"));
        Assert.Contains("Your Id and Password Sended to your Email", await browser.Post(new() { ["txtemail"] = $"c{u}@x.local" }, button: "btnSubmit"));
        // The reminder carries the email as the id and the password as stored.
        string mail = Mail($"c{u}@x.local");
        Assert.Contains($"Your Id is c{u}@x.local", mail);
        Assert.Contains($"Password is pä{u}.", mail);
    }

    [Fact]
    public async Task InviteRecordsAndMailsTheInvitationAndEmptyFieldsGetTheAlert()
    {
        string u = Unique();
        var browser = new Browser();
        await browser.Get("Invite.aspx");
        // An empty friend name gets the alert and stores no invitation.
        Assert.Contains("Fields can not be empty!!", await browser.Post(new() { ["txtname"] = "Ann" + u, ["txtemail"] = $"c{u}@x.local", ["txtFriendName"] = "", ["txtFriendEmail"] = $"f{u}@x.local", ["txtarea"] = "Hi" }, button: "btnContinue"));
        Assert.Equal("0", SiteFixture.Sql($"SELECT COUNT(*) FROM tbl_Invite_Friend WHERE FriendEmail = 'f{u}@x.local'"));
        // The message holds angle brackets: stored raw in the table, encoded in the mail.
        Assert.Contains("Invitation Send Successfully..", await browser.Post(new() { ["txtname"] = "Ann" + u, ["txtemail"] = $"c{u}@x.local", ["txtFriendName"] = "Bob" + u, ["txtFriendEmail"] = $"f{u}@x.local", ["txtarea"] = $"Come <shop> {u}" }, button: "btnContinue"));
        Assert.Equal($"Ann{u}|Bob{u}|Come <shop> {u}", SiteFixture.Sql($"SELECT FullName || '|' || FriendName || '|' || Personal_Message FROM tbl_Invite_Friend WHERE FriendEmail = 'f{u}@x.local'"));
        string mail = Mail($"f{u}@x.local");
        Assert.Contains($"Come &lt;shop&gt; {u}", mail);
        // The mail is not sent from the inviter's address, and it greets the friend by name.
        Assert.DoesNotContain($"From: c{u}@x.local", mail);
        Assert.Contains("Hello</b> Bob" + u, mail);
    }
}

using System.Diagnostics;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace GroceryStore.Tests;

/// <summary>Starts the program as the README's start command does, once for all tests.</summary>
public sealed class SiteFixture
{
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));

    public SiteFixture()
    {
        var start = Process.Start(new ProcessStartInfo("bash", Path.Combine(Root, "start.sh")) { RedirectStandardOutput = true });
        start.StandardOutput.ReadToEnd();
        start.WaitForExit();
        Assert.Equal(0, start.ExitCode);
    }

    /// <summary>Runs SQL straight on the database file behind the SQL Server stand-in; returns the first column of the first row.</summary>
    public static string Sql(string statement)
    {
        using var db = new Microsoft.Data.Sqlite.SqliteConnection($"Data Source={Root}/src/App_Data/GroceryStore.db");
        db.Open();
        var command = db.CreateCommand();
        command.CommandText = statement;
        return command.ExecuteScalar()?.ToString();
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }

/// <summary>A browser: keeps cookies, GETs pages and posts them back with their hidden fields.</summary>
public sealed class Browser
{
    public const string Base = "http://127.0.0.1/";
    readonly HttpClient http;
    public readonly CookieContainer Cookies = new();
    public string Html = "";
    public string Url = Base;

    public Browser()
    {
        http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true }) { BaseAddress = new Uri(Base) };
    }

    public async Task<string> Get(string url)
    {
        var response = await http.GetAsync(url);
        Url = response.RequestMessage.RequestUri.ToString();
        return Html = await response.Content.ReadAsStringAsync();
    }

    /// <summary>Posts the current page back with its hidden fields, the given fields, and the button or event target.</summary>
    public async Task<string> Post(Dictionary<string, string> fields, string button = null, string eventTarget = null)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>"))
        {
            var name = Regex.Match(m.Value, "name=\"([^\"]*)\"");
            if (name.Success) form[WebUtility.HtmlDecode(name.Groups[1].Value)] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }
        foreach (var f in fields) form[Name(f.Key)] = f.Value;
        if (button != null) form[Name(button)] = "x";
        if (eventTarget != null) { form["__EVENTTARGET"] = Name(eventTarget); form["__EVENTARGUMENT"] = ""; }
        var response = await http.PostAsync(Url, new FormUrlEncodedContent(form));
        Url = response.RequestMessage.RequestUri.ToString();
        return Html = await response.Content.ReadAsStringAsync();
    }

    /// <summary>The form name of the control whose ID is given (a master's controls are named ctl00$...$ID).</summary>
    public string Name(string id)
    {
        foreach (Match m in Regex.Matches(Html, "name=\"([^\"]*)\""))
        {
            string name = WebUtility.HtmlDecode(m.Groups[1].Value);
            if (name == id || name.EndsWith("$" + id)) return name;
        }
        foreach (Match m in Regex.Matches(Html, "__doPostBack\\(&#39;([^&]*)&#39;|__doPostBack\\('([^']*)'"))
        {
            string name = m.Groups[1].Value + m.Groups[2].Value;
            if (name == id || name.EndsWith("$" + id)) return name;
        }
        return id;
    }

    /// <summary>Calls a page method or script service method with JSON, as the pages' script does; returns the answer's "d".</summary>
    public async Task<string> Call(string url, string json)
    {
        var response = await http.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json"));
        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>The raw body of the last PostMultipart answer (a download).</summary>
    public byte[] Bytes;

    /// <summary>As Post, sent as multipart/form-data with an optional file under the given FileUpload control's ID.</summary>
    public async Task<string> PostMultipart(Dictionary<string, string> fields, string button, string fileControl = null, string fileName = null, byte[] file = null, string fileType = "image/png")
    {
        var form = new MultipartFormDataContent();
        var values = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>"))
        {
            var name = Regex.Match(m.Value, "name=\"([^\"]*)\"");
            if (name.Success) values[WebUtility.HtmlDecode(name.Groups[1].Value)] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }
        foreach (var f in fields) values[Name(f.Key)] = f.Value;
        values[Name(button)] = "x";
        foreach (var v in values) form.Add(new StringContent(v.Value), v.Key);
        if (fileControl != null)
        {
            var content = new ByteArrayContent(file);
            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(fileType);
            form.Add(content, Name(fileControl), fileName);
        }
        var response = await http.PostAsync(Url, form);
        Url = response.RequestMessage.RequestUri.ToString();
        Bytes = await response.Content.ReadAsByteArrayAsync();
        return Html = Encoding.UTF8.GetString(Bytes);
    }

    /// <summary>A browser on another address of the site, e.g. http://www.Solrelix.com/ where the payment gateway sends users back.</summary>
    public Browser(string baseAddress)
    {
        http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true }) { BaseAddress = new Uri(baseAddress) };
        Url = baseAddress;
    }
}

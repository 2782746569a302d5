// Stand-in for the payment gateway https://payment.atomtech.in/paynetz/epi/fts, over HTTPS on 127.0.0.1:<port>.
// POST (the merchant's server): remembers the form fields under a fresh token and answers the XML whose
//   MMP/MERCHANT/RESPONSE children [2] and [3] are the merchant's txnid and the token.
// GET ?ttype=NBFundTransfer&txnStage=1&tempTxnId=..&token=.. (the browser): a page with the amount and a form that
//   posts the result fields to the remembered ru URL. As a billing stand-in it always answers unpaid (f_code=F).
// Usage: dotnet PaymentGateway.dll <port> <cert.pem> <key.pem>
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

static class Program
{
    static readonly ConcurrentDictionary<string, Dictionary<string, string>> requests = new ConcurrentDictionary<string, Dictionary<string, string>>();
    static int count = 100000;

    static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("usage: PaymentGateway <port> <cert.pem> <key.pem>");
            return 2;
        }
        var cert = X509Certificate2.CreateFromPemFile(args[1], args[2]);
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        // Only the loopback address is listened on, with the certificate given on the command line
        // rather than the public gateway's own.
        builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, int.Parse(args[0]), l => l.UseHttps(cert)));
        var app = builder.Build();
        app.MapPost("/paynetz/epi/fts", async (HttpContext c) =>
        {
            var form = await c.Request.ReadFormAsync();
            var fields = form.ToDictionary(f => f.Key, f => f.Value.ToString());
            string token = Guid.NewGuid().ToString("N");
            requests[token] = fields;
            string txnid = fields.GetValueOrDefault("txnid", "");
            string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><MMP><MERCHANT><RESPONSE>"
                + "<url>https://payment.atomtech.in/paynetz/epi/fts</url><param name=\"ttype\">NBFundTransfer</param>"
                + "<param name=\"tempTxnId\">" + WebUtility.HtmlEncode(txnid) + "</param><param name=\"token\">" + token + "</param>"
                + "<param name=\"txnStage\">1</param></RESPONSE></MERCHANT></MMP>";
            return Results.Content(xml, "text/xml", Encoding.UTF8);
        });
        app.MapGet("/paynetz/epi/fts", (HttpContext c) =>
        {
            if (!requests.TryGetValue(c.Request.Query["token"].ToString(), out var r))
                return Results.NotFound("Unknown token");
            string F(string name) => WebUtility.HtmlEncode(r.GetValueOrDefault(name, ""));
            // Unlike a real bank reply, bank_name is fixed, bank_txn and CardNumber are "NA", and
            // mmp_txn comes from a process-wide counter, so the first reply carries 100001.
            var result = new List<KeyValuePair<string, string>>
            {
                new("f_code", "F"), new("mmp_txn", Interlocked.Increment(ref count).ToString()), new("mer_txn", r.GetValueOrDefault("txnid", "")),
                new("amt", r.GetValueOrDefault("amt", "")), new("date", r.GetValueOrDefault("date", "")), new("bank_name", "Stand-in Bank"),
                new("bank_txn", "NA"), new("CardNumber", "NA"), new("udf1", r.GetValueOrDefault("udf1", "")),
                new("udf2", r.GetValueOrDefault("udf2", "")), new("udf3", r.GetValueOrDefault("udf3", "")), new("udf4", r.GetValueOrDefault("udf4", ""))
            };
            var html = new StringBuilder("<!DOCTYPE html><html><head><title>Payment gateway (stand-in)</title></head><body>"
                + "<h1>Payment gateway (stand-in)</h1><p>Transaction " + F("txnid") + ": amount " + F("amt") + " " + F("txncurr") + "</p>"
                + "<p>This stand-in does not take payments: it always answers that the payment failed.</p>"
                + "<form method=\"post\" action=\"" + F("ru") + "\">");
            foreach (var p in result)
                html.Append("<input type=\"hidden\" name=\"" + p.Key + "\" value=\"" + WebUtility.HtmlEncode(p.Value) + "\">");
            html.Append("<input type=\"submit\" value=\"Return to the merchant\"></form></body></html>");
            return Results.Content(html.ToString(), "text/html", Encoding.UTF8);
        });
        Console.WriteLine("PaymentGateway listening on https://127.0.0.1:" + args[0] + "/paynetz/epi/fts");
        app.Run();
        return 0;
    }
}

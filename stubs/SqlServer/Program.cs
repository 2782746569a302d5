// Stand-in for SQL Server (TDS) backed by SQLite: listens on 127.0.0.1:<port>, speaks enough TDS 7.4 for
// Mono's System.Data.SqlClient and runs every statement on a SQLite database file.
// Usage: dotnet SqlServer.dll <port> <schema.sql> <database file>
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("usage: SqlServer <port> <schema.sql> <database file>");
            return 2;
        }
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        try { Db.Open(args[2], args[1]); }
        catch (Exception e) { Console.Error.WriteLine(e.Message); return 1; }

        int port = int.Parse(args[0]);
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on " + port);
        int spid = 50;
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            var session = new Session(client, Interlocked.Increment(ref spid));
            new Thread(session.Run) { IsBackground = true }.Start();
        }
    }
}

// Stand-in for the mail server smtp.gmail.com:587: a minimal SMTP server on 127.0.0.1:<port> with STARTTLS
// (the given certificate) and AUTH LOGIN/PLAIN that accepts any credentials. Each message is kept as one file
// <yyyyMMdd-HHmmss-fff>-<n>.eml in the mail folder: the DATA exactly as received (dot-unstuffed), nothing else.
// Usage: dotnet MailServer.dll <port> <cert.pem> <key.pem> <mail folder>
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

static class Program
{
    static X509Certificate2 cert;
    static string folder;
    static int count;

    [DllImport("libc")]
    static extern int setenv(string name, string value, int overwrite);

    static int Main(string[] args)
    {
        setenv("OPENSSL_CONF", Path.Combine(AppContext.BaseDirectory, "openssl.cnf"), 1); // before OpenSSL starts
        if (args.Length != 4)
        {
            Console.Error.WriteLine("usage: MailServer <port> <cert.pem> <key.pem> <mail folder>");
            return 2;
        }
        cert = X509Certificate2.CreateFromPemFile(args[1], args[2]);
        folder = Directory.CreateDirectory(args[3]).FullName;
        // Only the loopback address is served, and each accepted connection runs on its own task,
        // so sessions proceed side by side.
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("MailServer listening on 127.0.0.1:" + args[0] + ", mail into " + folder);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client));
        }
    }

    static void Serve(TcpClient client)
    {
        try
        {
            using (client)
            {
                Stream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.Latin1);
                bool tls = false;
                Send(stream, "220 smtp.gmail.com ESMTP stand-in");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string verb = line.Split(' ')[0].ToUpperInvariant();
                    string arg = line.Length > verb.Length ? line.Substring(verb.Length + 1) : "";
                    switch (verb)
                    {
                        case "EHLO":
                            Send(stream, "250-smtp.gmail.com" + (tls ? "" : "\r\n250-STARTTLS") + "\r\n250-AUTH LOGIN PLAIN\r\n250 8BITMIME");
                            break;
                        case "STARTTLS":
                            Send(stream, "220 2.0.0 Ready to start TLS");
                            var ssl = new SslStream(stream);
                            ssl.AuthenticateAsServer(cert);
                            stream = ssl;
                            reader = new StreamReader(stream, Encoding.Latin1);
                            tls = true;
                            break;
                        // Any credentials are accepted: the LOGIN and PLAIN replies are read and
                        // thrown away, unlike Gmail, which checks them and refuses bad ones.
                        case "AUTH":
                            string[] a = arg.Split(' ');
                            if (a[0].ToUpperInvariant() == "LOGIN")
                            {
                                if (a.Length < 2) { Send(stream, "334 VXNlcm5hbWU6"); reader.ReadLine(); }
                                Send(stream, "334 UGFzc3dvcmQ6");
                                reader.ReadLine();
                            }
                            else if (a.Length < 2) { Send(stream, "334 "); reader.ReadLine(); }
                            Send(stream, "235 2.7.0 Accepted");
                            break;
                        // Sender and recipient addresses are not checked; each MAIL and RCPT gets
                        // 250 whatever it names.
                        case "MAIL":
                        case "RCPT":
                        case "RSET":
                        case "NOOP":
                            Send(stream, "250 2.0.0 OK");
                            break;
                        case "DATA":
                            Send(stream, "354 End data with <CR><LF>.<CR><LF>");
                            var data = new StringBuilder();
                            while ((line = reader.ReadLine()) != null && line != ".")
                                data.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                            // The message is written to the mail folder instead of being
                            // delivered; the shared counter, raised atomically across sessions,
                            // keeps two names apart when they fall in the same millisecond.
                            string name = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Interlocked.Increment(ref count) + ".eml";
                            File.WriteAllText(Path.Combine(folder, name), data.ToString(), Encoding.Latin1);
                            Console.WriteLine("MailServer kept " + name);
                            Send(stream, "250 2.0.0 OK queued as " + name);
                            break;
                        case "QUIT":
                            Send(stream, "221 2.0.0 Bye");
                            return;
                        default:
                            Send(stream, "502 5.5.2 Command not implemented");
                            break;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine("MailServer: " + ex);
        }
    }

    static void Send(Stream stream, string reply)
    {
        byte[] b = Encoding.Latin1.GetBytes(reply + "\r\n");
        stream.Write(b, 0, b.Length);
        stream.Flush();
    }
}

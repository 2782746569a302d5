// Stand-in for SQL Server (TDS) backed by SQLite: one client connection. Speaks the part of TDS 7.4 (MS-TDS) that
// Mono's System.Data.SqlClient uses: PRELOGIN (no TLS), LOGIN7, SQL batch, RPC (sp_executesql and procedures by name), attention.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Each request is answered here without cancelling anything. Attention only gets an acknowledging
/// DONE, because the request before it has already been answered in full.
/// </summary>
class Session
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);
    readonly TcpClient client;
    readonly int spid;
    Stream stream;
    int packetSize = 4096;

    public Session(TcpClient client, int spid) { this.client = client; this.spid = spid; }

    public void Run()
    {
        try
        {
            using (client)
            {
                stream = client.GetStream();
                while (true)
                {
                    byte[] data = ReadMessage(out byte type);
                    if (data == null) return;
                    byte[] reply;
                    try
                    {
                        switch (type)
                        {
                            // The client's PRELOGIN body is ignored, and the reply is always the
                            // same fixed option set with encryption not supported. SQL Server
                            // reads the client's options and can negotiate TLS.
                            case 0x12: reply = Prelogin(); break;
                            case 0x10: reply = Login(data); break;
                            case 0x01: reply = Batch(data); break;
                            case 0x03: reply = Rpc(data); break;
                            case 0x06: reply = Tokens(w => Done(w, 0xFD, 0x20, 0, 0)); break;
                            default: reply = Failure("unsupported TDS packet type " + type, false); break;
                        }
                    }
                    catch (Exception e) { reply = Failure(e.Message, type == 0x03); }
                    Send(reply);
                }
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
    }

    // ---- packets ----

    byte[] ReadMessage(out byte type)
    {
        var message = new MemoryStream();
        var header = new byte[8];
        type = 0;
        while (true)
        {
            if (!ReadFull(header)) return null;
            type = header[0];
            var body = new byte[((header[2] << 8) | header[3]) - 8];
            if (!ReadFull(body)) return null;
            message.Write(body, 0, body.Length);
            if ((header[1] & 1) != 0) return message.ToArray(); // EOM
        }
    }

    bool ReadFull(byte[] buffer)
    {
        for (int got = 0, n; got < buffer.Length; got += n)
            if ((n = stream.Read(buffer, got, buffer.Length - got)) == 0) return false;
        return true;
    }

    void Send(byte[] data)
    {
        int offset = 0, max = packetSize - 8;
        byte id = 1;
        do
        {
            int n = Math.Min(max, data.Length - offset);
            var packet = new byte[n + 8];
            packet[0] = 0x04; // tabular result
            packet[1] = (byte)(offset + n >= data.Length ? 1 : 0);
            packet[2] = (byte)((n + 8) >> 8); packet[3] = (byte)(n + 8);
            packet[4] = (byte)(spid >> 8); packet[5] = (byte)spid;
            packet[6] = id++;
            Buffer.BlockCopy(data, offset, packet, 8, n);
            stream.Write(packet, 0, packet.Length);
            offset += n;
        } while (offset < data.Length);
    }

    static byte[] Tokens(Action<BinaryWriter> write)
    {
        var ms = new MemoryStream();
        using (var w = new BinaryWriter(ms)) write(w);
        return ms.ToArray();
    }

    // ---- login ----

    static byte[] Prelogin()
    {
        // options VERSION, ENCRYPTION (2 = not supported, so no TLS), INSTOPT, MARS; then their data
        byte[][] values = { new byte[] { 13, 0, 0x0F, 0xA1, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
        byte[] ids = { 0, 1, 2, 4 };
        return Tokens(w =>
        {
            int offset = ids.Length * 5 + 1;
            for (int i = 0; i < ids.Length; i++)
            {
                w.Write(ids[i]);
                w.Write((byte)(offset >> 8)); w.Write((byte)offset);
                w.Write((byte)0); w.Write((byte)values[i].Length);
                offset += values[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (var v in values) w.Write(v);
        });
    }

    /// <summary>
    /// Any login succeeds here. The user name and password are never read, and the database name is
    /// echoed back without checking that it exists. SQL Server refuses bad credentials or an
    /// unknown database with an error.
    /// </summary>
    byte[] Login(byte[] d)
    {
        int size = BitConverter.ToInt32(d, 8);
        if (size >= 512 && size <= 32767) packetSize = size;
        string database = Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, 68), BitConverter.ToUInt16(d, 70) * 2);
        if (database.Length == 0) database = "master";
        return Tokens(w =>
        {
            EnvChange(w, 1, database, "master");
            EnvChange(w, 2, "us_english", "");
            w.Write((byte)0xE3); w.Write((ushort)(1 + 1 + Collation.Length + 1));
            w.Write((byte)7); w.Write((byte)Collation.Length); w.Write(Collation); w.Write((byte)0);
            EnvChange(w, 4, packetSize.ToString(), "4096");
            string prog = "Microsoft SQL Server";
            w.Write((byte)0xAD); w.Write((ushort)(1 + 4 + 1 + prog.Length * 2 + 4));
            w.Write((byte)1); // SQL_TSQL
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
            BVarChar(w, prog);
            w.Write(new byte[] { 13, 0, 0x0F, 0xA1 });
            Done(w, 0xFD, 0, 0, 0);
        });
    }

    static void EnvChange(BinaryWriter w, byte type, string value, string old)
    {
        w.Write((byte)0xE3); w.Write((ushort)(1 + 1 + value.Length * 2 + 1 + old.Length * 2));
        w.Write(type); BVarChar(w, value); BVarChar(w, old);
    }

    static void BVarChar(BinaryWriter w, string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

    // ---- requests ----

    byte[] Batch(byte[] d)
    {
        int skip = BitConverter.ToInt32(d, 0); // ALL_HEADERS
        return Results(Db.Run(Encoding.Unicode.GetString(d, skip, d.Length - skip), null), false);
    }

    byte[] Rpc(byte[] d)
    {
        int p = BitConverter.ToInt32(d, 0); // ALL_HEADERS
        int nameLength = BitConverter.ToUInt16(d, p); p += 2;
        string proc;
        if (nameLength == 0xFFFF) { int id = BitConverter.ToUInt16(d, p); p += 2; proc = id == 10 ? "sp_executesql" : "#" + id; }
        else { proc = Encoding.Unicode.GetString(d, p, nameLength * 2); p += nameLength * 2; }
        p += 2; // option flags
        var names = new List<string>();
        var values = new List<object>();
        // Only the first RPC of a request runs here; anything after the separator byte is dropped,
        // whereas SQL Server executes every RPC in the request.
        while (p < d.Length && d[p] != 0xFF && d[p] != 0x80) // 0xFF/0x80 would start another RPC in the same request
        {
            int len = d[p++];
            names.Add(Encoding.Unicode.GetString(d, p, len * 2)); p += len * 2;
            // The status flags are skipped, so output parameters are treated as inputs and no
            // RETURNVALUE tokens are sent back. SQL Server returns their values.
            p++; // status flags
            values.Add(ReadValue(d, ref p));
        }
        var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < names.Count; i++) args[names[i].TrimStart('@')] = values[i];
        string sql;
        if (Regex.IsMatch(proc, @"^(sys\.)?sp_executesql$", RegexOptions.IgnoreCase))
        {
            sql = values.Count > 0 ? values[0] as string : null;
            args.Remove(""); args.Remove("stmt"); args.Remove("params");
            if (sql == null) return Failure("sp_executesql without a statement", true);
        }
        else if ((sql = Db.ProcBody(proc)) == null)
            return Failure("Could not find stored procedure '" + proc + "'.", true, 2812);
        return Results(Db.Run(sql, args), true);
    }

    // Parameter value: TYPE_INFO then the value, as a .NET value for SQLite (long, decimal, string, DateTime or null).
    // Only the types Mono's SqlClient sends for the program's parameters: INTN, BITN, DATETIMEN, DECIMALN/NUMERICN, (N)VARCHAR.
    static object ReadValue(byte[] d, ref int p)
    {
        byte type = d[p++];
        int len;
        switch (type)
        {
            case 0x1F: return null; // NULLTYPE
            case 0x26: case 0x68: case 0x6F: // INTN, BITN, DATETIMEN
                p++; // max length
                if ((len = d[p++]) == 0) return null;
                break;
            case 0x6A: case 0x6C: // DECIMALN, NUMERICN
            {
                p++;
                int scale = d[p + 1];
                p += 2;
                if ((len = d[p++]) == 0) return null;
                var magnitude = new BigInteger(new ReadOnlySpan<byte>(d, p + 1, len - 1), isUnsigned: true);
                decimal value = (decimal)magnitude / (decimal)BigInteger.Pow(10, scale);
                if (d[p] == 0) value = -value;
                p += len;
                return value;
            }
            case 0xA7: case 0xE7: // VARCHAR, NVARCHAR
            {
                int max = BitConverter.ToUInt16(d, p); p += 2;
                p += 5; // collation
                byte[] bytes;
                if (max == 0xFFFF) // PLP
                {
                    ulong total = BitConverter.ToUInt64(d, p); p += 8;
                    if (total == ulong.MaxValue) return null;
                    var ms = new MemoryStream();
                    for (int chunk; (chunk = BitConverter.ToInt32(d, p)) != 0; p += 4 + chunk) ms.Write(d, p + 4, chunk);
                    p += 4;
                    bytes = ms.ToArray();
                }
                else
                {
                    int n = BitConverter.ToUInt16(d, p); p += 2;
                    if (n == 0xFFFF) return null;
                    bytes = new byte[n];
                    Buffer.BlockCopy(d, p, bytes, 0, n); p += n;
                }
                return (type == 0xE7 ? Encoding.Unicode : Encoding.GetEncoding(1252)).GetString(bytes);
            }
            default: throw new NotSupportedException("unsupported parameter type 0x" + type.ToString("X2"));
        }
        object v = type == 0x6F ? Epoch1900.AddDays(BitConverter.ToInt32(d, p)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(d, p + 4) * 10 / 3.0))
            : len == 1 ? (long)d[p] : len == 4 ? (long)BitConverter.ToInt32(d, p) : BitConverter.ToInt64(d, p);
        p += len;
        return v;
    }

    // ---- responses ----

    class Col { public string Name; public char Kind; public int Size; public byte Prec = 18, Scale = 2; public bool Plp; }

    static byte[] Failure(string message, bool rpc, int number = 50000) =>
        Tokens(w => { Error(w, message, number); Done(w, rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0); });

    static byte[] Results(List<Db.Result> results, bool rpc)
    {
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        long lastDone = -1;
        string error = null;
        foreach (var r in results)
        {
            if (r is Db.ErrorResult e) { error = e.Message; break; }
            if (r.Names != null)
            {
                try { w.Write(ResultSet(r)); }
                catch (Exception ex) { error = ex.Message; break; }
            }
            lastDone = ms.Position;
            Done(w, rpc ? (byte)0xFF : (byte)0xFD, (ushort)(0x01 | (r.Count >= 0 ? 0x10 : 0)), (ushort)(r.Names != null ? 0xC1 : 0), r.Count);
        }
        if (error != null)
        {
            Error(w, error, ErrorNumber(error));
            Done(w, rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0);
        }
        else if (rpc)
        {
            // The return status is always 0 here, not the value a procedure's RETURN gives as in
            // SQL Server.
            w.Write((byte)0x79); w.Write(0); // RETURNSTATUS 0
            Done(w, 0xFE, 0, 0, 0);
        }
        else if (lastDone < 0) Done(w, 0xFD, 0, 0, 0);
        else { ms.Position = lastDone + 1; w.Write((ushort)(BitConverter.ToUInt16(ms.GetBuffer(), (int)lastDone + 1) & ~1)); } // last DONE: no MORE
        return ms.ToArray();
    }

    /// <summary>
    /// Only four SQLite messages are mapped, to 2627, 208, 207 and 102, and every other failure
    /// reports 50000. SQL Server gives each error its own number.
    /// </summary>
    static int ErrorNumber(string message) =>
        message.Contains("UNIQUE constraint") ? 2627 : message.Contains("no such table") ? 208 :
        message.Contains("no such column") ? 207 : message.Contains("syntax error") ? 102 : 50000;

    static void Error(BinaryWriter w, string message, int number)
    {
        if (message.Length > 4000) message = message.Substring(0, 4000);
        string server = "SqlServerStandIn";
        w.Write((byte)0xAA);
        w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
        w.Write(number); w.Write((byte)1); w.Write((byte)16);
        w.Write((ushort)message.Length); w.Write(Encoding.Unicode.GetBytes(message));
        BVarChar(w, server); BVarChar(w, "");
        w.Write(1); // line number
    }

    static void Done(BinaryWriter w, byte token, ushort status, ushort command, long count)
    {
        w.Write(token); w.Write(status); w.Write(command); w.Write(count < 0 ? 0L : count);
    }

    // COLMETADATA and ROW tokens of one result set; throws if a value does not fit its column type.
    static byte[] ResultSet(Db.Result r)
    {
        var cols = r.Names.Select((name, i) => Pick(name, r.Decl[i], r.Rows, i)).ToArray();
        return Tokens(w =>
        {
            w.Write((byte)0x81); w.Write((ushort)cols.Length);
            foreach (var c in cols)
            {
                // Every column is declared nullable whatever its definition, while SQL Server
                // reports each column's actual nullability.
                w.Write(0); w.Write((ushort)0x0001); // user type, flags: nullable
                switch (c.Kind)
                {
                    case 'i': w.Write((byte)0x26); w.Write((byte)c.Size); break;
                    case 'b': w.Write((byte)0x68); w.Write((byte)1); break;
                    case 'd': w.Write((byte)0x6A); w.Write((byte)c.Size); w.Write(c.Prec); w.Write(c.Scale); break;
                    case 'f': w.Write((byte)0x6D); w.Write((byte)8); break;
                    case 't': w.Write((byte)0x6F); w.Write((byte)8); break;
                    default: w.Write((byte)0xE7); w.Write((ushort)(c.Plp ? 0xFFFF : 8000)); w.Write(Collation); break;
                }
                BVarChar(w, c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
            }
            foreach (var row in r.Rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < cols.Length; i++) WriteValue(w, cols[i], row[i]);
            }
        });
    }

    // TDS column type from the declared SQLite column type, or from the values when there is none.
    static Col Pick(string name, string decl, List<object[]> rows, int i)
    {
        var c = new Col { Name = name ?? "" };
        string d = (decl ?? "").ToUpperInvariant();
        string type = Regex.Match(d, @"^\s*(\w*)").Groups[1].Value;
        var values = rows.Select(row => row[i]).Where(v => v != null).ToList();
        switch (type)
        {
            case "INT": case "INTEGER": c.Kind = 'i'; c.Size = 4; break;
            case "BIT": c.Kind = 'b'; break;
            case "DECIMAL":
                c.Kind = 'd';
                var ps = Regex.Match(d, @"\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\)");
                if (ps.Success) { c.Prec = byte.Parse(ps.Groups[1].Value); c.Scale = ps.Groups[2].Success ? byte.Parse(ps.Groups[2].Value) : (byte)0; }
                break;
            case "DATETIME": c.Kind = 't'; break;
            default:
                if (type.Contains("CHAR") || values.Any(v => v is string)) c.Kind = 's';
                else if (values.Any(v => v is double)) c.Kind = 'f';
                else if (values.Count > 0) { c.Kind = 'i'; c.Size = values.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? 4 : 8; }
                else c.Kind = 's';
                break;
        }
        if (c.Kind == 'd') c.Size = c.Prec <= 9 ? 5 : c.Prec <= 19 ? 9 : c.Prec <= 28 ? 13 : 17;
        if (c.Kind == 's') c.Plp = values.Any(v => v is string s && s.Length > 4000);
        return c;
    }

    static void WriteValue(BinaryWriter w, Col c, object v)
    {
        var inv = CultureInfo.InvariantCulture;
        if (c.Kind == 's')
        {
            byte[] data = v == null ? null : Encoding.Unicode.GetBytes(v is double f ? f.ToString("R", inv) : Convert.ToString(v, inv));
            if (!c.Plp) { w.Write((ushort)(data == null ? 0xFFFF : data.Length)); if (data != null) w.Write(data); }
            else if (data == null) w.Write(ulong.MaxValue);
            else
            {
                w.Write((ulong)data.Length);
                if (data.Length > 0) { w.Write(data.Length); w.Write(data); }
                w.Write(0); // PLP terminator
            }
            return;
        }
        if (v == null) { w.Write((byte)0); return; }
        switch (c.Kind)
        {
            case 'i':
                long l = v is long x ? x : v is double dbl ? (long)dbl : (long)decimal.Parse((string)v, NumberStyles.Float, inv);
                w.Write((byte)c.Size);
                if (c.Size == 4) w.Write(checked((int)l)); else w.Write(l);
                break;
            case 'b':
                bool bit = v is long n ? n != 0 : v is double g ? g != 0
                    : bool.TryParse((string)v, out var parsed) ? parsed : decimal.Parse((string)v, NumberStyles.Float, inv) != 0;
                w.Write((byte)1); w.Write((byte)(bit ? 1 : 0));
                break;
            case 'f':
                w.Write((byte)8); w.Write(v is long i ? i : v is double dd ? dd : double.Parse((string)v, NumberStyles.Float, inv));
                break;
            case 'd':
            {
                decimal m = v is long j ? j : v is double e ? (decimal)e : decimal.Parse((string)v, NumberStyles.Float, inv);
                m = decimal.Round(m, c.Scale, MidpointRounding.AwayFromZero);
                var bytes = new BigInteger(decimal.Truncate(Math.Abs(m) * (decimal)BigInteger.Pow(10, c.Scale))).ToByteArray(isUnsigned: true);
                if (bytes.Length > c.Size - 1) throw new OverflowException("value " + m + " does not fit DECIMAL(" + c.Prec + "," + c.Scale + ") column " + c.Name);
                w.Write((byte)c.Size); w.Write((byte)(m < 0 ? 0 : 1));
                w.Write(bytes); w.Write(new byte[c.Size - 1 - bytes.Length]);
                break;
            }
            case 't':
            {
                if (!(v is string s) || !DateTime.TryParse(s, inv, DateTimeStyles.None, out var t))
                    throw new FormatException("value '" + v + "' of column " + c.Name + " is not a date/time");
                int days = (t.Date - Epoch1900).Days;
                long ticks = (long)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3);
                if (ticks >= 300L * 86400) { days++; ticks = 0; }
                w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
                break;
            }
        }
    }
}

// Stand-in for SQL Server (TDS) backed by SQLite: the SQLite side. Creates the database from the T-SQL schema script,
// keeps stored procedures in the table __procs, rewrites the few T-SQL forms the app uses and runs statements.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

static class Db
{
    // One statement's outcome: Names is null for a statement without a result set; Count is -1 when there is no row count.
    public class Result { public string[] Names, Decl; public List<object[]> Rows; public long Count = -1; }

    const RegexOptions I = RegexOptions.IgnoreCase, IS = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    /// <summary>
    /// Every caller shares this one connection, and Run holds gate for a whole batch, so batches
    /// never overlap the way SQL Server sessions can.
    /// </summary>
    static SqliteConnection conn;
    static readonly object gate = new object();

    public static void Open(string file, string schemaFile)
    {
        bool create = !File.Exists(file);
        conn = new SqliteConnection("Data Source=" + file + ";Pooling=False");
        conn.Open();
        raw.sqlite3_busy_timeout(conn.Handle, 10000); // the tests write to the same file
        if (!create) return;
        try
        {
            Check(Run("BEGIN; CREATE TABLE __procs(name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, body TEXT)", null));
            var batches = Regex.Split(File.ReadAllText(schemaFile), @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | I);
            foreach (var batch in batches)
            {
                var proc = Regex.Match(batch, @"^(?:\s|--[^\n]*)*CREATE\s+PROCEDURE\s+(\w+)(.*?)\bAS\b(.*)$", IS);
                if (!proc.Success) { Check(Run(batch, null), batch); continue; }
                var args = new Dictionary<string, object> { ["n"] = proc.Groups[1].Value, ["p"] = proc.Groups[2].Value.Trim(), ["b"] = proc.Groups[3].Value.Trim() };
                Check(Run("INSERT OR REPLACE INTO __procs(name, params, body) VALUES(@n, @p, @b)", args));
            }
            Check(Run("COMMIT", null));
        }
        catch
        {
            conn.Close();
            File.Delete(file);
            throw;
        }
    }

    static void Check(List<Result> results, string batch = null)
    {
        if (results.Count > 0 && results[^1] is ErrorResult e)
            throw new Exception("schema script failed: " + e.Message + (batch == null ? "" : "\nin batch:\n" + batch.Trim()));
    }

    // Marks the end of a batch that failed; Run stops at the first failing statement.
    public class ErrorResult : Result { public string Message; }

    // The body of a stored procedure kept in __procs, or null.
    public static string ProcBody(string name)
    {
        var r = Run("SELECT body FROM __procs WHERE name = @n", new Dictionary<string, object> { ["n"] = name });
        return r.Count == 1 && r[0].Rows != null && r[0].Rows.Count == 1 ? r[0].Rows[0][0] as string : null;
    }

    // Runs a T-SQL batch; args are parameter values by name without '@' (missing ones are NULL).
    public static List<Result> Run(string tsql, IDictionary<string, object> args)
    {
        var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        if (args != null) foreach (var kv in args) values[kv.Key.TrimStart('@')] = kv.Value;
        string rest = Rewrite(tsql, name => values.TryGetValue(name, out var v) && v is string);
        var results = new List<Result>();
        lock (gate)
        {
            var db = conn.Handle;
            while (rest.Trim().Length > 0)
            {
                if (raw.sqlite3_prepare_v2(db, rest, out sqlite3_stmt st, out string tail) != raw.SQLITE_OK)
                {
                    results.Add(new ErrorResult { Message = raw.sqlite3_errmsg(db).utf8_to_string() });
                    break;
                }
                string text = rest.Substring(0, rest.Length - tail.Length);
                rest = tail;
                if (st == null || st.IsInvalid) continue; // only comments or ';'
                using (st)
                {
                    for (int i = 1; i <= raw.sqlite3_bind_parameter_count(st); i++)
                    {
                        string name = raw.sqlite3_bind_parameter_name(st, i).utf8_to_string();
                        values.TryGetValue(name == null ? "" : name.Substring(1), out var v);
                        Bind(st, i, v);
                    }
                    var r = new Result();
                    int n = raw.sqlite3_column_count(st), rc;
                    if (n > 0)
                    {
                        r.Names = new string[n]; r.Decl = new string[n]; r.Rows = new List<object[]>();
                        for (int i = 0; i < n; i++)
                        {
                            r.Names[i] = raw.sqlite3_column_name(st, i).utf8_to_string();
                            r.Decl[i] = raw.sqlite3_column_decltype(st, i).utf8_to_string();
                        }
                    }
                    int before = raw.sqlite3_total_changes(db);
                    while ((rc = raw.sqlite3_step(st)) == raw.SQLITE_ROW)
                    {
                        var row = new object[n];
                        for (int i = 0; i < n; i++) row[i] = Column(st, i);
                        r.Rows.Add(row);
                    }
                    if (rc != raw.SQLITE_DONE)
                    {
                        results.Add(new ErrorResult { Message = raw.sqlite3_errmsg(db).utf8_to_string() });
                        break;
                    }
                    if (n > 0) r.Count = r.Rows.Count;
                    else if (Regex.IsMatch(text, @"^\s*(INSERT|UPDATE|DELETE|REPLACE)\b", I)) r.Count = raw.sqlite3_total_changes(db) - before;
                    results.Add(r);
                }
            }
        }
        return results;
    }

    static void Bind(sqlite3_stmt st, int i, object v)
    {
        switch (v)
        {
            case null: raw.sqlite3_bind_null(st, i); break;
            case long l: raw.sqlite3_bind_int64(st, i, l); break;
            // Decimals are bound as doubles, so a value such as 0.1m is stored as the nearest
            // double, not exactly as SQL Server's decimal keeps it.
            case decimal m: raw.sqlite3_bind_double(st, i, (double)m); break;
            // Dates are stored as text, and Column returns them as strings, not as the DateTime
            // values SQL Server's datetime columns give.
            case DateTime t: raw.sqlite3_bind_text(st, i, t.ToString(t.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)); break;
            default: raw.sqlite3_bind_text(st, i, Convert.ToString(v, CultureInfo.InvariantCulture)); break;
        }
    }

    static object Column(sqlite3_stmt st, int i)
    {
        switch (raw.sqlite3_column_type(st, i))
        {
            case raw.SQLITE_INTEGER: return raw.sqlite3_column_int64(st, i);
            case raw.SQLITE_FLOAT: return raw.sqlite3_column_double(st, i);
            case raw.SQLITE_TEXT: return raw.sqlite3_column_text(st, i).utf8_to_string();
            // Both NULL and BLOB columns give null, where SQL Server returns the bytes of a binary
            // column.
            default: return null;
        }
    }

    // T-SQL -> SQLite, only what the app uses. String literals are set aside first so the rewriting never touches them.
    public static string Rewrite(string sql, Func<string, bool> isStringParam)
    {
        var lits = new List<string>();
        var code = new StringBuilder();
        for (int i = 0; i < sql.Length;)
        {
            char c = sql[i], next = i + 1 < sql.Length ? sql[i + 1] : '\0';
            if (c == '\'' || ((c == 'N' || c == 'n') && next == '\'' && (i == 0 || !(char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_'))))
            {
                int start = c == '\'' ? i : i + 1, j = start + 1;
                for (; j < sql.Length; j++)
                {
                    if (sql[j] != '\'') continue;
                    if (j + 1 < sql.Length && sql[j + 1] == '\'') j++; else break;
                }
                string lit = sql.Substring(start, Math.Min(j + 1, sql.Length) - start);
                i = j + 1;
                if (lit.Equals("'True'", StringComparison.OrdinalIgnoreCase)) code.Append('1');
                else if (lit.Equals("'False'", StringComparison.OrdinalIgnoreCase)) code.Append('0');
                else { code.Append('\u0001').Append(lits.Count).Append('\u0002'); lits.Add(lit); }
            }
            else if (c == '-' && next == '-') { while (i < sql.Length && sql[i] != '\n') i++; code.Append(' '); }
            else if (c == '/' && next == '*') { int e = sql.IndexOf("*/", i + 2); i = e < 0 ? sql.Length : e + 2; code.Append(' '); }
            else { code.Append(c); i++; }
        }
        string s = code.ToString();
        s = Regex.Replace(s, @"(?<![\w\]])\[?dbo\]?\.", "", I);
        s = Regex.Replace(s, @"\bINT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s*PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", I);
        // SQLite's datetime gives local time as text to the second, without the fractional seconds
        // of SQL Server's GETDATE().
        s = Regex.Replace(s, @"\bGETDATE\s*\(\s*\)", "(datetime('now','localtime'))", I);
        s = Regex.Replace(s, @"\bISNULL\s*\(", "IFNULL(", I);
        // With no insert yet in the batch, last_insert_rowid() still gives the row id of an
        // earlier insert on the connection, where SCOPE_IDENTITY() gives NULL.
        s = Regex.Replace(s, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", I);
        // '+' next to a string literal or a string parameter is concatenation.
        Func<Match, bool> isString = m => m.Success && (m.Value.Trim()[0] == '\u0001' || isStringParam(m.Groups[1].Value.Trim().Substring(1)));
        // Two string columns joined by '+' stay '+', which SQLite takes as numeric addition,
        // unlike SQL Server's string concatenation.
        s = Regex.Replace(s, @"\+", m =>
            isString(Regex.Match(s.Substring(0, m.Index), @"(\u0001\d+\u0002|@\w+)\s*$")) ||
            isString(Regex.Match(s.Substring(m.Index + 1), @"^\s*(\u0001\d+\u0002|@\w+)")) ? "||" : "+");
        return Regex.Replace(s, @"\u0001(\d+)\u0002", m => lits[int.Parse(m.Groups[1].Value)]);
    }
}

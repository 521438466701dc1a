// A stand-in for SQL Server written for this project: the T-SQL it uses, rewritten for SQLite and run there.
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;
using static SQLitePCL.raw;

namespace SqlServerStandIn;

// K: 's' string literal, 'i' identifier, 'q' quoted identifier, 'n' number, 'o' operator, 'r' raw SQLite text
record struct Tok(char K, string T)
{
    public string L => T.ToLowerInvariant();
    public bool Is(string s) => (K == 'i' || K == 'o') && string.Equals(T, s, StringComparison.OrdinalIgnoreCase);
    public bool Name => K == 'i' || K == 'q';
    public override string ToString() => K switch
    {
        's' => "'" + T.Replace("'", "''") + "'",
        'q' => "\"" + T.Replace("\"", "\"\"") + "\"",
        'i' when T[0] == '#' => "\"" + T + "\"",
        'n' when T.StartsWith("0x", StringComparison.OrdinalIgnoreCase) => "X'" + T[2..] + "'",
        _ => T
    };
}

class SqlErr(string m, int n = 50000) : Exception(m) { public int Num = n; }

class Result
{
    public string[] Names, Decl;
    public List<object[]> Rows;
    public long Count = -1;   // rows affected or returned; -1: no count
    public byte Cmd;          // DONE CurCmd: 0xC1 select, 0xC3 insert, 0xC4 delete, 0xC5 update
    public int Tran;          // ENVCHANGE to send: 8 begin, 9 commit, 10 rollback
    public long OldTran;
}

class Session : IDisposable
{
    static long tranIds;
    readonly string file;
    public SqliteConnection C;
    public long Tran;
    bool noCount;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public Session(string file) { this.file = file; Open(); }

    void Open()
    {
        C = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
        C.Open();
        Funcs(C);
        Raw("PRAGMA busy_timeout=15000; PRAGMA temp_store=MEMORY; PRAGMA journal_mode=WAL;");
    }

    public void Dispose() => C.Dispose();

    void Raw(string sql) { using var c = C.CreateCommand(); c.CommandText = sql; c.ExecuteNonQuery(); }

    // What the reset flag of a pooled connection does: #temp tables go, an open transaction rolls back.
    public void Reset(bool keepTran)
    {
        if (!keepTran && Tran != 0) { if (sqlite3_get_autocommit(C.Handle) == 0) Raw("ROLLBACK"); Tran = 0; }
        foreach (var n in Exec("SELECT name FROM temp.sqlite_master WHERE type='table'", null).Rows) Exec("DROP TABLE temp." + new Tok('q', (string)n[0]), null);
        noCount = false;
    }

    // ---- SQL Server's comparison rules and functions, registered on every connection ----
    public static int Cmp(string a, string b) => string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase);

    static void Funcs(SqliteConnection c)
    {
        c.CreateCollation("TSQL", Cmp);
        c.CreateFunction("getdate", () => F3(DateTime.Now), false);
        c.CreateFunction("datediff", (string p, object a, object b) => DateDiff(p, D(a), D(b)), true);
        c.CreateFunction("dateadd", (string p, object n, object d) => DateAdd(p, n, D(d)), true);
        c.CreateFunction("datepart", (string p, object d) => DatePart(p, D(d)), true);
        c.CreateFunction("year", (object d) => DatePart("year", D(d)), true);
        c.CreateFunction("month", (object d) => DatePart("month", D(d)), true);
        c.CreateFunction("day", (object d) => DatePart("day", D(d)), true);
        c.CreateFunction("len", (object s) => N(s) ? null : (object)(long)Str(s).TrimEnd(' ').Length, true);
        // Only the two-argument form exists. SQL Server's CHARINDEX also takes a start position,
        // which here fails as a wrong number of arguments.
        c.CreateFunction("charindex", (object f, object s) => N(f) || N(s) ? null : (object)(long)(Str(s).IndexOf(Str(f), StringComparison.OrdinalIgnoreCase) + 1), true);
        c.CreateFunction("tsql_left", (object s, long n) => N(s) ? null : Str(s)[..(int)Math.Clamp(n, 0, Str(s).Length)], true);
        c.CreateFunction("tsql_right", (object s, long n) => N(s) ? null : Str(s)[(Str(s).Length - (int)Math.Clamp(n, 0, Str(s).Length))..], true);
        c.CreateFunction("ceiling", (double d) => Math.Ceiling(d), true);
        c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
        c.CreateFunction("tsql_convert", (string t, object v) => Convert(t, v, -1), true);
        c.CreateFunction("tsql_convert", (string t, object v, long st) => Convert(t, v, (int)st), true);
        c.CreateFunction("tsql_dt", (object v) => N(v) ? null : F(D(v) ?? throw new SqlErr("Conversion failed when converting date and/or time from character string.", 241)), true);
        // Blank text becomes 0 in decimal columns too. SQL Server gives 0 for '' in int and float
        // columns but fails on decimal with error 8114.
        c.CreateFunction("tsql_num", (object v) => N(v) || Str(v).Trim() == "" ? (object)0L
            : double.TryParse(Str(v), NumberStyles.Float, Inv, out var d) ? d : throw new SqlErr("Error converting data type nvarchar to numeric.", 8114), true);
    }

    static bool N(object v) => v is null or DBNull;
    static string Str(object v) => v switch { null or DBNull => null, double d => d.ToString("R", Inv), byte[] b => Encoding.Unicode.GetString(b), _ => System.Convert.ToString(v, Inv) };
    // datetime values made by functions carry milliseconds, which marks them as datetime in untyped result columns
    public static string F3(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
    public static string F(DateTime d) => d.ToString(d.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", Inv);

    public static DateTime? D(object v)
    {
        if (v is DateTime dt) return dt;
        if (v is long or double) return new DateTime(1900, 1, 1).AddDays(System.Convert.ToDouble(v));
        var s = Str(v)?.Trim();
        if (s == null) return null;
        if (s == "") return new DateTime(1900, 1, 1);
        if (DateTime.TryParseExact(s, "yyyyMMdd", Inv, DateTimeStyles.AllowWhiteSpaces, out dt) || DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out dt)) return dt;
        // Chinese long dates (2026年12月14日) and times with 上午/下午
        var t = s.Replace("年", "-").Replace("月", "-").Replace("日", " ").Replace("上午", "").Replace("下午", "PM ");
        return DateTime.TryParse(t.Contains("PM ") ? t.Replace("PM ", "") + " PM" : t, Inv, DateTimeStyles.AllowWhiteSpaces, out dt) ? dt : null;
    }

    static string Part(string p) => p.ToLowerInvariant() switch
    {
        "yy" or "yyyy" or "year" => "year", "qq" or "q" or "quarter" => "quarter", "mm" or "m" or "month" => "month",
        "dy" or "y" or "dayofyear" => "dayofyear", "dd" or "d" or "day" => "day", "wk" or "ww" or "week" => "week",
        "dw" or "weekday" => "weekday", "hh" or "hour" => "hour", "mi" or "n" or "minute" => "minute",
        "ss" or "s" or "second" => "second", "ms" or "millisecond" => "ms", var x => throw new SqlErr("'" + x + "' is not a recognized datepart option.", 155)
    };

    static object DateDiff(string p, DateTime? a, DateTime? b)
    {
        if (a == null || b == null) return null;
        DateTime x = a.Value, y = b.Value;
        return Part(p) switch
        {
            "year" => y.Year - x.Year,
            "quarter" => (y.Year * 4 + (y.Month - 1) / 3) - (x.Year * 4 + (x.Month - 1) / 3),
            "month" => (y.Year - x.Year) * 12 + y.Month - x.Month,
            "week" => ((y.Date.AddDays(-(int)y.DayOfWeek)) - x.Date.AddDays(-(int)x.DayOfWeek)).Days / 7,
            "hour" => Ticks(x, y, 36000000000L), "minute" => Ticks(x, y, 600000000L), "second" => Ticks(x, y, 10000000L), "ms" => Ticks(x, y, 10000L),
            _ => (long)(y.Date - x.Date).Days
        };
    }
    static long Ticks(DateTime x, DateTime y, long unit) => y.Ticks / unit - x.Ticks / unit;

    static object DateAdd(string p, object n, DateTime? d)
    {
        if (d == null || N(n)) return null;
        var v = d.Value; var k = System.Convert.ToDouble(n, Inv); int i = (int)k;
        return F3(Part(p) switch
        {
            "year" => v.AddYears(i), "quarter" => v.AddMonths(3 * i), "month" => v.AddMonths(i), "week" => v.AddDays(7 * i),
            "hour" => v.AddHours(i), "minute" => v.AddMinutes(i), "second" => v.AddSeconds(i), "ms" => v.AddMilliseconds(k),
            _ => v.AddDays(i)
        });
    }

    static object DatePart(string p, DateTime? d)
    {
        if (d == null) return null;
        var v = d.Value;
        return (long)(Part(p) switch
        {
            "year" => v.Year, "quarter" => (v.Month - 1) / 3 + 1, "month" => v.Month, "dayofyear" => v.DayOfYear,
            "week" => (v.DayOfYear + (int)new DateTime(v.Year, 1, 1).DayOfWeek - 1) / 7 + 1, "weekday" => (int)v.DayOfWeek + 1,
            "hour" => v.Hour, "minute" => v.Minute, "second" => v.Second, "ms" => v.Millisecond, _ => v.Day
        });
    }

    // CONVERT(type, v, style) and CAST(v AS type) with SQL Server's results
    static object Convert(string type, object v, int style)
    {
        if (N(v)) return null;
        var t = type.ToLowerInvariant().Replace(" ", "");
        var b = t.Split('(')[0];
        var args = t.Contains('(') ? t[(t.IndexOf('(') + 1)..].TrimEnd(')').Split(',') : new string[0];
        switch (b)
        {
            case "datetime" or "smalldatetime" or "datetime2" or "date":
                var d = D(v) ?? throw new SqlErr("Conversion failed when converting date and/or time from character string.", 241);
                return b == "date" ? d.ToString("yyyy-MM-dd", Inv) : F3(d);
            case "int" or "bigint" or "smallint" or "tinyint" or "bit":
                // '1.5' passes this check and is truncated to 1. SQL Server fails with error 245
                // on any nvarchar that is not a whole number.
                if (v is string s0 && !double.TryParse(s0, NumberStyles.Float, Inv, out _)) throw new SqlErr("Conversion failed when converting the nvarchar value '" + s0 + "' to data type " + b + ".", 245);
                var x = v is string s1 ? double.Parse(s1, NumberStyles.Float, Inv) : System.Convert.ToDouble(v, Inv);
                return b == "bit" ? (x != 0 ? 1L : 0L) : (long)Math.Truncate(x);
            case "decimal" or "numeric" or "money" or "smallmoney" or "float" or "real":
                if (v is string s2 && !double.TryParse(s2, NumberStyles.Float, Inv, out _)) throw new SqlErr("Error converting data type nvarchar to " + b + ".", 8114);
                var y = v is string s3 ? double.Parse(s3, NumberStyles.Float, Inv) : System.Convert.ToDouble(v, Inv);
                int sc = b is "money" or "smallmoney" ? 4 : args.Length > 1 ? int.Parse(args[1]) : 0;
                return b is "float" or "real" ? y : Math.Round(y, sc, MidpointRounding.AwayFromZero);
        }
        string r;
        if (style >= 0 && D(v) is DateTime dv && !(v is long or double))
            r = dv.ToString(style switch
            {
                1 => "MM/dd/yy", 101 => "MM/dd/yyyy", 2 => "yy.MM.dd", 102 => "yyyy.MM.dd", 3 => "dd/MM/yy", 103 => "dd/MM/yyyy",
                8 or 108 or 24 => "HH:mm:ss", 11 => "yy/MM/dd", 111 => "yyyy/MM/dd", 12 => "yyMMdd", 112 => "yyyyMMdd",
                23 => "yyyy-MM-dd", 120 or 20 => "yyyy-MM-dd HH:mm:ss", 121 or 21 or 25 => "yyyy-MM-dd HH:mm:ss.fff", 126 => "yyyy-MM-ddTHH:mm:ss.fff",
                _ => "yyyy-MM-dd HH:mm:ss"
            }, Inv);
        else r = Str(v);
        // A type with no length keeps all the text. SQL Server's CAST and CONVERT to varchar or
        // nvarchar without a length keep only the first 30 characters.
        return args.Length > 0 && int.TryParse(args[0], out var len) && r.Length > len ? r[..len] : r;
    }

    // ---- T-SQL text to tokens ----
    public static List<Tok> Lex(string s)
    {
        var r = new List<Tok>(); int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; continue; }
            if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
            if (c == '\'' || c == '[' || c == '"')
            {
                char e = c == '[' ? ']' : c; var sb = new StringBuilder(); i++;
                while (i < n) { if (s[i] == e) { if (i + 1 < n && s[i + 1] == e) { sb.Append(e); i += 2; continue; } break; } sb.Append(s[i++]); }
                if (i >= n) throw new SqlErr("Unclosed quotation mark after the character string '" + sb + "'.", 105);
                i++; r.Add(new(c == '\'' ? 's' : 'q', sb.ToString())); continue;
            }
            int j = i + 1;
            if (char.IsDigit(c) || (c == '.' && j < n && char.IsDigit(s[j])))
            {
                while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '.' || ((s[j] == '-' || s[j] == '+') && (s[j - 1] | 32) == 'e' && !s[i..j].StartsWith("0x")))) j++;
                r.Add(new('n', s[i..j])); i = j; continue;
            }
            if (char.IsLetter(c) || c > 127 || c == '_' || c == '#' || c == '@')
            {
                while (j < n && (char.IsLetterOrDigit(s[j]) || (s[j] > 127 && !char.IsWhiteSpace(s[j])) || s[j] is '_' or '#' or '@' or '$')) j++;
                r.Add(new('i', s[i..j])); i = j; continue;
            }
            var two = j < n ? s.Substring(i, 2) : "";
            if (two is "!=" or "<>" or ">=" or "<=" or "||") { r.Add(new('o', two)); i += 2; continue; }
            r.Add(new('o', c.ToString())); i++;
        }
        return r;
    }

    static int Close(List<Tok> t, int open)
    {
        for (int d = 0, i = open; i < t.Count; i++)
        {
            if (t[i].Is("(")) d++;
            else if (t[i].Is(")") && --d == 0) return i;
        }
        throw new SqlErr("Incorrect syntax: missing ')'.", 102);
    }

    // index of the first ',' (or ')' closing the scope) at depth 0 from i, or t.Count
    static int Scan(List<Tok> t, int i, bool comma)
    {
        for (int d = 0; i < t.Count; i++)
        {
            if (t[i].Is("(")) d++;
            else if (t[i].Is(")") && d-- == 0) return i;
            else if (d == 0 && (t[i].Is(";") || (comma && t[i].Is(",")))) return i;
        }
        return t.Count;
    }

    static Tok I(string s) => new('i', s);
    static Tok S(string s) => new('s', s);
    static Tok R(string s) => new('r', s);
    static string Join(IEnumerable<Tok> t) => string.Join(" ", t);

    // The rewrites every statement gets
    static void Rw(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i];
            bool call = i + 1 < t.Count && t[i + 1].Is("(");
            if (k.Name && k.L == "dbo" && i + 1 < t.Count && t[i + 1].Is(".")) { t.RemoveRange(i, 2); i--; continue; }
            // WITH (NOLOCK) is dropped, and readers on other connections still see only committed
            // data in WAL mode. SQL Server's NOLOCK can read uncommitted rows.
            if (k.Is("with") && call && i + 2 < t.Count && t[i + 2].Is("nolock")) { t.RemoveRange(i, Close(t, i + 1) - i + 1); i--; continue; }
            // last_insert_rowid() changes after an insert into any rowid table. SQL Server's
            // @@IDENTITY follows only tables with an identity column and is NULL when the
            // statement touched none.
            if (k.K == 'i' && k.L == "@@identity") t[i] = R("last_insert_rowid()");
            else if (k.K == 'i' && k.L == "@@rowcount") t[i] = R("changes()");
            else if (k.Is("+") && ((i > 0 && t[i - 1].K == 's') || (i + 1 < t.Count && t[i + 1].K == 's'))) t[i] = new('o', "||");
            else if (k.K == 'i' && call)
            {
                switch (k.L)
                {
                    case "isnull": t[i] = I("ifnull"); break;
                    case "substring": t[i] = I("substr"); break;
                    // The arguments are dropped, so IDENT_CURRENT('t') gives this connection's
                    // last inserted rowid. SQL Server gives the last identity value of table t
                    // from any session.
                    case "scope_identity" or "ident_current": t.RemoveRange(i + 2, Close(t, i + 1) - i - 2); t[i] = I("last_insert_rowid"); break;
                    case "count_big": t[i] = I("count"); break;
                    case "left" or "right": if (i == 0 || !t[i - 1].Is("join")) t[i] = I("tsql_" + k.L); break;
                    case "datalength": t[i] = I("length"); break;
                    case "datediff" or "dateadd" or "datepart" or "datename":
                        if (t[i + 2].K == 'i' && t[i + 3].Is(",")) t[i + 2] = S(t[i + 2].T);
                        // DATENAME becomes DATEPART, so DATENAME(month, d) gives 12 for a December
                        // date. SQL Server returns the month's name as text.
                        if (k.L == "datename") t[i] = I("datepart");
                        break;
                    case "convert":
                        {
                            int c = Scan(t, i + 2, true);
                            var ty = string.Concat(t.GetRange(i + 2, c - i - 2).Select(x => x.T));
                            t.RemoveRange(i + 2, c - i - 2); t.Insert(i + 2, S(ty)); t[i] = I("tsql_convert");
                            break;
                        }
                    case "cast":
                        {
                            int e = Close(t, i + 1), a = -1;
                            for (int j = i + 2, d = 0; j < e; j++) { if (t[j].Is("(")) d++; else if (t[j].Is(")")) d--; else if (d == 0 && t[j].Is("as")) a = j; }
                            if (a < 0) break;
                            var ty = string.Concat(t.GetRange(a + 1, e - a - 1).Select(x => x.T));
                            t.RemoveRange(a, e - a); t.Insert(i + 2, new('o', ",")); t.Insert(i + 2, S(ty)); t[i] = I("tsql_convert");
                            break;
                        }
                }
            }
        }
        // TOP n -> LIMIT n at the end of that SELECT (also inside subqueries)
        for (int i = 1; i < t.Count; i++)
        {
            if (!t[i].Is("top") || !(t[i - 1].Is("select") || t[i - 1].Is("distinct"))) continue;
            List<Tok> n; int len;
            if (t[i + 1].Is("(")) { int e = Close(t, i + 1); n = t.GetRange(i + 2, e - i - 2); len = e - i + 1; }
            else { n = new() { t[i + 1] }; len = 2; }
            if (i + len < t.Count && t[i + len].Is("percent")) throw new SqlErr("TOP ... PERCENT is not supported by this server.", 50000);
            t.RemoveRange(i, len);
            int end = Scan(t, i, false);
            t.Insert(end, R("LIMIT")); t.InsertRange(end + 1, n);
        }
        if (t.Count > 1 && t[0].Is("insert") && !t[1].Is("into")) t.Insert(1, I("INTO"));
        if (t.Count > 1 && t[0].Is("delete") && !t[1].Is("from")) t.Insert(1, I("FROM"));
    }

    static readonly HashSet<string> TextTypes = new() { "nvarchar", "varchar", "nchar", "char", "ntext", "text", "sysname", "uniqueidentifier", "xml" };

    // CREATE TABLE with SQL Server types: identity -> AUTOINCREMENT, text columns COLLATE TSQL, default getdate()
    static string CreateTable(List<Tok> t)
    {
        int o = t.FindIndex(x => x.Is("(")), e = Close(t, o);
        var defs = new List<string>();
        for (int i = o + 1; i < e;)
        {
            int c = Scan(t, i, true);
            var d = t.GetRange(i, c - i); i = c + 1;
            if (d.Count == 0) continue;
            if (d[0].L is "constraint" or "primary" or "unique" or "foreign" or "check") { defs.Add(Join(d.Where(x => !x.Is("clustered") && !x.Is("nonclustered")))); continue; }
            var sb = new StringBuilder(d[0].ToString());
            int p = 1; string type = d.Count > 1 ? d[1].L : "";
            if (d.Count > 1 && d[1].Name)
            {
                p = 2; var ty = d[1].T;
                if (d.Count > 2 && d[2].Is("(")) { int ce = Close(d, 2); ty += "(" + string.Concat(d.GetRange(3, ce - 3).Select(x => x.Is("max") ? "2147483647" : x.T)) + ")"; p = ce + 1; }
                int id = d.FindIndex(x => x.Is("identity"));
                if (id >= 0)
                {
                    sb.Append(" INTEGER PRIMARY KEY AUTOINCREMENT");
                    if (id + 1 < d.Count && d[id + 1].Is("(")) d.RemoveRange(id, Close(d, id + 1) - id + 1); else d.RemoveAt(id);
                    for (int k = p; k + 1 < d.Count; k++) if (d[k].Is("primary") && d[k + 1].Is("key")) d.RemoveRange(k, 2);
                }
                else sb.Append(' ').Append(ty).Append(TextTypes.Contains(type) ? " COLLATE TSQL" : "");
            }
            for (int k = p; k < d.Count; k++)
            {
                if (d[k].Is("clustered") || d[k].Is("nonclustered")) continue;
                if (d[k].Is("default") && k + 1 < d.Count)
                {
                    int ve = d[k + 1].Is("(") ? Close(d, k + 1) : d.Count > k + 2 && d[k + 2].Is("(") ? Close(d, k + 2) : k + 1;
                    var v = Join(d.GetRange(k + 1, ve - k));
                    v = System.Text.RegularExpressions.Regex.Replace(v, @"\bgetdate \( \)", "datetime('now','localtime')", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    sb.Append(" DEFAULT (").Append(v).Append(')'); k = ve; continue;
                }
                sb.Append(' ').Append(d[k]);
            }
            defs.Add(sb.ToString());
        }
        var head = Join(t.GetRange(0, o)).Replace("CREATE TABLE ", "", StringComparison.OrdinalIgnoreCase);
        bool temp = t[2].K == 'i' && t[2].T.StartsWith('#');
        return "CREATE " + (temp ? "TEMP " : "") + "TABLE " + head + " (" + string.Join(", ", defs) + ")";
    }

    // ---- running a batch ----
    public List<Result> Batch(string sql, Dictionary<string, object> pars, out SqlErr err)
    {
        var res = new List<Result>(); err = null;
        try
        {
            var all = Lex(sql);
            for (int i = 0; i < all.Count;)
            {
                int e = i;
                for (int d = 0; e < all.Count; e++)
                {
                    if (all[e].Is("(")) d++; else if (all[e].Is(")")) d--;
                    else if (d == 0 && (all[e].Is(";") || (e > i && Starts(all, i, e)))) break;
                }
                var t = all.GetRange(i, e - i); i = e < all.Count && all[e].Is(";") ? e + 1 : e;
                if (t.Count > 0) res.Add(Stmt(t, pars ?? new()));
            }
        }
        catch (SqlErr x) { err = x; }
        catch (Exception x) { err = new SqlErr(x.Message); }
        return res;
    }

    // T-SQL needs no ';' between statements: does a new one start at token e (the current one began at i)?
    static bool Starts(List<Tok> t, int i, int e)
    {
        var k = t[e]; var p = t[e - 1];
        if (k.K != 'i' || p.Is(".")) return false;
        if (k.L == "select")
        {
            if (t[i].Is("with")) for (int j = i, d = 0; j < e; j++) { if (t[j].Is("(")) d++; else if (t[j].Is(")")) d--; else if (d == 0 && t[j].Is("select")) goto sel; }
            else goto sel;
            return false;
        sel: return !t[i].Is("insert") && !(p.L is "union" or "all" or "except" or "intersect");
        }
        if (p.L is "on" or "for" or "after" or "instead" or "of") return false;
        if (t[i].Is("begin") && e == i + 1) return false;
        return k.L is "insert" or "update" or "delete" or "truncate" or "create" or "drop" or "alter" or "backup" or "commit" or "rollback" or "use" or "print"
            || (k.L == "begin" && e + 1 < t.Count && (t[e + 1].L is "tran" or "transaction"));
    }

    Result Stmt(List<Tok> t, Dictionary<string, object> pars)
    {
        string k0 = t[0].L, k1 = t.Count > 1 ? t[1].L : "";
        var r = new Result();
        Rw(t);
        switch (k0)
        {
            // Every SET other than NOCOUNT is accepted and ignored, and so are USE and PRINT. SET
            // DATEFIRST, SET DATEFORMAT and variable assignments change nothing, weekday stays
            // Sunday = 1, and USE stays on this one file, unlike in SQL Server.
            case "set" or "use" or "print":
                if (k1 == "nocount") noCount = t.Count > 2 && t[2].Is("on");
                return r;
            case "begin" when k1 is "tran" or "transaction" or "":
                Begin(); r.Tran = 8; return r;
            case "commit" or "rollback" when k1 is "" or "tran" or "transaction" or "work":
                if (t.Count > 2 && k0 == "rollback") { Exec("ROLLBACK TO \"" + t[2].T + "\"", pars); return r; }
                r.OldTran = End(k0 == "commit"); r.Tran = k0 == "commit" ? 9 : 10; return r;
            case "save" when k1 is "tran" or "transaction":
                Exec("SAVEPOINT \"" + t[2].T + "\"", pars); return r;
            case "truncate" when k1 == "table":
                // SQL Server refuses TRUNCATE TABLE on a table referenced by a foreign key. This
                // runs a plain DELETE and then resets the table's AUTOINCREMENT counter.
                Atomic(() =>
                {
                    var name = t[2].T;
                    Exec("DELETE FROM " + Join(t.Skip(2)), pars);
                    if (Exec("SELECT 1 FROM sqlite_master WHERE name='sqlite_sequence'", null).Rows.Count > 0)
                        Exec("DELETE FROM sqlite_sequence WHERE name = '" + name.Replace("'", "''") + "'", null);
                });
                return r;
            case "backup" when k1 == "database":
                {
                    int d = t.FindIndex(x => x.Is("disk"));
                    if (d < 0 || d + 2 >= t.Count || t[d + 2].K != 's') throw new SqlErr("Incorrect syntax near 'BACKUP': only BACKUP DATABASE x TO DISK = 'path' is supported.", 102);
                    Backup(t[d + 2].T); return r;
                }
        }
        if (k0 == "create" && k1 == "table") { Exec(CreateTable(t), pars); return r; }
        if (k0 == "select")
        {
            int into = -1;
            for (int i = 1, d = 0; i < t.Count && into < 0; i++)
            {
                if (t[i].Is("(")) d++; else if (t[i].Is(")")) d--;
                else if (d == 0 && t[i].Is("from")) break;
                else if (d == 0 && t[i].Is("into")) into = i;
            }
            if (into > 0) { SelectInto(t, into, pars, r); return r; }
        }
        if (k0 is "insert" or "update" or "delete" or "merge" or "replace")
        {
            Result x = null;
            Atomic(() => { x = Exec(Join(t), pars); if (k0 != "delete") Fix(t); });
            x.Cmd = k0 switch { "insert" => (byte)0xC3, "delete" => (byte)0xC4, _ => (byte)0xC5 };
            if (noCount) x.Count = -1;
            return x;
        }
        var res = Exec(Join(t), pars);
        if (res.Names == null) res.Count = -1;
        return res;
    }

    void Atomic(Action a)
    {
        Exec("SAVEPOINT tsql_stmt", null);
        try { a(); Exec("RELEASE tsql_stmt", null); }
        catch { Exec("ROLLBACK TO tsql_stmt", null); Exec("RELEASE tsql_stmt", null); throw; }
    }

    // SQL Server converts what goes into datetime and number columns; SQLite keeps text. Convert it here.
    void Fix(List<Tok> t)
    {
        int n = t[0].Is("update") ? 1 : t.FindIndex(x => x.Is("into")) + 1;
        if (n <= 0 || n >= t.Count || !t[n].Name) return;
        var tab = t[n].ToString();
        var cols = Exec("SELECT name, type FROM pragma_table_info(" + S(t[n].T) + ")", null).Rows;
        var set = new List<string>(); var any = new List<string>();
        foreach (var c in cols)
        {
            var nm = new Tok('q', (string)c[0]).ToString(); var ty = ((string)c[1]).ToLowerInvariant(); string cond, fix;
            if (ty.Contains("date")) { cond = $"(typeof({nm})='text' AND {nm} NOT GLOB '[0-9][0-9][0-9][0-9]-[0-9][0-9]-[0-9][0-9] [0-9][0-9]:[0-9][0-9]:[0-9][0-9]*')"; fix = $"tsql_dt({nm})"; }
            else if (Kind(ty) is 'i' or 'I' or 'd' or 'f' or 'b') { cond = $"typeof({nm})='text'"; fix = $"tsql_num({nm})"; }
            else continue;
            set.Add($"{nm} = CASE WHEN {cond} THEN {fix} ELSE {nm} END"); any.Add(cond);
        }
        if (set.Count > 0) Exec($"UPDATE {tab} SET {string.Join(", ", set)} WHERE {string.Join(" OR ", any)}", null);
    }

    void SelectInto(List<Tok> t, int into, Dictionary<string, object> pars, Result r)
    {
        var name = t[into + 1];
        t.RemoveRange(into, 2);
        string idName = null;
        int id = t.FindIndex(x => x.Is("identity"));
        if (id > 0 && t[id + 1].Is("("))
        {
            int e = Close(t, id + 1), a = e + 1;
            if (a < t.Count && t[a].Is("as")) a++;
            bool alias = a < t.Count && t[a].Name && !t[a].Is("from");
            idName = alias ? t[a].T : "ID";
            t.RemoveRange(id, (alias ? a + 1 : e + 1) - id);
            t.InsertRange(id, new[] { R("NULL AS"), new Tok('q', idName) });
        }
        var sel = Join(t);
        int rc = sqlite3_prepare_v2(C.Handle, sel, out var st, out _);
        if (rc != 0) throw new SqlErr(sqlite3_errmsg(C.Handle).utf8_to_string(), 102);
        var cols = new List<string>();
        using (st)
            for (int i = 0; i < sqlite3_column_count(st); i++)
            {
                var cn = sqlite3_column_name(st, i).utf8_to_string(); var ty = sqlite3_column_decltype(st, i).utf8_to_string() ?? "";
                var k = ty.ToLowerInvariant().Split('(')[0].Trim();
                cols.Add(new Tok('q', cn) + (cn == idName ? " INTEGER PRIMARY KEY" : " " + ty + (TextTypes.Contains(k) ? " COLLATE TSQL" : "")));
            }
        bool temp = name.T.StartsWith('#');
        Atomic(() =>
        {
            Exec("CREATE " + (temp ? "TEMP " : "") + "TABLE " + name + " (" + string.Join(", ", cols) + ")", null);
            var x = Exec("INSERT INTO " + name + " " + sel, pars);
            r.Count = noCount ? -1 : x.Count; r.Cmd = 0xC1;
        });
    }

    void Begin()
    {
        // SQL Server nests BEGIN TRAN by counting @@TRANCOUNT and commits at the outermost COMMIT.
        // Here a second BEGIN inside an open transaction is an error.
        if (sqlite3_get_autocommit(C.Handle) == 0) throw new SqlErr("A transaction is already open on this connection; nested transactions are not supported.", 266);
        // BEGIN IMMEDIATE takes SQLite's write lock on the whole file at once. Writes from other
        // connections wait, up to the 15-second busy timeout set in Open, until this transaction
        // ends. SQL Server locks only the rows and pages a statement touches.
        Exec("BEGIN IMMEDIATE", null);
        Tran = Interlocked.Increment(ref tranIds);
    }

    long End(bool commit)
    {
        long old = Tran; Tran = 0;
        if (sqlite3_get_autocommit(C.Handle) != 0)
        {
            if (old == 0) throw new SqlErr("The " + (commit ? "COMMIT" : "ROLLBACK") + " TRANSACTION request has no corresponding BEGIN TRANSACTION.", commit ? 3902 : 3903);
            return old;
        }
        Exec(commit ? "COMMIT" : "ROLLBACK", null);
        return old;
    }

    public long TmBegin() { Begin(); return Tran; }
    public long TmEnd(bool commit, string savepoint)
    {
        if (!string.IsNullOrEmpty(savepoint)) { Exec("ROLLBACK TO \"" + savepoint + "\"", null); return 0; }
        return End(commit);
    }
    public void TmSave(string name) => Exec("SAVEPOINT \"" + name + "\"", null);

    void Backup(string path)
    {
        path = Path.GetFullPath(path.Replace('\\', '/'));
        var dir = Path.GetDirectoryName(path);
        try
        {
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            if (File.Exists(path)) File.Delete(path);
            using var d = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            d.Open();
            // The backup is a copy of the SQLite file, not a SQL Server backup, so SQL Server's
            // RESTORE DATABASE cannot read it.
            C.BackupDatabase(d);
            using var c = d.CreateCommand(); c.CommandText = "PRAGMA journal_mode=DELETE"; c.ExecuteNonQuery();
        }
        catch (Exception x) when (x is not SqlErr)
        {
            throw new SqlErr("Cannot open backup device '" + path + "'. " + x.Message, 3201);
        }
    }

    // One SQLite statement through the raw API, so declared column types can be read.
    static readonly bool Debug = Environment.GetEnvironmentVariable("TSQL_DEBUG") != null;
    public Result Exec(string sql, Dictionary<string, object> pars)
    {
        if (Debug) Console.Error.WriteLine("SQL: " + sql);
        var h = C.Handle;
        int rc = sqlite3_prepare_v2(h, sql, out var st, out string tail);
        if (rc != 0) throw Err(h);
        using (st)
        {
            if (st.IsInvalid) return new Result();
            if (!string.IsNullOrWhiteSpace(tail)) throw new SqlErr("Incorrect syntax near '" + tail.Trim() + "'.", 102);
            for (int i = 1; i <= sqlite3_bind_parameter_count(st); i++)
            {
                var pn = sqlite3_bind_parameter_name(st, i).utf8_to_string();
                if (pn == null || pars == null || !pars.TryGetValue(pn, out var v)) throw new SqlErr("Must declare the scalar variable \"" + pn + "\".", 137);
                rc = v switch
                {
                    null or DBNull => sqlite3_bind_null(st, i),
                    long l => sqlite3_bind_int64(st, i, l),
                    double d => sqlite3_bind_double(st, i, d),
                    decimal m => sqlite3_bind_double(st, i, (double)m),
                    bool b => sqlite3_bind_int64(st, i, b ? 1 : 0),
                    DateTime dt => sqlite3_bind_text(st, i, F(dt)),
                    byte[] b => sqlite3_bind_blob(st, i, b),
                    _ => sqlite3_bind_text(st, i, v.ToString())
                };
            }
            int n = sqlite3_column_count(st);
            var r = new Result { Rows = new() };
            if (n > 0)
            {
                r.Names = new string[n]; r.Decl = new string[n]; r.Cmd = 0xC1;
                for (int i = 0; i < n; i++) { r.Names[i] = sqlite3_column_name(st, i).utf8_to_string(); r.Decl[i] = sqlite3_column_decltype(st, i).utf8_to_string(); }
            }
            while ((rc = sqlite3_step(st)) == SQLITE_ROW)
            {
                var row = new object[n];
                for (int i = 0; i < n; i++)
                    row[i] = sqlite3_column_type(st, i) switch
                    {
                        SQLITE_INTEGER => sqlite3_column_int64(st, i),
                        SQLITE_FLOAT => sqlite3_column_double(st, i),
                        SQLITE_TEXT => sqlite3_column_text(st, i).utf8_to_string(),
                        SQLITE_BLOB => sqlite3_column_blob(st, i).ToArray(),
                        _ => null
                    };
                r.Rows.Add(row);
            }
            if (rc != SQLITE_DONE) throw Err(h);
            r.Count = n > 0 ? r.Rows.Count : sqlite3_stmt_readonly(st) == 0 ? sqlite3_changes(h) : -1;
            if (n == 0) r.Rows = null;
            return r;
        }
    }

    static SqlErr Err(sqlite3 h)
    {
        var m = sqlite3_errmsg(h).utf8_to_string();
        // A NOT NULL failure comes back as 50000 here, where SQL Server reports 515. Every UNIQUE
        // failure gets 2627, including cases where SQL Server reports 2601 for a unique index.
        return new SqlErr(m, m.StartsWith("no such table") ? 208 : m.StartsWith("no such column") ? 207 : m.Contains("UNIQUE") ? 2627 : m.Contains("syntax") ? 102 : 50000);
    }

    // Column kind from a declared type: I int, i bigint, b bit, d decimal, f float, t datetime, s text, x binary, '?' unknown
    public static char Kind(string decl)
    {
        var k = (decl ?? "").ToLowerInvariant().Split('(')[0].Trim();
        return k switch
        {
            "int" or "integer" or "smallint" or "tinyint" => 'I', "bigint" => 'i', "bit" => 'b',
            "decimal" or "numeric" or "money" or "smallmoney" => 'd', "float" or "real" or "double" => 'f',
            "datetime" or "smalldatetime" or "date" or "datetime2" => 't',
            "image" or "varbinary" or "binary" or "blob" or "timestamp" => 'x',
            _ => TextTypes.Contains(k) ? 's' : '?'
        };
    }
}

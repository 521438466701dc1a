// A stand-in for SQL Server written for this project: the TDS protocol side ([MS-TDS]), one SQLite session per connection.
using System.Globalization;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

record Col(char K, int Len, byte P = 0, byte S = 0);

class Tds(TcpClient cl, string db)
{
    NetworkStream ns;
    Session s;
    bool v72 = true;
    byte[] ver = { 0x74, 0, 0, 4 };
    int size = 4096;
    readonly MemoryStream o = new();
    static readonly byte[] Coll = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // Chinese_PRC_CI_AS
    static readonly byte[] None = new byte[0];
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly DateTime Y1900 = new(1900, 1, 1);

    public void Run()
    {
        try
        {
            using (cl)
            using (s = new Session(db))
            {
                cl.NoDelay = true; ns = cl.GetStream();
                while (Read(out byte type, out byte st) is byte[] m) Handle(type, st, m);
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
    }

    byte[] Read(out byte type, out byte st)
    {
        type = st = 0; var ms = new MemoryStream(); var h = new byte[8]; bool first = true;
        while (true)
        {
            if (!Fill(h)) return null;
            var b = new byte[((h[2] << 8) | h[3]) - 8];
            if (!Fill(b)) return null;
            if (first) { type = h[0]; st = h[1]; first = false; }
            ms.Write(b);
            if ((h[1] & 1) != 0) return ms.ToArray();
        }
    }

    bool Fill(byte[] b)
    {
        for (int n = 0, k; n < b.Length; n += k) if ((k = ns.Read(b, n, b.Length - n)) <= 0) return false;
        return true;
    }

    void Flush()
    {
        var d = o.ToArray(); o.SetLength(0);
        var w = new MemoryStream(); int max = size - 8, id = 1;
        for (int p = 0; p == 0 || p < d.Length; p += max)
        {
            int n = Math.Min(max, d.Length - p);
            w.Write(new byte[] { 4, (byte)(p + n >= d.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0 });
            w.Write(d, p, n);
        }
        ns.Write(w.ToArray());
    }

    void B(int v) => o.WriteByte((byte)v);
    void U16(int v) { B(v); B(v >> 8); }
    void U32(long v) { U16((int)v); U16((int)(v >> 16)); }
    void U64(long v) { U32(v); U32(v >> 32); }
    void Bytes(byte[] b) => o.Write(b);
    void BV(string v) { B(v.Length); Bytes(Encoding.Unicode.GetBytes(v)); }
    static byte[] Le(long v) => BitConverter.GetBytes(v);

    void EnvS(int type, string nv, string ov) { B(0xE3); U16(3 + 2 * (nv.Length + ov.Length)); B(type); BV(nv); BV(ov); }
    void EnvB(int type, byte[] nv, byte[] ov) { B(0xE3); U16(3 + nv.Length + ov.Length); B(type); B(nv.Length); Bytes(nv); B(ov.Length); Bytes(ov); }
    void Done(int status, int cmd, long count, int token = 0xFD) { B(token); U16(status); U16(cmd); if (v72) U64(count); else U32(count); }

    void Error(SqlErr e)
    {
        var m = e.Message.Length > 4000 ? e.Message[..4000] : e.Message; const string srv = "SQLITE";
        B(0xAA); U16(4 + 1 + 1 + 2 + 2 * m.Length + 1 + 2 * srv.Length + 1 + (v72 ? 4 : 2));
        U32(e.Num); B(1); B(16); U16(m.Length); Bytes(Encoding.Unicode.GetBytes(m)); BV(srv); BV("");
        if (v72) U32(1); else U16(1);
    }

    void Handle(byte type, byte st, byte[] m)
    {
        try
        {
            switch (type)
            {
                case 0x12: // PRELOGIN: VERSION, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT, THREADID, MARS off
                    // The reply turns down encryption and MARS, so every session here runs over a
                    // plain TCP stream with a single active request, whereas SQL Server can
                    // negotiate TLS and MARS.
                    Bytes(new byte[] { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF, 11, 0, 0x0C, 0x38, 0, 0, 2, 0, 0 });
                    break;
                case 0x10: Login(m); break;
                // Nothing is cancelled before this DONE_ATTN reply, since each request finishes
                // before the next packet is read, whereas SQL Server stops the running request
                // first.
                case 6: Done(0x20, 0, 0); break; // attention: acknowledged
                case 1 or 3 or 0x0E:
                    if ((st & 0x18) != 0) { s.Reset((st & 0x10) != 0); EnvB(18, None, None); }
                    int p = v72 && m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0;
                    if (type == 1) Results(s.Batch(Encoding.Unicode.GetString(m, p, m.Length - p), null, out var e), e, false);
                    else if (type == 3) Rpc(m, p);
                    else Tm(m, p);
                    break;
                default: return;
            }
        }
        catch (Exception e) when (e is not IOException)
        {
            o.SetLength(0); Error(e as SqlErr ?? new SqlErr(e.Message)); Done(2, 0, 0, type == 3 ? 0xFE : 0xFD);
        }
        Flush();
    }

    void Login(byte[] m)
    {
        // Every login is accepted without checking the user name or password, unlike SQL Server,
        // which rejects bad credentials with a login error.
        uint cv = BitConverter.ToUInt32(m, 4);
        uint rv = cv >= 0x74000004 || cv < 0x70000000 ? 0x74000004 : cv;
        v72 = rv >= 0x72000000;
        ver = new[] { (byte)(rv >> 24), (byte)(rv >> 16), (byte)(rv >> 8), (byte)rv };
        int ps = BitConverter.ToInt32(m, 8);
        size = ps >= 512 && ps <= 32767 ? ps : 4096;
        int dbo = BitConverter.ToUInt16(m, 68), dbl = BitConverter.ToUInt16(m, 70);
        // An empty database field falls back to a fixed name, where SQL Server would use the
        // login's default database.
        var dbn = dbl > 0 ? Encoding.Unicode.GetString(m, dbo, dbl * 2) : "huiyuansoft_Data";
        EnvS(1, dbn, "master");
        EnvS(2, "us_english", "");
        EnvB(7, Coll, None);
        const string name = "SQLite TDS stand-in";
        B(0xAD); U16(1 + 4 + 1 + 2 * name.Length + 4); B(1); Bytes(ver); BV(name); B(11); B(0); B(0x0C); B(0x38);
        EnvS(4, size.ToString(Inv), "4096");
        Done(0, 0, 0);
    }

    void Results(List<Result> rs, SqlErr e, bool rpc)
    {
        for (int i = 0; i < rs.Count; i++)
        {
            var r = rs[i];
            if (r.Tran == 8) EnvB(8, Le(s.Tran), None);
            else if (r.Tran != 0) EnvB(r.Tran, None, Le(r.OldTran));
            if (r.Names != null) Table(r);
            bool last = i == rs.Count - 1 && e == null && !rpc;
            Done((last ? 0 : 1) | (r.Count >= 0 ? 0x10 : 0), r.Cmd, Math.Max(r.Count, 0), rpc ? 0xFF : 0xFD);
        }
        if (e != null) { Error(e); if (!rpc) Done(2, 0, 0); }
        if (rpc) { B(0x79); U32(0); Done(e != null ? 2 : 0, 0, 0, 0xFE); }
        else if (rs.Count == 0 && e == null) Done(0, 0, 0);
    }

    // ---- result sets ----
    static object Conv(char k, object v)
    {
        switch (k)
        {
            case 'I' or 'i':
                long l;
                if (v is long x) l = x;
                else if (v is double d && d == Math.Floor(d) && Math.Abs(d) < 9e18) l = (long)d;
                else if (v is not string s || !long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out l)) return null;
                return k == 'i' || (l >= int.MinValue && l <= int.MaxValue) ? l : null;
            case 'b':
                if (v is long or double) return Convert.ToDouble(v) != 0;
                var t = (v as string)?.Trim().ToLowerInvariant();
                return t is "1" or "true" ? true : t is "0" or "false" or "" ? false : null;
            case 'f':
                if (v is long or double) return Convert.ToDouble(v);
                return v is string fs && double.TryParse(fs, NumberStyles.Float, Inv, out var f) ? f : null;
            case 'd':
                try { if (v is long or double) return Convert.ToDecimal(v); } catch (OverflowException) { return null; }
                return v is string ds && decimal.TryParse(ds, NumberStyles.Float, Inv, out var m) ? m : null;
            case 't': return v is string && Session.D(v) is DateTime dt && dt.Year >= 1753 ? dt : null;
            case 'x': return v as byte[];
            default: return v switch { byte[] b => "0x" + Convert.ToHexString(b), double d => d.ToString("R", Inv), _ => Convert.ToString(v, Inv) };
        }
    }

    static Col Pick(Result r, int c)
    {
        var decl = (r.Decl[c] ?? "").ToLowerInvariant().Replace(" ", "");
        char k = Session.Kind(decl);
        var vals = r.Rows.Select(x => x[c]).Where(v => v != null).ToList();
        if (k == '?')
            k = vals.Count == 0 ? 's' : vals.All(v => v is long) ? 'I' : vals.All(v => v is long or double) ? 'f' : vals.All(v => v is byte[]) ? 'x'
                : vals.All(v => v is string x && x.Length == 23 && DateTime.TryParseExact(x, "yyyy-MM-dd HH:mm:ss.fff", Inv, 0, out _)) ? 't' : 's';
        foreach (var cand in new[] { k, k == 'I' ? 'i' : k, k is 'I' or 'i' or 'd' or 'b' ? 'f' : k, 's' })
            if (vals.All(v => Conv(cand, v) != null)) { k = cand; break; }
        var args = decl.Contains('(') ? decl[(decl.IndexOf('(') + 1)..].TrimEnd(')').Split(',') : new string[0];
        int.TryParse(args.FirstOrDefault(), out int n);
        switch (k)
        {
            case 'd':
                int p = n > 0 ? n : decl.Contains("money") ? 19 : 18, sc = args.Length > 1 ? int.Parse(args[1]) : decl.Contains("money") ? 4 : 0;
                var big = (decimal)Math.Pow(10, Math.Min(28, p - sc));
                if (vals.Any(v => Math.Abs((decimal)Conv('d', v)) >= big)) p = 38;
                return new Col('d', 17, (byte)p, (byte)sc);
            case 's':
                bool max = decl.Contains("max") || n > 4000 || decl.StartsWith("ntext") || decl.StartsWith("text") || decl.StartsWith("xml");
                int len = max ? -1 : n > 0 ? Math.Min(n * 2, 8000) : 8000, most = vals.Count == 0 ? 0 : vals.Max(v => ((string)Conv('s', v)).Length * 2);
                return new Col('s', len < 0 || most > 8000 ? -1 : Math.Max(len, most));
            case 'x':
                bool bmax = decl.Contains("max") || n > 8000 || decl.StartsWith("image") || decl.StartsWith("blob") || n == 0;
                int blen = vals.Count == 0 ? 0 : vals.Max(v => ((byte[])v).Length);
                return new Col('x', bmax || blen > 8000 ? -1 : Math.Max(n, blen));
            default: return new Col(k, 0);
        }
    }

    void Table(Result r)
    {
        int n = r.Names.Length; var ks = new Col[n];
        for (int c = 0; c < n; c++) ks[c] = Pick(r, c);
        B(0x81); U16(n);
        for (int c = 0; c < n; c++)
        {
            if (v72) U32(0); else U16(0);
            // Every column is flagged nullable, whereas SQL Server reports each column's real
            // nullability and flags such as identity.
            U16(1); // nullable
            var k = ks[c];
            switch (k.K)
            {
                case 'I': B(0x26); B(4); break;
                case 'i': B(0x26); B(8); break;
                case 'b': B(0x68); B(1); break;
                case 'f': B(0x6D); B(8); break;
                case 'd': B(0x6A); B(17); B(k.P); B(k.S); break;
                case 't': B(0x6F); B(8); break;
                case 's': B(0xE7); U16(k.Len < 0 ? 0xFFFF : k.Len); Bytes(Coll); break;
                default: B(0xA5); U16(k.Len < 0 ? 0xFFFF : k.Len); break;
            }
            var nm = r.Names[c] ?? "";  // an expression without an alias has no name, as in SQL Server
            BV(r.Decl[c] == null && (nm == "" || char.IsDigit(nm[0]) || nm.Any(ch => !(char.IsLetterOrDigit(ch) || ch is '_' or '@' or '#' or '$' || ch > 127))) ? "" : nm);
        }
        foreach (var row in r.Rows)
        {
            B(0xD1);
            for (int c = 0; c < n; c++) Val(ks[c], row[c] == null ? null : Conv(ks[c].K, row[c]));
        }
    }

    void Val(Col k, object x)
    {
        switch (k.K)
        {
            case 'I' or 'i' or 'b' or 'f' or 'd' or 't' when x == null: B(0); break;
            case 'I': B(4); U32((long)x); break;
            case 'i': B(8); U64((long)x); break;
            case 'b': B(1); B((bool)x ? 1 : 0); break;
            case 'f': B(8); Bytes(BitConverter.GetBytes((double)x)); break;
            case 'd':
                var m = Math.Round((decimal)x, k.S, MidpointRounding.AwayFromZero);
                B(17); B(m < 0 ? 0 : 1);
                var bits = decimal.GetBits(decimal.Truncate(Math.Abs(m) * (decimal)Math.Pow(10, k.S)));
                U32(bits[0]); U32(bits[1]); U32(bits[2]); U32(0);
                break;
            case 't':
                var d = (DateTime)x; long ticks = (long)Math.Round(d.TimeOfDay.Ticks / 10000.0 * 0.3); int days = (d.Date - Y1900).Days;
                if (ticks >= 25920000) { days++; ticks = 0; }
                B(8); U32(days); U32(ticks);
                break;
            default:
                var b = x == null ? null : k.K == 's' ? Encoding.Unicode.GetBytes((string)x) : (byte[])x;
                if (k.Len >= 0) { U16(b == null ? 0xFFFF : b.Length); if (b != null) Bytes(b); }
                else if (b == null) U64(-1);
                else { U64(b.Length); if (b.Length > 0) { U32(b.Length); Bytes(b); } U32(0); }
                break;
        }
    }

    // ---- RPC: sp_executesql with typed parameters ----
    void Rpc(byte[] m, int p)
    {
        var r = new BinaryReader(new MemoryStream(m, p, m.Length - p));
        int nl = r.ReadUInt16();
        // Only sp_executesql and sp_reset_connection are run. Any other procedure, including ones
        // given by a well-known id other than 10, ends in error 2812, which SQL Server raises only
        // for procedures that do not exist.
        string proc = nl == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "procid") : Encoding.Unicode.GetString(r.ReadBytes(nl * 2));
        r.ReadUInt16();
        var ps = new List<(string, object)>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            int b = r.ReadByte();
            if (b is 0x80 or 0xFF or 0xFE) break; // a second RPC in one request: not used by the clients here
            var name = Encoding.Unicode.GetString(r.ReadBytes(b * 2)); r.ReadByte();
            ps.Add((name, Param(r)));
        }
        proc = proc.ToLowerInvariant();
        List<Result> rs = new(); SqlErr e = null;
        if (proc.EndsWith("sp_executesql"))
        {
            var d = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // The declaration string in the second parameter is skipped, so declared types play no
            // part, whereas SQL Server checks each value against it.
            foreach (var (k, v) in ps.Skip(2)) d[k.StartsWith('@') ? k : "@" + k] = v;
            rs = s.Batch(ps.Count > 0 ? ps[0].Item2 as string ?? "" : "", d, out e);
        }
        else if (proc.EndsWith("sp_reset_connection")) s.Reset(false);
        else e = new SqlErr("Could not find stored procedure '" + proc + "'.", 2812);
        Results(rs, e, true);
    }

    static object Param(BinaryReader r)
    {
        byte t = r.ReadByte();
        switch (t)
        {
            case 0x1F: return null;
            case 0x30 or 0x32: return (long)r.ReadByte();
            case 0x34: return (long)r.ReadInt16();
            case 0x38: return (long)r.ReadInt32();
            case 0x7F: return r.ReadInt64();
            case 0x3B: return (double)r.ReadSingle();
            case 0x3E: return r.ReadDouble();
            case 0x3D: return Dt(r.ReadInt32(), r.ReadUInt32());
            case 0x3A: return Y1900.AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16());
            case 0x3C: return Money(r, 8);
            case 0x7A: return Money(r, 4);
            case 0x26 or 0x68 or 0x6D or 0x6E or 0x6F or 0x24:
                {
                    r.ReadByte(); int n = r.ReadByte();
                    if (n == 0) return null;
                    return t switch
                    {
                        0x26 => n == 1 ? r.ReadByte() : n == 2 ? r.ReadInt16() : n == 4 ? r.ReadInt32() : r.ReadInt64(),
                        0x68 => (long)r.ReadByte(),
                        0x6D => n == 4 ? r.ReadSingle() : r.ReadDouble(),
                        0x6E => Money(r, n),
                        0x6F => n == 4 ? Y1900.AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16()) : Dt(r.ReadInt32(), r.ReadUInt32()),
                        _ => (object)new Guid(r.ReadBytes(16)).ToString().ToUpperInvariant()
                    };
                }
            case 0x6A or 0x6C or 0x37 or 0x3F:
                {
                    r.ReadByte(); r.ReadByte(); int sc = r.ReadByte(), n = r.ReadByte();
                    if (n == 0) return null;
                    bool pos = r.ReadByte() == 1;
                    var v = (decimal)new BigInteger(r.ReadBytes(n - 1), true) / (decimal)Math.Pow(10, sc);
                    return pos ? v : -v;
                }
            case 0x28: return r.ReadByte() == 0 ? null : Date3(r);
            case 0x29 or 0x2A or 0x2B:
                {
                    int sc = r.ReadByte(), n = r.ReadByte();
                    if (n == 0) return null;
                    var tb = r.ReadBytes(t == 0x29 ? n : t == 0x2A ? n - 3 : n - 5); long tv = 0;
                    for (int i = tb.Length - 1; i >= 0; i--) tv = (tv << 8) | tb[i];
                    var ts = TimeSpan.FromTicks(tv * (long)Math.Pow(10, 7 - sc));
                    if (t == 0x29) return ts.ToString(@"hh\:mm\:ss", Inv);
                    var d = Date3(r) + ts;
                    return t == 0x2B ? d.AddMinutes(r.ReadInt16()) : d;
                }
            case 0xE7 or 0xEF or 0xA7 or 0xAF or 0xA5 or 0xAD:
                {
                    int max = r.ReadUInt16(); bool bin = t is 0xA5 or 0xAD;
                    var coll = bin ? null : r.ReadBytes(5);
                    byte[] b;
                    if (max == 0xFFFF) b = Plp(r);
                    else { int n = r.ReadUInt16(); b = n == 0xFFFF ? null : r.ReadBytes(n); }
                    return b == null || bin ? b : Text(t is 0xE7 or 0xEF, coll, b);
                }
            case 0x22 or 0x23 or 0x63:
                {
                    r.ReadInt32(); var coll = t == 0x22 ? null : r.ReadBytes(5);
                    int n = r.ReadInt32();
                    if (n == -1) return null;
                    var b = r.ReadBytes(n);
                    return t == 0x22 ? b : Text(t == 0x63, coll, b);
                }
            default: throw new SqlErr("Parameter type 0x" + t.ToString("X2") + " is not supported by this server.", 8016);
        }
    }

    static byte[] Plp(BinaryReader r)
    {
        if (r.ReadUInt64() == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (uint n; (n = r.ReadUInt32()) != 0;) ms.Write(r.ReadBytes((int)n));
        return ms.ToArray();
    }

    static string Text(bool unicode, byte[] coll, byte[] b)
    {
        if (unicode) return Encoding.Unicode.GetString(b);
        int c = BitConverter.ToInt32(coll, 0), lcid = c & 0xFFFFF;
        if ((c & (1 << 26)) != 0) return Encoding.UTF8.GetString(b);
        // Only a few LCIDs get their own code page, and any other falls back to 936, where SQL
        // Server uses the code page each collation defines.
        return Encoding.GetEncoding(lcid switch { 0x0409 or 0 => 1252, 0x0404 or 0x0C04 => 950, 0x0411 => 932, 0x0412 => 949, _ => 936 }).GetString(b);
    }

    static DateTime Dt(int days, uint ticks) => Y1900.AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
    static DateTime Date3(BinaryReader r) { var b = r.ReadBytes(3); return new DateTime(1, 1, 1).AddDays(b[0] | (b[1] << 8) | (b[2] << 16)); }
    static decimal Money(BinaryReader r, int n) => (n == 4 ? r.ReadInt32() : ((long)r.ReadInt32() << 32) | r.ReadUInt32()) / 10000m;

    // ---- transaction manager requests: begin, commit, rollback, save ----
    void Tm(byte[] m, int p)
    {
        var r = new BinaryReader(new MemoryStream(m, p, m.Length - p));
        int type = r.ReadUInt16();
        string name() { int n = r.BaseStream.Position < r.BaseStream.Length ? r.ReadByte() : 0; return Encoding.Unicode.GetString(r.ReadBytes(n * 2)); }
        switch (type)
        {
            case 5: s.TmBegin(); EnvB(8, Le(s.Tran), None); break;
            case 7 or 8:
                {
                    var nm = name(); int fl = r.BaseStream.Position < r.BaseStream.Length ? r.ReadByte() : 0;
                    long old = s.TmEnd(type == 7, nm);
                    if (string.IsNullOrEmpty(nm)) EnvB(type == 7 ? 9 : 10, None, Le(old));
                    if ((fl & 1) != 0) { s.TmBegin(); EnvB(8, Le(s.Tran), None); }
                    break;
                }
            case 9: s.TmSave(name()); break;
            // Transaction manager requests other than begin, commit, rollback and save, such as
            // enlisting in a distributed transaction, fail here, while SQL Server supports them.
            default: throw new SqlErr("Distributed transactions are not supported by this server.", 8501);
        }
        Done(0, 0, 0);
    }
}

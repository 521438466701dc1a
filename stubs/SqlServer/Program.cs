// A stand-in for SQL Server written for this project: a TDS server on a loopback address that keeps its data in a SQLite file.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

static class Program
{
    static int Main(string[] a)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var pos = new List<string>(); string schema = null; var bind = IPAddress.Loopback;
        for (int i = 0; i < a.Length; i++)
            if (a[i] == "--schema" && i + 1 < a.Length) schema = a[++i];
            else if (a[i] == "--bind" && i + 1 < a.Length) bind = IPAddress.Parse(a[++i]); else pos.Add(a[i]);
        if (pos.Count < 1 || pos.Count > 3)
        {
            Console.Error.WriteLine("usage: SqlServer <database-file> [port] [schema.sql]   (or --schema schema.sql; --bind address, default 127.0.0.1; default port 8829)");
            return 2;
        }
        var db = Path.GetFullPath(pos[0]);
        // SQL Server listens on port 1433 by default; this server defaults to 8829 and to the
        // loopback address.
        int port = 8829;
        foreach (var x in pos.Skip(1)) if (int.TryParse(x, out var n)) port = n; else schema = x;
        Directory.CreateDirectory(Path.GetDirectoryName(db));
        if (!File.Exists(db) || new FileInfo(db).Length == 0)
        {
            // A new database: run the T-SQL schema file on it.
            schema ??= new[] { Path.Combine(Path.GetDirectoryName(db), "huiyuansoft_Data.sql"), Path.Combine("src", "huiyuansoft_Data.sql") }.FirstOrDefault(File.Exists);
            if (schema == null) { Console.Error.WriteLine("new database " + db + " but no schema file: pass it as the third argument or --schema"); return 2; }
            try
            {
                using var s = new Session(db);
                foreach (var batch in Regex.Split(File.ReadAllText(schema), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    s.Batch(batch, null, out var e);
                    if (e != null) throw e;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("schema " + schema + " failed: " + e.Message);
                foreach (var f in new[] { db, db + "-wal", db + "-shm" }) File.Delete(f);
                return 1;
            }
            Console.WriteLine("created " + db + " from " + schema);
        }
        var l = new TcpListener(bind, port);
        l.Start();
        Console.WriteLine("listening on " + bind + ":" + port + ", database " + db);
        while (true)
        {
            var c = l.AcceptTcpClient();
            new Thread(new Tds(c, db).Run) { IsBackground = true }.Start();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace 会员管理系统.Tests
{
    /// <summary>
    /// The program's working folder for the tests: config.ini points at the SQL Server stand-in on this
    /// machine (started by .ci/run on port 8829). Reset() empties the database as 删除数据 does.
    /// </summary>
    static class TestEnv
    {
        public static readonly string Dir;

        static TestEnv()
        {
            Dir = Path.Combine(Path.GetTempPath(), "hy-tests-" + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(Dir);
            string bin = Path.GetDirectoryName(typeof(TestEnv).Assembly.Location);
            foreach (var f in Directory.GetFiles(bin, "*.xml")) File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)), true);
            CopyDir(Path.Combine(bin, "html"), Path.Combine(Dir, "html"));
            string ip = Environment.GetEnvironmentVariable("HY_SERVER") ?? "127.0.0.1";
            File.WriteAllText(Path.Combine(Dir, "config.ini"), "[server]\nserverip=" + ip + "\n[message]\nmessage_url=http://" + ip + ":8831/\n");
            Environment.CurrentDirectory = Dir;
            global.static_serverPath = Dir + "\\";
            global.sqlhelp = new SqlHelp();
        }

        static void CopyDir(string from, string to)
        {
            if (!Directory.Exists(from)) return;
            Directory.CreateDirectory(to);
            foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
        }

        static readonly string[] Tables = { "t_pos_outin", "t_set_Bill", "t_set_ComSetting", "t_set_dianpuSetting", "t_set_HuiYuanLeixing_Setting",
            "t_set_kaika", "t_set_login", "t_set_product_outin", "t_set_shop_list", "t_set_shop_type", "sqllog", "t_set_staff", "t_set_cika" };

        /// <summary>An empty database holding what 删除数据 writes, with admin logged in.</summary>
        public static void Reset()
        {
            foreach (var t in Tables) global.sqlhelp.update("truncate table " + t);
            global.sqlhelp.update("insert into t_set_ComSetting (company) values('您的公司')");
            global.sqlhelp.update("insert into t_set_login (员工号,姓名,归属店,密码) values('10000','admin','您的公司','')");
            global.sqlhelp.update("insert into t_set_dianpuSetting (店名) values('您的公司')");
            global.sqlhelp.update("insert into t_set_shop_type (分类) values('默认商品')");
            global.sqlhelp.update("insert into t_set_HuiYuanLeixing_Setting(会员卡类型,有效期长度,有效期单位,打折比例,积分比例) values('默认会员','10','3','100','0')");
            LogIn("admin");
        }

        public static void LogIn(string name)
        {
            var row = Query("select * from t_set_login where 姓名='" + name + "'").Rows[0];
            global.static_userid = Convert.ToInt32(row["id"]);
            global.Static_UserName = name;
            global.Static_DianPu = row["归属店"].ToString();
        }

        public static DataTable Query(string sql)
        {
            return global.sqlhelp.query(sql).Tables[0];
        }

        public static object Scalar(string sql)
        {
            return Query(sql).Rows[0][0];
        }

        public static void Ini(string section, string key, string value)
        {
            SetIni.WriteString(section, key, value);
        }
    }

    /// <summary>
    /// Answers the modal windows a job opens, as a user would: each open form of a type given to On
    /// is handed to its action once, message boxes are recorded and answered with Answer.
    /// </summary>
    class Ui : IDisposable
    {
        readonly Dictionary<Type, Delegate> handlers = new Dictionary<Type, Delegate>();
        readonly HashSet<Form> seen = new HashSet<Form>();
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.Yes;
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        readonly Stopwatch clock = new Stopwatch();

        public Ui()
        {
            timer.Tick += Tick;
        }

        public Ui On<T>(Action<T> action) where T : Form
        {
            handlers[typeof(T)] = action;
            return this;
        }

        /// <summary>Runs a job (a click, a call of the page's function) until it returns.</summary>
        public void Run(Action job)
        {
            clock.Restart();
            timer.Start();
            try { job(); }
            finally { timer.Stop(); }
        }

        void Tick(object sender, EventArgs e)
        {
            var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f)).ToList();
            foreach (var f in forms)
            {
                var field = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                {
                    seen.Add(f);
                    Messages.Add((string)field.GetValue(f));
                    var buttons = (Button[])f.GetType().GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    var button = buttons.FirstOrDefault(b => b != null && b.DialogResult == Answer) ?? buttons.First(b => b != null);
                    f.BeginInvoke(new Action(button.PerformClick));
                    continue;
                }
                Delegate action;
                if (handlers.TryGetValue(f.GetType(), out action))
                {
                    seen.Add(f);
                    f.BeginInvoke(new Action(() => action.DynamicInvoke(f)));
                }
            }
            if (clock.Elapsed > TimeSpan.FromSeconds(30))
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close();
                throw new TimeoutException("a dialog was left open: " + string.Join(", ", forms.Select(f => f.GetType().Name)));
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }

        /// <summary>Waits, pumping messages, until the condition holds (work of background workers).</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 10)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.Elapsed.TotalSeconds > seconds) throw new TimeoutException("condition not reached");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}

/*
 * Drives the main window through its page functions and checks what reaches the page's script log,
 * the database and the settings file. Each test starts from TestEnv.Reset. Ui runs a call while
 * handlers registered with On answer the forms it opens, and Messages collects the message-box
 * texts in order. Jobs that end the program run in a child process started by Child, which
 * compiles a small launcher once and invokes a static method of this class by name; the exit code
 * then shows how the program ended. Shown waits for the check the window starts on load before a
 * test goes on.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xunit;
using 会员管理系统.FormMain;
using 会员管理系统.系统设置.删除数据;

namespace 会员管理系统.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so Reset runs before each one and every test
        /// starts from the same data and settings.
        /// </summary>
        public MainWindowTests()
        {
            TestEnv.Reset();
        }

        /// <summary>
        /// Inserts an active member with card ka, name 会员 plus ka, the given points and validity to
        /// 2099, opened at the current time; ka and birthday are spliced into the SQL text, so they
        /// must hold no quotes.
        /// </summary>
        static void Member(string ka, int points, string birthday = "1990-01-01")
        {
            global.sqlhelp.update("insert into t_set_kaika (卡号,卡上编号,姓名,会员类型,性别,手机,生日,有效期至,剩余金额,积分余额,剩余次数,状态,交易密码,店名,开卡时间) values('"
                + ka + "','','会员" + ka + "','默认会员','男','138','" + birthday + "','2099-01-01',0," + points + ",0,'1','','您的公司',getdate())");
        }

        /// <summary>
        /// Calls page function fn and returns the message-box texts shown meanwhile, in order; any
        /// Frm_Check_pass prompt is confirmed with its OK button as it stands, so the job goes on
        /// with whatever its password field holds.
        /// </summary>
        static string[] Job(FrmMain main, string fn)
        {
            using (var ui = new Ui())
            {
                ui.On<Frm_Check_pass>(f => f.btnOk.PerformClick());
                ui.Run(() => main.Call(fn));
                return ui.Messages.ToArray();
            }
        }

        /// <summary>Shows the main window and waits for the update check it starts on load (it writes NewUpdList.xml).</summary>
        static FrmMain Shown(FrmMain main)
        {
            main.Show();
            Ui.WaitFor(() => main.JavascriptLog.Any(s => s.StartsWith("getHaveUpdate")));
            return main;
        }

        /// <summary>
        /// Set once child.exe has been built, so the launcher is compiled at most once per test
        /// process.
        /// </summary>
        static bool compiled;

        /// <summary>Runs a static method of this class in a new process, for a job that ends the program: its exit code and folder.</summary>
        static int Child(string method, out string dir)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory, exe = Path.Combine(bin, "child.exe");
            if (!compiled)
            {
                // The launcher loads the assembly named by its first argument, finds the type and
                // method named by the next two, and invokes the method statically with no
                // arguments; if the method returns instead of ending the process, the launcher
                // exits with 1, so a test expecting 0 fails whenever the method simply returns.
                File.WriteAllText(exe + ".cs", "class C{[System.STAThread]static void Main(string[] a){System.Reflection.Assembly.LoadFrom(a[0]).GetType(a[1])"
                    + ".GetMethod(a[2],(System.Reflection.BindingFlags)40).Invoke(null,null);System.Environment.Exit(1);}}");
                // mcs is the Mono C# compiler; waiting for it ensures the exe exists before it is
                // started below.
                Process.Start("mcs", "-out:\"" + exe + "\" \"" + exe + ".cs\"").WaitForExit();
                compiled = true;
            }
            // Runs the launcher under mono with the test assembly's path, this class's full name
            // and the method name as its three arguments.
            var p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" \"" + Path.Combine(bin, "会员管理系统.Tests.dll") + "\" " + typeof(MainWindowTests).FullName + " " + method) { UseShellExecute = false });
            // The test fails if the child has not ended within 60 seconds.
            Assert.True(p.WaitForExit(60000));
            // The folder name is built from the child's process id under the temp path; callers
            // read files such as update.log from it.
            dir = Path.Combine(Path.GetTempPath(), "hy-tests-" + p.Id);
            return p.ExitCode;
        }

        [Fact]
        public void Login_RefusesEmptyNameAndWrongPassword_RightOneOpensTheMainWindowForThatOperator()
        {
            // The operator's head image is three bytes; ImageHead('AQID') expected below is their
            // base64 form.
            global.sqlhelp.updateWithPar("insert into t_set_login (员工号,姓名,归属店,密码,头像) values('10001','小王','二店','123',@head)", new[] { new SqlParameter("@head", new byte[] { 1, 2, 3 }) });
            var login = new FrmLogin(null);
            login.Show();
            Assert.Contains("小王", login.cmbUser.Items.Cast<string>());
            using (var ui = new Ui())
            {
                // An empty name is refused first, then a wrong password for a known name; both
                // leave the login form visible.
                login.cmbUser.Text = "";
                ui.Run(login.btnLogin.PerformClick);
                login.cmbUser.Text = "小王";
                login.txtPass.Text = "12";
                ui.Run(login.btnLogin.PerformClick);
                Assert.Equal(new[] { "请选择用户名", "用户名或密码错误" }, ui.Messages);
                Assert.True(login.Visible);
                login.txtPass.Text = "123";
                // The right password hides the login form and opens a main window for this
                // operator.
                ui.Run(login.btnLogin.PerformClick);
            }
            // The new window is found as the only visible FrmMain among the open forms.
            var main = Shown(Application.OpenForms.OfType<FrmMain>().Single(f => f.Visible));
            Ui.WaitFor(() => main.JavascriptLog.Contains("ImageHead('AQID')"));
            Assert.False(login.Visible);
            // The logged-in operator's id, name and shop are kept in global statics that later
            // jobs read.
            Assert.Equal(new object[] { global.static_userid, "小王", "二店" }, new object[] { Convert.ToInt32(TestEnv.Scalar("select id from t_set_login where 姓名='小王'")), global.Static_UserName, global.Static_DianPu });
            // Login stamps 上次登录时间 with the current time; a minute allows for a slow run.
            Assert.True(DateTime.Now - Convert.ToDateTime(TestEnv.Scalar("select 上次登录时间 from t_set_login where 姓名='小王'")) < TimeSpan.FromMinutes(1));
            Assert.Contains("农历", main.Text);
            // DayOfWeek counts Sunday as 0, which indexes 日 at the start of the string.
            Assert.Contains("星期" + "日一二三四五六"[(int)DateTime.Now.DayOfWeek], main.Text);
            main.Dispose();
            login.Dispose();
        }

        [Fact]
        public void Dashboard_SendsTodaysFiguresAndRankings_ToThePage()
        {
            // A birthday two days ahead, thirty years back, so the expected birthday count is 1.
            Member("K1", 0, DateTime.Today.AddDays(2).AddYears(-30).ToString("yyyy-MM-dd"));
            global.sqlhelp.update("insert into t_pos_outin (userid,c_name,c_change_type,n_pay_card,n_pay_shiji,t_time) values(1,'会员K1','开户收费',0,100,getdate())");
            global.sqlhelp.update("insert into t_pos_outin (userid,c_name,c_change_type,n_pay_card,n_pay_shiji,t_time) values(1,'会员K1','购物消费',30,50,getdate())");
            // A good with lower limit 5 that ends with 3 in and 2 out; the expected stock count is
            // 1 and 可乐 appears as sold 2.
            global.sqlhelp.update("insert into t_set_shop_list (编号,名称,单位,库存下限) values('A1','可乐','瓶',5)");
            global.sqlhelp.update("insert into t_set_product_outin (编号,名称,入库数量,出库数量,店名,单位,操作类型,操作时间) values('A1','可乐',3,0,'您的公司','瓶','商品入库',getdate())");
            global.sqlhelp.update("insert into t_set_product_outin (编号,名称,入库数量,出库数量,店名,单位,操作类型,操作时间) values('A1','可乐',0,2,'您的公司','瓶','商品销售',getdate())");
            var main = new FrmMain(null);
            main.Call("shouye");
            string[] expected = { "sendTodayKaikaCount('1')", "sendTodayMoney('120.00')", "sendinventoryNumber('1')", "senBirthdayNumber('1')",
                "sendProductBySale(\"可乐|||2\")", "sendPersonByPay(\"会员K1|||100\")", "sendMoneyByChongzhi(\"" + DateTime.Today.ToString("yyyy-MM-dd") + "|||100\")",
                "sendUserName(\"admin\")", "sendCompany(\"您的公司\")" };
            // Waits until every expected call is in the log, in any order, rather than checking
            // once after Call.
            Ui.WaitFor(() => expected.All(main.JavascriptLog.Contains));
        }

        [Fact]
        public void Lock_WrongPasswordCallsPasserror_RightOneBringsBackAUsableMainWindow()
        {
            // With admin's password 9, the lock screen's first try with 8 is wrong and the second
            // with 9 is right.
            global.sqlhelp.update("update t_set_login set 密码='9' where 姓名='admin'");
            var main = Shown(new FrmMain(null));
            FrmSuoding lockForm = null;
            bool hidden = false;
            using (var ui = new Ui())
            {
                // Runs inside the lock form's handler: records whether the main window is hidden
                // while locked, then tries both passwords.
                ui.On<FrmSuoding>(f => { lockForm = f; hidden = !main.Visible; f.Call("loginBySuoding", "8"); f.Call("loginBySuoding", "9"); });
                ui.Run(() => main.Call("suoding"));
            }
            Assert.True(hidden);
            // Head-image calls are filtered out; the rest must be exactly the operator's name then
            // one passerror for the wrong try.
            Assert.Equal(new[] { "username('admin')", "passerror('')" }, lockForm.JavascriptLog.Where(s => !s.StartsWith("ImageHead")));
            // Unlocking must leave the main window both visible and enabled.
            Assert.True(main.Visible && main.Enabled);
            main.Dispose();
        }

        [Fact]
        public void Background_ListsThePageImages_TheChosenOneGoesToThePageAndTheSettings()
        {
            var main = new FrmMain(null);
            main.Call("changebj");
            var bj = Application.OpenForms.OfType<FrmBj>().Single();
            var items = bj.lvImages.Items.Cast<ListViewItem>();
            // Names are sorted because the list's own order is not checked.
            Assert.Equal(new[] { "蓝天.jpg", "默认.jpg" }, items.Select(i => i.Text).OrderBy(t => t));
            items.First(i => i.Text == "蓝天.jpg").Selected = true;
            // OnItemActivate is protected, so reflection raises ItemActivate as a double-click or
            // Enter would, with 蓝天.jpg selected.
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bj.lvImages, new object[] { EventArgs.Empty });
            Assert.Contains("sendchangeBj(\"蓝天.jpg\")", main.JavascriptLog);
            // The choice is saved under background/image in the settings file, and the picker
            // closes itself.
            Assert.Equal("蓝天.jpg", SetIni.ReadString("background", "image", ""));
            Assert.True(bj.IsDisposed);
            TestEnv.Ini("background", "image", "默认.jpg"); // else each later main window sends it to its page
        }

        [Fact]
        public void Backup_WritesTheDatabaseToTheChosenFolder()
        {
            string dir = Directory.CreateDirectory(Path.Combine(TestEnv.Dir, "manual")).FullName;
            // The folder dialog is modal, so a timer polls every 100 ms for its visible form,
            // stops once it finds it, sets the dialog's SelectedPath through the private owner
            // field and accepts.
            var choose = new Timer { Interval = 100 };
            choose.Tick += (s, e) =>
            {
                // The dialog's form is matched by its type name.
                var f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "DialogForm" && x.Visible);
                if (f == null) return;
                choose.Stop();
                ((FolderBrowserDialog)f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).SelectedPath = dir;
                f.AcceptButton.PerformClick();
            };
            choose.Start();
            // sjkbf runs the manual backup; its only message must be the success text.
            Assert.Equal(new[] { "备份成功" }, Job(new FrmMain(null), "sjkbf"));
            choose.Dispose();
            // Exactly one backup ending in 数据备份.bak must be in the chosen folder and it must not
            // be empty.
            Assert.True(new FileInfo(Directory.GetFiles(dir, "*数据备份.bak").Single()).Length > 0);
        }

        [Fact]
        public void TimedBackup_AfterTheBackupTime_BacksUpAndMailsTheFile()
        {
            // The mail folder under HY_STANDINS receives each sent mail as an .eml file, with its
            // attachment saved under the mail's number.
            string dir = Directory.CreateDirectory(Path.Combine(TestEnv.Dir, "auto")).FullName, mail = Path.Combine(Environment.GetEnvironmentVariable("HY_STANDINS"), "mail");
            // Backup time seven seconds from now, with backup and mailing on; the array holds key
            // and value pairs written under auto_backup.
            string[] ini = { "backup_path", dir, "backup_time", DateTime.Now.AddSeconds(7).ToLongTimeString(), "isbackup", "True", "mail_send", "True",
                "txt_mail", "shop@example.com", "txt_pass", "x", "txt_sendto", "boss@example.com" };
            for (int i = 0; i < ini.Length; i += 2) TestEnv.Ini("auto_backup", ini[i], ini[i + 1]);
            // Mails already in the folder, so the checks count only the one this test causes.
            int mails = Directory.GetFiles(mail, "*.eml").Length;
            var main = Shown(new FrmMain(null));
            try
            {
                // A longer wait than the default, since the backup fires only after its time has
                // passed and then has to be mailed.
                Ui.WaitFor(() => main.JavascriptLog.Contains("sendToastMessage(\"上传数据到邮箱成功\")"), 20);
            }
            finally
            {
                // Backup is turned off even when the wait fails, so later main windows start no
                // backup.
                TestEnv.Ini("auto_backup", "isbackup", "False");
                main.Dispose();
            }
            Assert.Contains("sendToastMessage('数据备份成功！')", main.JavascriptLog);
            Assert.Equal(mails + 1, Directory.GetFiles(mail, "*.eml").Length);
            byte[] backup = File.ReadAllBytes(Directory.GetFiles(dir, "*数据备份.bak").Single());
            // The attachment saved with the next mail number must equal the backup file byte for
            // byte.
            Assert.Equal(backup, File.ReadAllBytes(Directory.GetFiles(mail, (mails + 1) + "-*数据备份.bak").Single()));
        }

        /// <summary>
        /// Run in a child process: copies update.exe from the first PATH folder that has one into
        /// the test folder, then checks for updates, which the test below expects to start the
        /// updater and end the program.
        /// </summary>
        static void CheckNewerVersion()
        {
            File.Copy(Environment.GetEnvironmentVariable("PATH").Split(':').Select(d => Path.Combine(d, "update.exe")).First(File.Exists), Path.Combine(TestEnv.Dir, "update.exe"));
            new FrmMain(null).Call("jcgx");
        }

        [Fact]
        public void UpdateCheck_SameVersionSaysSo_NewerStartsTheUpdaterAndEndsTheProgram()
        {
            // Raising the local list to 1.0.1 makes the check report the version as up to date;
            // the file is restored right after.
            string local = File.ReadAllText("updlist.xml");
            File.WriteAllText("updlist.xml", local.Replace("Ver=\"1.0.0\"", "Ver=\"1.0.1\""));
            var main = new FrmMain(null);
            main.Call("jcgx");
            File.WriteAllText("updlist.xml", local);
            Assert.Contains("sendToastMessage('您的版本为最新')", main.JavascriptLog);

            // Exit code 0 means the program ended itself, since the launcher exits with 1 if the
            // method returns.
            Assert.Equal(0, Child(nameof(CheckNewerVersion), out string dir));
            // The copied updater writes update.log in the child's folder when it starts.
            Assert.Contains("update.exe started", File.ReadAllText(Path.Combine(dir, "update.log")));
        }

        /// <summary>
        /// Run in a child process, since deleting the data ends the program; admin is logged in so
        /// the password prompt checks admin's password.
        /// </summary>
        static void DeleteData()
        {
            TestEnv.LogIn("admin");
            var main = new FrmMain(null);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => main.Dispose(); // else Mono's exit finalizes its message boxes after its fonts, and fails
            Job(main, "scsj");
        }

        [Fact]
        public void DeleteData_RefusesAWrongPassword_ThenResetsTheDataAndEndsTheProgram()
        {
            Member("K1", 10);
            // Job confirms the password prompt unchanged, so password 9 is refused; the quote in
            // the operator's name checks the lookup keeps it intact.
            global.sqlhelp.update("update t_set_login set 密码='9',姓名='O''Neil' where 姓名='admin'");
            global.Static_UserName = "O'Neil";
            Assert.Equal(new[] { "密码错误" }, Job(new FrmMain(null), "scsj"));
            // After the refusal the member is still there.
            Assert.Equal(1, TestEnv.Query("select * from t_set_kaika").Rows.Count);

            // With an empty password the unchanged prompt matches, and the child deletes the data.
            global.sqlhelp.update("update t_set_login set 密码='',姓名='admin'");
            Assert.Equal(0, Child(nameof(DeleteData), out _));
            Assert.Equal(0, TestEnv.Query("select * from t_set_kaika").Rows.Count);
            // Afterwards exactly one login row remains, with 员工号 10000, admin and 您的公司.
            Assert.Equal("10000 admin 您的公司", string.Join(" ", TestEnv.Query("select 员工号,姓名,归属店 from t_set_login").Rows.Cast<DataRow>().Single().ItemArray));
        }

        [MethodImpl(MethodImplOptions.NoInlining)] // the dialogs are unreachable once it returns
        static void OpenAndClosePointsDialogs(FrmMain main)
        {
            using (var ui = new Ui())
            {
                // The points settings form is closed with its metroButton1, found by name among
                // all its child controls; the exchange form is closed directly.
                ui.On<营销管理.积分设置.frm_jfsz>(f => ((Button)f.Controls.Find("metroButton1", true)[0]).PerformClick()).On<营销管理.积分兑换.Frm_Comm_List>(f => f.Close());
                ui.Run(() => main.Call("jfsz"));
                ui.Run(() => main.Call("jfdh"));
            }
        }

        /// <summary>
        /// Run in a child process: opens and closes the points dialogs ten times, then collects and
        /// finalises, and exits with 0 only if that survives.
        /// </summary>
        static void PointsDialogsThenFinalisers()
        {
            TestEnv.LogIn("admin");
            var main = new FrmMain(null);
            for (int i = 0; i < 10; i++) OpenAndClosePointsDialogs(main); // the finalisers' order varies: ten rounds make the fault show
            // Two rounds let objects released by the first round's finalisers be finalised as
            // well.
            for (int i = 0; i < 2; i++) { GC.Collect(); GC.WaitForPendingFinalizers(); }
            Environment.Exit(0);
        }

        [Fact]
        public void PointsDialogs_LeftUndisposed_DoNotEndTheProgramWhenFinalised()
        {
            Assert.Equal(0, Child(nameof(PointsDialogsThenFinalisers), out _)); // a finaliser that throws ends the program
        }

        [Fact]
        public void PointsClear_WritesOneRowPerMember_AndZeroesTheirPoints()
        {
            // Three members with 10, 20 and 30 points; the quotes in a member's and the operator's
            // names check that both reach the log rows intact.
            Member("K1", 10);
            Member("K2", 20);
            Member("K3", 30);
            global.sqlhelp.update("update t_set_kaika set 姓名='O''Brien' where 卡号='K2'");
            global.sqlhelp.update("update t_set_login set 姓名='O''Neil'");
            global.Static_UserName = "O'Neil";
            // Only the last message is checked.
            Assert.Equal("会员积分清零成功！", Job(new FrmMain(null), "jfql").Last());
            var rows = TestEnv.Query("select cardNo,jifeng,c_name,usertype from t_pos_outin where c_change_type='积分清零' order by cardNo").Rows.Cast<DataRow>();
            // One row per card, in card order, each recording the points removed as a negative.
            Assert.Equal(new[] { "K1:-10", "K2:-20", "K3:-30" }, rows.Select(r => r[0] + ":" + Convert.ToDouble(r[1])));
            Assert.Equal("O'Brien O'Neil", rows.ElementAt(1)[2] + " " + rows.ElementAt(1)[3]);
            // Every balance ends at zero.
            Assert.Equal(0.0, Convert.ToDouble(TestEnv.Scalar("select sum(积分余额) from t_set_kaika")));
        }

        [Fact]
        public void LoginOut_HidesTheMainWindow_AnotherOperatorsLoginOpensOneThatGreetsThem()
        {
            // A second operator, 小王, with password 1.
            global.sqlhelp.update("insert into t_set_login (员工号,姓名,归属店,密码) values('10001','小王','二店','1')");
            var main = Shown(new FrmMain(null));
            bool hidden = false;
            FrmLogin login = null;
            using (var ui = new Ui())
            {
                // In the login form's handler: records whether the old window is hidden, then logs
                // in as 小王.
                ui.On<FrmLogin>(f => { hidden = !main.Visible; login = f; f.cmbUser.Text = "小王"; f.txtPass.Text = "1"; f.btnLogin.PerformClick(); });
                ui.Run(() => main.Call("LoginOut"));
            }
            var next = Shown(Application.OpenForms.OfType<FrmMain>().Single(f => f.Visible));
            // Once 小王's window opens, the old main window is disposed and the login form hidden.
            Assert.True(hidden && main.IsDisposed && !login.Visible);
            next.Call("shouye");
            // The dashboard of the new window greets 小王 by name.
            Ui.WaitFor(() => next.JavascriptLog.Contains("sendUserName(\"小王\")"));
            next.Dispose();
            login.Dispose();
        }
    }
}

/*
 * Opens the help and about screens through FrmMain.Call and checks their effects: a mail file for
 * feedback, a started helper program for remote assistance, a calculator process and browser
 * launches, the calendar's first month, and the company shown in the about dialog. Settings are
 * written with TestEnv.Ini before a screen is opened, and effects outside the process are observed
 * through files and the process table, with Ui.WaitFor covering those that happen asynchronously.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using 会员管理系统.关于帮助.关于我们;
using 会员管理系统.关于帮助.反馈投诉;
using 会员管理系统.关于帮助.开店加盟;
using 会员管理系统.关于帮助.联系客服;
using 会员管理系统.关于帮助.远程协助;
using Xunit;

namespace 会员管理系统.Tests
{
    public class HelpTests
    {
        /// <summary>
        /// A fresh FrmMain per test, since xUnit builds a new instance for each test.
        /// </summary>
        readonly FrmMain main;

        public HelpTests()
        {
            TestEnv.Reset();
            main = new FrmMain(null);
        }

        [Fact]
        public void Feedback_RefusesAnEmptyText_ThenMailsItToTheConfiguredAddress()
        {
            TestEnv.Ini("auto_backup", "txt_mail", "shop@example.com");
            TestEnv.Ini("auto_backup", "txt_pass", "secret");
            TestEnv.Ini("feedback", "feedback_mail", "service@example.com");
            // Sent mail is written as .eml files under the HY_STANDINS directory; counting
            // existing files first lets the test require exactly one more.
            string mail = Path.Combine(System.Environment.GetEnvironmentVariable("HY_STANDINS"), "mail");
            int before = Directory.Exists(mail) ? Directory.GetFiles(mail, "*.eml").Length : 0;
            using (var ui = new Ui())
            {
                ui.On<Frm_Imfo_Feedback>(f =>
                {
                    // The first click with empty content only shows the refusal; the second, after
                    // text is entered, sends the mail.
                    f.btn_send.PerformClick();
                    f.txt_content.Text = "the printer jams at checkout";
                    f.btn_send.PerformClick();
                });
                ui.Run(() => main.Call("fkts"));
                Assert.Equal(new[] { "请输入反馈内容", "上传数据到邮箱成功" }, ui.Messages);
            }
            // The newest file by write time is taken as the one just sent.
            var eml = File.ReadAllText(Directory.GetFiles(mail, "*.eml").OrderBy(f => File.GetLastWriteTime(f)).Last());
            Assert.Equal(before + 1, Directory.GetFiles(mail, "*.eml").Length);
            Assert.Contains("service@example.com", eml);
            Assert.Contains("the printer jams at checkout", eml);
        }

        [Fact]
        public void RemoteAssistance_StartsTheConfiguredProgram_AndSaysWhenThereIsNone()
        {
            using (var ui = new Ui())
            {
                // With an empty path, start reports that no program was found, the empty path
                // appended to the message.
                TestEnv.Ini("remote", "remote_path", "");
                ui.On<Frm_Remotely>(f => { f.btn_start.PerformClick(); f.Close(); });
                ui.Run(() => main.Call("ycxz"));
                Assert.Equal(new[] { "未找到远程协助程序:" }, ui.Messages);
            }
            // Looks the helper program up on PATH, split on colons as on Unix-like hosts; the
            // first directory holding it is used.
            string program = System.Environment.GetEnvironmentVariable("PATH").Split(':').Select(d => Path.Combine(d, "remote-assist")).First(File.Exists);
            TestEnv.Ini("remote", "remote_path", program);
            // Deleting the log first means its appearance proves this run started the program, and
            // a successful start shows no message.
            File.Delete("remote.log");
            using (var ui = new Ui())
            {
                ui.On<Frm_Remotely>(f => f.btn_start.PerformClick());
                ui.Run(() => main.Call("ycxz"));
                Assert.Empty(ui.Messages);
            }
            Ui.WaitFor(() => File.Exists("remote.log"));
        }

        [Fact]
        public void Calculator_IsStarted_AndTheSiteReachesTheBrowser_FromTheButtonAndBothDialogs()
        {
            string me = Process.GetCurrentProcess().Id.ToString();
            string[] calc = null; // the fields of /proc/<pid>/stat of the calculator the test process started
            main.Call("opencalc");
            // Scans every /proc stat file for the calculator whose parent id, the fourth field, is
            // this test process; unreadable entries yield an array of nulls that never matches.
            Ui.WaitFor(() => (calc = Directory.GetDirectories("/proc").Select(d => { try { return File.ReadAllText(d + "/stat").Split(' '); } catch { return new string[4]; } })
                .FirstOrDefault(s => s[1] == "(xcalc)" && s[3] == me)) != null);
            // Killing it keeps the calculator from outliving the test.
            Process.GetProcessById(int.Parse(calc[0])).Kill();
            File.Delete("browser.log");
            main.Call("openweburl");
            using (var ui = new Ui())
            {
                Action<Frm_Info_service> open = f => { f.btn_open.PerformClick(); f.Close(); };
                // The service and join dialogs share one open-then-close callback.
                ui.On(open).On<Frm_Imfo_Join>(open);
                ui.Run(() => main.Call("lxkf"));
                ui.Run(() => main.Call("czxt"));
            }
            // Three launches are expected, from the main page and from each dialog, each logged as
            // a line ending with the site URL.
            Ui.WaitFor(() => File.Exists("browser.log") && File.ReadAllLines("browser.log").Count(l => l.EndsWith(" " + Frm_Info_service.SiteUrl)) == 3);
        }

        [Fact]
        public void Calendar_OpensOnThisMonth_WithTodayMarked()
        {
            DateTime first = default(DateTime), marked = first;
            using (var ui = new Ui())
            {
                ui.On<FrmRl>(f => { first = f.calendar.GetDisplayRange(true).Start; marked = f.calendar.SelectionStart; f.Close(); });
                ui.Run(() => main.Call("rili"));
            }
            // The first displayed day is today minus (Day - 1) days, e.g. the 15th gives the 1st
            // of the same month.
            Assert.Equal(DateTime.Today.AddDays(1 - DateTime.Today.Day), first);
            Assert.Equal(DateTime.Today, marked);
        }

        [Fact]
        public void About_ShowsTheCompanySavedInTheSettings()
        {
            string info = null;
            using (var ui = new Ui())
            {
                // The company is saved in the settings screen first; the second Run opens the
                // about dialog, which must show it.
                ui.On<Frm_xtsz>(f => { f.txtCompany.Text = "东方店"; f.btnCompany.PerformClick(); f.Close(); });
                ui.On<Frm_Inmo_Abont>(f => { info = f.lab_info.Text; f.Close(); });
                ui.Run(() => main.Call("xtsz"));
                ui.Run(() => main.Call("gywm"));
            }
            Assert.EndsWith("使用单位：东方店", info);
        }
    }
}

using System.IO;
using System.Linq;
using 会员管理系统.关于帮助.反馈投诉;
using 会员管理系统.关于帮助.远程协助;
using Xunit;

namespace 会员管理系统.Tests
{
    public class HelpTests
    {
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
            string mail = Path.Combine(System.Environment.GetEnvironmentVariable("HY_STANDINS"), "mail");
            int before = Directory.Exists(mail) ? Directory.GetFiles(mail, "*.eml").Length : 0;
            using (var ui = new Ui())
            {
                ui.On<Frm_Imfo_Feedback>(f =>
                {
                    f.btn_send.PerformClick();
                    f.txt_content.Text = "the printer jams at checkout";
                    f.btn_send.PerformClick();
                });
                ui.Run(() => main.Call("fkts"));
                Assert.Equal(new[] { "请输入反馈内容", "上传数据到邮箱成功" }, ui.Messages);
            }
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
                TestEnv.Ini("remote", "remote_path", "");
                ui.On<Frm_Remotely>(f => { f.btn_start.PerformClick(); f.Close(); });
                ui.Run(() => main.Call("ycxz"));
                Assert.Equal(new[] { "未找到远程协助程序:" }, ui.Messages);
            }
            string program = System.Environment.GetEnvironmentVariable("PATH").Split(':').Select(d => Path.Combine(d, "remote-assist")).First(File.Exists);
            TestEnv.Ini("remote", "remote_path", program);
            File.Delete("remote.log");
            using (var ui = new Ui())
            {
                ui.On<Frm_Remotely>(f => f.btn_start.PerformClick());
                ui.Run(() => main.Call("ycxz"));
                Assert.Empty(ui.Messages);
            }
            Ui.WaitFor(() => File.Exists("remote.log"));
        }
    }
}

/*
 * Opens each settings dialog through the main form, changes it as a user would, and checks that
 * the change reaches the database, the ini file, the global fields or the main page. The test
 * class keeps one Ui for its lifetime; each test registers its form handlers with ui.On first and
 * then opens the dialog with Open, and Ui records every message box shown along the way. Dispose
 * stops that Ui's timer and disposes the main form after each test.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using 会员管理系统.Class;
using 会员管理系统.系统设置.打印设置;
using 会员管理系统.系统设置.员工管理;
using 会员管理系统.系统设置.操作员名单;
using 会员管理系统.系统设置.登录短信;
using Xunit;

namespace 会员管理系统.Tests
{
    public class SettingsTests : IDisposable
    {
        readonly FrmMain main;
        /// <summary>
        /// One Ui serves a whole test, so its Messages list collects the message boxes from every
        /// Open in order.
        /// </summary>
        readonly Ui ui = new Ui();

        public SettingsTests()
        {
            TestEnv.Reset();
            main = new FrmMain(null);
        }

        public void Dispose()
        {
            ui.Dispose();
            main.Dispose();
        }

        /// <summary>
        /// Runs the page function under the Ui, so handlers registered beforehand answer the dialog
        /// it opens.
        /// </summary>
        void Open(string name) => ui.Run(() => main.Call(name));

        /// <summary>
        /// Selects the first row whose given column holds the text; a missing row throws.
        /// </summary>
        static void Pick(ListView lv, int col, string text) => lv.Items.Cast<ListViewItem>().First(i => i.SubItems[col].Text == text).Selected = true;

        [Fact]
        public void CompanyAndStoreChange_ReachGlobalAndThePage_ChangeDpOpensTheStores()
        {
            main.Show();
            // Clearing the global company name first means the later assertion shows that the
            // dialog wrote it.
            global.Static_ComPany = "";
            ui.On<Frm_xtsz>(f =>
            {
                f.txtCompany.Text = "东方店"; f.btnCompany.PerformClick();
                // The same store name is added twice so the second add is refused as a duplicate
                // before the store is switched.
                f.tabs.SelectedIndex = 2; f.txtDp.Text = "二店"; f.btnAddDp.PerformClick();
                f.txtDp.Text = "二店"; f.btnAddDp.PerformClick();
                Pick(f.lvDp, 0, "二店"); f.btnSetDp.PerformClick();
                f.Close();
            });
            Open("xtsz");
            Assert.Equal(new[] { "保存成功！", "添加成功！", "店铺已存在！", "已切换到店铺：二店" }, ui.Messages);
            Assert.Equal("东方店", global.Static_ComPany);
            Assert.Equal("东方店", TestEnv.Scalar("select company from t_set_ComSetting"));
            Assert.Equal("二店", global.Static_DianPu);
            Assert.Equal("二店", TestEnv.Scalar("select 归属店 from t_set_login where 姓名='admin'"));
            // Switching stores also pushes the store name to the page through the script call
            // recorded in JavascriptLog.
            Assert.Contains("sendCompany(\"二店\")", main.JavascriptLog);

            main.Call("changeDp");
            // changeDp is called outside Ui.Run and the form is still open when the call returns,
            // so it is fetched from the open forms and closed by hand.
            var stores = Application.OpenForms.OfType<Frm_xtsz>().Single();
            Assert.Equal(2, stores.tabs.SelectedIndex);
            stores.Close();
        }

        [Fact]
        public void BackupSettings_AreReadBackByTheTimersKeys()
        {
            ui.On<Frm_xtsz>(f =>
            {
                f.tabs.SelectedIndex = 1; f.chkBackup.Checked = true; f.dtpTime.Value = DateTime.Today.AddHours(21.5); f.txtPath.Text = "/tmp/bk";
                // The first save, with an invalid sender address, is refused; the second, with
                // both addresses, saves.
                f.chkMail.Checked = true; f.txtMail.Text = "bad"; f.btnBackup.PerformClick();
                f.txtMail.Text = "a@example.com"; f.txtPass.Text = "pw"; f.txtSendto.Text = "b@example.com"; f.btnBackup.PerformClick();
                f.Close();
            });
            Open("xtsz");
            Assert.Equal(new[] { "请填写正确的发件邮箱和收件邮箱！", "保存成功！" }, ui.Messages);
            Func<string, string> ini = k => SetIni.ReadString("auto_backup", k, "", "utf-8", 1024);
            Assert.True(bool.Parse(ini("isbackup")));
            // AddHours(21.5) on today gives 21:30, read back as the time part of the saved value.
            Assert.Equal(new TimeSpan(21, 30, 0), Convert.ToDateTime(ini("backup_time")).TimeOfDay);
            Assert.Equal("/tmp/bk", ini("backup_path"));
            Assert.True(bool.Parse(ini("mail_send")));
            Assert.Equal("a@example.com|pw|b@example.com", ini("txt_mail") + "|" + ini("txt_pass") + "|" + ini("txt_sendto"));
        }

        [Fact]
        public void PrinterSetting_IsSavedAndShownAgain()
        {
            string printer = null;
            int last = 0;
            ui.On<Frm_print>(f =>
            {
                // Picks the last printer; index 0 is taken to mean no printer, which is saved as
                // an empty name.
                f.cboPrinter.SelectedIndex = last = f.cboPrinter.Items.Count - 1;
                printer = f.cboPrinter.SelectedIndex > 0 ? f.cboPrinter.Text : "";
                f.chkAuto.Checked = true; f.numCount.Value = 2; f.btnSave.PerformClick();
            });
            Open("dysz");
            // The default "x" makes a missing printer key fail the check instead of matching an
            // empty name.
            Assert.Equal(printer + "|True|2", SetIni.ReadString("print", "printer_name", "x") + "|" + SetIni.ReadString("print", "auto_print", "") + "|" + SetIni.ReadString("print", "print_count", ""));
            string shown = null;
            ui.On<Frm_print>(f => { shown = f.cboPrinter.SelectedIndex + "|" + f.chkAuto.Checked + "|" + f.numCount.Value; f.Close(); });
            Open("dysz");
            // The second open must show the same index, check state and count that the first one
            // saved.
            Assert.Equal(last + "|True|2", shown);
        }

        [Fact]
        public void OperatorAdded_RightSavedByAdmin_RefusedToAnother_AndRead()
        {
            ui.On<Frm_Set_Login>(f =>
            {
                f.txtNo.Text = "10001"; f.txtName.Text = "张三"; f.txtPass.Text = "1"; f.btnAdd.PerformClick();
                // The second add repeats the same number and name and is refused.
                f.btnAdd.PerformClick();
                // Double-clicking the new operator's row opens the rights dialog for that
                // operator.
                Pick(f.lv, 2, "张三"); f.lv_DoubleClick(null, null);
                f.Close();
            });
            ui.On<Frm_Authorization>(a =>
            {
                ((CheckBox)a.Controls.Find("check_kaika", true)[0]).Checked = false;
                ((Button)a.Controls.Find("metroButton1", true)[0]).PerformClick();
                a.Close();
            });
            Open("czymd");
            Assert.Equal(new[] { "添加成功！", "员工号或姓名已存在！", "设置成功,权限已经设置生效！" }, ui.Messages);
            // Loads that operator's rights into global.static_perMisson: the unchecked right is
            // off and the others are on.
            SetPerMission.GetPerMission(Convert.ToInt32(TestEnv.Scalar("select id from t_set_login where 姓名='张三'")));
            Assert.False(global.static_perMisson.kaika);
            Assert.True(global.static_perMisson.salepd);

            // As the new operator, the rights dialog opens with saving disabled and khxh is
            // refused with the no-rights message.
            TestEnv.LogIn("张三");
            bool? canSave = null;
            ui.On<Frm_Set_Login>(f => { Pick(f.lv, 2, "admin"); f.lv_DoubleClick(null, null); f.Close(); });
            ui.On<Frm_Authorization>(a => { canSave = a.Controls.Find("metroButton1", true)[0].Enabled; a.Close(); });
            Open("czymd");
            Open("khxh");
            Assert.False(canSave);
            Assert.Equal("您没有权限操作此模块，请向管理员申请！", ui.Messages.Last());
        }

        [Fact]
        public void PasswordChange_RefusesWrongOldAndMismatch_ThenSaves()
        {
            ui.On<Frm_ChangePass>(f =>
            {
                // The admin password is empty after Reset, so "x" is wrong and the empty old
                // password is accepted later.
                f.txtOld.Text = "x"; f.btnOk.PerformClick();
                f.txtOld.Text = ""; f.txtNew.Text = "abc"; f.txtNew2.Text = "abd"; f.btnOk.PerformClick();
                f.txtNew2.Text = "abc"; f.btnOk.PerformClick();
            });
            Open("xgmm");
            Assert.Equal(new[] { "原密码错误！", "两次输入的新密码不一致！", "密码修改成功！" }, ui.Messages);
            Assert.Equal("abc", TestEnv.Scalar("select 密码 from t_set_login where 姓名='admin'"));
        }

        [Fact]
        public void EmployeeAdd_ChecksTheRate()
        {
            ui.On<Frm_staff>(f =>
            {
                f.txtNo.Text = "A01"; f.txtName.Text = "李四"; f.txtPhone.Text = "13800000000";
                // A non-numeric rate is refused, then 5 is accepted and the row is saved.
                f.txtRate.Text = "abc"; f.btnAdd.PerformClick();
                f.txtRate.Text = "5"; f.btnAdd.PerformClick();
                f.Close();
            });
            Open("yggl");
            Assert.Equal(new[] { "提成比例必须是0到100之间的数字！", "添加成功！" }, ui.Messages);
            var row = TestEnv.Query("select * from t_set_staff").Rows.Cast<System.Data.DataRow>().Single();
            // The employee's store comes from the logged-in operator's store, which Reset sets.
            Assert.Equal("A01|李四|13800000000|5|您的公司", row["员工号"] + "|" + row["姓名"] + "|" + row["手机"] + "|" + Convert.ToDouble(row["提成比例"]) + "|" + row["店名"]);
        }

        [Fact]
        public void SmsSettings_TakeEffectAtOnce()
        {
            ui.On<Frm_duanxin_login>(f =>
            {
                f.txtUser.Text = "u1"; f.txtPass.Text = "p1"; f.txtUrl.Text = "http://127.0.0.1:8830/sms";
                // From the assertions, the first check box controls the card-opening message and
                // the fourth the purchase message.
                f.chks[0].Checked = true; f.chks[3].Checked = false; f.btnSave.PerformClick();
            });
            // Read before Open, so this holds the URL set up before the dialog saves its own.
            string url = SetIni.ReadString("message", "message_url", "");
            try
            {
                Open("dxdl");
                Assert.Equal("u1|p1|true|false", global.static_message_user + "|" + global.static_message_pass + "|" + global.static_message_kaika + "|" + global.static_message_xiaofei);
                Assert.Equal("true", SetIni.ReadString("messageinfo", "message_kaika", ""));
                Assert.Equal("http://127.0.0.1:8830/sms", SetIni.ReadString("message", "message_url", ""));
            }
            finally
            {
                // Restores the card-opening flag and the URL in both ini and global state, so
                // later tests start as before.
                TestEnv.Ini("messageinfo", "message_kaika", global.static_message_kaika = "false");
                TestEnv.Ini("message", "message_url", url);
            }
        }
    }
}

/*
 * Edits three groups of settings. The company name lives in t_set_ComSetting, the auto-backup
 * options in the auto_backup INI section, and the shop list in t_set_dianpuSetting. The current
 * shop is also stored as the operator's 归属店. The constructor loads every group before showing the
 * form. Each save button runs its checks and writes inside DlgHelp.Run.
 */
using System;
using System.Data;
using System.Net.Mail;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统
{
    public partial class Frm_xtsz : MetroForm
    {
        public Frm_xtsz()
        {
            InitializeComponent();
            // If there are several rows, the last one's company wins. If there are none, the box
            // stays empty.
            foreach (DataRow r in Trade.Query("select company from t_set_ComSetting").Rows) txtCompany.Text = r[0].ToString();
            DateTime t;
            chkBackup.Checked = Ini("isbackup", "False").ToLower() == "true";
            // A missing or unparsable backup time falls back to 15:00 today.
            dtpTime.Value = DateTime.TryParse(Ini("backup_time", "15:00:00"), out t) ? t : DateTime.Today.AddHours(15);
            txtPath.Text = Ini("backup_path", @"..\backup\");
            chkMail.Checked = Ini("mail_send", "False").ToLower() == "true";
            txtMail.Text = Ini("txt_mail", "");
            txtPass.Text = Ini("txt_pass", "");
            txtSendto.Text = Ini("txt_sendto", "");
            LoadDp();
        }

        public Frm_xtsz(int tab) : this()
        {
            // Tab index 0 is company, 1 is backup and 2 is shops.
            tabs.SelectedIndex = tab;
        }

        static string Ini(string key, string def)
        {
            return SetIni.ReadString("auto_backup", key, def);
        }

        void LoadDp()
        {
            // The list is cleared first so repeated loads after add or switch don't duplicate
            // entries.
            lvDp.Items.Clear();
            foreach (DataRow r in Trade.Query("select 店名 from t_set_dianpuSetting").Rows) ListView_Cs.ListViewAddItems(lvDp, r[0].ToString());
            lblDp.Text = "当前店铺：" + global.Static_DianPu;
        }

        private void btnCompany_Click(object sender, EventArgs e)
        {
            DlgHelp.Run(this, () =>
            {
                string c = txtCompany.Text.Trim();
                if (c == "") return "公司名称不能为空！";
                // The update has no where clause, so every row in t_set_ComSetting gets the new
                // name.
                DlgHelp.Exec("update t_set_ComSetting set company=@p0", c);
                // The global name changes only after the write succeeds, because Exec throws on
                // failure.
                global.Static_ComPany = c;
                return "保存成功！";
            });
        }

        private void btnPath_Click(object sender, EventArgs e)
        {
            using (var d = new FolderBrowserDialog())
                if (d.ShowDialog(this) == DialogResult.OK) txtPath.Text = d.SelectedPath;
        }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            DlgHelp.Run(this, () =>
            {
                // The addresses are checked only when mailing is on. MailAddress throws on a
                // malformed or empty address.
                if (chkMail.Checked)
                    try { new MailAddress(txtMail.Text.Trim()); new MailAddress(txtSendto.Text.Trim()); }
                    catch { return "请填写正确的发件邮箱和收件邮箱！"; }
                string path = txtPath.Text.Trim();
                // Keys and values alternate in one array, and the loop below steps by two. An
                // empty path is saved as the default, and the time is saved in the same HH:mm:ss
                // form the constructor parses.
                string[] kv = { "isbackup", chkBackup.Checked.ToString(), "backup_time", dtpTime.Value.ToString("HH:mm:ss"),
                    "backup_path", path == "" ? @"..\backup\" : path, "mail_send", chkMail.Checked.ToString(),
                    "txt_mail", txtMail.Text.Trim(), "txt_pass", txtPass.Text, "txt_sendto", txtSendto.Text.Trim() };
                for (int i = 0; i < kv.Length; i += 2) SetIni.WriteString("auto_backup", kv[i], kv[i + 1]);
                return "保存成功！";
            });
        }

        private void btnAddDp_Click(object sender, EventArgs e)
        {
            DlgHelp.Run(this, () =>
            {
                string d = txtDp.Text.Trim();
                if (d == "") return "店名不能为空！";
                // An exact duplicate name is refused before insert.
                if (Trade.Query("select 店名 from t_set_dianpuSetting where 店名=@p0", d).Rows.Count > 0) return "店铺已存在！";
                DlgHelp.Exec("insert into t_set_dianpuSetting (店名) values (@p0)", d);
                txtDp.Text = "";
                LoadDp();
                return "添加成功！";
            });
        }

        private void btnSetDp_Click(object sender, EventArgs e)
        {
            DlgHelp.Run(this, () =>
            {
                string d = DlgHelp.Sel(lvDp).Text;
                // The switch is stored on the current operator's 归属店, then mirrored into
                // global.Static_DianPu.
                DlgHelp.Exec("update t_set_login set 归属店=@p0 where id=@p1", d, global.static_userid);
                global.Static_DianPu = d;
                LoadDp();
                return "已切换到店铺：" + d;
            });
        }
    }
}

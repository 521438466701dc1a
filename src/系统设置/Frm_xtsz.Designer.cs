using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Controls;

namespace 会员管理系统
{
    partial class Frm_xtsz
    {
        internal TabControl tabs;
        internal TextBox txtCompany, txtPath, txtMail, txtPass, txtSendto, txtDp;
        internal CheckBox chkBackup, chkMail;
        internal DateTimePicker dtpTime;
        internal ListView lvDp;
        internal Label lblDp;
        internal MetroButton btnCompany, btnBackup, btnAddDp, btnSetDp;

        private void InitializeComponent()
        {
            Text = "系统设置";
            ClientSize = new Size(520, 420);
            tabs = this.Put(new TabControl { Height = 340 }, 20, 60, 480);
            TabPage p0 = new TabPage("公司信息"), p1 = new TabPage("定时备份"), p2 = new TabPage("店铺设置");
            tabs.TabPages.AddRange(new[] { p0, p1, p2 });

            p0.Lbl("公司名称", 20, 30);
            txtCompany = p0.Put(new TextBox(), 110, 30, 300);
            btnCompany = p0.Put(new MetroButton(), 110, 70, 90, 0, "保存");
            btnCompany.Click += btnCompany_Click;

            chkBackup = p1.Put(new CheckBox { AutoSize = true }, 20, 15, 0, 0, "开启定时备份");
            p1.Lbl("备份时间", 20, 50);
            dtpTime = p1.Put(new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm:ss", ShowUpDown = true }, 110, 50, 120);
            p1.Lbl("备份路径", 20, 85);
            txtPath = p1.Put(new TextBox(), 110, 85, 250);
            p1.Put(new MetroButton(), 370, 84, 60, 0, "浏览").Click += btnPath_Click;
            chkMail = p1.Put(new CheckBox { AutoSize = true }, 20, 120, 0, 0, "备份后发送邮件");
            p1.Lbl("发件邮箱", 20, 155);
            txtMail = p1.Put(new TextBox(), 110, 155, 250);
            p1.Lbl("邮箱密码", 20, 190);
            txtPass = p1.Put(new TextBox { PasswordChar = '*' }, 110, 190, 250);
            p1.Lbl("收件邮箱", 20, 225);
            txtSendto = p1.Put(new TextBox(), 110, 225, 250);
            btnBackup = p1.Put(new MetroButton(), 110, 262, 90, 0, "保存");
            btnBackup.Click += btnBackup_Click;

            lvDp = p2.Grid(15, 15, 260, 280, "店名", 240);
            lblDp = p2.Put(new Label { AutoSize = true }, 290, 15);
            p2.Lbl("新店名", 290, 55);
            txtDp = p2.Put(new TextBox(), 290, 85, 160);
            btnAddDp = p2.Put(new MetroButton(), 290, 120, 100, 0, "添加店铺");
            btnAddDp.Click += btnAddDp_Click;
            btnSetDp = p2.Put(new MetroButton(), 290, 180, 160, 0, "设为当前店铺");
            btnSetDp.Click += btnSetDp_Click;
        }
    }
}

/*
 * Edits the SMS gateway account, password and address, plus six switches for member-event
 * reminders. The account and password come from fields of global, and the address comes from the
 * INI section "message". Each switch is read by reflection from the global field built from
 * keys[i]. Saving writes all of them to the INI file and sets the same global fields, so the
 * running program sees the change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace 会员管理系统.系统设置.登录短信
{
    public partial class Frm_duanxin_login : MetroForm
    {
        /// <summary>
        /// keys and names run in parallel by index: keys[i] picks the global field and the INI
        /// entry, and names[i] picks the checkbox label. Both need six entries to match chks and
        /// the loops.
        /// </summary>
        static readonly string[] keys = { "kaika", "chongzhi", "jifen", "xiaofei", "dongjie", "jiedong" };
        static readonly string[] names = { "开卡", "充值", "积分变动", "消费", "冻结", "解冻" };
        internal TextBox txtUser, txtPass, txtUrl;
        internal CheckBox[] chks = new CheckBox[6];
        internal MetroButton btnSave;

        public Frm_duanxin_login()
        {
            Text = "短信设置";
            ClientSize = new Size(460, 380);
            this.Lbl("短信账号", 20, 70);
            txtUser = this.Put(new TextBox(), 120, 70, 300, 0, global.static_message_user);
            this.Lbl("短信密码", 20, 105);
            txtPass = this.Put(new TextBox { PasswordChar = '*' }, 120, 105, 300, 0, global.static_message_pass);
            this.Lbl("短信网关地址", 20, 140);
            txtUrl = this.Put(new TextBox(), 120, 140, 300, 0, SetIni.ReadString("message", "message_url", ""));
            for (int i = 0; i < 6; i++)
            {
                chks[i] = this.Put(new CheckBox { AutoSize = true }, 20 + i % 2 * 200, 185 + i / 2 * 35, 0, 0, "会员" + names[i] + "后发短信提醒");
                // The field is read as text, so only "true" (in any case) checks the box, and null
                // or any other value leaves it clear. Save later stores the strings "true" or
                // "false" back.
                chks[i].Checked = (Field(i).GetValue(null) + "").ToLower() == "true";
            }
            btnSave = this.Put(new MetroButton(), 120, 300, 90, 0, "保存");
            btnSave.Click += btnSave_Click;
        }

        static System.Reflection.FieldInfo Field(int i)
        {
            return typeof(global).GetField("static_message_" + keys[i]);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SetIni.WriteString("message", "message_user", global.static_message_user = txtUser.Text.Trim());
            SetIni.WriteString("message", "message_pass", global.static_message_pass = txtPass.Text);
            SetIni.WriteString("message", "message_url", txtUrl.Text.Trim());
            for (int i = 0; i < 6; i++)
            {
                string v = chks[i].Checked ? "true" : "false";
                SetIni.WriteString("messageinfo", "message_" + keys[i], v);
                Field(i).SetValue(null, v);
            }
            MetroFramework.MetroMessageBox.Show(this, "保存成功，设置已生效！", "提示");
            Close();
        }
    }
}

/*
 * Changes the logged-in operator's password. It checks the old password against t_set_login, then
 * requires the two new entries to match, then writes the new password. All steps run inside
 * DlgHelp.Run, so each outcome appears as one message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace 会员管理系统
{
    public partial class Frm_ChangePass : MetroForm
    {
        internal TextBox txtOld, txtNew, txtNew2;
        internal MetroButton btnOk;

        public Frm_ChangePass()
        {
            Text = "修改密码：" + global.Static_UserName;
            ClientSize = new Size(360, 250);
            this.Lbl("原密码", 30, 70);
            txtOld = this.Put(new TextBox { PasswordChar = '*' }, 120, 70, 200);
            this.Lbl("新密码", 30, 105);
            txtNew = this.Put(new TextBox { PasswordChar = '*' }, 120, 105, 200);
            this.Lbl("确认新密码", 30, 140);
            txtNew2 = this.Put(new TextBox { PasswordChar = '*' }, 120, 140, 200);
            btnOk = this.Put(new MetroButton(), 120, 185, 90, 0, "确定");
            btnOk.Click += btnOk_Click;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DlgHelp.Run(this, () =>
            {
                // The old password matches either the stored value, or an empty entry when the
                // stored password is null. An account without a password therefore accepts an
                // empty old password.
                if (Trade.Query("select id from t_set_login where id=@p0 and (密码=@p1 or (密码 is null and @p1=''))", global.static_userid, txtOld.Text).Rows.Count == 0)
                    return "原密码错误！";
                if (txtNew.Text != txtNew2.Text) return "两次输入的新密码不一致！";
                DlgHelp.Exec("update t_set_login set 密码=@p0 where id=@p1", txtNew.Text, global.static_userid);
                // When the form is shown with ShowDialog, setting DialogResult closes it once the
                // success message is dismissed.
                DialogResult = DialogResult.OK;
                return "密码修改成功！";
            });
        }
    }
}

/*
 * Modal prompt for the current operator's password. OK and Cancel close it through their
 * DialogResult values, and the caller reads the typed text through getPassword. No checking
 * happens here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace 会员管理系统.系统设置.删除数据
{
    public partial class Frm_Check_pass : MetroForm
    {
        internal readonly TextBox txtPass = new TextBox { Location = new Point(30, 55), Width = 240, PasswordChar = '*' };
        internal readonly MetroButton btnOk = new MetroButton { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(110, 95) };

        public Frm_Check_pass()
        {
            Text = "请输入当前操作员密码";
            ClientSize = new Size(300, 140);
            Resizable = false;
            MaximizeBox = MinimizeBox = false;
            var cancel = new MetroButton { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(195, 95) };
            Controls.Add(new Label { Text = "密码：", Location = new Point(30, 30), AutoSize = true });
            Controls.AddRange(new Control[] { txtPass, btnOk, cancel });
            // Enter presses OK and Esc presses Cancel.
            AcceptButton = btnOk;
            CancelButton = cancel;
        }

        /// <summary>
        /// Returns the raw typed text. Comparing it against the stored password is left to the
        /// caller.
        /// </summary>
        public string getPassword() { return txtPass.Text; }
    }
}

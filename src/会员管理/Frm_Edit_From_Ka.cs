/*
 * A small dialog with one text box and OK/Cancel buttons. The caller shows it and then reads the
 * trimmed text through GetKa, which returns empty unless OK was pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.会员管理
{
    /// <summary>Asks for one text: a card number or phone, or what the caller names.</summary>
    public partial class Frm_Edit_From_Ka : MetroForm
    {
        internal TextBox txt_ka = new TextBox();

        public Frm_Edit_From_Ka() : this("输入会员卡", "卡号/手机号")
        {
        }

        public Frm_Edit_From_Ka(string title, string prompt)
        {
            Text = title;
            Resizable = false;
            ClientSize = new Size(300, 100);
            // The box masks its input when the prompt contains 密码, as for the trade password.
            Hy.Row(this, 0, 0, prompt, txt_ka).UseSystemPasswordChar = prompt.Contains("密码");
            AcceptButton = Trade.Btn(this, 95, 55, "确定", (s, e) => DialogResult = DialogResult.OK);
            CancelButton = Trade.Btn(this, 195, 55, "取消", (s, e) => Close());
        }

        public string GetKa() { return DialogResult == DialogResult.OK ? txt_ka.Text.Trim() : ""; }
    }
}

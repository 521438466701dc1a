/*
 * Mails the typed feedback. The sender address and password come from config.ini's auto_backup
 * section, and the recipient comes from feedback/feedback_mail. The window closes only when
 * sendMail returns its success text.
 */
using System;
using System.Drawing;
using System.Net.Mail;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;
using 会员管理系统.Class;

namespace 会员管理系统.关于帮助.反馈投诉
{
    public class Frm_Imfo_Feedback : MetroForm
    {
        internal TextBox txt_content = new TextBox { Multiline = true, Location = new Point(20, 70), Size = new Size(460, 200), Font = new Font("Microsoft Sans Serif", 12F) };
        internal MetroButton btn_send = new MetroButton { Text = "提交反馈", Location = new Point(20, 285), Size = new Size(460, 37) };

        public Frm_Imfo_Feedback()
        {
            Text = "反馈投诉";
            ClientSize = new Size(500, 340);
            MaximizeBox = MinimizeBox = false;
            Resizable = false;
            Controls.Add(txt_content);
            Controls.Add(btn_send);
            btn_send.Click += btn_send_Click;
        }

        /// <summary>Mails the feedback with the timed backup's mail account to the address config.ini names.</summary>
        private void btn_send_Click(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty and is not sent.
            if (txt_content.Text.Trim() == "")
            {
                MetroMessageBox.Show(this, "请输入反馈内容", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The same address is used as the sender and as the login name passed to sendMail.
            string txt_mail = SetIni.ReadString("auto_backup", "txt_mail", "");
            string txt_pass = SetIni.ReadString("auto_backup", "txt_pass", "");
            string state;
            try
            {
                state = new sendMail().Send(new MailAddress(txt_mail), SetIni.ReadString("feedback", "feedback_mail", ""), "反馈投诉", txt_content.Text, "", txt_mail, txt_pass);
            }
            catch (Exception ex)
            {
                state = "请先在系统设置中填写发送邮箱:" + ex.Message;
            }
            MetroMessageBox.Show(this, state, "提示");
            // Only an exact match of the success text closes the form; any other result keeps the
            // text for another try.
            if (state == "上传数据到邮箱成功") Close();
        }
    }
}

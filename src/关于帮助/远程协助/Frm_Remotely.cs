/*
 * Launches the remote-assistance program named by config.ini's remote/remote_path and closes. An
 * empty or missing path shows a warning and keeps the form open.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace 会员管理系统.关于帮助.远程协助
{
    public class Frm_Remotely : MetroForm
    {
        internal MetroButton btn_start = new MetroButton { Text = "开始远程协助", Location = new Point(20, 150), Size = new Size(360, 37) };

        public Frm_Remotely()
        {
            Text = "远程协助";
            ClientSize = new Size(400, 200);
            MaximizeBox = MinimizeBox = false;
            Resizable = false;
            Controls.Add(new Label { Text = "点击下方按钮启动远程协助程序，把显示的识别码告诉客服。", Location = new Point(20, 70), Size = new Size(360, 70), Font = new Font("Microsoft Sans Serif", 12F) });
            Controls.Add(btn_start);
            btn_start.Click += btn_start_Click;
        }

        private void btn_start_Click(object sender, EventArgs e)
        {
            string path = SetIni.ReadString("remote", "remote_path", "");
            // The empty check comes first, so an unset path is reported without touching the file
            // system.
            if (path == "" || !File.Exists(path))
            {
                // The message shows the path as read, which is empty when the key is unset.
                MetroMessageBox.Show(this, "未找到远程协助程序:" + path, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Process.Start(path);
            // The form closes right after launching and does not wait for the program.
            Close();
        }
    }
}

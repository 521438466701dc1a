/*
 * Shows a borderless toast centered over a parent form that closes itself after a set time. A
 * click on the form, its label or its picture closes it early. The shorter constructors chain to
 * the full one with preset colors and alignment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace 会员管理系统.Class
{
    public partial class ToastForm : Form
    {
        private int _wait_ms = 1000; // 窗体显示毫秒

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="seconds">显示时间，秒</param>
        /// <param name="parent">主窗体（主窗体提示）</param>
        public ToastForm(double seconds, string text, Form parent) : this(seconds, text, parent, Color.White, 12, ContentAlignment.MiddleCenter) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="seconds">显示时间，秒</param>
        /// <param name="parent">主窗体（主窗体提示）</param>
        /// <param name="font_size">字体大小（蓝色提示）</param>
        public ToastForm(double seconds, string text, Form parent, int font_size) : this(seconds, text, parent, Color.Blue, font_size, ContentAlignment.MiddleCenter) { }

        public ToastForm(double seconds, string text, Form parent,
            Color text_color, int font_size, ContentAlignment textAlignment)
        {
            InitializeComponent();

            // Fractions of a millisecond are truncated, for example 1.5 seconds becomes 1500 ms.
            _wait_ms = (int)(seconds * 1000);   // 初始化毫秒数
            // The designer font is 9pt, so the default size of 12 always rebuilds the font. The
            // rebuilt font keeps the name and bold style.
            if (font_size != lbShow.Font.Size)  // 字体大小不同时重设字体
                lbShow.Font = new Font(lbShow.Font.Name, font_size, lbShow.Font.Style);

            lbShow.Text = text;                 // 显示内容
            if (lbShow.TextAlign != textAlignment)
                lbShow.TextAlign = textAlignment; // 显示对齐方式
            lbShow.ForeColor = text_color;      // 文本颜色
            // StartPosition is Manual, so these coordinates are used as set. With integer
            // division, a parent at Left 100 and Width 800 and a toast of Width 297 gives 100 +
            // 251 = 351.
            Left = parent.Left +
                     (parent.Width - Width) / 2;// 窗体位置, 窗体中央
            Top = parent.Top +
                    (parent.Height - Height) / 2;//窗体位置，窗体中央
        }

        private void ToastForm_Load(object sender, EventArgs e)
        {
           
        }

        private void ToastForm_Load_1(object sender, EventArgs e)
        {
            // The timer runs on a separate thread, so Close has to be marshalled back to the UI
            // thread through Invoke.
            System.Threading.Thread thread = new System.Threading.Thread(() =>
            {
                System.Threading.Thread.Sleep(_wait_ms);
                // If the form was already closed by a click, Invoke throws, and that exception is
                // ignored.
                try
                {
                    Invoke(new EventHandler((s1, e1) => Close()));
                }
                catch { }
            });
            // A background thread does not keep the process alive if the app exits before the
            // toast closes.
            thread.IsBackground = true;
            thread.Start();
        }

        private void ToastForm_Paint(object sender, PaintEventArgs e)
        {

        }

        private void ToastForm_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void lbShow_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

/*
 * A small dialog with a text label and a button that opens the site. The public constructor gives
 * the customer-service text, and subclasses pass their own title and text through the protected
 * constructor. OpenSite is static, so it can be called without this form.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace 会员管理系统.关于帮助.联系客服
{
    public class Frm_Info_service : MetroForm
    {
        public const string SiteUrl = "http://www.member-portal.example/";
        internal MetroButton btn_open = new MetroButton { Text = "打开官网", Location = new Point(20, 150), Size = new Size(360, 37) };

        public Frm_Info_service() : this("联系客服", "使用中遇到问题，请打开官网联系在线客服。")
        {
        }

        /// <summary>
        /// Protected, so only derived forms such as the join page choose the title and text.
        /// </summary>
        protected Frm_Info_service(string title, string text)
        {
            Text = title;
            ClientSize = new Size(400, 200);
            MaximizeBox = MinimizeBox = false;
            Resizable = false;
            Controls.Add(new Label { Text = text, Location = new Point(20, 70), Size = new Size(360, 70), Font = new Font("Microsoft Sans Serif", 12F) });
            Controls.Add(btn_open);
            // The handler ignores its arguments and only calls OpenSite.
            btn_open.Click += (s, e) => OpenSite();
        }

        /// <summary>Opens the site in the browser, as the page's 官网 button does (FrmMain openweburl).</summary>
        public static void OpenSite()
        {
            try { Process.Start(SiteUrl); }
            catch (System.ComponentModel.Win32Exception) { Process.Start("xdg-open", SiteUrl); } // where the runtime does not hand addresses to the browser
        }
    }
}

/*
 * Shows a lock screen page in an embedded Chromium browser and unlocks back to the main form. When
 * the main frame finishes loading, it passes the current user name to the page, reads that user's
 * password and avatar from t_set_login, and sends the avatar as base64. The page calls
 * my.loginBySuoding with the typed password; a match hides this form and shows the main form,
 * otherwise the page's passerror function runs.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NetDimension.NanUI;
using Chromium;
namespace 会员管理系统.FormMain
{
    public partial class FrmSuoding : Formium
    {
        public FrmSuoding(FrmMain fm)
            : base(global.static_serverPath + "html\\suoding.html")
        {
            InitializeComponent();
            this.fm = fm;
            LoadHandler.OnLoadEnd += LoadHandler_OnLoadEnd;
            this.WindowState = FormWindowState.Maximized;
        }
        string password;
        FrmMain fm;

        private void LoadHandler_OnLoadEnd(object sender, Chromium.Event.CfxOnLoadEndEventArgs e)
        {
            if (e.Frame.IsMain)
            {
                this.ExecuteJavascript("username('" + global.Static_UserName + "')");
                // Single quotes in the name are doubled so they stay inside the SQL string
                // literal.
                DataSet ds = global.sqlhelp.query("select * from t_set_login where 姓名 ='" + (global.Static_UserName ?? "").Replace("'", "''") + "'", true, true);
                byte[] img=null;
                // If several rows match, the last row's avatar and password win; with no rows,
                // password stays null and img stays null.
                foreach(DataRow row in ds.Tables[0].Rows)
                {
                     img = row["头像"] is DBNull ? null : (byte[])row["头像"];
                     password = row["密码"].ToString();
                }
                if (img != null)
                {
                    string base64 = Convert.ToBase64String(img);
                    this.ExecuteJavascript("ImageHead('" + base64 + "')");
                }
                else
                {
                    // An empty string still calls ImageHead, so the page gets a value when there
                    // is no avatar.
                    this.ExecuteJavascript("ImageHead('')");
                }
            }
        }

        private void FrmSuoding_Load(object sender, EventArgs e)
        {
            var JSmy = GlobalObject.AddObject("my");

            var jsfunc = JSmy.AddFunction("loginBySuoding");
            jsfunc.Execute += (object func, Chromium.Remote.Event.CfrV8HandlerExecuteEventArgs args) =>
            {
                // The callback runs back on the UI thread so Hide and Show act on the WinForms
                // controls there.
                this.RequireUIThread(() =>
                {

                    string pass = args.Arguments[0].StringValue;         //获取第一个参数
                    if (pass == password)
                    {
                        this.Hide();
                        fm.Show();
                    }
                    else
                    {
                        ExecuteJavascript("passerror('')");
                    }
                });
            };
        }

        private void FrmSuoding_FormClosed(object sender, FormClosedEventArgs e)
        {
           
        }
    }
}

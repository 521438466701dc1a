/*
 * Starts the WinForms application. It refuses to run from a drive root and records the working
 * directory, with a trailing backslash, in global.static_serverPath. It then loads the
 * NanUI/Chromium runtime with the zh-CN locale and opens the login form only if a named mutex
 * shows that no other instance holds it. Any exception during startup is shown in a message box
 * and ends Main.
 */
using System;
using System.Windows.Forms;
using NetDimension.NanUI;
using Chromium;

namespace 会员管理系统
{
    static class Program
    {
        static System.Threading.Mutex mutex;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                //检测目录是不是在磁盘根目录下
                string currentDir = Environment.CurrentDirectory;
                // A current directory ending in a backslash is a root such as "C:\", and Main
                // returns before anything else is set up.
                if (currentDir.Substring(currentDir.Length - 1, 1) == "\\")
                {
                    MessageBox.Show("为了程序的稳定性,请不要把程序安装在磁盘根目录!您需要重新安装本程序。");
                    return;
                }
                // Roots were already rejected, so this always takes the second branch: "D:\App"
                // becomes "D:\App\".
                global.static_serverPath = currentDir.Substring(currentDir.Length - 1, 1) == "\\" ? currentDir : currentDir + "\\";
                //账户登录
                if (Bootstrap.Load(settings =>
                {
                  settings.LogSeverity = CfxLogSeverity.Disable;
                  settings.AcceptLanguageList = "zh-CN";
                    settings.Locale = "zh-CN";
                }, commandLine =>
                {
                    commandLine.AppendSwitch("disable-web-security");
                }))
                {
                    // This is reached only when Bootstrap.Load returned true; otherwise Main ends
                    // without a window. WaitOne(0) returns at once, true when this process owns
                    // the mutex. The static field keeps the mutex alive for the whole run.
                    mutex = new System.Threading.Mutex(true, "OnlyRun");
                    if (mutex.WaitOne(0, false))
                        Application.Run(new FrmLogin(null));
                    else
                    {
                        MessageBox.Show("程序已经在运行！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Application.Exit();
                    }
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }
    }
}

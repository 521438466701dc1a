/*
 * Opens a hardware key through the native xjkKeyMana library, passing a user name and password
 * encoded with the system default code page. It returns the library's success flag.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace 会员管理系统.Class
{
    class SoftDog
    {
        /// <summary>
        /// The Cdecl convention must match the native export.
        /// </summary>
        [DllImport("xjkKeyMana.dll", EntryPoint = "xjkOpenKeyEx", CallingConvention = CallingConvention.Cdecl)]
        static extern bool xjkOpenKeyEx(byte[] cUserName, byte[] btPassWord);

        public static bool  getSoftDog   ()
        {
            byte[] cUserName = new byte[257];
            cUserName = Encoding.Default.GetBytes("DONGLE_USER");//系统用户名
            byte[] btPassWord = new byte[32];
            btPassWord = Encoding.Default.GetBytes("DONGLE_PASSWORD");//密码

            bool res = false;
            res=xjkOpenKeyEx(cUserName, btPassWord);
            return res;



        }
    }
}

/*
 * Reads and writes string values in config.ini in the current directory through the Win32 private
 * profile functions. Section, key and values are passed as null-terminated byte arrays in a chosen
 * encoding, UTF-8 by default, and the read result is decoded in that same encoding.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace 会员管理系统
{
    class SetIni
    {
        ///<summary>
        ///使用Win32 Ini 写方法 ,写Ini文件
        ///</summary>
        ///<param name="section">段落</param>
        ///<param name="key">键</param>
        ///<param name="val">值</param>
        [DllImport("kernel32")]
        public static extern bool WritePrivateProfileString(byte[] section, byte[] key, byte[] val, string filePath);

        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(byte[] section, byte[] key, byte[] def, byte[] retVal, int size, string filePath);
      
        static byte[] getBytes(string s, string encodingName)
        {
            if (s == null)
            {
                return null;
            }

            // The appended "\0" terminates the string for the Win32 call. A null argument stays
            // null instead of becoming bytes.
            return Encoding.GetEncoding(encodingName).GetBytes(s + "\0");
        }

        public static string ReadString(string section, string key, string def, string encodingName = "utf-8", int size = 1024)
        {
            var buffer = new byte[size];
            // count is the number of bytes copied into buffer, so only those bytes are decoded and
            // then trimmed. A value longer than the buffer comes back cut short.
            var count = GetPrivateProfileString(getBytes(section, encodingName), getBytes(key, encodingName), getBytes(def, encodingName), buffer, size, Environment.CurrentDirectory + "/config.ini");
            return Encoding.GetEncoding(encodingName).GetString(buffer, 0, count).Trim();
        }
        public static bool WriteString(string section, string key, string value, string encodingName = "utf-8")
        {
            return WritePrivateProfileString(getBytes(section, encodingName), getBytes(key, encodingName), getBytes(value, encodingName), Environment.CurrentDirectory + "/config.ini");
        }
      
    }
}

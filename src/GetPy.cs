using System.Text;

namespace 会员管理系统
{
    /// <summary>
    /// Gives the pinyin initial of a Chinese character by comparing its two-byte code in the system
    /// default code page against ascending bounds.
    /// </summary>
    class GetPy
    {

        public static string GetPYChar(string c)
        {
            try
            {
                // A one-byte or empty result makes the array index throw, and the catch turns that
                // into a space.
                byte[] array = Encoding.Default.GetBytes(c);
                // Bytes are joined high byte first. For example, bytes 176 and 161 give
                // 176*256+161 = 45217.
                int i = array[0] * 256 + array[1];
                if (i == 58341) return ("m");
                // The bounds must stay in ascending order because the first match wins. Any code
                // below the first Chinese character (45217) or at or above the last bound gives
                // "*".
                if (i < 45217) return ("*");
                if (i < 45253) return ("a");
                if (i < 45761) return ("b");
                if (i < 46318) return ("c");
                if (i < 46826) return ("d");
                if (i < 47010) return ("e");
                if (i < 47297) return ("f");
                if (i < 47614) return ("g");
                if (i < 48119) return ("h");
                if (i < 49062) return ("j");
                if (i < 49324) return ("k");
                if (i < 49896) return ("l");
                if (i < 50371) return ("m");
                if (i < 50614) return ("n");
                if (i < 50622) return ("o");
                if (i < 50906) return ("p");
                if (i < 51387) return ("q");
                if (i < 51446) return ("r");
                if (i < 52218) return ("s");
                if (i < 52698) return ("t");
                if (i < 52980) return ("w");
                if (i < 53689) return ("x");
                if (i < 54481) return ("y");
                if (i < 55290) return ("z");
                return ("*");
            }
            catch
            {
                // Null, empty and single-byte input all end here.
                return (" ");
            }
        }

        /// <summary>
        /// Builds a search key of initials. Printable ASCII from 33 to 126 is kept as typed. Space
        /// (32) and everything else go through GetPYChar, so a space stays a space. A null string
        /// throws.
        /// </summary>
        public static string GetPYString(string str)
        {
            string tempStr = "";

            for (int i = 0; i < str.Length; i++)
            {
                char ch = str[i];
                if (ch >= 33 && ch <= 126)//字母和符号原样保留 
                {
                    tempStr += ch.ToString();
                }
                else//累加拼音声母
                {
                    tempStr += GetPYChar(ch.ToString());
                }
            }
            return tempStr;
        }
    }
}

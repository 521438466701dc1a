/*
 * Holds application-wide state as statics. The user name, company, shop and logo bytes raise
 * OnMyValueChanged from their setters only when the value actually changes. Settings from
 * config.ini are read once when the type initializes: page size, SMS credentials and notification
 * switches kept as "true"/"false" strings. It also holds the shared SqlHelp instance, helpers for
 * combo lookup and numeric checks, and a user32 scroll-bar call with its constants.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using 会员管理系统.Class;

namespace 会员管理系统
{
    class global
    {
        [DllImport("user32.dll")]
        public static extern int ShowScrollBar(IntPtr hWnd, int iBar, int bShow);

        public const int SB_HORZ = 0;
        public const int SB_VERT = 1;
        public const int SB_CTL = 2;
        public const int SB_BOTH = 3;

        public delegate void MyValueChanged(EventArgs e);

        /// <summary>
        /// 判断combox有没有指定的内容
        /// </summary>
        /// <param name="combo"></param>
        /// <param name="combox_text"></param>
        /// <returns></returns>
        public static int get_combo_index(ComboBox combo, string combox_text)
        {
            // When no item matches it returns 0, the same as a match on the first item; an empty
            // combo also gives 0.
            for (int i = 0; i < combo.Items.Count; i++)
            {
                if (combo.Items[i].ToString() == combox_text)
                {
                    return i;
                }
            }
            return 0;
        }

        private static string static_ComPany;
        /// <summary>
        /// 公司内容
        /// </summary>
        public static string Static_ComPany
        {
            get { return static_ComPany; }
            set
            {
                if (static_ComPany != value)
                {
                    static_ComPany = value;
                    // The event is raised with a null argument, so handlers must not read e.
                    WhenMyValueChange();
                }
            }
        }

        /// <summary>
        /// This starts as "" rather than null, and addLog reads it for the operator column.
        /// </summary>
        private static string static_UserName = "";
        /// <summary>
        /// 用户名
        /// </summary>
        public static string Static_UserName
        {
            get { return static_UserName; }
            set
            {
                if (static_UserName != value)
                {
                    static_UserName = value;
                    WhenMyValueChange();
                }
            }
        }

        private static string static_DianPu = "";
        /// <summary>
        /// 店铺
        /// </summary>
        public static string Static_DianPu
        {
            get { return static_DianPu; }
            set
            {
                if (static_DianPu != value)
                {
                    static_DianPu = value;
                    WhenMyValueChange();
                }
            }
        }

        public static string product_danwei = "个,包,份,瓶,箱,盒,袋,斤,块,条,次,支,双,片,套,把,板,对,单粒,杯,件,筒,罐,只,提,粒,单片装,张,枚,台,组,排";

        public static string static_serverPath;
        private static byte[] imageLogoArray;
        public static byte[] ImageLogoArray
        {
            get { return imageLogoArray; }
            set
            {
                // The arrays are compared by reference, so only assigning a different array object
                // raises the event; changing bytes inside the current array does not.
                if (imageLogoArray != value)
                {
                    imageLogoArray = value;
                    WhenMyValueChange();
                }
            }
        }

        //page
        public static int pageCount = int.Parse(SetIni.ReadString("page", "pagecount", "25"));

        public static int static_userid = 0;

        //短信模块开通与否
        public static string static_message_user = SetIni.ReadString("message", "message_user", "");
        public static string static_message_pass = SetIni.ReadString("message", "message_pass", "");
        public static string static_message_kaika = SetIni.ReadString("messageinfo", "message_kaika", "false"); //会员开卡成功后提醒
        public static string static_message_chongzhi = SetIni.ReadString("messageinfo", "message_chongzhi", "false");//会员充值成功后提醒
        public static string static_message_jifen = SetIni.ReadString("messageinfo", "message_jifen", "false");//会员改变积分后提醒 
        public static string static_message_xiaofei = SetIni.ReadString("messageinfo", "message_xiaofei", "false");//会员消费成功后提醒
        public static string static_message_dongjie = SetIni.ReadString("messageinfo", "message_dongjie", "false");//会员冻结成功后提醒
        public static string static_message_jiedong = SetIni.ReadString("messageinfo", "message_jiedong", "false");//会员解冻成功后提醒

        public static SetPerMission.perMission static_perMisson = new SetPerMission.perMission();//保存用户权限

        /// <summary>
        /// Created during type initialization, so this shared instance keeps the serverip read at
        /// that moment.
        /// </summary>
        public static SqlHelp sqlhelp = new SqlHelp();


        //改变静态变量的值时触发的方法
        public static event MyValueChanged OnMyValueChanged;
        public static object locker = new object();
        private static void WhenMyValueChange()
        {
            if (OnMyValueChanged != null)
            {
                OnMyValueChanged(null);
            }
        }
        private static void afterMyValueChanged(EventArgs e)
        {

        }

        /// <summary>
        /// 判断是否为数字
        /// </summary>
        /// <param name="oText"></param>
        /// <returns></returns>
        public static bool IsNumeric(string oText)
        {
            try
            {
                // The conversion uses the current culture. A null string converts to 0 and returns
                // true, "" throws and returns false, and "1e3" returns true.
                double number = Convert.ToDouble(oText);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}

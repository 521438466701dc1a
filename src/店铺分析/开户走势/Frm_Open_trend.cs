using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.店铺分析.开户走势
{
    public partial class Frm_Open_trend : MetroForm
    {
        public Frm_Open_trend()
        {
        }

        public Frm_Open_trend(string mode)
        {
        }
    }
}

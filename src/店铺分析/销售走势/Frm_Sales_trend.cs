using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.店铺分析.销售走势
{
    public partial class Frm_Sales_trend : MetroForm
    {
        public Frm_Sales_trend()
        {
        }
    }
}

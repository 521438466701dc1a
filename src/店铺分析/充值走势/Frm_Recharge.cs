using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.店铺分析.充值走势
{
    public partial class Frm_Recharge : MetroForm
    {
        public Frm_Recharge()
        {
        }
    }
}

using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.报表查询.提成明细
{
    public partial class Frm_Percentage_Mingxi : MetroForm
    {
        public Frm_Percentage_Mingxi()
        {
        }
    }
}

using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.日常业务.快速扣费
{
    public partial class Frm_Quick_deduction : MetroForm
    {
        public Frm_Quick_deduction()
        {
        }
    }
}

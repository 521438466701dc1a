using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.系统设置.打印设置
{
    public partial class Frm_print : MetroForm
    {
        public Frm_print()
        {
        }
    }
}

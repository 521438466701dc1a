using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.系统设置.员工管理
{
    public partial class Frm_staff : MetroForm
    {
        public Frm_staff()
        {
        }
    }
}

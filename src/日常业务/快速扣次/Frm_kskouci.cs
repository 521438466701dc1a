using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.日常业务.快速扣次
{
    public partial class Frm_kskouci : MetroForm
    {
        public Frm_kskouci()
        {
        }
    }
}

using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.关于帮助.关于我们
{
    public partial class Frm_Inmo_Abont : MetroForm
    {
        public Frm_Inmo_Abont()
        {
        }
    }
}

using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统
{
    public partial class Frm_xtsz : MetroForm
    {
        public Frm_xtsz()
        {
        }

        public Frm_xtsz(int tab)
        {
        }
    }
}

using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.申办会籍
{
    public partial class Frm_ka_kaitong : MetroForm
    {
        public Frm_ka_kaitong()
        {
        }

        public Frm_ka_kaitong(string mode, System.Data.DataSet data)
        {
        }
    }
}

using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统
{
    public partial class Frm_ChangePass : MetroForm
    {
        public Frm_ChangePass()
        {
        }
    }
}

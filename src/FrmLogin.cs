using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统
{
    public partial class FrmLogin : MetroForm
    {
        public FrmLogin(FrmMain fm)
        {
        }
    }
}

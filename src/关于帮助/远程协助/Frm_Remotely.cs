using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.关于帮助.远程协助
{
    public partial class Frm_Remotely : MetroForm
    {
        public Frm_Remotely()
        {
        }
    }
}

using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.关于帮助.操作日志
{
    public partial class Frm_do_log : MetroForm
    {
        public Frm_do_log()
        {
        }
    }
}

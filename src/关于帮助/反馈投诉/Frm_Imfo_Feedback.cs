using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.关于帮助.反馈投诉
{
    public partial class Frm_Imfo_Feedback : MetroForm
    {
        public Frm_Imfo_Feedback()
        {
        }
    }
}

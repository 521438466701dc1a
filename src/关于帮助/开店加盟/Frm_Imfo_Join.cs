using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.关于帮助.开店加盟
{
    public partial class Frm_Imfo_Join : MetroForm
    {
        public Frm_Imfo_Join()
        {
        }
    }
}

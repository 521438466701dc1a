using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.会员管理.会员列表
{
    public partial class Frm_huiyuan_manage : MetroForm
    {
        public Frm_huiyuan_manage()
        {
        }

        public Frm_huiyuan_manage(string mode)
        {
        }
    }
}

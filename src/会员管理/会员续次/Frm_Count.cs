using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.会员管理.会员续次
{
    public partial class Frm_Count : MetroForm
    {
        public Frm_Count()
        {
        }
    }
}

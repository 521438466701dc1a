using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.报表查询.充值消费汇总
{
    public partial class Frm_CzXf : MetroForm
    {
        public Frm_CzXf()
        {
        }
    }
}

using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.报表查询.日报月报
{
    public partial class Frm_Daily_newspaper : MetroForm
    {
        public Frm_Daily_newspaper()
        {
        }
    }
}

using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.营销管理.积分兑换记录
{
    public partial class Frm_Redeem_recording : MetroForm
    {
        public Frm_Redeem_recording()
        {
        }
    }
}

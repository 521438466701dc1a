using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.营销管理.修改积分
{
    public partial class Frm_Modify_points : MetroForm
    {
        public Frm_Modify_points(string kahao, string name, double jifen, string tradePass, System.Data.DataRow row)
        {
        }
    }
}

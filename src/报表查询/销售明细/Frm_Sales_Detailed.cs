using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.报表查询.销售明细
{
    public partial class Frm_Sales_Detailed : MetroForm
    {
        public Frm_Sales_Detailed()
        {
        }
    }
}

using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.报表查询.销售单据
{
    public partial class Frm_Sales_Bills : MetroForm
    {
        public Frm_Sales_Bills(string mode, string bill)
        {
        }
    }
}

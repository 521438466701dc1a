using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统
{
    public partial class Frm_Product_Stock : MetroForm
    {
        public Frm_Product_Stock()
        {
        }

        public Frm_Product_Stock(string mode)
        {
        }
    }
}

using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统
{
    public partial class Frm_product_allocation : MetroForm
    {
        public Frm_product_allocation()
        {
        }
    }
}

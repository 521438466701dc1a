using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统
{
    public partial class Frm_Product_OutHouse : MetroForm
    {
        public Frm_Product_OutHouse()
        {
        }
    }
}

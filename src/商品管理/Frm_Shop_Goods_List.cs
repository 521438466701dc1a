using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统
{
    public partial class Frm_Shop_Goods_List : MetroForm
    {
        public Frm_Shop_Goods_List(string mode)
        {
        }
    }
}

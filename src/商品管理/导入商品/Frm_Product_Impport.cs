using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.商品管理.导入商品
{
    public partial class Frm_Product_Impport : MetroForm
    {
        public Frm_Product_Impport()
        {
        }
    }
}

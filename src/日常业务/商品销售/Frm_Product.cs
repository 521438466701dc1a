using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.日常业务
{
    public partial class Frm_Product : MetroForm
    {
        public Frm_Product()
        {
        }
    }
}

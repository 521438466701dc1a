using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.日常业务.非营业收支
{
    public partial class Frm_Non_business : MetroForm
    {
        public Frm_Non_business()
        {
        }
    }
}

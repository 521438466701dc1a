using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.关于帮助.联系客服
{
    public partial class Frm_Info_service : MetroForm
    {
        public Frm_Info_service()
        {
        }
    }
}

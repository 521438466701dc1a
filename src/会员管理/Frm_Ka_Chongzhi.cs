using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.会员管理
{
    public partial class Frm_Ka_Chongzhi : MetroForm
    {
        public Frm_Ka_Chongzhi(System.Data.DataSet data)
        {
        }
    }
}

using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.系统设置.删除数据
{
    public partial class Frm_Check_pass : MetroForm
    {
        public Frm_Check_pass()
        {
        }

        public string getPassword() { return ""; }
    }
}

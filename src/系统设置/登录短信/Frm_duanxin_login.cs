using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.系统设置.登录短信
{
    public partial class Frm_duanxin_login : MetroForm
    {
        public Frm_duanxin_login()
        {
        }
    }
}

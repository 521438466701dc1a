using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.会员管理
{
    public partial class Frm_Edit_From_Ka : MetroForm
    {
        public Frm_Edit_From_Ka()
        {
        }

        public Frm_Edit_From_Ka(string title, string prompt)
        {
        }

        public string GetKa() { return ""; }
    }
}

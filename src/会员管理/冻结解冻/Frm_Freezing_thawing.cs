using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.会员管理.冻结解冻
{
    public partial class Frm_Freezing_thawing : MetroForm
    {
        public Frm_Freezing_thawing(string mode, System.Data.DataSet data)
        {
        }
    }
}

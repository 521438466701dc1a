using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.FormMain
{
    public partial class FrmBj : MetroForm
    {
        public FrmBj(FrmMain fm)
        {
        }
    }
}

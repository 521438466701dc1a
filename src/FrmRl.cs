using System;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统
{
    public partial class FrmRl : MetroForm
    {
        internal readonly MonthCalendar calendar = new MonthCalendar { Location = new System.Drawing.Point(10, 10), TodayDate = DateTime.Today, MaxSelectionCount = 1 };

        public FrmRl()
        {
            Text = "日历";
            Resizable = false;
            MaximizeBox = MinimizeBox = false;
            calendar.SetDate(DateTime.Today);
            Controls.Add(calendar);
            ClientSize = calendar.Size + new System.Drawing.Size(20, 20);
        }
    }
}

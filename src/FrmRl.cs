using System;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统
{
    public partial class FrmRl : MetroForm
    {
        // No day grid is drawn at the default 8.25pt font, so the calendar gets a larger one.
        internal readonly MonthCalendar calendar = new MonthCalendar { Location = new Point(10, 10), Font = new Font(FontFamily.GenericSansSerif, 12f), MaxSelectionCount = 1 };

        public FrmRl()
        {
            Text = "日历";
            Resizable = false;
            MaximizeBox = MinimizeBox = false;
            calendar.SetDate(DateTime.Today);
            Controls.Add(calendar);
            ClientSize = calendar.Size + new Size(20, 20);
        }
    }
}

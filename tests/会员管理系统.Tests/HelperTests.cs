/*
 * Tests the small helpers of 会员管理系统.Class: INI reading and writing, Chinese initials, date-range
 * presets, the list-view column helper and the dongle check. No database reset is needed, and the
 * constructor only asserts that TestEnv.Dir is set.
 */
using System;
using System.Windows.Forms;
using 会员管理系统.Class;
using Xunit;

namespace 会员管理系统.Tests
{
    public class HelperTests
    {
        public HelperTests()
        {
            Assert.NotNull(TestEnv.Dir);
        }

        [Fact]
        public void SetIni_WritesAndReadsBack_ChineseValues_Defaults_AndPointsKeys()
        {
            SetIni.WriteString("background", "image", "星空.jpg");
            Assert.Equal("星空.jpg", SetIni.ReadString("background", "image", "默认.jpg"));
            // A missing key and a missing section both return the default passed in.
            Assert.Equal("默认.jpg", SetIni.ReadString("background", "missing", "默认.jpg"));
            Assert.Equal("默认.jpg", SetIni.ReadString("no_section", "image", "默认.jpg"));

            SetIni.WriteString("jifeng", "jifengbili", "2");
            SetIni.WriteString("jifeng", "jifeng_kaihu", true.ToString());
            // Rewriting a key replaces its value instead of adding a second entry, and other keys
            // and sections stay intact.
            SetIni.WriteString("jifeng", "jifengbili", "3");
            Assert.Equal("3", SetIni.ReadString("jifeng", "jifengbili", "1"));
            Assert.Equal("True", SetIni.ReadString("jifeng", "jifeng_kaihu", "false"));
            Assert.Equal("星空.jpg", SetIni.ReadString("background", "image", "默认.jpg"));
        }

        [Fact]
        public void GetPy_GivesInitialsOfChinese_AndKeepsAscii()
        {
            Assert.Equal("kl", GetPy.GetPYString("可乐"));
            // Latin letters and digits pass through unchanged, while each Chinese character
            // becomes its lowercase initial.
            Assert.Equal("A4zz", GetPy.GetPYString("A4纸张"));
            Assert.Equal("abc-1", GetPy.GetPYString("abc-1"));
        }

        static (DateTime, DateTime) Preset(int index)
        {
            var combo = new ComboBox();
            // The constructor works from SelectedIndex, so the combo only needs 14 items for every
            // preset index to be selectable; their texts do not matter.
            for (int i = 0; i < 14; i++) combo.Items.Add(i.ToString());
            combo.SelectedIndex = index;
            TextBox from = new TextBox(), to = new TextBox();
            // The constructor fills both text boxes as a side effect, so the object itself is not
            // kept.
            new SetTimeFromComboxSelindex(combo, from, to);
            return (DateTime.Parse(from.Text), DateTime.Parse(to.Text));
        }

        [Fact]
        public void SetTimeFromComboxSelindex_WeekQuarterAndMonthPresets()
        {
            var today = DateTime.Today;
            // Preset 3 is expected to be this week from Monday, ending exclusively seven days
            // later.
            var (weekFrom, weekTo) = Preset(3);
            Assert.Equal(DayOfWeek.Monday, weekFrom.DayOfWeek);
            Assert.True(weekFrom <= today && today < weekTo);
            Assert.Equal(weekFrom.AddDays(7), weekTo);

            // Preset 7 is the current quarter, starting on the 1st of month 1, 4, 7 or 10; preset
            // 8 below is the previous quarter, ending where this one starts.
            var (quarterFrom, quarterTo) = Preset(7);
            Assert.Equal(1, quarterFrom.Day);
            Assert.Equal(0, (quarterFrom.Month - 1) % 3);
            Assert.Equal(quarterFrom.AddMonths(3), quarterTo);
            Assert.True(quarterFrom <= today && today < quarterTo);

            var (lastQuarterFrom, lastQuarterTo) = Preset(8);
            Assert.Equal(quarterFrom, lastQuarterTo);
            Assert.Equal(quarterFrom.AddMonths(-3), lastQuarterFrom);

            var (monthFrom, monthTo) = Preset(5);
            Assert.Equal(new DateTime(today.Year, today.Month, 1), monthFrom);
            Assert.Equal(monthFrom.AddMonths(1), monthTo);
        }

        [Fact]
        public void ListView_NarrowsSecondColumn_OnceRowsFillTheHeight()
        {
            // At height 330 nine rows fit; the tenth overflows and the helper narrows the second
            // column from 120 to 104, 16 less.
            var lv = new ListView { Height = 330, View = View.Details };
            new ListView_Cs("ID", 50, HorizontalAlignment.Center, lv);
            new ListView_Cs("名称", 120, HorizontalAlignment.Center, lv);
            for (int i = 0; i < 9; i++) ListView_Cs.ListViewAddItems(lv, i.ToString(), "x");
            Assert.Equal(120, lv.Columns[1].Width);
            ListView_Cs.ListViewAddItems(lv, "9", "x");
            Assert.Equal(104, lv.Columns[1].Width);
            Assert.Equal("x", lv.Items[9].SubItems[1].Text);
        }

        [Fact]
        public void SoftDog_RefusesWithoutTheDongle()
        {
            // No dongle is attached in the test environment, so the check must return false.
            Assert.False(SoftDog.getSoftDog());
        }
    }
}

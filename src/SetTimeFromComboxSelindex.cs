/*
 * Fills two text boxes with a start and an end time, both formatted "yyyy-MM-dd 00:00:00", for the
 * period chosen by the combo box index 0 to 13. The end is the midnight that follows the range, so
 * a query can treat it as exclusive. The format writes the time as literal zeros, so only the date
 * of each computed DateTime matters. Weeks run Monday to Sunday, and any index outside 0 to 13
 * leaves both boxes unchanged.
 */
using System;
using System.Windows.Forms;

namespace 会员管理系统
{
    class SetTimeFromComboxSelindex
    {
        public SetTimeFromComboxSelindex(ComboBox comboBox1,TextBox txt_query_timebefore, TextBox txt_query_timeend)
        {


            // Converting to UTC and back gives local time again. Sunday is mapped to 7 so that
            // Monday is 1 and Sunday is 7.
            DateTime dt_nowtime_utc = DateTime.Now.ToUniversalTime(), dt_nowtime_local = dt_nowtime_utc.ToLocalTime();//当前系统时间(包括时区)
            int num_dayofweek = 0;
            if (dt_nowtime_local.DayOfWeek == DayOfWeek.Sunday)
            {
                num_dayofweek = 7;
            }
            else
            {
                num_dayofweek = (int)dt_nowtime_local.DayOfWeek;
            }
            DateTime _dt;
            switch (comboBox1.SelectedIndex)
            {
                case 0://今天
                    txt_query_timebefore.Text = DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
                    txt_query_timeend.Text = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 00:00:00");
                    break;
                case 1://昨天
                    txt_query_timebefore.Text = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd 00:00:00");
                    txt_query_timeend.Text = DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
                    break;
                case 2://前天
                    txt_query_timebefore.Text = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd 00:00:00");
                    txt_query_timeend.Text = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd 00:00:00");
                    break;
                case 3://本周
                   
                    // On a Wednesday num_dayofweek is 3, so the start is today minus 2, which is
                    // Monday, and the end is today plus 5, which is the next Monday.
                    txt_query_timebefore.Text = dt_nowtime_local.AddDays(-num_dayofweek + 1).ToString("yyyy-MM-dd 00:00:00");
                    txt_query_timeend.Text = dt_nowtime_local.AddDays(7 - num_dayofweek + 1).ToString("yyyy-MM-dd 00:00:00");
                    break;
                case 4://上周
                  
                    txt_query_timebefore.Text = dt_nowtime_local.AddDays(-num_dayofweek + 1 - 7).ToString("yyyy-MM-dd 00:00:00");
                    txt_query_timeend.Text = dt_nowtime_local.AddDays(7 - num_dayofweek + 1 - 7).ToString("yyyy-MM-dd 00:00:00");
                    break;
                case 5://这个月
                   
                    // Subtracting Day and adding 1 lands on the 1st. For the end, AddMonths(1) on
                    // Jan 31 clamps to Feb 28 or 29, and the same step then gives Feb 1.
                    txt_query_timebefore.Text = dt_nowtime_local.AddDays(-dt_nowtime_local.Day + 1).ToString("yyyy-MM-dd 00:00:00");
                    txt_query_timeend.Text = dt_nowtime_local.AddMonths(1).AddDays(-dt_nowtime_local.AddMonths(1).Day + 1).ToString("yyyy-MM-dd 00:00:00");
                    break;
                case 6://上个月
                    
                    // On Mar 31 the start goes to Feb 28 or 29 and then to Feb 1, and the end is
                    // Mar 1.
                    txt_query_timebefore.Text = dt_nowtime_local.AddMonths(-1).AddDays(-dt_nowtime_local.AddMonths(-1).Day + 1).ToString("yyyy-MM-dd 00:00:00");
                    txt_query_timeend.Text = dt_nowtime_local.AddDays(-dt_nowtime_local.Day + 1).ToString("yyyy-MM-dd 00:00:00");
                    break;
                case 7://这季度
                    // (Month-1)%3 is the number of months since the quarter began. In May it is 1,
                    // so the start is April 1. The end moves 3-1-1=1 month to June, then one more
                    // month to the 1st, giving July 1.
                    _dt = (dt_nowtime_local.AddMonths(0-(dt_nowtime_local.Month - 1) % 3));
                    txt_query_timebefore.Text = _dt.AddDays(-_dt.Day + 1).ToString("yyyy-MM-dd 00:00:00");
                    _dt = dt_nowtime_local.AddMonths(3 - (dt_nowtime_local.Month - 1) % 3 - 1);
                    txt_query_timeend.Text = _dt.AddMonths(1).AddDays(-_dt.AddMonths(1).Day + 1).ToString("yyyy-MM-dd 00:00:00");
                    break;
                case 8://上季度
                    // In May, -3-1=-4 reaches January, so the start is Jan 1. The end moves
                    // 0-1-1=-2 months to March and then to April 1.
                    _dt = dt_nowtime_local.AddMonths(-3-(dt_nowtime_local.Month - 1) % 3);
                    txt_query_timebefore.Text = _dt.AddDays(-_dt.Day + 1).ToString("yyyy-MM-dd 00:00:00");
                    _dt = dt_nowtime_local.AddMonths(0 - (dt_nowtime_local.Month - 1) % 3 - 1);
                    txt_query_timeend.Text = _dt.AddMonths(1).AddDays(-_dt.AddMonths(1).Day + 1).ToString("yyyy-MM-dd 00:00:00");
                    break;
                case 9://今年
                    
                    // Going back DayOfYear-1 days lands on Jan 1. The end is Jan 1 of the next
                    // year.
                    txt_query_timebefore.Text = dt_nowtime_local.AddDays(-dt_nowtime_local.DayOfYear + 1).ToString("yyyy-MM-dd 00:00:00");
                    txt_query_timeend.Text = dt_nowtime_local.AddYears(1).AddDays(-dt_nowtime_local.AddYears(1).DayOfYear + 1).ToString("yyyy-MM-dd 00:00:00");
                    break;
                case 10://去年
                  
                    // Both bounds of the current year are moved back one year, so the range runs
                    // from last Jan 1 to this Jan 1.
                    txt_query_timebefore.Text = dt_nowtime_local.AddDays(-dt_nowtime_local.DayOfYear + 1).AddYears(-1).ToString("yyyy-MM-dd 00:00:00");
                    txt_query_timeend.Text = dt_nowtime_local.AddYears(1).AddDays(-dt_nowtime_local.AddYears(1).DayOfYear + 1).AddYears(-1).ToString("yyyy-MM-dd 00:00:00");
                    break;
                case 11://最近7天
                    // This spans 8 calendar days, today minus 7 through the end of today.
                    txt_query_timebefore.Text = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd 00:00:00");
                    txt_query_timeend.Text = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 00:00:00");
                    break;
                case 12://最近30天
                    // This is one calendar month back, not exactly 30 days, so Mar 31 starts at
                    // Feb 28 or 29.
                    txt_query_timebefore.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd 00:00:00");
                    txt_query_timeend.Text = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 00:00:00");
                    break;
                case 13://最近365天
                    txt_query_timebefore.Text = DateTime.Now.AddYears(-1).ToString("yyyy-MM-dd 00:00:00");
                    txt_query_timeend.Text = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 00:00:00");
                    break;

            }
        }
    }
}

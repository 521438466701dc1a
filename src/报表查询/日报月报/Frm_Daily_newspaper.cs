/*
 * Builds a daily or monthly income table. Each t_pos_outin row in the range whose type is in types
 * is bucketed by its date text. It is then added to that type's column and to the 合计 column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace 会员管理系统.报表查询.日报月报
{
    public partial class Frm_Daily_newspaper : Frm_Report
    {
        static readonly string[] types = { "开户收费", "充值收费", "购物消费", "会员充次", "日常收支", "快速消费", "退款退货" };
        internal ComboBox cmb_mode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 70 };

        public Frm_Daily_newspaper() : base("日报月报", new[] { "日期" }.Concat(types).Concat(new[] { "合计" }).ToArray())
        {
            cmb_mode.Items.AddRange(new object[] { "按日", "按月" });
            cmb_mode.SelectedIndex = 0;
            Tool(cmb_mode);
        }

        /// <summary>Income by type as FrmMain.getTodayMoney sums it: n_pay_shiji, less n_pay_card for what the card paid.</summary>
        protected override void Fill()
        {
            var days = new SortedDictionary<string, object[]>();
            foreach (DataRow r in Rows("select " + Day("t_time") + ",c_change_type,n_pay_shiji,n_pay_card from t_pos_outin where t_time>=@from and t_time<@to").Rows)
            {
                int i = Array.IndexOf(types, r[1].ToString()) + 1;
                if (i == 0) continue;
                // The day text is yyyy-MM-dd, so keeping 10 characters buckets by day and keeping
                // 7 buckets by month.
                string k = r[0].ToString().Substring(0, cmb_mode.SelectedIndex == 0 ? 10 : 7);
                object[] d;
                if (!days.TryGetValue(k, out d)) days[k] = d = new object[] { k, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m };
                // i is the types index plus one, and the card part is subtracted except for 1, 2
                // and 5 (开户收费, 充值收费, 日常收支); e.g. a 购物消费 of 100 with 60 by card adds 40.
                decimal m = Num(r[2]) - (i > 2 && i != 5 ? Num(r[3]) : 0);
                d[i] = (decimal)d[i] + m;
                d[8] = (decimal)d[8] + m;
            }
            // SortedDictionary keeps the periods in text order, which is date order for this
            // format; all eight amount columns are totalled.
            Show(days.Values, 1, 2, 3, 4, 5, 6, 7, 8);
        }
    }
}

/*
 * Fills t_pos_outin with Moves and t_set_product_outin with Sales, then opens a report through a
 * page function and compares its list rows, read as text, with expected totals. Open sets the
 * dates, runs the query, captures every cell and closes the form, and no message box may appear.
 * Rows at Before and After must never reach a figure.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using 会员管理系统.报表查询;

namespace 会员管理系统.Tests
{
    /// <summary>Each report opened from the page over 2024-03-01 to 2024-03-03, with rows just outside the range.</summary>
    public class ReportTests
    {
        /// <summary>
        /// In1 and In2 fall inside; Before is the last second before the from-date and After is
        /// midnight of the to-date, which every report here leaves out.
        /// </summary>
        const string In1 = "2024-03-01 08:00:00", In2 = "2024-03-02 23:59:59", Before = "2024-02-29 23:59:59", After = "2024-03-03 00:00:00";

        public ReportTests()
        {
            TestEnv.Reset();
        }

        /// <summary>
        /// Returns the list rows as shown, each an array of cell texts; range false keeps the
        /// form's own dates, and set changes other fields before the query.
        /// </summary>
        static string[][] Open<T>(string fn, Action<T> set = null, bool range = true) where T : Frm_Report
        {
            string[][] rows = null;
            using (var main = new FrmMain(null))
            using (var ui = new Ui())
            {
                ui.On<T>(f =>
                {
                    if (range) { f.txt_from.Text = "2024-03-01"; f.txt_to.Text = "2024-03-03"; }
                    set?.Invoke(f);
                    f.btn_query.PerformClick();
                    rows = f.lv.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
                    f.Close();
                });
                ui.Run(() => main.Call(fn));
                Assert.Empty(ui.Messages);
            }
            return rows;
        }

        static void Pos(string type, string card, decimal shiji, decimal byCard, string time)
        {
            // Values are interpolated into the SQL, so type and card must hold no quotes; the
            // member name is 名 plus the card.
            global.sqlhelp.update($"insert into t_pos_outin (cardNo,c_name,c_change_type,n_pay_card,n_pay_shiji,t_time) values('{card}','名{card}','{type}',{byCard},{shiji},'{time}')");
        }

        static void Moves()
        {
            Pos("开户收费", "A", 100, 0, In1);
            Pos("充值收费", "A", 50, 0, In2);
            Pos("购物消费", "A", 80, 30, In2);
            Pos("快速消费", "B", 20, 0, In1);
            Pos("充值收费", "B", 200, 0, In1);
            Pos("日常收支", "", -15, 0, In2);
            // A refund of 10, with 4 of it returned to the card.
            Pos("退款退货", "A", -10, -4, In2);
            Pos("积分兑换", "A", 0, 0, In2);
            // Large amounts outside the range would show plainly in any total they leaked into.
            Pos("充值收费", "A", 1000, 0, Before);
            Pos("开户收费", "B", 1000, 0, After);
        }

        static void Sell(string type, string code, decimal qty, decimal price, string staff, string time, int points = 0)
        {
            // The sale number is D plus characters 8 and 9 of the time, its day of the month, so
            // each day forms one sale.
            global.sqlhelp.update($"insert into t_set_product_outin (编号,名称,单位,出库数量,出库价格,操作类型,员工,会员卡号,销售单号,兑换消耗积分,操作人,店名,操作时间) values('{code}','品{code}','个',{qty},{price},'{type}','{staff}','A','D{time.Substring(8, 2)}',{points},'admin','您的公司','{time}')");
        }

        static void Sales()
        {
            Sell("商品销售", "1", 2, 5.5m, "张三", In1);
            Sell("商品销售", "1", 1, 5.5m, "李四", In2);
            Sell("商品销售", "2", 3, 10, "张三", In2);
            // Four of good 1 exchanged for 40 points, with no staff member.
            Sell("积分兑换礼物", "1", 4, 5.5m, "", In2, 40);
            Sell("商品销售", "2", 9, 10, "张三", Before);
            Sell("商品销售", "2", 9, 10, "李四", After);
        }

        [Fact]
        public void RechargeAndSpendingPerMember()
        {
            Moves();
            var r = Open<报表查询.充值消费汇总.Frm_CzXf>("czxfhz");
            // A: recharge 50 plus opening 100 = 150 in, 80 spent; B: recharge 200 and a quick sale
            // of 20.
            Assert.Equal(new[] { "A", "名A", "150.00", "80.00" }, r[0]);
            Assert.Equal(new[] { "B", "名B", "200.00", "20.00" }, r[1]);
            Assert.Equal(new[] { "合计", "", "350.00", "100.00" }, r[2]);
        }

        [Fact]
        public void IncomeByTypePerDayAndPerMonth()
        {
            Moves();
            var r = Open<报表查询.日报月报.Frm_Daily_newspaper>("rbyb");
            // 03-01: 100 + 200 + 20 = 320; 03-02: 50 recharge, 80 paid less 30 from the card = 50,
            // -15, and the refund -10 less its card part -4 = -6, giving 79; the total row holds
            // 320 + 79 = 399.
            Assert.Equal(new[] { "2024-03-01", "100.00", "200.00", "0.00", "0.00", "0.00", "20.00", "0.00", "320.00" }, r[0]);
            Assert.Equal(new[] { "2024-03-02", "0.00", "50.00", "50.00", "0.00", "-15.00", "0.00", "-6.00", "79.00" }, r[1]);
            Assert.Equal("399.00", r[2][8]);
            r = Open<报表查询.日报月报.Frm_Daily_newspaper>("rbyb", f => f.cmb_mode.SelectedIndex = 1);
            // Monthly mode merges both days into one 2024-03 row.
            Assert.Equal(new[] { "2024-03", "100.00", "250.00", "50.00", "0.00", "-15.00", "20.00", "-6.00", "399.00" }, r[0]);
        }

        [Fact]
        public void SalesPerGood()
        {
            Sales();
            var r = Open<报表查询.销售汇总.Frm_Sales_Summary>("xszl");
            // Good 2 sold 3 × 10 = 30; good 1 sold 2 + 1 at 5.50 = 16.50, the exchange not
            // counted.
            Assert.Equal(new[] { "2", "品2", "个", "3.00", "30.00" }, r[0]);
            Assert.Equal(new[] { "1", "品1", "个", "3.00", "16.50" }, r[1]);
            Assert.Equal(new[] { "合计", "", "", "6.00", "46.50" }, r[2]);
        }

        [Fact]
        public void SoldLines()
        {
            Sales();
            var r = Open<报表查询.销售明细.Frm_Sales_Detailed>("xsmx");
            // Three sales lines in range plus the total row; the exchange is not among them.
            Assert.Equal(4, r.Length);
            Assert.Equal(new[] { "D01", "1", "品1", "个", "2.00", "5.50", "11.00", "A", "张三", "admin", "您的公司", In1 }, r[0]);
            Assert.Equal(new[] { "合计", "", "", "", "6.00", "", "46.50" }, r[3].Take(7));
        }

        [Fact]
        public void CommissionAtTheEmployeesRate()
        {
            Sales();
            Sell("商品销售", "2", 1, 10, "王五", In1);
            global.sqlhelp.update("insert into t_set_staff (员工号,姓名,提成比例) values('1','张三','10'),('2','李四','20'),('3','王五','5')");
            var r = Open<报表查询.提成明细.Frm_Percentage_Mingxi>("tcmx");
            // 张三 sold 11 + 30 = 41 at 10% = 4.10, 李四 5.50 at 20% = 1.10, 王五 10 at 5% = 0.50; the
            // total row holds 56.50 and 5.70.
            Assert.Equal(new[] { "41.00", "10.00", "4.10" }, r.Single(x => x[0] == "张三").Skip(1));
            Assert.Equal(new[] { "5.50", "20.00", "1.10" }, r.Single(x => x[0] == "李四").Skip(1));
            Assert.Equal(new[] { "10.00", "5.00", "0.50" }, r.Single(x => x[0] == "王五").Skip(1));
            Assert.Equal(new[] { "合计", "56.50", "", "5.70" }, r[3]);
        }

        [Fact]
        public void GiftsExchangedForPoints()
        {
            Sales();
            global.sqlhelp.update("insert into t_set_kaika (卡号,姓名) values('A','王五')");
            var r = Open<营销管理.积分兑换记录.Frm_Redeem_recording>("jfdhjl");
            // The exchange row, with the member name taken from t_set_kaika by card; the list
            // holds two rows in all.
            Assert.Equal(new[] { "D02", "A", "王五", "1", "品1", "4.00", "40.00", "admin", In2 }, r[0]);
            Assert.Equal(2, r.Length);
        }

        [Fact]
        public void LogRowsInTheRangeMatchingTheSearch()
        {
            foreach (var t in new[] { In1, In2, Before, After })
                global.sqlhelp.update($"insert into sqllog (操作记录,操作结果,操作人,操作时间) values('会员充值{t}','操作成功','admin','{t}')");
            global.sqlhelp.update($"insert into sqllog (操作记录,操作结果,操作人,操作时间) values('商品入库','操作成功','admin','{In1}')");
            var r = Open<关于帮助.操作日志.Frm_do_log>("czrz", f => f.txt_search.Text = "充值");
            // Only entries in range whose record contains 充值, newest first; the 商品入库 entry fails
            // the search.
            Assert.Equal(new[] { "会员充值" + In2, "会员充值" + In1 }, r.Select(x => x[0]));
        }

        [Fact]
        public void SalesPerDay()
        {
            Sales();
            var r = Open<店铺分析.销售走势.Frm_Sales_trend>("xszs");
            // 03-02: 1 × 5.50 + 3 × 10 = 35.50 over four units; the exchange is not counted.
            Assert.Equal(new[] { new[] { "2024-03-01", "2.00", "11.00" }, new[] { "2024-03-02", "4.00", "35.50" }, new[] { "合计", "6.00", "46.50" } }, r);
        }

        [Fact]
        public void RechargesPerDay()
        {
            Moves();
            var r = Open<店铺分析.充值走势.Frm_Recharge>("czzs");
            // Opening charges count with recharges: 100 + 200 on 03-01, 50 on 03-02.
            Assert.Equal(new[] { new[] { "2024-03-01", "2", "300.00" }, new[] { "2024-03-02", "1", "50.00" }, new[] { "合计", "3", "350.00" } }, r);
        }

        [Fact]
        public void MembersOpenedPerDay_AndToday()
        {
            foreach (var t in new[] { In1, In2, In2, Before, After })
                global.sqlhelp.update($"insert into t_set_kaika (卡号,姓名,开卡时间) values('K{t}','某','{t}')");
            // One card opened now and one a day earlier; kkrs, with the form's own dates, must
            // list only today's.
            global.sqlhelp.update("insert into t_set_kaika (卡号,姓名,开卡时间) values('今1','甲',getdate()),('昨1','乙',dateadd(day,-1,getdate()))");
            Assert.Equal(new[] { new[] { "2024-03-01", "1" }, new[] { "2024-03-02", "2" }, new[] { "合计", "3" } }, Open<店铺分析.开户走势.Frm_Open_trend>("khzs"));
            var r = Open<店铺分析.开户走势.Frm_Open_trend>("kkrs", range: false);
            Assert.Equal(new[] { "今1" }, r.Select(x => x[0]));
        }
    }
}

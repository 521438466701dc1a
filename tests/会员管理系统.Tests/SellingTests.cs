/*
 * Drives the sales functions end to end through the main form. Each test reseeds the database,
 * opens one function by its code with main.Call, and lets a Ui instance fill in and close the
 * dialog that opens. It then checks the rows left in t_pos_outin, t_set_kaika, t_set_product_outin
 * and related tables. The constructor seeds one discount card type, one member card, two goods and
 * one staff member, and sets points and print options in the ini file. Every expected amount below
 * follows from those seed values.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using 会员管理系统.营销管理.积分设置;
using 会员管理系统.报表查询.销售单据;
using 会员管理系统.日常业务;
using 会员管理系统.日常业务.快速扣次;
using 会员管理系统.日常业务.快速扣费;
using 会员管理系统.日常业务.非营业收支;
using Xunit;

namespace 会员管理系统.Tests
{
    public class SellingTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own main form and a
        /// freshly seeded database.
        /// </summary>
        readonly FrmMain main;

        public SellingTests()
        {
            TestEnv.Reset();
            // Turns on points for purchases at 2 per unit paid: unless a test changes this, the
            // expected points are the paid amount times 2.
            TestEnv.Ini("jifeng", "jifeng_xiaofei", "True");
            TestEnv.Ini("jifeng", "jifengbili", "2");
            // Printing is off so sales leave no receipts, except in the receipt test, which
            // switches it on.
            TestEnv.Ini("print", "auto_print", "False");
            TestEnv.Ini("print", "printer_name", "");
            TestEnv.Ini("print", "print_count", "1");
            // Discount 80 on this card type is what makes a discountable good priced 10 sell for
            // 8.
            Sql("insert into t_set_HuiYuanLeixing_Setting(会员卡类型,有效期长度,有效期单位,打折比例,积分比例) values('金卡','1','3','80','0')");
            // Card K1 starts with balance 100 and no points; tests reach it by phone number or by
            // card number.
            Sql("insert into t_set_kaika (卡号,卡上编号,姓名,会员类型,手机,有效期至,剩余金额,积分余额,状态,交易密码,店名) values('K1','B1','张三','金卡','13800000001','2099-01-01',100,0,'1','','您的公司')");
            // A01 allows discount and B01 does not, so one sale can show both pricing paths.
            Sql("insert into t_set_shop_list (编号,名称,兑换需要积分,分类,单位,进价,零售价,允许打折,允许积分,名称缩写) values('A01','可乐',0,'默认商品','瓶',2,10,'是','否','kl')");
            Sql("insert into t_set_shop_list (编号,名称,兑换需要积分,分类,单位,进价,零售价,允许打折,允许积分,名称缩写) values('B01','毛巾',0,'默认商品','条',2,5,'否','否','mj')");
            Sql("insert into t_set_staff (员工号,姓名) values('01','小李')");
            main = new FrmMain(null);
        }

        static void Sql(string sql) => global.sqlhelp.update(sql);
        static DataRow Row(string sql) => TestEnv.Query(sql).Rows[0];
        static decimal Dec(string sql) => Convert.ToDecimal(TestEnv.Scalar(sql));

        /// <summary>
        /// Registers the dialog handler first, because Ui only answers forms while its Run is
        /// active; the returned Ui keeps the recorded messages after its timer is disposed.
        /// </summary>
        Ui Run(string func, Action<Ui> on)
        {
            var ui = new Ui();
            on(ui);
            ui.Run(() => main.Call(func));
            ui.Dispose();
            return ui;
        }

        /// <summary>Sells the goods each search text finds (comma separated), trying each card payment in turn, cash the rest.</summary>
        Ui Sell(string card, string finds, params string[] cardPays)
        {
            // Each search text adds the first good the list shows for it; the staff choice at
            // index 1 is the seeded staff row the sales checks expect.
            return Run("spxs", ui => ui.On<Frm_Product>(f =>
            {
                f.txt_ka.Text = card;
                f.FindMember();
                foreach (var s in finds.Split(','))
                {
                    f.txt_find.Text = s;
                    f.Add((DataRow)f.lv_goods.Items[0].Tag);
                }
                f.cmb_staff.SelectedIndex = 1;
                // Each amount is typed into the second pay box and tried, so a refused amount
                // leaves a message and the next one is tried.
                foreach (var p in cardPays) { f.pays[1].Text = p; f.Pay(); }
                f.Close();
            }));
        }

        [Fact]
        public void MemberSale_DiscountsAllowedGoods_PaysByCard_AddsPoints_RefusedBeyondBalance()
        {
            // The sale is 10+10+5 = 25 before discount and 8+8+5 = 21 after. Paying 150 on a card
            // holding 100 is refused; paying 21 succeeds, leaving 100−21 = 79 and earning 21×2 =
            // 42 points.
            var ui = Sell("13800000001", "kl,可乐,mj", "150", "21");
            Assert.Equal("会员卡余额不足", ui.Messages[0]);
            Assert.StartsWith("结算成功", ui.Messages[1]);
            var pos = Row("select * from t_pos_outin");
            Assert.Equal(new object[] { "购物消费", "K1", 25m, 21m, 21m, 0m, 42m },
                new[] { "c_change_type", "cardNo", "n_pay_should", "n_pay_shiji", "n_pay_card", "n_pay_cash", "jifeng" }.Select(c => c.StartsWith("n_") || c == "jifeng" ? (object)Convert.ToDecimal(pos[c]) : pos[c].ToString()));
            Assert.Equal(79m, Dec("select 剩余金额 from t_set_kaika"));
            Assert.Equal(42m, Dec("select 积分余额 from t_set_kaika"));
            // Both searches found A01, so its outgoing row holds quantity 2 at the discounted
            // price 8, tied to the bill number.
            Assert.Equal(2m, Dec("select 出库数量 from t_set_product_outin where 编号='A01' and 出库价格=8 and 员工='小李' and 操作类型='商品销售' and 销售单号='" + pos["n_sale_bill"] + "'"));
        }

        [Fact]
        public void WalkInSale_PaysCash_LowersStock()
        {
            // An empty card text makes a walk-in sale, so 毛巾 is paid as 5 in cash with no card
            // number and no points.
            Assert.StartsWith("结算成功", Sell("", "毛巾", "0").Messages.Single());
            var pos = Row("select * from t_pos_outin");
            Assert.Equal(5m, Convert.ToDecimal(pos["n_pay_cash"]));
            Assert.Equal(0m, Convert.ToDecimal(pos["jifeng"]));
            Assert.Equal("", pos["cardNo"].ToString());
            // No stock was ever booked in, so selling one leaves the stock balance at −1.
            Assert.Equal(-1m, Dec("select sum(isnull(入库数量,0))-sum(isnull(出库数量,0)) from t_set_product_outin where 编号='B01'"));
        }

        /// <summary>
        /// Looks the member up by phone number, then deducts 30 from the card.
        /// </summary>
        Ui QuickCharge() => Run("kskf", ui => ui.On<Frm_Quick_deduction>(f =>
        {
            f.txt_ka.Text = "13800000001";
            f.Find();
            f.txt_money.Text = "30";
            f.Deduct();
            f.Close();
        }));

        [Fact]
        public void QuickCharge_ByPhone_OnlyWithAcceptphone()
        {
            Sql("update t_set_login set acceptphone='0',koufeihave='0'");
            // While phone lookup is off, the phone number is not found, and the deduction that
            // follows is refused for want of a card.
            Assert.Equal(new[] { "信息不存在", "先输入会员卡信息" }, QuickCharge().Messages);
            Sql("update t_set_login set acceptphone='1'");
            // With phone lookup on, 100−30 leaves 70.00, and the 30 earns 30×2 = 60 points.
            Assert.Equal(new[] { "扣费成功，余额:70.00" }, QuickCharge().Messages);
            Assert.Equal(30m, Dec("select n_pay_card from t_pos_outin where c_change_type='快速消费'"));
            Assert.Equal(60m, Dec("select 积分余额 from t_set_kaika"));
        }

        [Fact]
        public void QuickUse_DownToNone_ThenRefused()
        {
            Sql("insert into t_set_cika (卡号,编号,名称,剩余次数) values('K1','S01','洗车',1)");
            var ui = Run("kskc", u => u.On<Frm_kskouci>(f =>
            {
                f.txt_ka.Text = "K1";
                f.Find();
                // The service has one use left: the first use takes it to 0 and the second is
                // refused without writing another row.
                for (int i = 0; i < 2; i++) { f.lv.Items[0].Selected = true; f.Use(); }
                f.Close();
            }));
            Assert.Equal(new[] { "扣次成功", "此服务剩余次数不足" }, ui.Messages);
            Assert.Equal(0m, Dec("select 剩余次数 from t_set_cika"));
            Assert.Equal(1m, Dec("select count(*) from t_set_product_outin where 操作类型='会员扣次' and 会员卡号='K1'"));
        }

        [Fact]
        public void Expense_IsNegativeDailyRow_AndListed()
        {
            int listed = 0;
            Run("fyysz", ui => ui.On<Frm_Non_business>(f =>
            {
                // Choosing the outgoing option stores the 50 as a negative daily amount.
                f.rad_out.Checked = true;
                f.txt_money.Text = "50";
                f.txt_note.Text = "水电";
                f.Save();
                listed = f.lv.Items.Count;
                f.Close();
            }));
            Assert.Equal(1, listed);
            Assert.Equal(-50m, Dec("select n_pay_shiji from t_pos_outin where c_change_type='日常收支' and c_beizhu='水电'"));
        }

        [Fact]
        public void Handover_TotalsOperatorsTakingsToday_AndLogsIt()
        {
            // Only admin's rows from today count. Cash is 40+200−50 = 190 and card is 60;
            // yesterday's 300 and the other operator's 500 are left out. The expected total equals
            // the cash figure.
            foreach (var v in new[] { "'admin','购物消费',40,60,getdate()", "'admin','充值收费',200,0,getdate()", "'admin','日常收支',-50,0,getdate()",
                "'admin','充值收费',300,0,dateadd(dd,-1,getdate())", "'other','充值收费',500,0,getdate()" })
                Sql("insert into t_pos_outin (usertype,c_change_type,n_pay_cash,n_pay_card,t_time) values(" + v + ")");
            Sql("update t_pos_outin set n_pay_shiji=n_pay_cash+n_pay_card");
            string total = null, cash = null, card = null;
            Run("jb", ui => ui.On<Frm_Handover>(f =>
            {
                total = f.lab_total.Text;
                cash = f.lv_pay.Items[0].SubItems[1].Text;
                card = f.lv_pay.Items[1].SubItems[1].Text;
                // Confirming the handover writes a log row that begins with the same total text.
                f.Handover();
            }));
            Assert.Equal(new[] { "今日收入:190.00", "190.00", "60.00" }, new[] { total, cash, card });
            Assert.Equal(1m, Dec("select count(*) from sqllog where 操作记录='交班' and 操作结果 like '今日收入:190.00%'"));
        }

        [Fact]
        public void Return_PutsGoodsBack_RefundsCardAndPoints_Once()
        {
            // Sells 8+5 = 13 with 10 on the card and 3 in cash, earning 26 points.
            Sell("K1", "可乐,毛巾", "10");
            string bill = Row("select n_sale_bill from t_pos_outin")[0].ToString();
            // The first Act asks for confirmation, which Ui answers Yes, and returns the goods;
            // the second Act finds the bill already returned.
            var ui = Run("tkth", u => u.On<Frm_Sales_Bills>(f => { f.Act(); f.Act(); f.Close(); }));
            Assert.Equal(new[] { "确定此单据全部退货？单号:" + bill, "退货成功", "此单据已退货" }, ui.Messages);
            Assert.Equal(100m, Dec("select 剩余金额 from t_set_kaika"));
            Assert.Equal(0m, Dec("select 积分余额 from t_set_kaika"));
            var back = Row("select * from t_pos_outin where c_change_type='退款退货'");
            // The return row mirrors the sale with negative amounts, and the card gets back both
            // its balance and its points.
            Assert.Equal(new[] { -13m, -10m, -3m }, new[] { "n_pay_shiji", "n_pay_card", "n_pay_cash" }.Select(c => Convert.ToDecimal(back[c])));
            Assert.Equal(2m, Dec("select sum(入库数量) from t_set_product_outin where 操作类型='顾客退货' and 销售单号='" + bill + "'"));
        }

        [Fact]
        public void Receipt_AfterSaleAndReprinted_ReachesThePdfQueue()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // Counts PDF files in the PDF folder under the user profile; a missing folder counts
            // as zero.
            Func<int> pdfs = () => Directory.Exists(dir) ? Directory.GetFiles(dir, "*.pdf").Length : 0;
            int before = pdfs();
            TestEnv.Ini("print", "auto_print", "True");
            Assert.StartsWith("结算成功", Sell("K1", "可乐", "0").Messages.Single());
            Assert.Empty(Run("dyxp", ui => ui.On<Frm_Sales_Bills>(f => { f.Act(); f.Close(); })).Messages);
            // The auto-printed sale receipt and the reprint each add one file, written in the
            // background, so the test pumps messages for up to 60 seconds.
            Ui.WaitFor(() => pdfs() >= before + 2, 60);
        }

        [Fact]
        public void PointsRule_SavedInTheDialog_IsWhatAQuickChargeEarns()
        {
            // Points for purchases are switched off in the ini file first, so any points earned
            // afterwards come from what the dialog saves.
            TestEnv.Ini("jifeng", "jifeng_xiaofei", "False");
            Sql("update t_set_login set koufeihave='0'");
            var ui = Run("jfsz", u => u.On<frm_jfsz>(f =>
            {
                ((CheckBox)f.Controls.Find("checkBox2", true)[0]).Checked = true;
                f.Controls.Find("textBox1", true)[0].Text = "3";
                ((Button)f.Controls.Find("metroButton1", true)[0]).PerformClick();
            }));
            Assert.Equal(new[] { "保存成功" }, ui.Messages);
            QuickCharge();
            // A quick charge of 30 under the saved rate of 3 earns 30×3 = 90 points.
            Assert.Equal(90m, Dec("select jifeng from t_pos_outin"));
            Assert.Equal(90m, Dec("select 积分余额 from t_set_kaika"));
        }

        [Fact]
        public void SalesBills_ListTheBillWithItsLines()
        {
            Sell("K1", "可乐,毛巾", "10");
            // Each list row becomes its first column and its third column, joined by a bar.
            Func<ListView, string[]> rows = lv => lv.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[2].Text).ToArray();
            string[] bills = null, lines = null;
            Run("xsdj", u => u.On<Frm_Sales_Bills>(f => { bills = rows(f.lv_bills); lines = rows(f.lv_goods); f.Close(); }));
            Assert.Equal(new[] { Row("select n_sale_bill from t_pos_outin")[0] + "|K1" }, bills);
            // One goods line per good sold, each with quantity 1.00, in item code order.
            Assert.Equal(new[] { "A01|1.00", "B01|1.00" }, lines);
        }
    }
}

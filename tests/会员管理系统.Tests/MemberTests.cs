/*
 * Exercises the member pages of the main window: opening cards, editing, recharging, freezing,
 * listing, importing, member types, count top-ups and points, and checks the rows each writes.
 * Each test gets fresh data from TestEnv.Reset and its own FrmMain. Job calls a page function
 * while Ui handlers fill the forms it opens, answering every card prompt with the given card
 * number. Settings written with TestEnv.Ini before a call, such as the points ratio, change what
 * the forms compute.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using 会员管理系统.会员管理;
using 会员管理系统.会员管理.会员列表;
using 会员管理系统.会员管理.会员续次;
using 会员管理系统.会员管理.冻结解冻;
using 会员管理系统.申办会籍;
using 会员管理系统.营销管理.修改积分;
using 会员管理系统.营销管理.积分兑换;

namespace 会员管理系统.Tests
{
    public class MemberTests
    {
        /// <summary>
        /// One main window per test instance; xUnit makes a new instance for each test, so nothing
        /// carries over.
        /// </summary>
        readonly FrmMain main;

        public MemberTests()
        {
            TestEnv.Reset();
            main = new FrmMain(null);
        }

        /// <summary>
        /// Inserts member 张三 with balance 50, points 100 and no uses, the given state ('0' is used
        /// for a frozen card) and trade password; the phone is 1380000 plus the card number, and
        /// all values are spliced into the SQL text.
        /// </summary>
        static void Member(string ka, string state = "1", string pass = "", string birthday = "1990-01-01")
        {
            global.sqlhelp.update("insert into t_set_kaika (卡号,卡上编号,姓名,会员类型,性别,手机,生日,有效期至,剩余金额,积分余额,剩余次数,状态,交易密码,店名) values('"
                + ka + "','','张三','默认会员','男','1380000" + ka + "','" + birthday + "','2099-01-01',50,100,0,'" + state + "','" + pass + "','您的公司')");
        }

        /// <summary>
        /// First row of the query; the tests call it only where a row must exist.
        /// </summary>
        static DataRow Row(string sql) { return TestEnv.Query(sql).Rows[0]; }

        static double Num(string sql) { return Convert.ToDouble(TestEnv.Scalar(sql)); }

        /// <summary>Calls the page's function fn; the card prompt gets ka, the others what setup registers.</summary>
        List<string> Job(string fn, string ka, Action<Ui> setup = null)
        {
            using (var ui = new Ui())
            {
                // Every card prompt gets ka and is confirmed with its accept button.
                ui.On<Frm_Edit_From_Ka>(f => { f.txt_ka.Text = ka; f.AcceptButton.PerformClick(); });
                setup?.Invoke(ui);
                ui.Run(() => main.Call(fn));
                return ui.Messages;
            }
        }

        [Fact]
        public void OpenCard_WritesMemberPaymentAndPoints_AndRefusesAnExistingCard()
        {
            // Points are given on opening at ratio 2, so paying 100 gives 200 points.
            TestEnv.Ini("jifeng", "jifeng_kaihu", "True");
            TestEnv.Ini("jifeng", "jifengbili", "2");
            Action<Ui> fill = ui => ui.On<Frm_ka_kaitong>(f =>
            {
                f.txt_ka.Text = "K1"; f.txt_name.Text = "李四"; f.txt_phone.Text = "13900000000"; f.txt_money.Text = "100"; f.cmb_pay.Text = "微信";
                // Saves then closes so Job returns; running the same fill again reuses card K1 and
                // must be refused.
                f.btn_save.PerformClick(); f.Close();
            });
            Assert.Contains("开卡成功", Job("khxh", null, fill));
            var m = Row("select * from t_set_kaika");
            // The card is active, in the default shop and valid ten years from today.
            Assert.Equal(new object[] { "李四", 100.0, 200.0, "1", "您的公司", DateTime.Today.AddYears(10) },
                new object[] { m["姓名"], Convert.ToDouble(m["剩余金额"]), Convert.ToDouble(m["积分余额"]), m["状态"], m["店名"], Convert.ToDateTime(m["有效期至"]) });
            var p = Row("select * from t_pos_outin");
            // The payment row records the WeChat amount in n_pay_wx, the points and the member's
            // id as userid.
            Assert.Equal(new object[] { "开户收费", 100.0, 100.0, 200.0, m["id"].ToString() },
                new object[] { p["c_change_type"], Convert.ToDouble(p["n_pay_wx"]), Convert.ToDouble(p["n_pay_shiji"]), Convert.ToDouble(p["jifeng"]), p["userid"].ToString() });

            Assert.Contains("此卡号已存在", Job("khxh", null, fill));
            // The refused second opening adds no member.
            Assert.Equal(1.0, Num("select count(*) from t_set_kaika"));
        }

        [Fact]
        public void EditDetails_SavesTheFields_MovesNoMoney()
        {
            Member("K1");
            // The edit form opens on the member from the card prompt; only name and phone change.
            var msgs = Job("xgzl", "K1", ui => ui.On<Frm_ka_kaitong>(f => { f.txt_name.Text = "王五"; f.txt_phone.Text = "13700000000"; f.btn_save.PerformClick(); }));
            Assert.Contains("修改成功", msgs);
            var m = Row("select * from t_set_kaika");
            Assert.Equal(new object[] { "王五", "13700000000", 50.0 }, new object[] { m["姓名"], m["手机"], Convert.ToDouble(m["剩余金额"]) });
            // Editing writes no payment row.
            Assert.Equal(0.0, Num("select count(*) from t_pos_outin"));
        }

        [Fact]
        public void Recharge_RaisesBalanceAndPoints_AndRefusesAFrozenCard()
        {
            TestEnv.Ini("jifeng", "jifeng_kaihu", "True");
            TestEnv.Ini("jifeng", "jifengbili", "2");
            Member("K1");
            Member("K2", "0");
            // Recharging 30 in cash at ratio 2: balance 50 + 30 = 80, points 100 + 30 × 2 = 160.
            Job("hycz", "K1", ui => ui.On<Frm_Ka_Chongzhi>(f => { f.txt_money.Text = "30"; f.cmb_pay.Text = "现金"; f.btn_ok.PerformClick(); }));
            var m = Row("select * from t_set_kaika where 卡号='K1'");
            Assert.Equal(new[] { 80.0, 160.0 }, new[] { Convert.ToDouble(m["剩余金额"]), Convert.ToDouble(m["积分余额"]) });
            var p = Row("select * from t_pos_outin");
            Assert.Equal(new object[] { "充值收费", 30.0, 60.0 }, new object[] { p["c_change_type"], Convert.ToDouble(p["n_pay_cash"]), Convert.ToDouble(p["jifeng"]) });

            // K2 has state '0'; the refusal leaves its balance at 50.
            Assert.Contains("此会员已被冻结", Job("hycz", "K2"));
            Assert.Equal(50.0, Num("select 剩余金额 from t_set_kaika where 卡号='K2'"));
        }

        [Fact]
        public void FreezeAndThaw_SetTheStateAndLogIt()
        {
            Member("K1");
            // The same confirm handler serves freezing and thawing.
            Action<Ui> click = ui => ui.On<Frm_Freezing_thawing>(f => f.btn_ok.PerformClick());
            Job("gsdj", "K1", click);
            Assert.Equal("0", TestEnv.Scalar("select 状态 from t_set_kaika"));
            Job("jcdj", "K1", click);
            Assert.Equal("1", TestEnv.Scalar("select 状态 from t_set_kaika"));
            // Both actions are logged with the card number and a success result.
            Assert.Equal(2.0, Num("select count(*) from sqllog where 操作记录 in ('冻结会员卡:K1','解冻会员卡:K1') and 操作结果='操作成功'"));
        }

        [Fact]
        public void MemberList_SearchesAndDeletes_BirthdayListShowsTheNextFiveDays()
        {
            // K1's birthday is three days ahead and K2's thirty days back; the year is 1992, so
            // the list must go by month and day.
            Member("K1", birthday: "1992-" + DateTime.Today.AddDays(3).ToString("MM-dd"));
            Member("K2", birthday: "1992-" + DateTime.Today.AddDays(-30).ToString("MM-dd"));
            // A count row for K2, which deleting K2 must remove too.
            global.sqlhelp.update("insert into t_set_cika (卡号,编号,剩余次数) values('K2','S1',3)");
            var seen = new List<int>();
            Job("hylb", null, ui => ui.On<Frm_huiyuan_manage>(f =>
            {
                // Counts seen: all members, then after searching for K2, then after deleting the
                // row found.
                seen.Add(f.lv.Items.Count);
                f.txt_key.Text = "K2"; f.Fill(); seen.Add(f.lv.Items.Count);
                f.lv.Items[0].Selected = true; f.btn_del.PerformClick(); seen.Add(f.lv.Items.Count);
                f.Close();
            }));
            Assert.Equal(new[] { 2, 1, 0 }, seen);
            Assert.Equal(1.0, Num("select count(*) from t_set_kaika"));
            Assert.Equal(0.0, Num("select count(*) from t_set_cika"));

            // K2 is added again so the birthday list has a member to leave out.
            Member("K2", birthday: "1992-" + DateTime.Today.AddDays(-30).ToString("MM-dd"));
            string shown = null;
            using (var ui = new Ui())
            {
                // The second column holds the card number; only K1's birthday is within the next
                // five days.
                ui.On<Frm_huiyuan_manage>(f => { shown = string.Join(",", f.lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text)); f.Close(); });
                ui.Run(() => main.Call("srtx"));
            }
            Assert.Equal("K1", shown);
        }

        [Fact]
        public void Import_AddsNewCards_SkipsExistingOnes()
        {
            Member("K1");
            string csv = Path.Combine(TestEnv.Dir, "members.csv");
            // After the header, K1 already exists and must be skipped, and K5's quoted name holds
            // a comma that must not split the field.
            File.WriteAllText(csv, "卡号,姓名,手机,会员类型,有效期至,剩余金额\nK1,重复,138,默认会员,2030-01-01,5\nK5,\"赵,六\",139,默认会员,2030-01-01,20\n");
            var msgs = Job("hydr", null, ui => ui.On<Frm_Import>(f => { f.txt_file.Text = csv; f.btn_import.PerformClick(); f.Close(); }));
            Assert.Contains("导入完成：新增1条，跳过1条（卡号已存在）", msgs);
            var m = Row("select * from t_set_kaika where 卡号='K5'");
            // The imported member starts with no points and active.
            Assert.Equal(new object[] { "赵,六", 20.0, 0.0, "1" }, new object[] { m["姓名"], Convert.ToDouble(m["剩余金额"]), Convert.ToDouble(m["积分余额"]), m["状态"] });
            // The skipped K1 keeps its name.
            Assert.Equal("张三", TestEnv.Scalar("select 姓名 from t_set_kaika where 卡号='K1'"));
        }

        [Fact]
        public void MemberTypes_AddEditDelete_RefuseADuplicateName()
        {
            var msgs = Job("hylx", null, ui => ui.On<Frm_HuiYuanLeiXing>(f =>
            {
                // Type 金卡 lasting 2 years, with discount 90 and points 1.
                f.txt_name.Text = "金卡"; f.txt_len.Text = "2"; f.cmb_unit.Text = "年"; f.txt_zk.Text = "90"; f.txt_jf.Text = "1";
                f.btn_add.PerformClick();
                // Adding the same name again is refused.
                f.btn_add.PerformClick();
                f.lv.Items[1].Selected = true; f.btn_add.PerformClick(); // the selected type's own name
                // Editing the selected 金卡 under its own name is allowed and sets the discount to
                // 80.
                f.lv.Items[1].Selected = true; f.txt_zk.Text = "80"; f.btn_edit.PerformClick();
                // Deleting the other listed type leaves only 金卡.
                f.lv.Items[0].Selected = true; f.btn_del.PerformClick();
                f.Close();
            }));
            // Two refusals: the repeated add and the add with the selected type's name.
            Assert.Equal(2, msgs.Count(m => m == "此会员类型已存在"));
            var t = Row("select * from t_set_HuiYuanLeixing_Setting");
            // The unit chosen as 年 is stored as 3.
            Assert.Equal(new object[] { "金卡", "2", "3", 80.0 }, new object[] { t["会员卡类型"], t["有效期长度"].ToString(), t["有效期单位"].ToString(), Convert.ToDouble(t["打折比例"]) });
            Assert.Equal(1.0, Num("select count(*) from t_set_HuiYuanLeixing_Setting"));
        }

        [Fact]
        public void CountTopUp_PaidFromTheCard_AddsUsesAndARow()
        {
            Member("K1");
            // Service S1 at retail price 20 per use.
            global.sqlhelp.update("insert into t_set_shop_list (编号,名称,兑换需要积分,分类,单位,进价,零售价,允许打折,允许积分,名称缩写) values('S1','洗车',0,'默认商品','次',0,20,'否','否','xc')");
            Job("hyxc", null, ui => ui.On<Frm_Count>(f =>
            {
                // Two uses paid from the card: 2 × 20 = 40 taken from the balance of 50 leaves 10.
                f.txt_ka.Text = "K1"; f.btn_find.PerformClick(); f.txt_num.Text = "2"; f.cmb_pay.Text = "会员卡";
                f.btn_ok.PerformClick(); f.Close();
            }));
            // Uses are kept per card and service in t_set_cika, and the card's own total also
            // becomes 2.
            Assert.Equal(2.0, Num("select 剩余次数 from t_set_cika where 卡号='K1' and 编号='S1'"));
            var m = Row("select * from t_set_kaika");
            Assert.Equal(new[] { 10.0, 2.0 }, new[] { Convert.ToDouble(m["剩余金额"]), Convert.ToDouble(m["剩余次数"]) });
            var p = Row("select * from t_pos_outin");
            Assert.Equal(new object[] { "会员充次", 40.0, 40.0 }, new object[] { p["c_change_type"], Convert.ToDouble(p["n_pay_card"]), Convert.ToDouble(p["n_pay_shiji"]) });
        }

        [Fact]
        public void ModifyPoints_RefusesAWrongTradePassword_SetsWithTheRightOne()
        {
            Member("K1", pass: "123");
            // Each run answers the card prompt with K1 and the password prompt, told apart by 密码
            // in its title, with pass; the points form handler is registered only once the
            // password prompt is seen.
            Func<string, Action<Frm_Modify_points>, List<string>> run = (pass, act) => Job("xgjf", "K1", ui => ui.On<Frm_Edit_From_Ka>(f =>
            {
                bool asksPass = f.Text.Contains("密码");
                f.txt_ka.Text = asksPass ? pass : "K1";
                if (asksPass && act != null) ui.On(act);
                f.AcceptButton.PerformClick();
            }));
            // A wrong trade password leaves the points at 100.
            Assert.Contains("交易密码错误", run("999", null));
            Assert.Equal(100.0, Num("select 积分余额 from t_set_kaika"));
            // Mode index 1 with 30 sets the balance to 30, and the log row holds the change 30 -
            // 100 = -70.
            Assert.Contains("积分修改成功", run("123", m => { m.cmb_mode.SelectedIndex = 1; m.txt_jf.Text = "30"; m.btn_ok.PerformClick(); }));
            Assert.Equal(30.0, Num("select 积分余额 from t_set_kaika"));
            Assert.Equal(-70.0, Num("select jifeng from t_pos_outin where c_change_type='修改积分'"));
        }

        [Fact]
        public void PointsExchange_LowersPoints_WritesTheGiftRow_AndTheSmsReachesTheGateway()
        {
            Member("K1");
            // Gift G1 costing 30 points.
            global.sqlhelp.update("insert into t_set_shop_list (编号,名称,兑换需要积分,分类,单位,进价,零售价,允许打折,允许积分,名称缩写) values('G1','水杯',30,'默认商品','个',5,10,'否','是','sb')");
            string id = TestEnv.Scalar("select id from t_set_shop_list").ToString();
            // Turns on the points SMS for this test only.
            global.static_message_jifen = "true";
            var msgs = Job("jfdh", null, ui => ui.On<Frm_Comm_List>(f =>
            {
                f.txt_kahao.Text = "K1"; f.button1.PerformClick();
                // The gift line is added straight to the list with quantity 1 and 30 points, then
                // totalled before confirming.
                ListView_Cs.ListViewAddItems(f.listview2, id, "水杯", "1.00", "30", "个", "30.00", "10");
                f.getTotle();
                f.mabutton3.PerformClick();
                // The handler waits for the result message before closing the form.
                Ui.WaitFor(() => ui.Messages.Count > 0);
                f.Close();
            }));
            global.static_message_jifen = "false";
            Assert.Equal(new[] { "礼品兑换成功！" }, msgs);
            // 100 - 30 = 70 points left, and the stock movement records the 30 points.
            Assert.Equal(70.0, Num("select 积分余额 from t_set_kaika"));
            Assert.Equal(30.0, Num("select 兑换消耗积分 from t_set_product_outin where 编号='G1' and 出库数量=1"));
            // The SMS log row starts with the member's phone number, and its result must be OK.
            var log = Row("select * from sqllog where 操作记录 like '发送短信至1380000K1%'");
            Assert.Equal("OK", log["操作结果"]);
            Assert.Contains("消耗积分30.00,剩余积分70.您的公司", log["操作记录"].ToString());
        }
    }
}

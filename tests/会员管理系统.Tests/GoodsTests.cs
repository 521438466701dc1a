/*
 * Drives the goods and stock screens through the main form's command names and checks the rows
 * they write to t_set_shop_list and t_set_product_outin. Good and Moved seed goods and stock
 * movements directly in SQL, and Stock sums one good's movements in one store. Run opens a screen
 * by its command, lets a callback act on the form once it appears, and returns the message-box
 * texts shown meanwhile; Move builds on it to fill a movement form's good and quantity and press
 * OK. Every test starts from TestEnv.Reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using 会员管理系统.商品管理.导入商品;
using 会员管理系统.营销管理.积分兑换;
using Xunit;

namespace 会员管理系统.Tests
{
    public class GoodsTests
    {
        /// <summary>
        /// Default store for seeded movements and for Stock; the screens under test write this same
        /// store name, as InHouse_WritesAnInRow checks.
        /// </summary>
        const string Shop = "您的公司";

        public GoodsTests()
        {
            TestEnv.Reset();
        }

        /// <summary>
        /// Seeds a good with buy price 2, sale price 3, the given lower stock limit and unit, and
        /// its initials from GetPy as the abbreviation; values are concatenated into the SQL, so
        /// names must not contain quotes.
        /// </summary>
        static void Good(string code, string name, double min = 0, string unit = "个")
        {
            global.sqlhelp.update("insert into t_set_shop_list (编号,名称,兑换需要积分,分类,单位,进价,零售价,允许打折,允许积分,名称缩写,库存下限) values('"
                + code + "','" + name + "',0,'默认商品','" + unit + "',2,3,'是','否','" + GetPy.GetPYString(name) + "'," + min + ")");
        }

        /// <summary>
        /// Copies code, name and unit from the seeded good, so Good must run first or no row is
        /// inserted; when is inserted as a SQL expression, which lets a caller pass dateadd to
        /// backdate a row.
        /// </summary>
        static void Moved(string code, double qIn, double qOut, string when = "getdate()", string type = "商品入库", string store = Shop)
        {
            global.sqlhelp.update("insert into t_set_product_outin (编号,名称,入库数量,出库数量,店名,单位,操作类型,操作时间) select 编号,名称," + qIn + "," + qOut
                + ",'" + store + "',单位,'" + type + "'," + when + " from t_set_shop_list where 编号='" + code + "'");
        }

        /// <summary>
        /// Stock is total in minus total out for one good in one store, e.g. 3 in and 2 out gives
        /// 1.
        /// </summary>
        static double Stock(string code, string store = Shop)
        {
            return Convert.ToDouble(TestEnv.Scalar("select SUM(入库数量)-SUM(出库数量) from t_set_product_outin where 编号='" + code + "' and 店名='" + store + "'"));
        }

        static List<string> Run<T>(string fn, Action<T> act) where T : Form
        {
            // Messages is read inside the using block, before the Ui is disposed.
            using (var ui = new Ui())
            {
                // Closing the form after the callback lets the modal call started by ui.Run
                // return.
                ui.On<T>(f => { act(f); f.Close(); });
                ui.Run(() => new FrmMain(null).Call(fn));
                return ui.Messages;
            }
        }

        static List<string> Move<T>(string fn, string code, string num, Action<T> more = null) where T : Frm_Stock_Move
        {
            // The optional callback runs after code and quantity are set but before OK, so it can
            // set extra fields or check defaults.
            return Run<T>(fn, f => { f.cmb_goods.Text = code; f.txt_num.Text = num; more?.Invoke(f); f.btn_ok.PerformClick(); });
        }

        [Fact]
        public void GoodsList_AddsAGoodWithItsInitials_AndRefusesADuplicateCode()
        {
            Action<Frm_Shop_Goods_List> add = f =>
            {
                var v = new[] { "A1", "可乐", "饮料", "瓶", "2", "3", "是", "否", "0", "5" };
                // Fields are filled in the order of Frm_Shop_Goods_List.cols; the asserts expect
                // the abbreviation derived from the name, the category 饮料 created once and a lower
                // limit of 5.
                for (int i = 0; i < v.Length; i++) f.f[Frm_Shop_Goods_List.cols[i]].Text = v[i];
                f.btn_add.PerformClick();
            };
            Assert.Equal("保存成功！", Run("splb", add).Last());
            var row = TestEnv.Query("select * from t_set_shop_list").Rows[0];
            Assert.Equal(new object[] { "kl", "瓶", 5m }, new object[] { row["名称缩写"].ToString().Trim(), row["单位"].ToString().Trim(), Convert.ToDecimal(row["库存下限"]) });
            Assert.Equal(1, TestEnv.Query("select * from t_set_shop_type where 分类='饮料'").Rows.Count);
            // Adding the same code A1 again must be refused and leave a single row.
            Assert.Equal("编号已存在！", Run("splb", add).Last());
            Assert.Equal(1, TestEnv.Query("select * from t_set_shop_list").Rows.Count);
        }

        [Fact]
        public void GiftEdit_IsOfferedByPointsExchange()
        {
            Good("G1", "水杯");
            // Gifts are edited on the goods list opened by another command; allowing points and
            // setting 50 should put the good into the points-exchange list read next.
            Run<Frm_Shop_Goods_List>("lpwh", f =>
            {
                f.lv.Items[0].Selected = true;
                f.f["允许积分"].Text = "是";
                f.f["兑换需要积分"].Text = "50";
                f.btn_edit.PerformClick();
            });
            ListViewItem gift = null;
            Run<Frm_Comm_List>("jfdh", f => gift = ((ListView)f.Controls.Find("listView1", true)[0]).Items.Cast<ListViewItem>().Single());
            Assert.Equal("水杯", gift.SubItems[2].Text);
            Assert.Equal(50, double.Parse(gift.SubItems[3].Text));
        }

        [Fact]
        public void Import_AddsNewCodes_SkipsExistingOnes()
        {
            Good("B1", "旧货");
            string csv = Path.Combine(TestEnv.Dir, "goods.csv");
            // Written with a byte order mark; B1 already exists, so of the three data lines two
            // are imported and one is skipped.
            File.WriteAllText(csv, "编号,名称,单位,零售价\nB1,旧货,个,1\nB2,面包,个,4.5\nB3,牛奶,盒,6\n", new System.Text.UTF8Encoding(true));
            var msg = Run<Frm_Product_Impport>("spdr", f => { f.txt_path.Text = csv; f.btn_import.PerformClick(); });
            Assert.StartsWith("导入2个商品，跳过1行", msg.Last());
            Assert.Equal("mb", TestEnv.Scalar("select 名称缩写 from t_set_shop_list where 编号='B2'").ToString().Trim());
            Assert.Equal(4.5, Convert.ToDouble(TestEnv.Scalar("select 零售价 from t_set_shop_list where 编号='B2'")));
        }

        [Fact]
        public void InHouse_WritesAnInRow()
        {
            Good("C1", "饼干");
            // The extra callback sets the purchase price, which must land in 入库价格.
            Move<Frm_Product_InHouse>("sprk", "C1", "8", f => f.txt_price.Text = "1.5");
            var row = TestEnv.Query("select * from t_set_product_outin").Rows[0];
            Assert.Equal("商品入库|您的公司|admin|1.5", row["操作类型"] + "|" + row["店名"] + "|" + row["操作人"] + "|" + Convert.ToDouble(row["入库价格"]));
            Assert.Equal(8, Stock("C1"));
        }

        [Fact]
        public void OutHouse_RefusesMoreThanTheStock()
        {
            Good("D1", "糖");
            Moved("D1", 3, 0);
            // Asking for 4 with 3 in stock is refused and stock stays 3; taking 2 then succeeds,
            // leaving 1.
            Assert.StartsWith("库存不足", Move<Frm_Product_OutHouse>("spck", "D1", "4").Last());
            Assert.Equal(3, Stock("D1"));
            Move<Frm_Product_OutHouse>("spck", "D1", "2");
            Assert.Equal(1, Stock("D1"));
        }

        [Fact]
        public void Inventory_BringsTheStockToTheCount()
        {
            Good("E1", "盐");
            Moved("E1", 10, 0);
            // The good is picked by code and name; a count of 7 against a stock of 10 writes a
            // stocktake row with 3 out, bringing stock to 7.
            Move<Frm_Product_Inventory>("sppd", "E1 盐", "7");
            Assert.Equal(7, Stock("E1"));
            Assert.Equal(3, Convert.ToDouble(TestEnv.Scalar("select 出库数量 from t_set_product_outin where 操作类型='商品盘点'")));
        }

        [Fact]
        public void Transfer_MovesStockToAnotherStore_InOneGo()
        {
            global.sqlhelp.update("insert into t_set_dianpuSetting (店名) values('二店')");
            Good("F1", "醋");
            Moved("F1", 5, 0);
            // 6 exceeds the stock of 5; the transfer of 4 then writes two rows, out of the default
            // store and into 二店, leaving 1 and 4, and its callback checks that the only other
            // store is preselected as the target.
            Assert.StartsWith("库存不足", Move<Frm_product_allocation>("spdb", "F1", "6").Last());
            Move<Frm_product_allocation>("spdb", "F1", "4", f => Assert.Equal("二店", f.cmb_store.Text));
            Assert.Equal(1, Stock("F1"));
            Assert.Equal(4, Stock("F1", "二店"));
            Assert.Equal(2, TestEnv.Query("select * from t_set_product_outin where 操作类型='商品调拨'").Rows.Count);
        }

        [Fact]
        public void LowStockList_ShowsWhatTheDashboardCounts()
        {
            // With a lower limit of 5, H1 (2) and H3 (6 in, 3 out, so 3) are low, H2 (9) is not,
            // and H4 with unit 次 is below the limit yet is expected to be left out of both the
            // list and the count.
            Good("H1", "米", 5); Moved("H1", 2, 0);
            Good("H2", "面", 5); Moved("H2", 9, 0);
            Good("H3", "油", 5); Moved("H3", 6, 3);
            Good("H4", "洗车", 5, "次"); Moved("H4", 1, 0);
            var main = new FrmMain(null);
            main.Call("shouye");
            // The dashboard count arrives asynchronously, so the test waits until the JavaScript
            // log holds it before comparing.
            Ui.WaitFor(() => main.JavascriptLog.Any(s => s.StartsWith("sendinventoryNumber")));
            string[] low = null;
            Run<Frm_Product_Stock>("kcbz", f => low = f.lv.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            Assert.Equal(new[] { "H1", "H3" }, low);
            Assert.Equal("sendinventoryNumber('2')", main.JavascriptLog.First(s => s.StartsWith("sendinventoryNumber")));
        }

        [Fact]
        public void Details_ShowTheMovesOfARange_ByType()
        {
            Good("K1", "茶");
            Moved("K1", 5, 0);
            Moved("K1", 0, 1, type: "商品出库");
            Moved("K1", 9, 0, "dateadd(day,-40,getdate())");
            Run<Frm_Product_Details>("ckmx", f =>
            {
                // Range preset 12 is expected to include today's moves but not the row backdated
                // 40 days; the type filter then drops the out-row, leaving only the in-row of 5.
                f.cmb_range.SelectedIndex = 12;
                f.cmb_type.Text = "商品入库";
                f.btn_query.PerformClick();
                Assert.Equal(new[] { "5" }, f.lv.Items.Cast<ListViewItem>().Select(i => double.Parse(i.SubItems[5].Text).ToString()));
            });
        }

        [Fact]
        public void Stock_PerGoodAndStore_AfterAnInAndAnOut()
        {
            Good("J1", "酱");
            Good("J2", "醋");
            Move<Frm_Product_InHouse>("sprk", "J1", "5");
            Move<Frm_Product_OutHouse>("spck", "J1", "2");
            Moved("J1", 4, 0, store: "二店");
            Moved("J2", 1, 0);
            string[] rows = null;
            // Each row is cut to its first five columns, code, name, store, unit and stock; J1 in
            // the default store is 5 in minus 2 out, so 3.
            Run<Frm_Product_Stock>("spkc", f => rows = f.lv.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text))).ToArray());
            Assert.Equal(new[] { "J1|酱|二店|个|4", "J1|酱|您的公司|个|3", "J2|醋|您的公司|个|1" }, rows);
        }
    }
}

/*
 * Lists the 购物消费 rows of t_pos_outin for the range and an optional bill number, and shows the
 * selected bill's 商品销售 goods below. The mode passed in sets the title and the single action
 * button: hidden in 销售单据 mode, a full return in 顾客退货 mode, and a receipt print otherwise. Act and
 * Return get the bill number through Bill, and Return reads the original payment row from the
 * selected item's Tag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Forms;
using 会员管理系统.Class;

namespace 会员管理系统.报表查询.销售单据
{
    /// <summary>Bills (购物消费 rows and their goods) for a date range: "销售单据" views, "顾客退货" returns a bill, "打印小票" prints its receipt.</summary>
    public partial class Frm_Sales_Bills : MetroForm
    {
        internal TextBox txt_bill, txt_from, txt_to;
        internal ComboBox cmb_time;
        internal ListView lv_bills, lv_goods;
        internal Button btn_act;

        public Frm_Sales_Bills(string mode, string bill)
        {
            Text = mode;
            ClientSize = new Size(900, 560);
            Resizable = false;
            Trade.Range(this, 15, 15, out cmb_time, out txt_from, out txt_to);
            Trade.Put(this, new Label(), 440, 18, 45, 24, "单号");
            txt_bill = Trade.Put(this, new TextBox(), 485, 15, 190, 24, bill);
            Trade.Btn(this, 690, 12, "查询", Query);
            lv_bills = Trade.Grid(this, 15, 50, 870, 260, "销售单号,时间,会员卡号,姓名,应付,实付,会员卡支付,收银员");
            // Reloads the goods whenever the bill selection changes; with nothing selected, it
            // queries with an empty bill number.
            lv_bills.SelectedIndexChanged += (s, e) => Trade.Fill(lv_goods, Trade.Query("select * from t_set_product_outin where 销售单号=@p0 and 操作类型='商品销售'", Bill() ?? ""),
                "编号", "名称", "出库数量", "出库价格", "员工", "操作时间");
            lv_goods = Trade.Grid(this, 15, 320, 870, 185, "编号,名称,数量,单价,员工,时间");
            btn_act = Trade.Btn(this, 795, 518, mode == "顾客退货" ? "退货" : "打印小票", Act);
            btn_act.Visible = mode != "销售单据";
            // A bill passed in switches the preset to index 13 before the first Query, which then
            // filters by txt_bill.
            if (bill != "") cmb_time.SelectedIndex = 13;
            Query();
        }

        internal void Act()
        {
            if (Bill() == null) Trade.Msg(this, "请选择单据");
            else if (Text == "顾客退货") Return();
            else PrintReceipt.Print(this, Bill());
        }

        string Bill()
        {
            return lv_bills.SelectedItems.Count == 0 ? null : lv_bills.SelectedItems[0].Text;
        }

        void Query()
        {
            try
            {
                // @p2='' makes the bill filter optional, so an empty txt_bill matches every bill
                // in the range; DateTime.Parse throws on a bad time, and the catch shows its
                // message.
                Trade.Fill(lv_bills, Trade.Query("select * from t_pos_outin where c_change_type='购物消费' and t_time>=@p0 and t_time<@p1 and (@p2='' or n_sale_bill=@p2) order by t_time desc",
                    DateTime.Parse(txt_from.Text), DateTime.Parse(txt_to.Text), txt_bill.Text.Trim()), "n_sale_bill", "t_time", "cardNo", "c_name", "n_pay_should", "n_pay_shiji", "n_pay_card", "usertype");
                // Selecting the first bill raises SelectedIndexChanged, which loads that bill's
                // goods.
                if (lv_bills.Items.Count > 0) lv_bills.Items[0].Selected = true;
                else lv_goods.Items.Clear(); // emptying the bills raises no SelectedIndexChanged
            }
            catch (Exception ex) { Trade.Msg(this, ex.Message); }
        }

        /// <summary>The whole bill back: its goods into stock, a 退款退货 row of negative amounts, the card part back to the balance and the points off.</summary>
        void Return()
        {
            string bill = Bill();
            var pos = (DataRow)lv_bills.SelectedItems[0].Tag;
            // A bill that already has a 退款退货 row with its number is refused here, so this form
            // returns a bill only once.
            if (Trade.Query("select id from t_pos_outin where n_sale_bill=@p0 and c_change_type='退款退货'", bill).Rows.Count > 0) { Trade.Msg(this, "此单据已退货"); return; }
            if (MetroMessageBox.Show(this, "确定此单据全部退货？单号:" + bill, "询问", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            // The goods insert copies each sold line's 出库数量 and 出库价格 into 入库数量 and 入库价格, with 备注
            // and 操作类型 both set to 顾客退货. The pos insert copies the original row with every amount
            // and jifeng negated and the current user in usertype.
            var l = new List<KeyValuePair<string, SqlParameter[]>> {
                Trade.Cmd("insert into t_set_product_outin (编号,名称,入库数量,入库价格,店名,分类,单位,操作人,备注,操作类型,会员卡号,销售单号,员工) select 编号,名称,出库数量,出库价格,店名,分类,单位,@p0,@p1,@p1,会员卡号,销售单号,员工 from t_set_product_outin where 销售单号=@p2 and 操作类型='商品销售'",
                    global.Static_UserName, "顾客退货", bill),
                Trade.Cmd("insert into t_pos_outin (userid,shopname,usertype,cardNo,c_name,c_ka_type,c_change_type,c_beizhu,n_pay_cash,n_pay_card,n_pay_bank,n_pay_wx,n_pay_zfb,n_pay_qt,n_pay_should,n_pay_shiji,n_sale_bill,jifeng) select userid,shopname,@p0,cardNo,c_name,c_ka_type,@p1,@p2,-n_pay_cash,-n_pay_card,-n_pay_bank,-n_pay_wx,-n_pay_zfb,-n_pay_qt,-n_pay_should,-n_pay_shiji,n_sale_bill,-jifeng from t_pos_outin where id=@p3",
                    global.Static_UserName, "退款退货", "退货单号:" + bill, pos["id"]) };
            // Only a bill with a card number adds the balance command; the negated card part and
            // points go to Trade.Charge with the flag false.
            if (pos["cardNo"].ToString() != "") l.Add(Trade.Charge(pos["userid"], -Trade.Dec(pos["n_pay_card"]), -Trade.Dec(pos["jifeng"]), false));
            // All commands go in one openTransWithPar call; on an exception its message is shown
            // and 退货成功 is not.
            try { global.sqlhelp.openTransWithPar(l, "顾客退货,单号:" + bill); }
            catch (Exception ex) { Trade.Msg(this, ex.Message); return; }
            Trade.Msg(this, "退货成功");
        }
    }
}

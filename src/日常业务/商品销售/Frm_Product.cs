/*
 * Runs a goods sale: find a member by card or phone, search goods, build a cart, split the payment
 * across several boxes, and commit. The discount rate comes from the member's type and applies
 * only to goods whose 允许打折 is 是. Recalc reprices the cart, and Rest keeps the read-only first box
 * equal to the total less the other boxes. Pay checks the cart and card balance, then writes stock
 * rows, one t_pos_outin row and, for a member, a balance change in one transaction. After that it
 * may print, awaits Trade.Sms and resets the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MetroFramework.Forms;
using 会员管理系统.Class;

namespace 会员管理系统.日常业务
{
    public partial class Frm_Product : MetroForm
    {
        internal TextBox txt_ka, txt_find, txt_cash;
        internal TextBox[] pays;
        internal ListView lv_goods, lv_cart;
        internal NumericUpDown num;
        internal ComboBox cmb_staff;
        internal Label lab_member, lab_total;
        internal Button btn_pay;
        /// <summary>
        /// Null means a walk-in customer (散客).
        /// </summary>
        DataRow member;
        /// <summary>
        /// rate is a percentage, where 100 means no discount; should is the undiscounted total,
        /// rebuilt by each Recalc.
        /// </summary>
        decimal rate = 100, should;

        public Frm_Product()
        {
            Text = "商品销售";
            ClientSize = new Size(960, 610);
            Resizable = false;
            Trade.Put(this, new Label(), 15, 18, 110, 24, "会员卡号/手机");
            txt_ka = Trade.Put(this, new TextBox(), 125, 15, 160);
            txt_ka.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) FindMember(); };
            Trade.Btn(this, 295, 12, "查询会员", FindMember);
            lab_member = Trade.Put(this, new Label(), 395, 18, 550, 24, "散客");
            Trade.Put(this, new Label(), 15, 55, 110, 24, "编号名称或缩写");
            txt_find = Trade.Put(this, new TextBox(), 125, 52, 160);
            txt_find.TextChanged += (s, e) => FindGoods();
            txt_find.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && lv_goods.Items.Count > 0) Add((DataRow)lv_goods.Items[0].Tag); };
            lv_goods = Trade.Grid(this, 15, 85, 380, 420, "编号,名称,单位,零售价,允许打折");
            lv_goods.ItemActivate += (s, e) => Add((DataRow)lv_goods.FocusedItem.Tag);
            lv_cart = Trade.Grid(this, 410, 52, 535, 300, "编号,名称,单价,折后价,数量,小计");
            // Selecting a cart line loads its quantity into num, whose ValueChanged writes the
            // same value back and recalculates.
            lv_cart.SelectedIndexChanged += (s, e) => { if (lv_cart.SelectedItems.Count > 0) num.Value = Trade.Dec(lv_cart.SelectedItems[0].SubItems[4].Text); };
            Trade.Put(this, new Label(), 410, 365, 50, 24, "数量");
            // Minimum 0.01 keeps quantities positive, so a line leaves the cart only through 删除.
            num = Trade.Put(this, new NumericUpDown { DecimalPlaces = 2, Minimum = 0.01m, Maximum = 99999, Value = 1 }, 460, 362, 90);
            num.ValueChanged += (s, e) => { if (lv_cart.SelectedItems.Count > 0) { lv_cart.SelectedItems[0].SubItems[4].Text = num.Value.ToString("0.##"); Recalc(); } };
            Trade.Btn(this, 560, 360, "删除", () => { if (lv_cart.SelectedItems.Count > 0) { lv_cart.SelectedItems[0].Remove(); Recalc(); } });
            Trade.Put(this, new Label(), 665, 365, 70, 24, "服务员工");
            cmb_staff = Trade.Put(this, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 735, 362, 140);
            global.sqlhelp.queryAddCombox("select 姓名 from t_set_staff", cmb_staff, 0);
            // The empty first item lets a sale have no staff; cmb_staff.Text is stored in 员工 as it
            // stands.
            cmb_staff.Items.Insert(0, "");
            cmb_staff.SelectedIndex = 0;
            lab_total = Trade.Put(this, new Label { Font = new Font(Font.FontFamily, 14, FontStyle.Bold) }, 410, 400, 300, 30, "0.00");
            pays = new TextBox[Trade.PayNames.Length];
            for (int i = 0; i < pays.Length; i++)
            {
                // Three boxes per row, 180 px apart and 35 px lower for each row; e.g. box 4 sits
                // in column 1 of row 1.
                Trade.Put(this, new Label(), 410 + i % 3 * 180, 440 + i / 3 * 35, 60, 24, Trade.PayNames[i]);
                pays[i] = Trade.Put(this, new TextBox { Text = "0.00" }, 470 + i % 3 * 180, 437 + i / 3 * 35, 100);
                // Box 0 is the one Rest writes to, so it gets no handler and cannot set off Rest
                // again.
                if (i > 0) pays[i].TextChanged += (s, e) => Rest();
            }
            txt_cash = pays[0];
            txt_cash.ReadOnly = true;
            btn_pay = Trade.Btn(this, 855, 540, "结算", Pay);
            FindGoods();
        }

        internal void FindMember()
        {
            // An empty box clears the member without a query, and the rate goes back to 100 before
            // any new one is looked up.
            member = txt_ka.Text.Trim() == "" ? null : Trade.Member(this, "卡号=@p0 or 手机=@p0", txt_ka.Text.Trim());
            rate = 100;
            lab_member.Text = "散客";
            if (member != null)
            {
                var t = Trade.Query("select 打折比例 from t_set_HuiYuanLeixing_Setting where 会员卡类型=@p0", member["会员类型"]);
                // A member type with no settings row keeps rate 100.
                if (t.Rows.Count > 0) rate = Trade.Dec(t.Rows[0][0]);
                lab_member.Text = string.Format("{0}  {1}  余额:{2:0.00}  积分:{3:0.##}  折扣:{4:0.##}%", member["姓名"], member["会员类型"], member["剩余金额"], member["积分余额"], rate);
            }
            Recalc();
        }

        void FindGoods()
        {
            Trade.Fill(lv_goods, Trade.Query("select * from t_set_shop_list where 编号 like @p0 or 名称 like @p0 or 名称缩写 like @p0 order by id", "%" + txt_find.Text.Trim() + "%"),
                "编号", "名称", "单位", "零售价", "允许打折");
        }

        internal void Add(DataRow g)
        {
            // Lines are matched by 编号, so adding the same good again raises its quantity instead
            // of adding a line.
            var it = lv_cart.Items.Cast<ListViewItem>().FirstOrDefault(i => ((DataRow)i.Tag)["编号"].Equals(g["编号"]));
            if (it == null)
            {
                // A new line starts at quantity 0, and the shared step below adds 1.
                ListView_Cs.ListViewAddItems(lv_cart, g["编号"].ToString(), g["名称"].ToString(), Trade.Dec(g["零售价"]).ToString("0.00"), "", "0", "");
                it = lv_cart.Items[lv_cart.Items.Count - 1];
                it.Tag = g;
            }
            it.SubItems[4].Text = (Trade.Dec(it.SubItems[4].Text) + 1).ToString("0.##");
            it.Selected = true;
            Recalc();
        }

        void Recalc()
        {
            decimal total = 0;
            should = 0;
            foreach (ListViewItem it in lv_cart.Items)
            {
                var g = (DataRow)it.Tag;
                decimal p = Trade.Dec(g["零售价"]), q = Trade.Dec(it.SubItems[4].Text);
                // The discounted unit price is rounded to cents before multiplying; e.g. 9.99 at
                // 85% gives 8.49 (from 8.4915), and 3 units give 25.47.
                decimal d = g["允许打折"].ToString().Trim() == "是" ? Math.Round(p * rate / 100, 2) : p;
                it.SubItems[3].Text = d.ToString("0.00");
                it.SubItems[5].Text = (d * q).ToString("0.00");
                total += d * q;
                // should uses the undiscounted price and goes to Trade.PosRow next to the
                // discounted total.
                should += p * q;
            }
            lab_total.Text = total.ToString("0.00");
            Rest();
        }

        void Rest()
        {
            // Cash is the total minus boxes 1 and up; e.g. a total of 100 with 30 in box 1 gives
            // 70, and over-paying makes it negative, which Pay refuses.
            txt_cash.Text = (Trade.Dec(lab_total.Text) - pays.Skip(1).Sum(p => Trade.Dec(p.Text))).ToString("0.00");
        }

        internal async void Pay()
        {
            // Amounts are read from the boxes at click time, and box 1 is treated as the card
            // payment.
            decimal total = Trade.Dec(lab_total.Text), card = Trade.Dec(pays[1].Text);
            decimal[] v = pays.Select(p => Trade.Dec(p.Text)).ToArray();
            if (lv_cart.Items.Count == 0) { Trade.Msg(this, "暂无商品信息"); return; }
            // Card use needs a member and a 剩余金额 of at least that amount, as loaded by the last
            // FindMember.
            if (card > 0 && member == null) { Trade.Msg(this, "先输入会员卡信息"); return; }
            if (member != null && card > Trade.Dec(member["剩余金额"])) { Trade.Msg(this, "会员卡余额不足"); return; }
            // Any negative box, including a negative cash remainder, stops the sale before any
            // command is built.
            if (v.Any(x => x < 0)) { Trade.Msg(this, "支付金额超出应付金额"); return; }
            string bill = Trade.Bill("xs");
            // Points are computed from the discounted total, and only for members.
            decimal jf = member == null ? 0 : Trade.Points(total);
            var l = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (ListViewItem it in lv_cart.Items)
            {
                var g = (DataRow)it.Tag;
                // Each cart line stores its quantity and discounted price; @p8 fills both 备注 and
                // 操作类型 with 商品销售.
                l.Add(Trade.Cmd("insert into t_set_product_outin (编号,名称,出库数量,出库价格,店名,分类,单位,操作人,备注,操作类型,会员卡号,销售单号,员工) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p8,@p9,@p10,@p11)",
                    g["编号"], g["名称"], Trade.Dec(it.SubItems[4].Text), Trade.Dec(it.SubItems[3].Text), global.Static_DianPu, g["分类"], g["单位"], global.Static_UserName, "商品销售", member?["卡号"] ?? "", bill, cmb_staff.Text));
            }
            l.Add(Trade.PosRow(member?["卡号"], "购物消费", "单号:" + bill, bill, jf, should, total, v));
            // Walk-in sales add no balance command; the checks above rule out a card amount
            // without a member.
            if (member != null) l.Add(Trade.Charge(member["id"], card, jf, true));
            // The stock rows, the pos row and the balance change commit in one call; on an
            // exception the method returns and the cart stays as it was.
            try { global.sqlhelp.openTransWithPar(l, "商品销售,单号:" + bill); }
            catch (Exception ex) { Trade.Msg(this, ex.Message); return; }
            // The auto-print setting is read on every sale, and only the exact text True turns it
            // on.
            if (SetIni.ReadString("print", "auto_print", "False") == "True") PrintReceipt.Print(this, bill);
            if (member != null) await Trade.Sms(member, total, card, jf);
            Trade.Msg(this, "结算成功，单号:" + bill, MessageBoxIcon.Asterisk);
            // After clearing, FindMember with an empty box drops the member, and its Recalc sets
            // the total and cash back to 0.00.
            lv_cart.Items.Clear();
            foreach (var p in pays) p.Text = "0.00";
            txt_ka.Text = "";
            FindMember();
        }
    }
}

/*
 * Charges an amount to a member's card balance. Find locates the member by the fields the
 * operator's rights allow, either directly or through a list to pick from. Deduct validates the
 * amount and commits a 快速消费 row and a balance change together. After the commit it awaits
 * Trade.Sms, shows a balance computed locally and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MetroFramework.Forms;
using 会员管理系统.Class;

namespace 会员管理系统.日常业务.快速扣费
{
    public partial class Frm_Quick_deduction : MetroForm
    {
        internal TextBox txt_ka, txt_money, txt_note;
        internal ListView lv;
        internal Label lab_member;
        DataRow member;

        public Frm_Quick_deduction()
        {
            Text = "快速扣费";
            ClientSize = new Size(560, 420);
            Resizable = false;
            Trade.Put(this, new Label(), 15, 18, 80, 24, "会员卡号");
            txt_ka = Trade.Put(this, new TextBox(), 95, 15, 200);
            txt_ka.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Find(); };
            Trade.Btn(this, 305, 12, "查询", Find);
            lv = Trade.Grid(this, 15, 50, 530, 170, "卡号,卡上编号,姓名,手机,剩余金额");
            lv.ItemActivate += (s, e) => Pick("id=@p0", ((DataRow)lv.FocusedItem.Tag)["id"]);
            lab_member = Trade.Put(this, new Label(), 15, 230, 530, 24, "");
            Trade.Put(this, new Label(), 15, 268, 80, 24, "扣费金额");
            txt_money = Trade.Put(this, new TextBox(), 95, 265, 150);
            Trade.Put(this, new Label(), 15, 303, 80, 24, "备注");
            txt_note = Trade.Put(this, new TextBox(), 95, 300, 450);
            Trade.Btn(this, 455, 370, "确定扣费", Deduct);
        }

        /// <summary>By 卡号, by 手机 and 卡上编号 as the operator's rights allow; koufeihave lists every member containing the input.</summary>
        internal void Find()
        {
            string k = txt_ka.Text.Trim();
            if (k == "") return;
            var p = global.static_perMisson;
            // 卡号 is always searched, and the other fields join with or; e.g. with both rights:
            // 卡号=@p0 or 手机=@p0 or 卡上编号=@p0.
            var f = new List<string> { "卡号" };
            if (p.acceptphone) f.Add("手机");
            if (p.acceptksbh) f.Add("卡上编号");
            if (p.koufeihave)
                Trade.Fill(lv, Trade.Query("select * from t_set_kaika where " + string.Join(" or ", f.Select(x => x + " like @p0")), "%" + k + "%"), "卡号", "卡上编号", "姓名", "手机", "剩余金额");
            else
                Pick(string.Join(" or ", f.Select(x => x + "=@p0")), k);
        }

        void Pick(string where, object v)
        {
            // member is replaced on every lookup, so Deduct always works on the last one looked
            // up.
            member = Trade.Member(this, where, v);
            lab_member.Text = member == null ? "" : string.Format("会员:{0}  卡号:{1}  余额:{2:0.00}  积分:{3:0.##}", member["姓名"], member["卡号"], member["剩余金额"], member["积分余额"]);
        }

        internal async void Deduct()
        {
            // Deduct goes on only for an amount above 0 and no more than the 剩余金额 loaded with the
            // member.
            decimal money = Trade.Dec(txt_money.Text);
            if (member == null) { Trade.Msg(this, "先输入会员卡信息"); return; }
            if (money <= 0) { Trade.Msg(this, "请输入扣费金额"); return; }
            if (money > Trade.Dec(member["剩余金额"])) { Trade.Msg(this, "会员卡余额不足"); return; }
            // Points are computed from the deducted amount.
            decimal jf = Trade.Points(money);
            string bill = Trade.Bill("kf");
            try
            {
                // money goes in as both payable and paid, and the trailing 0, money put 0 in the
                // first pay column and money in the second, which is the card column in
                // Frm_Product's order.
                global.sqlhelp.openTransWithPar(new List<KeyValuePair<string, System.Data.SqlClient.SqlParameter[]>> {
                    Trade.PosRow(member["卡号"], "快速消费", txt_note.Text, bill, jf, money, money, 0, money), Trade.Charge(member["id"], money, jf, true) }, "快速扣费,单号:" + bill);
            }
            catch (Exception ex) { Trade.Msg(this, ex.Message); return; }
            await Trade.Sms(member, money, money, jf);
            // The shown balance is the loaded 剩余金额 minus money, not a re-read; e.g. 200.00 less 35
            // shows 165.00.
            Trade.Msg(this, "扣费成功，余额:" + (Trade.Dec(member["剩余金额"]) - money).ToString("0.00"), MessageBoxIcon.Asterisk);
            Close();
        }
    }
}

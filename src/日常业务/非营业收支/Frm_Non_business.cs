/*
 * Records non-business income and expenses and lists them for a chosen time range. The constructor
 * lays out the controls through the Trade helpers and then fills the list. Save checks the amount
 * and gives expenses a minus sign. It writes one row with change type 日常收支 and refreshes the list.
 * Query reads back only rows of that type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Forms;
using 会员管理系统.Class;

namespace 会员管理系统.日常业务.非营业收支
{
    public partial class Frm_Non_business : MetroForm
    {
        internal RadioButton rad_in, rad_out;
        internal TextBox txt_money, txt_note, txt_from, txt_to;
        internal ComboBox cmb_time;
        internal ListView lv;

        public Frm_Non_business()
        {
            Text = "非营业收支";
            ClientSize = new Size(640, 500);
            Resizable = false;
            rad_in = Trade.Put(this, new RadioButton { Checked = true }, 15, 15, 70, 24, "收入");
            rad_out = Trade.Put(this, new RadioButton(), 90, 15, 70, 24, "支出");
            Trade.Put(this, new Label(), 170, 18, 45, 24, "金额");
            txt_money = Trade.Put(this, new TextBox(), 215, 15, 100);
            Trade.Put(this, new Label(), 325, 18, 45, 24, "备注");
            txt_note = Trade.Put(this, new TextBox(), 370, 15, 150);
            Trade.Btn(this, 535, 12, "保存", Save);
            Trade.Range(this, 15, 60, out cmb_time, out txt_from, out txt_to);
            Trade.Btn(this, 535, 57, "查询", Query);
            lv = Trade.Grid(this, 15, 100, 610, 385, "时间,收支,金额,备注,操作人");
            // The query runs once here so the list is filled before 查询 is pressed. It reads
            // txt_from and txt_to, so it must follow Trade.Range, which creates them.
            Query();
        }

        internal void Save()
        {
            decimal money = Trade.Dec(txt_money.Text);
            // Zero and negative amounts are rejected, because the sign comes from the radio
            // buttons and not from the typed number.
            if (money <= 0)
            {
                MetroMessageBox.Show(this, "请输入金额", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // An expense is stored as a negative amount, for example 50 with 支出 becomes -50.
            // Query's case expression turns the negative back into 支出.
            if (rad_out.Checked) money = -money;
            var c = Trade.PosRow(null, "日常收支", txt_note.Text, Trade.Bill("sz"), 0, money, money, money);
            try { global.sqlhelp.updateWithPar(c.Key, c.Value); }
            catch (Exception ex) { MetroMessageBox.Show(this, ex.Message); return; }
            // The inputs are cleared only after a successful write. A failed write returns early
            // and keeps them for another try.
            txt_money.Text = txt_note.Text = "";
            Query();
        }

        void Query()
        {
            try
            {
                // The range is half-open (from inclusive, to exclusive). DateTime.Parse throws on
                // unparsable dates, and the catch below shows that message.
                Trade.Fill(lv, Trade.Query("select t_time,case when n_pay_shiji<0 then '支出' else '收入' end as 收支,n_pay_shiji,c_beizhu,usertype from t_pos_outin where c_change_type='日常收支' and t_time>=@p0 and t_time<@p1 order by t_time desc",
                    DateTime.Parse(txt_from.Text), DateTime.Parse(txt_to.Text)), "t_time", "收支", "n_pay_shiji", "c_beizhu", "usertype");
            }
            catch (Exception ex) { MetroMessageBox.Show(this, ex.Message); }
        }
    }
}

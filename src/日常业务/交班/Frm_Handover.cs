/*
 * Shows the logged-in cashier's t_pos_outin rows for today, grouped by type with count and income,
 * and summed per payment column. All figures are computed once, in the constructor. 交班 only writes
 * a log entry of the shown totals and closes the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Forms;
using 会员管理系统.Class;

namespace 会员管理系统.日常业务
{
    public partial class Frm_Handover : MetroForm
    {
        internal ListView lv_type, lv_pay;
        internal Label lab_total;

        public Frm_Handover()
        {
            Text = "交班 - 今日收入";
            ClientSize = new Size(620, 430);
            Resizable = false;
            Trade.Put(this, new Label(), 15, 15, 590, 24, "收银员:" + global.Static_UserName + "  日期:" + DateTime.Today.ToString("yyyy-MM-dd"));
            lv_type = Trade.Grid(this, 15, 45, 330, 320, "类型,笔数,收入");
            lv_pay = Trade.Grid(this, 355, 45, 250, 320, "支付方式,金额");
            lab_total = Trade.Put(this, new Label { Font = new Font(Font.FontFamily, 12, FontStyle.Bold) }, 15, 380, 400, 30);
            Trade.Btn(this, 515, 380, "交班", Handover);
            // DateDiff(dd, t_time, getdate()) = 0 keeps rows on the server's current date;
            // usertype holds the cashier's user name, the same value Frm_Sales_Bills writes on a
            // return.
            var rows = Trade.Query("select * from t_pos_outin where usertype=@p0 and DateDiff(dd,t_time,getdate())=0", global.Static_UserName).Rows.Cast<DataRow>().ToList();
            // income as the dashboard counts it (FrmMain.getTodayMoney): the card part of these types was paid before
            Func<DataRow, decimal> income = r => Trade.Dec(r["n_pay_shiji"]) - ("购物消费,会员充次,快速消费,退款退货".Split(',').Contains(r["c_change_type"].ToString()) ? Trade.Dec(r["n_pay_card"]) : 0);
            // A type with no rows today gets no line in lv_type, while lv_pay lists every payment
            // column even when it is 0.00.
            foreach (var g in rows.GroupBy(r => r["c_change_type"].ToString()))
                ListView_Cs.ListViewAddItems(lv_type, g.Key, g.Count().ToString(), g.Sum(income).ToString("0.00"));
            for (int i = 0; i < Trade.PayCols.Length; i++)
                ListView_Cs.ListViewAddItems(lv_pay, Trade.PayNames[i], rows.Sum(r => Trade.Dec(r[Trade.PayCols[i]])).ToString("0.00"));
            lab_total.Text = "今日收入:" + rows.Sum(income).ToString("0.00");
        }

        internal void Handover()
        {
            // The log text is read back from the label and the list, so it records what was
            // displayed rather than a fresh query.
            global.sqlhelp.addLogBySendMessage("交班", lab_total.Text + "; " + string.Join(",", lv_pay.Items.Cast<ListViewItem>().Select(i => i.Text + ":" + i.SubItems[1].Text)));
            MetroMessageBox.Show(this, "交班成功", "提示");
            Close();
        }
    }
}

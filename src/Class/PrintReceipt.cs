/*
 * Builds a plain-text receipt for one sale bill and prints it with the company name as its title.
 * The text comes from three sources: the bill's 购物消费 money row, its 商品销售 goods rows, and the
 * member's current balance. Any failure, including a bill with no matching row, ends in one
 * warning box and not in an exception.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using MetroFramework;

namespace 会员管理系统.Class
{
    /// <summary>A sale's receipt, to the printer 打印设置 names (config.ini print/printer_name, "" the default) in print/print_count copies.</summary>
    static class PrintReceipt
    {
        public static void Print(IWin32Window owner, string bill)
        {
            try
            {
                // Rows[0] throws when no 购物消费 row carries this bill; the catch below turns that
                // into the 打印失败 message.
                DataRow pos = Trade.Query("select * from t_pos_outin where n_sale_bill=@p0 and c_change_type='购物消费'", bill).Rows[0];
                var t = Trade.Query("select company from t_set_ComSetting");
                // The first company in t_set_ComSetting is the title; with no row there, the
                // global company name is used.
                string title = t.Rows.Count > 0 ? t.Rows[0][0].ToString() : global.Static_ComPany;
                var sb = new StringBuilder();
                sb.AppendLine("单号:" + bill).AppendLine("时间:" + Convert.ToDateTime(pos["t_time"]).ToString("yyyy-MM-dd HH:mm:ss")).AppendLine("收银员:" + pos["usertype"]).AppendLine("----------------------------------");
                // Each goods line shows name, quantity, price and their product, e.g. 2 x 3.50 =
                // 7.00.
                foreach (DataRow g in Trade.Query("select * from t_set_product_outin where 销售单号=@p0 and 操作类型='商品销售'", bill).Rows)
                    sb.AppendFormat("{0}  {1:0.##} x {2:0.00} = {3:0.00}\n", g["名称"], Trade.Dec(g["出库数量"]), Trade.Dec(g["出库价格"]), Trade.Dec(g["出库数量"]) * Trade.Dec(g["出库价格"]));
                sb.AppendLine("----------------------------------").AppendFormat("应付:{0:0.00}  实付:{1:0.00}\n", Trade.Dec(pos["n_pay_should"]), Trade.Dec(pos["n_pay_shiji"]));
                // Only pay methods with a nonzero amount get a line. PayNames[i] labels
                // PayCols[i], so the two arrays must keep the same order.
                for (int i = 0; i < Trade.PayCols.Length; i++)
                    if (Trade.Dec(pos[Trade.PayCols[i]]) != 0) sb.AppendFormat("{0}:{1:0.00}\n", Trade.PayNames[i], Trade.Dec(pos[Trade.PayCols[i]]));
                var m = Trade.Query("select 剩余金额,积分余额 from t_set_kaika where 卡号=@p0", pos["cardNo"]);
                // Member lines appear only when the sale has a card number that still exists. The
                // balance and points are read now, after the sale, not from the bill.
                if (pos["cardNo"].ToString() != "" && m.Rows.Count > 0)
                    sb.AppendFormat("会员:{0} {1}\n卡内余额:{2:0.00}  积分:{3:0.##}\n", pos["c_name"], pos["cardNo"], Trade.Dec(m.Rows[0][0]), Trade.Dec(m.Rows[0][1]));
                var doc = new PrintDocument();
                string printer = SetIni.ReadString("print", "printer_name", "");
                if (printer != "") doc.PrinterSettings.PrinterName = printer;
                // A non-numeric print_count reads as 0 through Dec and becomes 1 copy. A
                // fractional value is truncated by the cast, e.g. "2.7" gives 2.
                doc.PrinterSettings.Copies = (short)Math.Max(1, Trade.Dec(SetIni.ReadString("print", "print_count", "1")));
                // The whole receipt is drawn on a single page at fixed positions.
                doc.PrintPage += (s, e) =>
                {
                    e.Graphics.DrawString(title, new Font("宋体", 14, FontStyle.Bold), Brushes.Black, 60, 50);
                    e.Graphics.DrawString(sb.ToString(), new Font("宋体", 10), Brushes.Black, 60, 90);
                };
                doc.Print();
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(owner, "打印失败:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}

/*
 * Base form for the range reports. Its constructor lays out a preset combo, two time boxes and 查询
 * above a details list, with one list column per name passed in. Each 查询, and the form's Load,
 * parses the two times into fields, clears the list and calls the subclass's Fill. Fill gets rows
 * through Rows, which adds @from and @to from those fields, and writes them through Show. Show
 * formats each cell, can total chosen columns into a 合计 row, and updates the row-count label.
 */
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace 会员管理系统.报表查询
{
    /// <summary>A report: a range (the presets or two times, @from inclusive, @to exclusive), 查询 and the list Fill writes.</summary>
    public abstract class Frm_Report : MetroForm
    {
        /// <summary>
        /// Appended right after a table name, this opens the where clause, so callers add further
        /// conditions with "and", as Frm_Percentage_Mingxi does.
        /// </summary>
        protected const string Sold = " where 操作类型='商品销售' and 操作时间>=@from and 操作时间<@to";
        internal ComboBox cmb_time = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
        internal TextBox txt_from = new TextBox { Width = 140 }, txt_to = new TextBox { Width = 140 };
        internal MetroButton btn_query = new MetroButton { Text = "查询", Height = 25 };
        internal ListView lv = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, GridLines = true };
        internal Label lab_total = new Label { Dock = DockStyle.Bottom, Height = 24 };
        FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
        DateTime from, to;
        /// <summary>
        /// Index of the one column printed without decimals; -1 means every number gets two
        /// decimals.
        /// </summary>
        protected int Counted = -1;

        protected Frm_Report(string title, params string[] cols)
        {
            Text = title;
            Size = new Size(960, 600);
            Trade.Presets(cmb_time, txt_from, txt_to, 5);
            bar.Controls.AddRange(new Control[] { cmb_time, txt_from, new Label { Text = "至", AutoSize = true, Margin = new Padding(3, 7, 3, 0) }, txt_to, btn_query });
            btn_query.Click += (s, e) => Query();
            foreach (var c in cols) new ListView_Cs(c, 110, HorizontalAlignment.Center, lv);
            // WinForms docks the controls added later first, so bar and lab_total take the top and
            // bottom edges and lv fills what is left.
            Controls.AddRange(new Control[] { lv, bar, lab_total });
            Load += (s, e) => Query();
        }

        /// <summary>Puts a report's own control (search text, day or month) before 查询.</summary>
        protected void Tool(Control c)
        {
            bar.Controls.Add(c);
            // Index 4 counts cmb_time, txt_from, the 至 label and txt_to, so c lands right after
            // the second time box.
            bar.Controls.SetChildIndex(c, 4);
        }

        protected abstract void Fill();

        void Query()
        {
            // On a bad time the list keeps its old rows and Fill is not called, because from and
            // to are only read by Rows during Fill.
            if (!DateTime.TryParse(txt_from.Text, out from) || !DateTime.TryParse(txt_to.Text, out to))
            {
                MetroMessageBox.Show(this, "请输入正确的时间！");
                return;
            }
            lv.Items.Clear();
            try { Fill(); }
            catch (Exception ex) { MetroMessageBox.Show(this, ex.Message); }
        }

        protected DataTable Rows(string sql, params SqlParameter[] par)
        {
            // The caller's parameters come first and @from/@to are appended, so report SQL must
            // not pass its own @from or @to.
            return global.sqlhelp.queryWithPar(sql, par.Concat(new[] { new SqlParameter("@from", from), new SqlParameter("@to", to) }).ToArray()).Tables[0];
        }

        protected static string Day(string col)
        {
            // Style 23 renders the date as yyyy-MM-dd text, so grouping by it merges all times of
            // one day, and ordering by it sorts the days in date order.
            return "CONVERT(varchar(100)," + col + ",23)";
        }

        protected static decimal Num(object o)
        {
            // DBNull counts as 0, so a null SUM or cell adds nothing to a total and prints as
            // 0.00.
            return o is DBNull ? 0 : Convert.ToDecimal(o);
        }

        /// <summary>Numbers show with two decimals, but for the column of a count.</summary>
        string Str(object o, int i)
        {
            if (o is DateTime) return ((DateTime)o).ToString("yyyy-MM-dd HH:mm:ss");
            if (o is string || o is DBNull) return o.ToString();
            // Anything else, including decimal totals, is converted and formatted; e.g. 12.5
            // prints as 12.50, or as a rounded whole number in the Counted column.
            return Num(o).ToString(i == Counted ? "0" : "0.00");
        }

        protected void Show(DataTable t, params int[] sum)
        {
            Show(t.Rows.Cast<DataRow>().Select(r => r.ItemArray), sum);
        }

        /// <summary>Lists the rows and, when columns are summed, a 合计 row under them.</summary>
        protected void Show(IEnumerable<object[]> rows, params int[] sum)
        {
            var total = new decimal[lv.Columns.Count];
            int n = 0;
            foreach (var r in rows)
            {
                // Only the summed columns are read as numbers, so other cells are never converted.
                foreach (int i in sum) total[i] += Num(r[i]);
                ListView_Cs.ListViewAddItems(lv, r.Select(Str).ToArray());
                n++;
            }
            // Column 0 of the total row holds 合计; e.g. summing columns 1 and 2 over (a,3,4) and
            // (b,5,6) gives 合计, 8.00, 10.00.
            if (sum.Length > 0) ListView_Cs.ListViewAddItems(lv, total.Select((t, i) => i == 0 ? "合计" : sum.Contains(i) ? Str(t, i) : "").ToArray());
            // n counts data rows only, not the 合计 row.
            lab_total.Text = "共 " + n + " 条";
        }
    }
}

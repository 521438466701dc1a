/*
 * Lays out labelled fields on a two-column grid, shows messages, and runs the member dialogs'
 * statements. Try wraps an action so that any exception becomes a message box and a false result,
 * which callers check before going on. Run hands a batch of statements and one log text to the
 * shared SQL helper in a single call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MetroFramework;
using 会员管理系统.Class;

namespace 会员管理系统.会员管理
{
    /// <summary>What the member dialogs share: layout, messages, transactions, points and SMS.</summary>
    static class Hy
    {
        public static T Row<T>(Control f, int col, int row, string label, T c) where T : Control
        {
            // Columns are 290 px apart and rows 34 px apart, so column 1, row 7 starts at (305,
            // 253). The label takes 85 px before the 180x24 control.
            int x = 15 + col * 290, y = 15 + row * 34;
            // A height of 0 leaves the label's own height unchanged.
            f.Put(new Label(), x, y + 4, 85, 0, label);
            return f.Put(c, x + 85, y, 180, 24);
        }

        public static ComboBox Combo(params string[] items)
        {
            var c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            c.Items.AddRange(items);
            // With no items, nothing is selected.
            if (items.Length > 0) c.SelectedIndex = 0;
            return c;
        }

        public static Label Info(Control f, int y)
        {
            return f.Put(new Label { AutoSize = true }, 15, y);
        }

        public static string Text(DataRow r, params string[] cols)
        {
            return string.Join("\r\n", cols.Select(c => c + "：" + r[c]));
        }

        public static DialogResult Msg(IWin32Window f, string text, MessageBoxButtons b = MessageBoxButtons.OK)
        {
            return MetroMessageBox.Show(f, text, "提示", b);
        }

        public static bool Try(IWin32Window f, Action a)
        {
            try { a(); return true; }
            catch (Exception ex) { Msg(f, ex.Message); return false; }
        }

        public static void Run(string log, params KeyValuePair<string, SqlParameter[]>[] s)
        {
            global.sqlhelp.openTransWithPar(s.ToList(), log);
        }

        /// <summary>Points for money paid in on opening or recharge (jifeng/jifeng_kaihu, jifengbili).</summary>
        public static double Points(double money)
        {
            // The result is 0 when jifeng_kaihu reads "false" in any case. Otherwise it is money
            // times jifengbili, e.g. 200 × 0.5 = 100. A non-numeric ratio makes double.Parse
            // throw.
            return SetIni.ReadString("jifeng", "jifeng_kaihu", "false").ToLower() == "false" ? 0 : money * double.Parse(SetIni.ReadString("jifeng", "jifengbili", "1"));
        }

        public static Task Sms(string text, object phone, string on)
        {
            // SMS is on only when the setting reads "true", in any case.
            return HttpRequestHelper.HttpGetRequestAsync(text, phone.ToString(), on.ToLower() == "true");
        }
    }
}

/*
 * Holds the helpers the settings forms share. Run turns a job's returned string, or any exception
 * it throws, into a single message box. Need, Sel and the database writes report problems by
 * throwing exceptions with user-facing text, so inside Run those texts become the message shown.
 */
using System;
using System.Windows.Forms;
using MetroFramework;
using 会员管理系统.Class;

namespace 会员管理系统
{
    /// <summary>What the settings dialogs share: rights, writes, selection, messages and labels.</summary>
    static class DlgHelp
    {
        /// <summary>Runs a button's job; the message it returns, or the error's, is shown.</summary>
        public static void Run(Form f, Func<string> job)
        {
            string m;
            try { m = job(); }
            catch (Exception ex) { m = ex.Message; }
            // A null or empty result shows nothing, which lets a job end quietly, for example
            // after a declined confirmation.
            if (!string.IsNullOrEmpty(m)) MetroMessageBox.Show(f, m, "提示");
        }

        public static void Need(Func<SetPerMission.perMission, bool> right)
        {
            // The rights are loaded again for static_userid just before the check, so the test
            // reads the stored permissions, not earlier ones.
            SetPerMission.GetPerMission(global.static_userid);
            if (!right(global.static_perMisson)) throw new Exception("您没有权限操作此模块，请向管理员申请！");
        }

        public static void Exec(string sql, params object[] v)
        {
            var c = Trade.Cmd(sql, v);
            global.sqlhelp.updateWithPar(c.Key, c.Value);
        }

        public static ListViewItem Sel(ListView lv)
        {
            if (lv.SelectedItems.Count == 0) throw new Exception("请先在列表中选择一行！");
            return lv.SelectedItems[0];
        }

        public static bool Sure(Form f, string m)
        {
            return MetroMessageBox.Show(f, m, "提示", MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        public static void Lbl(this Control p, string text, int x, int y)
        {
            // The label is placed 3 pixels lower than the y given for a control at the same y.
            p.Put(new Label { AutoSize = true }, x, y + 3, 0, 0, text);
        }
    }
}

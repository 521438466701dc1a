/*
 * Imports members from a CSV file. The header may name only t_set_kaika columns other than id, and
 * it must include 卡号. Each data row becomes one parameterised insert, and a row whose card number
 * is already in the table or earlier in the file is counted as skipped. All inserts are collected
 * first and handed to Hy.Run together, so a bad header or an unconvertible value stops the import
 * before anything is written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MetroFramework.Forms;
using Microsoft.VisualBasic.FileIO;

namespace 会员管理系统.会员管理
{
    /// <summary>Imports members from a UTF-8 CSV file whose header row names t_set_kaika columns; existing card numbers are skipped.</summary>
    public partial class Frm_Import : MetroForm
    {
        internal TextBox txt_file = new TextBox();
        internal Button btn_import;

        public Frm_Import()
        {
            Text = "会员导入";
            Resizable = false;
            ClientSize = new Size(400, 110);
            Hy.Row(this, 0, 0, "CSV文件", txt_file);
            Trade.Btn(this, 295, 12, "选择文件", (s, e) =>
            {
                var d = new OpenFileDialog { Filter = "CSV文件|*.csv" };
                if (d.ShowDialog(this) == DialogResult.OK) txt_file.Text = d.FileName;
            });
            btn_import = Trade.Btn(this, 195, 65, "导入", Import);
            Trade.Btn(this, 295, 65, "关闭", (s, e) => Close());
        }

        private void Import(object sender, EventArgs e)
        {
            int skip = 0;
            var rows = new List<KeyValuePair<string, SqlParameter[]>>();
            if (!Hy.Try(this, () =>
            {
                // A query that returns no rows still gives the table's columns and their types,
                // which are used to check the header and convert values.
                var cols = Trade.Query("select * from t_set_kaika where 1=0").Columns;
                var seen = new HashSet<string>(Trade.Query("select 卡号 from t_set_kaika").Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                using (var p = new TextFieldParser(txt_file.Text, Encoding.UTF8))
                {
                    p.SetDelimiters(",");
                    string[] head = p.ReadFields();
                    foreach (var h in head)
                        if (!cols.Contains(h) || h == "id") throw new Exception("不能导入的列：" + h);
                    if (!head.Contains("卡号")) throw new Exception("缺少卡号列");
                    while (!p.EndOfData)
                    {
                        // Defaults for a new member are zero balances and counts, 状态 "1" and the
                        // current shop; a non-empty field for the same column replaces them.
                        var v = new Dictionary<string, object> { { "剩余金额", 0 }, { "积分余额", 0 }, { "剩余次数", 0 }, { "状态", "1" }, { "店名", global.Static_DianPu } };
                        string[] f = p.ReadFields();
                        // In a short row the later columns keep their defaults, and fields beyond
                        // the header are ignored. Empty fields also keep the default.
                        for (int i = 0; i < head.Length && i < f.Length; i++)
                            if (f[i].Trim() != "") v[head[i]] = Convert.ChangeType(f[i].Trim(), cols[head[i]].DataType);
                        // HashSet.Add returns false for a card number already seen, so each card
                        // number is inserted at most once.
                        if (!seen.Add(v["卡号"].ToString())) { skip++; continue; }
                        // Keys and Values enumerate in the same order, so the i-th column is named
                        // @pi, matching the numbering Trade.Cmd gives the values.
                        rows.Add(Trade.Cmd("insert into t_set_kaika (" + string.Join(",", v.Keys) + ") values(" + string.Join(",", v.Keys.Select((k, i) => "@p" + i)) + ")", v.Values.ToArray()));
                    }
                }
                Hy.Run("导入会员" + rows.Count + "条", rows.ToArray());
            })) return;
            // This is reached only when Hy.Try succeeded. It reports the inserted rows and the
            // skipped duplicates.
            Hy.Msg(this, string.Format("导入完成：新增{0}条，跳过{1}条（卡号已存在）", rows.Count, skip));
        }
    }
}

/*
 * Builds a form with a path box, a file chooser, a format hint and an import button. On import it
 * reads the chosen file and matches its header row against Frm_Shop_Goods_List.cols. It then
 * queues one parameterised insert per new data row. Existing 编号 values are loaded first into a
 * case-insensitive set, and each accepted row adds its own 编号 to that set, so repeats inside the
 * file are skipped as well. All queued inserts go to global.sqlhelp.openTransWithPar in one call,
 * and the outcome or any exception message appears in a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace 会员管理系统.商品管理.导入商品
{
    /// <summary>
    /// Imports goods from a UTF-8 CSV file whose first row names t_set_shop_list columns (编号 and 名称 needed,
    /// other names ignored); 名称缩写 is computed and 编号 that exist already are skipped.
    /// </summary>
    public partial class Frm_Product_Impport : MetroForm
    {
        internal TextBox txt_path = new TextBox();
        internal MetroButton btn_import = new MetroButton { Text = "导入" };

        public Frm_Product_Impport()
        {
            Text = "商品导入";
            ClientSize = new System.Drawing.Size(640, 200);
            GoodsStock.Put(this, txt_path, "CSV文件", 110, 40, 380);
            GoodsStock.Put(this, new MetroButton { Text = "选择文件" }, null, 500, 40, 100).Click += (s, e) =>
            {
                var dlg = new OpenFileDialog { Filter = "CSV文件|*.csv|所有文件|*.*" };
                if (dlg.ShowDialog(this) == DialogResult.OK) txt_path.Text = dlg.FileName;
            };
            GoodsStock.Put(this, new Label { Text = "UTF-8编码，首行为列名：" + string.Join(",", Frm_Shop_Goods_List.cols), AutoSize = true }, null, 20, 85, 600);
            GoodsStock.Put(this, btn_import, null, 500, 140, 100).Click += (s, e) => Import();
        }

        void Import()
        {
            try
            {
                // Blank and whitespace-only lines are dropped first, so the first non-blank line
                // is the header and the skip count below covers only non-blank rows.
                string[] lines = File.ReadAllLines(txt_path.Text, Encoding.UTF8).Where(l => l.Trim() != "").ToArray();
                string[] head = lines.Length == 0 ? new string[0] : lines[0].Split(',').Select(h => h.Trim().Trim('"')).ToArray();
                // Indices of header cells that match a known column become the insert columns, in
                // header order; e.g. header 编号,abc,名称 gives known = {0, 2} when abc is not in
                // cols.
                int[] known = Enumerable.Range(0, head.Length).Where(i => Frm_Shop_Goods_List.cols.Contains(head[i])).ToArray();
                int code = Array.IndexOf(head, "编号"), name = Array.IndexOf(head, "名称");
                if (code < 0 || name < 0)
                {
                    MetroMessageBox.Show(this, "首行须为列名，至少含编号和名称！");
                    return;
                }
                var have = new HashSet<string>(global.sqlhelp.queryWithPar("select 编号 from t_set_shop_list").Tables[0].Rows.Cast<DataRow>().Select(r => r[0].ToString().Trim()), StringComparer.OrdinalIgnoreCase);
                var lst = new List<KeyValuePair<string, SqlParameter[]>>();
                // One SQL text serves every row, and parameter names carry the header index (@p0,
                // @p2 ...), so each cell binds by its position in the file; 名称缩写 always comes from
                // @py.
                string sql = "insert into t_set_shop_list (" + string.Join(",", known.Select(i => head[i])) + ",名称缩写) values (" + string.Join(",", known.Select(i => "@p" + i)) + ",@py)";
                foreach (string line in lines.Skip(1))
                {
                    // Cells are split on every comma, and only surrounding spaces and quotes are
                    // trimmed from each.
                    string[] v = line.Split(',').Select(x => x.Trim().Trim('"')).ToArray();
                    // A row is skipped when it is too short to hold both 编号 and 名称, when its 编号 is
                    // empty, or when HashSet.Add returns false because that 编号 is already in the
                    // table or earlier in the file.
                    if (v.Length <= Math.Max(code, name) || v[code] == "" || !have.Add(v[code])) continue;
                    // Cells that are past the row's end or empty are passed to Trade.P as null;
                    // @py is built from the 名称 cell by GetPy.GetPYString.
                    lst.Add(new KeyValuePair<string, SqlParameter[]>(sql, known.Select(i => Trade.P("@p" + i, i < v.Length && v[i] != "" ? v[i] : null))
                        .Concat(new[] { Trade.P("@py", GetPy.GetPYString(v[name])) }).ToArray()));
                }
                if (lst.Count > 0) global.sqlhelp.openTransWithPar(lst, "导入商品");
                // The skipped count is every non-blank data row not queued, whatever the reason;
                // e.g. 10 data rows with 7 queued reports 3.
                MetroMessageBox.Show(this, "导入" + lst.Count + "个商品，跳过" + (lines.Length - 1 - lst.Count) + "行（编号已存在或为空）。");
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
            }
        }
    }
}

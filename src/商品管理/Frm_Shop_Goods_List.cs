/*
 * Builds one input control per entry in cols, four to a row below the list, and keeps them in f by
 * column name. Selecting a list row copies its cells into them. Save validates the enabled fields
 * and checks 编号 against other rows. It then sends the insert or update, plus a new 分类 when one was
 * typed, to openTransWithPar in one call. Delete removes the selected id after confirmation. In
 * gift mode, only the two points fields are enabled, add and delete are hidden, and rights are not
 * checked.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;
using 会员管理系统.Class;

namespace 会员管理系统
{
    /// <summary>
    /// "商品列表": goods searched by 编号/名称/名称缩写, added, edited and deleted under the addpd, editpd and
    /// delpd rights. "礼品维护": the same list, where only 允许积分 and 兑换需要积分 (what points exchange offers) are edited.
    /// </summary>
    public partial class Frm_Shop_Goods_List : MetroForm
    {
        /// <summary>
        /// The order matters. Fill selects id and 名称缩写 before these columns, so Pick reads column i
        /// from SubItems[i + 2], and the insert lists them in this order.
        /// </summary>
        internal static readonly string[] cols = { "编号", "名称", "分类", "单位", "进价", "零售价", "允许打折", "允许积分", "兑换需要积分", "库存下限" };
        /// <summary>
        /// These fields must pass global.IsNumeric whenever they are enabled.
        /// </summary>
        static readonly string[] numeric = { "进价", "零售价", "兑换需要积分", "库存下限" };
        /// <summary>
        /// Maps each column name in cols to its input control.
        /// </summary>
        internal readonly Dictionary<string, Control> f = new Dictionary<string, Control>();
        internal TextBox txt_key = new TextBox();
        internal ListView lv;
        internal MetroButton btn_add = new MetroButton { Text = "添加" }, btn_edit = new MetroButton { Text = "修改" }, btn_del = new MetroButton { Text = "删除" };
        readonly bool gift;

        public Frm_Shop_Goods_List(string mode)
        {
            gift = mode == "礼品维护";
            Text = mode;
            ClientSize = new System.Drawing.Size(1000, 600);
            GoodsStock.Put(this, txt_key, "编号/名称/缩写", 110, 40, 200).TextChanged += (s, e) => Fill();
            lv = Trade.Grid(this, 20, 75, 960, 330);
            lv.SelectedIndexChanged += (s, e) => Pick();
            for (int i = 0; i < cols.Length; i++)
            {
                string c = cols[i];
                // 分类 is an editable combo so a new category can be typed. 单位 and the 允许 fields are
                // pick-only lists, and every other column is a text box.
                Control box = c == "分类" ? new ComboBox() : c == "单位" || c.StartsWith("允许") ? new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList } : (Control)new TextBox();
                box.Enabled = !gift || c == "允许积分" || c == "兑换需要积分";
                // i % 4 picks the column and i / 4 the row; for example, 兑换需要积分 at i = 8 lands at
                // x 110, y 490.
                f[c] = GoodsStock.Put(this, box, c, 110 + i % 4 * 240, 420 + i / 4 * 35, 140);
            }
            ((ComboBox)f["单位"]).Items.AddRange(global.product_danwei.Split(','));
            ((ComboBox)f["允许打折"]).Items.AddRange(new[] { "是", "否" });
            ((ComboBox)f["允许积分"]).Items.AddRange(new[] { "是", "否" });
            GoodsStock.Put(this, btn_add, null, 670, 540, 90).Click += (s, e) => Save(false);
            GoodsStock.Put(this, btn_edit, null, 780, 540, 90).Click += (s, e) => Save(true);
            GoodsStock.Put(this, btn_del, null, 890, 540, 90).Click += (s, e) => Delete();
            // Gift mode can only edit goods that already exist.
            btn_add.Visible = btn_del.Visible = !gift;
            try
            {
                // A failure loading categories also skips the first Fill.
                global.sqlhelp.queryAddCombox("select 分类 from t_set_shop_type", (ComboBox)f["分类"], 0);
                Fill();
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
            }
        }

        void Fill()
        {
            Trade.Fill(lv, global.sqlhelp.queryWithPar("select id,名称缩写," + string.Join(",", cols) + " from t_set_shop_list where 编号 like @k or 名称 like @k or 名称缩写 like @k order by id",
                Trade.P("@k", "%" + txt_key.Text.Trim() + "%")).Tables[0]);
        }

        void Pick()
        {
            // Clearing the selection leaves the fields as they were.
            if (lv.SelectedItems.Count == 0) return;
            for (int i = 0; i < cols.Length; i++) f[cols[i]].Text = lv.SelectedItems[0].SubItems[i + 2].Text.Trim();
        }

        bool Allowed(Func<SetPerMission.perMission, bool> right)
        {
            // Permissions are read again for global.static_userid before each check. Gift mode
            // returns true without looking at them.
            SetPerMission.GetPerMission(global.static_userid);
            if (gift || right(global.static_perMisson)) return true;
            MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
            return false;
        }

        void Save(bool edit)
        {
            if (!Allowed(p => edit ? p.editpd : p.addpd)) return;
            // && binds tighter than ||. The save is refused when editing with nothing selected, or
            // when an enabled field fails: numeric fields must be numeric, and 编号 and 名称 must not
            // be blank. Disabled fields are skipped, so an empty 进价 passes in 礼品维护.
            if (edit && lv.SelectedItems.Count == 0 || cols.Any(c => f[c].Enabled && (numeric.Contains(c) ? !global.IsNumeric(f[c].Text) : (c == "编号" || c == "名称") && f[c].Text.Trim() == "")))
            {
                MetroMessageBox.Show(this, edit && lv.SelectedItems.Count == 0 ? "请先选择商品！" : "请填写编号、名称，价格、积分和库存下限须为数字！");
                return;
            }
            try
            {
                // A factory, so each command gets a fresh parameter array, because an SqlParameter
                // can belong to only one command's collection. 名称缩写 is built from 名称 by GetPy, and
                // @id is the selected row's id when editing or "0" when adding.
                Func<SqlParameter[]> par = () => cols.Select(c => Trade.P("@" + c, f[c].Text.Trim())).Concat(new[] {
                    Trade.P("@名称缩写", GetPy.GetPYString(f["名称"].Text.Trim())), Trade.P("@id", edit ? lv.SelectedItems[0].Text : "0") }).ToArray();
                // id<>@id leaves out the row being edited. When adding with id 0, any row with
                // this 编号 counts as a clash.
                if (global.sqlhelp.queryWithPar("select id from t_set_shop_list where 编号=@编号 and id<>@id", par()).Tables[0].Rows.Count > 0)
                {
                    MetroMessageBox.Show(this, "编号已存在！");
                    return;
                }
                // An edit sets every column except 编号, plus 名称缩写, so 编号 is never changed by an
                // update. Gift mode sets only the two points fields.
                var set = gift ? new[] { "允许积分", "兑换需要积分" } : cols.Skip(1).Concat(new[] { "名称缩写" }).ToArray();
                var lst = new List<KeyValuePair<string, SqlParameter[]>> { new KeyValuePair<string, SqlParameter[]>(edit
                    ? "update t_set_shop_list set " + string.Join(",", set.Select(c => c + "=@" + c)) + " where id=@id"
                    : "insert into t_set_shop_list (" + string.Join(",", cols) + ",名称缩写) values (@" + string.Join(",@", cols) + ",@名称缩写)", par()) };
                var type = (ComboBox)f["分类"];
                // A typed 分类 that is not in the list is inserted into t_set_shop_type in the same
                // call.
                if (!gift && type.Text.Trim() != "" && type.FindStringExact(type.Text.Trim()) < 0)
                    lst.Add(new KeyValuePair<string, SqlParameter[]>("insert into t_set_shop_type (分类) values (@分类)", par()));
                global.sqlhelp.openTransWithPar(lst, gift ? "礼品维护" : edit ? "修改商品" : "添加商品");
                // lst.Count > 1 only when the category insert was added. Adding the category to
                // the combo keeps a later save from inserting it again.
                if (lst.Count > 1) type.Items.Add(type.Text.Trim());
                Fill();
                MetroMessageBox.Show(this, "保存成功！");
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
            }
        }

        void Delete()
        {
            if (lv.SelectedItems.Count == 0 || !Allowed(p => p.delpd)) return;
            // SubItems[3] is 名称, after id, 名称缩写 and 编号.
            if (MetroMessageBox.Show(this, "确定删除商品" + lv.SelectedItems[0].SubItems[3].Text + "？", "询问", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            try
            {
                global.sqlhelp.updateWithPar("delete from t_set_shop_list where id=@id", new[] { Trade.P("@id", lv.SelectedItems[0].Text) });
                Fill();
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
            }
        }
    }
}

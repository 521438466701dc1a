/*
 * One form for four stock moves chosen by kind. The price box appears only for 入库 and 出库, and the
 * target store only for 调拨. It loads the goods that are not services, and every store except the
 * operator's. Typing or picking a good shows its current stock and a default price. Save validates
 * the input, turns the kind into in and out quantities, and writes one GoodsStock.Move row (two
 * for a transfer) in a single openTransWithPar call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace 会员管理系统
{
    /// <summary>
    /// One stock move of a good in the operator's store, as a t_set_product_outin row of type kind: 商品入库,
    /// 商品出库, 商品盘点 (the row brings the stock to the counted quantity) or 商品调拨 (out here, into another store).
    /// </summary>
    public class Frm_Stock_Move : MetroForm
    {
        /// <summary>
        /// Suggestions come from items formatted as "编号 名称".
        /// </summary>
        internal ComboBox cmb_goods = new ComboBox { AutoCompleteMode = AutoCompleteMode.SuggestAppend, AutoCompleteSource = AutoCompleteSource.ListItems };
        internal ComboBox cmb_store = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal TextBox txt_num = new TextBox(), txt_price = new TextBox { Text = "0" }, txt_note = new TextBox();
        internal Label lab_stock = new Label { AutoSize = true };
        internal MetroButton btn_ok = new MetroButton { Text = "确定" };
        readonly string kind;
        /// <summary>
        /// Rows are in the same order as cmb_goods' items, so an item index is also a row index.
        /// </summary>
        DataTable goods;

        protected Frm_Stock_Move(string kind)
        {
            this.kind = kind;
            Text = kind;
            ClientSize = new System.Drawing.Size(520, 270);
            bool transfer = kind == "商品调拨", priced = kind == "商品入库" || kind == "商品出库";
            GoodsStock.Put(this, cmb_goods, "商品", 110, 40, 230);
            GoodsStock.Put(this, lab_stock, null, 350, 44);
            GoodsStock.Put(this, txt_num, kind == "商品盘点" ? "实盘数量" : "数量", 110, 80);
            if (priced) GoodsStock.Put(this, txt_price, kind == "商品入库" ? "入库价格" : "出库价格", 110, 120);
            if (transfer) GoodsStock.Put(this, cmb_store, "调入店铺", 110, 120);
            GoodsStock.Put(this, txt_note, "备注", 110, 160, 300);
            GoodsStock.Put(this, btn_ok, null, 300, 220, 90).Click += Save;
            GoodsStock.Put(this, new MetroButton { Text = "关闭" }, null, 400, 220, 90).Click += (s, e) => Close();
            cmb_goods.TextChanged += (s, e) => ShowGood();
            try
            {
                goods = global.sqlhelp.queryWithPar("select 编号,名称,分类,单位,进价,零售价 from t_set_shop_list where 单位!='次' order by 编号").Tables[0];
                foreach (DataRow r in goods.Rows) cmb_goods.Items.Add(r["编号"] + " " + r["名称"]);
                // Only other stores are listed, so a transfer can never target the operator's own
                // store.
                foreach (DataRow r in global.sqlhelp.queryWithPar("select 店名 from t_set_dianpuSetting where 店名!=@d", Trade.P("@d", global.Static_DianPu)).Tables[0].Rows)
                    cmb_store.Items.Add(r[0].ToString());
                // With no other store, cmb_store.Text stays empty and Save refuses a transfer.
                if (cmb_store.Items.Count > 0) cmb_store.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
            }
        }

        /// <summary>The good chosen in the list or typed by its 编号.</summary>
        DataRow Good()
        {
            int i = cmb_goods.FindStringExact(cmb_goods.Text);
            // When there is no exact item, the first item starting with the typed text plus a
            // space is used. Typing "A01" finds "A01 …" but not "A012 …".
            if (i < 0 && cmb_goods.Text.Trim() != "") i = cmb_goods.FindString(cmb_goods.Text.Trim() + " ");
            return i < 0 ? null : goods.Rows[i];
        }

        void ShowGood()
        {
            DataRow g = Good();
            lab_stock.Text = g == null ? "" : "当前库存：" + GoodsStock.Of(g["编号"].ToString(), global.Static_DianPu) + " " + g["单位"];
            // The default price is 零售价 for 出库 and 进价 otherwise. It overwrites the price box
            // whenever the good text resolves, even when the box is hidden.
            if (g != null) txt_price.Text = g[kind == "商品出库" ? "零售价" : "进价"].ToString();
        }

        void Save(object sender, EventArgs e)
        {
            try
            {
                DataRow g = Good();
                double n, price;
                // The quantity must be ≥ 0, and 0 is allowed only for 盘点. The price must parse
                // even when its box is hidden.
                if (g == null || !double.TryParse(txt_num.Text, out n) || !double.TryParse(txt_price.Text, out price) || n < 0 || n == 0 && kind != "商品盘点")
                {
                    MetroMessageBox.Show(this, "请选择商品，并输入正确的数量和价格！");
                    return;
                }
                string store = global.Static_DianPu, to = cmb_store.Text, note = txt_note.Text.Trim();
                // Stock is read before writing; it feeds both the shortage check and the 盘点
                // difference.
                double stock = GoodsStock.Of(g["编号"].ToString(), store);
                bool goesOut = kind == "商品出库" || kind == "商品调拨";
                if (goesOut && n > stock)
                {
                    MetroMessageBox.Show(this, "库存不足，当前库存：" + stock);
                    return;
                }
                if (kind == "商品调拨" && to == "")
                {
                    MetroMessageBox.Show(this, "没有可调入的店铺！");
                    return;
                }
                // For 盘点, only the difference is written: stock 10 counted as 7 gives in 0 and out
                // 3; counted as 12, in 2 and out 0; an equal count writes a row with both at 0.
                double qIn = kind == "商品入库" ? n : kind == "商品盘点" ? Math.Max(n - stock, 0) : 0;
                double qOut = goesOut ? n : kind == "商品盘点" ? Math.Max(stock - n, 0) : 0;
                var lst = new List<KeyValuePair<string, SqlParameter[]>>();
                // The note gets the target store for a transfer, or the pre-count stock for 盘点,
                // before the operator's own note.
                lst.Add(GoodsStock.Move(g, qIn, qOut, price, store, kind, kind == "商品调拨" ? ("调往" + to + " " + note).Trim() : kind == "商品盘点" ? ("盘点前库存" + stock + " " + note).Trim() : note));
                // A transfer adds an in-row for the target store at the same price, so the source
                // falls by n and the target gains n.
                if (kind == "商品调拨") lst.Add(GoodsStock.Move(g, n, 0, price, to, kind, ("由" + store + "调入 " + note).Trim()));
                global.sqlhelp.openTransWithPar(lst, kind);
                txt_num.Text = txt_note.Text = "";
                // Refreshes the shown stock after the write and resets the price to the good's
                // default.
                ShowGood();
                MetroMessageBox.Show(this, kind + "成功！");
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
            }
        }
    }
}

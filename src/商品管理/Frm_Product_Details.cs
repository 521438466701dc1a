/*
 * Lists stock moves with a range preset, from/to dates, a type filter and a query button above the
 * grid. The constructor fills the type list from the distinct 操作类型 values plus 全部, then runs a
 * first Fill. The query button runs Fill again.
 */
using System;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace 会员管理系统
{
    /// <summary>The stock moves (t_set_product_outin) of a date range, of one 操作类型 or all.</summary>
    public partial class Frm_Product_Details : MetroForm
    {
        internal ComboBox cmb_range = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, cmb_type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal TextBox txt_from = new TextBox(), txt_to = new TextBox();
        internal MetroButton btn_query = new MetroButton { Text = "查询" };
        internal ListView lv;

        public Frm_Product_Details()
        {
            Text = "查看明细";
            ClientSize = new System.Drawing.Size(1100, 560);
            // The numbers are x, y and optional width. GoodsStock.Put places a caption just left
            // of x.
            GoodsStock.Put(this, cmb_range, "时间", 110, 40, 100);
            GoodsStock.Put(this, txt_from, "从", 310, 40);
            GoodsStock.Put(this, txt_to, "到", 550, 40);
            GoodsStock.Put(this, cmb_type, "类型", 790, 40, 120);
            GoodsStock.Put(this, btn_query, null, 930, 40, 90).Click += (s, e) => Fill();
            lv = Trade.Grid(this, 20, 80, 1060, 460);
            // Presets receives the range combo and both date boxes, so the first Fill uses
            // whatever dates the boxes hold afterwards.
            Trade.Presets(cmb_range, txt_from, txt_to);
            try
            {
                // The extra "全部" entry is the one Fill treats as no type filter.
                global.sqlhelp.queryAddCombox("select distinct 操作类型 from t_set_product_outin", cmb_type, 0, "全部");
                // This shares the try with the type load, so a failure there also skips the first
                // Fill.
                Fill();
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
            }
        }

        void Fill()
        {
            DateTime from, to;
            // Both dates must parse; otherwise nothing is queried and the list keeps its old rows.
            if (!DateTime.TryParse(txt_from.Text, out from) || !DateTime.TryParse(txt_to.Text, out to))
            {
                MetroMessageBox.Show(this, "请输入正确的时间！");
                return;
            }
            try
            {
                // @a is inclusive and @b exclusive, so a move stamped exactly at the "to" time is
                // left out. When @t is 全部, every type passes; for 商品入库, only those rows do.
                Trade.Fill(lv, global.sqlhelp.queryWithPar("select 操作时间,操作类型,编号,名称,单位,入库数量,出库数量,入库价格,出库价格,店名,操作人,备注 from t_set_product_outin"
                    + " where 操作时间>=@a and 操作时间<@b and (@t='全部' or 操作类型=@t) order by 操作时间 desc",
                    Trade.P("@a", from), Trade.P("@b", to), Trade.P("@t", cmb_type.Text)).Tables[0]);
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
            }
        }
    }
}

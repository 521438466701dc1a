/*
 * Shows stock per good and store, filtered by a key that is re-queried on every keystroke. The
 * mode passed in sets the title and whether only low stock is listed.
 */
using System;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Forms;

namespace 会员管理系统
{
    /// <summary>Stock per good and store, searchable; "库存不足": only the goods below their 库存下限, as the dashboard counts them.</summary>
    public partial class Frm_Product_Stock : MetroForm
    {
        internal TextBox txt_key = new TextBox();
        internal ListView lv;
        readonly bool low;

        public Frm_Product_Stock() : this("商品库存")
        {
        }

        public Frm_Product_Stock(string mode)
        {
            low = mode == "库存不足";
            Text = mode;
            ClientSize = new System.Drawing.Size(800, 520);
            // Each text change runs a new query, so the list follows the typing.
            GoodsStock.Put(this, txt_key, "编号/名称/缩写", 110, 40, 200).TextChanged += (s, e) => Fill();
            lv = Trade.Grid(this, 20, 75, 760, 425);
            Fill();
        }

        void Fill()
        {
            try
            {
                // The trimmed key is wrapped in %, so an empty box lists everything. The alias s
                // is the goods table joined in GoodsStock.Query.
                Trade.Fill(lv, GoodsStock.Query("(s.编号 like @k or s.名称 like @k or s.名称缩写 like @k)", low, Trade.P("@k", "%" + txt_key.Text.Trim() + "%")));
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using static 会员管理系统.Trade;

namespace 会员管理系统
{
    /// <summary>
    /// Stock of a good in a store: SUM(入库数量) - SUM(出库数量) of its t_set_product_outin rows, services (单位 次)
    /// aside, as FrmMain.GetinventoryNumber counts it; and the goods dialogs' labelled placing.
    /// </summary>
    static class GoodsStock
    {
        /// <summary>Stock per good and store; low keeps only the goods below their 库存下限.</summary>
        public static DataTable Query(string where, bool low, params SqlParameter[] par)
        {
            const string sum = "SUM(o.入库数量)-SUM(o.出库数量)";
            return global.sqlhelp.queryWithPar("select o.编号,s.名称,o.店名,s.单位," + sum + " as 库存,s.库存下限 from t_set_product_outin o join t_set_shop_list s on s.编号=o.编号 where o.单位!='次' and "
                + where + " group by o.编号,s.名称,o.店名,s.单位,s.库存下限" + (low ? " having " + sum + "<s.库存下限" : "") + " order by o.编号,o.店名", par).Tables[0];
        }

        public static double Of(string code, string store)
        {
            DataTable t = Query("o.编号=@b and o.店名=@d", false, P("@b", code), P("@d", store));
            return t.Rows.Count == 0 ? 0 : Convert.ToDouble(t.Rows[0]["库存"]);
        }

        /// <summary>The insert of one stock move of good g (a row with 编号, 名称, 分类, 单位) in store.</summary>
        public static KeyValuePair<string, SqlParameter[]> Move(DataRow g, double qIn, double qOut, double price, string store, string type, string note)
        {
            return new KeyValuePair<string, SqlParameter[]>("insert into t_set_product_outin (编号,名称,入库数量,出库数量,入库价格,出库价格,店名,分类,单位,操作人,备注,操作类型,操作时间)"
                + " values (@编号,@名称,@in,@out,@pin,@pout,@店名,@分类,@单位,@操作人,@备注,@操作类型,getdate())", new[] {
                P("@编号", g["编号"]), P("@名称", g["名称"]), P("@in", qIn), P("@out", qOut), P("@pin", qIn > 0 ? price : 0), P("@pout", qOut > 0 ? price : 0),
                P("@店名", store), P("@分类", g["分类"]), P("@单位", g["单位"]), P("@操作人", global.Static_UserName), P("@备注", note), P("@操作类型", type) });
        }

        /// <summary>Adds c to parent at (x, y), with a label just left of it when label is given.</summary>
        public static T Put<T>(Control parent, T c, string label, int x, int y, int w = 150) where T : Control
        {
            if (label != null)
            {
                var l = new Label { Text = label, AutoSize = true };
                parent.Put(l, x - l.PreferredWidth - 4, y + 4);
            }
            return parent.Put(c, x, y, w);
        }
    }
}

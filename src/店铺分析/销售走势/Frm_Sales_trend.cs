/*
 * Sums quantity and amount of 商品销售 stock rows per day through the shared Sold filter, with a 合计
 * row.
 */
namespace 会员管理系统.店铺分析.销售走势
{
    public partial class Frm_Sales_trend : 报表查询.Frm_Report
    {
        public Frm_Sales_trend() : base("销售走势", "日期", "数量", "金额")
        {
        }

        protected override void Fill()
        {
            Show(Rows("select " + Day("操作时间") + " as 日期,SUM(出库数量) as 数量,SUM(出库数量*出库价格) as 金额 from t_set_product_outin" + Sold + " group by " + Day("操作时间") + " order by 日期"), 1, 2);
        }
    }
}

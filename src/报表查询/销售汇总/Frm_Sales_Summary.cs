namespace 会员管理系统.报表查询.销售汇总
{
    public partial class Frm_Sales_Summary : Frm_Report
    {
        public Frm_Sales_Summary() : base("销售汇总", "编号", "名称", "单位", "数量", "金额")
        {
        }

        protected override void Fill()
        {
            // The same 编号 under two names or units gives two rows. The largest 金额 comes first.
            Show(Rows("select 编号,名称,单位,SUM(出库数量) as 数量,SUM(出库数量*出库价格) as 金额 from t_set_product_outin" + Sold + " group by 编号,名称,单位 order by 金额 desc"), 3, 4);
        }
    }
}

namespace 会员管理系统.报表查询.销售明细
{
    public partial class Frm_Sales_Detailed : Frm_Report
    {
        public Frm_Sales_Detailed() : base("销售明细", "销售单号", "编号", "名称", "单位", "数量", "单价", "金额", "会员卡号", "员工", "操作人", "店名", "时间")
        {
        }

        protected override void Fill()
        {
            // 金额 is worked out per line, e.g. 3 × 12.50 = 37.50.
            Show(Rows("select 销售单号,编号,名称,单位,出库数量,出库价格,出库数量*出库价格 as 金额,会员卡号,员工,操作人,店名,操作时间 from t_set_product_outin" + Sold + " order by 操作时间"), 4, 6);
        }
    }
}

/*
 * Totals each employee's sales in the range with their 提成比例 and commission. An employee with no
 * t_set_staff row gets a null rate and commission, which Show prints as 0.00.
 */
namespace 会员管理系统.报表查询.提成明细
{
    public partial class Frm_Percentage_Mingxi : Frm_Report
    {
        public Frm_Percentage_Mingxi() : base("提成明细", "员工", "销售金额", "提成比例(%)", "提成")
        {
        }

        protected override void Fill()
        {
            Show(Rows("select 员工,SUM(出库数量*出库价格) as 金额,提成比例,SUM(出库数量*出库价格)*提成比例/100.0 as 提成 from t_set_product_outin left join t_set_staff on 姓名=员工" + Sold + " and 员工<>'' group by 员工,提成比例 order by 员工"), 1, 3);
        }
    }
}

/*
 * Totals recharge and spending per card and name in the range, each through a conditional SUM over
 * t_pos_outin. Both columns are summed in a 合计 row.
 */
namespace 会员管理系统.报表查询.充值消费汇总
{
    public partial class Frm_CzXf : Frm_Report
    {
        public Frm_CzXf() : base("充值消费汇总", "卡号", "姓名", "充值", "消费")
        {
        }

        protected override void Fill()
        {
            Show(Rows("select cardNo,c_name,SUM(case when c_change_type in ('开户收费','充值收费') then n_pay_shiji else 0 end) as 充值,SUM(case when c_change_type in ('购物消费','快速消费') then n_pay_shiji else 0 end) as 消费 from t_pos_outin where c_change_type in ('开户收费','充值收费','购物消费','快速消费') and t_time>=@from and t_time<@to group by cardNo,c_name order by cardNo"), 2, 3);
        }
    }
}

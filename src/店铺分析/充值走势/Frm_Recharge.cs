/*
 * Lists, for each day in the range, the count and paid total of 开户收费 and 充值收费 rows in t_pos_outin,
 * and totals both columns; Counted = 1 prints the 笔数 column as a whole number.
 */
namespace 会员管理系统.店铺分析.充值走势
{
    public partial class Frm_Recharge : 报表查询.Frm_Report
    {
        public Frm_Recharge() : base("充值走势", "日期", "笔数", "金额")
        {
            Counted = 1;
        }

        protected override void Fill()
        {
            Show(Rows("select " + Day("t_time") + " as 日期,count(id) as 笔数,SUM(n_pay_shiji) as 金额 from t_pos_outin where c_change_type in ('开户收费','充值收费') and t_time>=@from and t_time<@to group by " + Day("t_time") + " order by 日期"), 1, 2);
        }
    }
}

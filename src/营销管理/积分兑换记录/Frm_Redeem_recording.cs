/*
 * Lists gifts redeemed with points between @from and @to, oldest first, with the member's name
 * joined in by card number.
 */
namespace 会员管理系统.营销管理.积分兑换记录
{
    public partial class Frm_Redeem_recording : 报表查询.Frm_Report
    {
        public Frm_Redeem_recording() : base("积分兑换记录", "单号", "卡号", "姓名", "编号", "礼品", "数量", "消耗积分", "操作人", "时间")
        {
        }

        protected override void Fill()
        {
            Show(Rows("select 销售单号,会员卡号,姓名,编号,名称,出库数量,兑换消耗积分,操作人,操作时间 from t_set_product_outin left join t_set_kaika on 卡号=会员卡号 where 操作类型='积分兑换礼物' and 操作时间>=@from and 操作时间<@to order by 操作时间"), 5, 6);
        }
    }
}

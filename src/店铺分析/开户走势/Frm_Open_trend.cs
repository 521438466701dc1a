/*
 * Shows either per-day counts of opened cards or, in 开卡人数 mode, the matching t_set_kaika member
 * rows themselves, both within the base form's range. Only the count column of the per-day view is
 * totalled.
 */
namespace 会员管理系统.店铺分析.开户走势
{
    public partial class Frm_Open_trend : 报表查询.Frm_Report
    {
        readonly bool members;

        public Frm_Open_trend() : this("")
        {
        }

        /// <summary>"开卡人数" lists the members opened, on today, as the dashboard counts them.</summary>
        public Frm_Open_trend(string mode) : base(mode == "开卡人数" ? "开卡人数" : "开户走势", mode == "开卡人数" ? new[] { "卡号", "姓名", "会员类型", "手机", "店名", "开卡时间" } : new[] { "日期", "开卡人数" })
        {
            members = mode == "开卡人数";
            Counted = 1;
            // This is set in the constructor, so it takes effect before the first Query, which
            // Load raises.
            if (members) cmb_time.SelectedIndex = 0;
        }

        protected override void Fill()
        {
            Show(Rows(members ? "select 卡号,姓名,会员类型,手机,店名,开卡时间 from t_set_kaika where 开卡时间>=@from and 开卡时间<@to order by 开卡时间"
                : "select " + Day("开卡时间") + " as 日期,count(id) as 人数 from t_set_kaika where 开卡时间>=@from and 开卡时间<@to group by " + Day("开卡时间") + " order by 日期"), members ? new int[0] : new[] { 1 });
        }
    }
}

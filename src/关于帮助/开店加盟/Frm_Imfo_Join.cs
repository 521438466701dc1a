/*
 * Reuses the 联系客服 page with its own title and text.
 */
namespace 会员管理系统.关于帮助.开店加盟
{
    public class Frm_Imfo_Join : 联系客服.Frm_Info_service
    {
        public Frm_Imfo_Join() : base("开店加盟", "欢迎开店加盟，加盟详情请打开官网查看。")
        {
        }
    }
}

/*
 * A Frm_Stock_Move of kind 商品调拨, moving stock into another store.
 */
namespace 会员管理系统
{
    public partial class Frm_product_allocation : Frm_Stock_Move
    {
        public Frm_product_allocation() : base("商品调拨")
        {
        }
    }
}

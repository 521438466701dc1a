/*
 * A Frm_Stock_Move of kind 商品出库, taking out at most the current stock.
 */
namespace 会员管理系统
{
    public partial class Frm_Product_OutHouse : Frm_Stock_Move
    {
        public Frm_Product_OutHouse() : base("商品出库")
        {
        }
    }
}

/*
 * A Frm_Stock_Move of kind 商品入库, adding stock at the entered 入库价格.
 */
namespace 会员管理系统
{
    public partial class Frm_Product_InHouse : Frm_Stock_Move
    {
        public Frm_Product_InHouse() : base("商品入库")
        {
        }
    }
}

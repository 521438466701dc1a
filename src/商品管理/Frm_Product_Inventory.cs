/*
 * A Frm_Stock_Move of kind 商品盘点, writing the difference to the counted stock.
 */
namespace 会员管理系统
{
    public partial class Frm_Product_Inventory : Frm_Stock_Move
    {
        public Frm_Product_Inventory() : base("商品盘点")
        {
        }
    }
}

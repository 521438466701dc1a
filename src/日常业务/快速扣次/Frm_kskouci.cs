/*
 * Looks up a member by card or phone and lists the services held for that card in t_set_cika. 扣次
 * or a double click uses the selected service once. Use rechecks the remaining count in the
 * database and runs the two decrements and the stock insert in one transaction. It then reloads
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Forms;
using 会员管理系统.Class;

namespace 会员管理系统.日常业务.快速扣次
{
    public partial class Frm_kskouci : MetroForm
    {
        internal TextBox txt_ka;
        internal ListView lv;
        internal Label lab_member;
        DataRow member;

        public Frm_kskouci()
        {
            Text = "快速扣次";
            ClientSize = new Size(560, 380);
            Resizable = false;
            Trade.Put(this, new Label(), 15, 18, 110, 24, "会员卡号/手机");
            txt_ka = Trade.Put(this, new TextBox(), 125, 15, 180);
            txt_ka.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Find(); };
            Trade.Btn(this, 315, 12, "查询", Find);
            lab_member = Trade.Put(this, new Label(), 15, 50, 530, 24, "");
            lv = Trade.Grid(this, 15, 80, 530, 245, "编号,服务名称,剩余次数");
            lv.ItemActivate += (s, e) => Use();
            Trade.Btn(this, 455, 337, "扣次", Use);
        }

        internal void Find()
        {
            // Unlike Frm_Product, an empty box still runs the lookup; member may end up null, and
            // List then filters by an empty card number.
            member = Trade.Member(this, "卡号=@p0 or 手机=@p0", txt_ka.Text.Trim());
            lab_member.Text = member == null ? "" : "会员:" + member["姓名"] + "  卡号:" + member["卡号"];
            List();
        }

        void List()
        {
            Trade.Fill(lv, Trade.Query("select * from t_set_cika where 卡号=@p0 order by 编号", member == null ? "" : member["卡号"]), "编号", "名称", "剩余次数");
        }

        /// <summary>One use of the chosen service: its count and the member's 剩余次数 down by one and a 会员扣次 stock row (单位 次, no stock).</summary>
        internal void Use()
        {
            if (lv.SelectedItems.Count == 0) { MetroMessageBox.Show(this, "请选择服务项目", "提示"); return; }
            var c = (DataRow)lv.SelectedItems[0].Tag;
            // The count is read fresh rather than from the listed row, so uses made since the list
            // was loaded are taken into account.
            if (Trade.Dec(Trade.Query("select 剩余次数 from t_set_cika where 卡号=@p0 and 编号=@p1", c["卡号"], c["编号"]).Rows[0][0]) <= 0)
            {
                MetroMessageBox.Show(this, "此服务剩余次数不足", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                // c comes from the list filled for member, so both updates hit the same card:
                // member id keys t_set_kaika, and 卡号 plus 编号 key t_set_cika.
                global.sqlhelp.openTransWithPar(new List<KeyValuePair<string, SqlParameter[]>> {
                    Trade.Cmd("update t_set_cika set 剩余次数=剩余次数-1 where 卡号=@p0 and 编号=@p1", c["卡号"], c["编号"]),
                    Trade.Cmd("update t_set_kaika set 剩余次数=剩余次数-1,最后消费时间=getdate() where id=@p0", member["id"]),
                    Trade.Cmd("insert into t_set_product_outin (编号,名称,出库数量,出库价格,店名,单位,操作人,备注,操作类型,会员卡号) values(@p0,@p1,1,0,@p2,@p3,@p4,@p5,@p5,@p6)",
                        c["编号"], c["名称"], global.Static_DianPu, "次", global.Static_UserName, "会员扣次", member["卡号"]) }, "快速扣次:" + member["卡号"] + " " + c["名称"]);
            }
            catch (Exception ex) { MetroMessageBox.Show(this, ex.Message); return; }
            MetroMessageBox.Show(this, "扣次成功", "提示");
            // Reloading shows the reduced count.
            List();
        }
    }
}

/*
 * Tops up a member's uses of a service. On Load, the goods whose 单位 is 次 are read into svc and
 * listed in cmb_service in the same order. Find looks up one card by 卡号 or 手机 and keeps its row in
 * r. Save needs that row and valid input, then hands three commands to Hy.Run inside Hy.Try: the
 * t_set_cika upsert, the t_set_kaika balance update and a Trade.Pos record. After a successful
 * save, Find runs again so the shown balances are current.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.会员管理.会员续次
{
    /// <summary>Tops up a member's uses of a service (a good whose 单位 is 次) in t_set_cika against a payment.</summary>
    public partial class Frm_Count : MetroForm
    {
        internal TextBox txt_ka = new TextBox(), txt_num = new TextBox { Text = "1" }, txt_money = new TextBox();
        internal ComboBox cmb_service = Hy.Combo(), cmb_pay = Hy.Combo(Trade.PayNames);
        internal Button btn_find, btn_ok;
        readonly Label info;
        /// <summary>
        /// Rows are in the same order as cmb_service's items, so SelectedIndex is also a row index
        /// into svc.
        /// </summary>
        DataTable svc;
        /// <summary>
        /// The looked-up member row. It is null until a Find succeeds, and each Find clears it
        /// first, so a failed lookup also blocks Save.
        /// </summary>
        DataRow r;

        public Frm_Count()
        {
            Text = "会员续次";
            Resizable = false;
            ClientSize = new Size(400, 390);
            Hy.Row(this, 0, 0, "卡号/手机", txt_ka);
            // Making this the AcceptButton means Enter in the card box runs the lookup.
            AcceptButton = btn_find = Trade.Btn(this, 295, 12, "查询", Find);
            info = Hy.Info(this, 55);
            Hy.Row(this, 0, 5, "服务项目", cmb_service);
            Hy.Row(this, 0, 6, "次数", txt_num);
            Hy.Row(this, 0, 7, "金额", txt_money);
            Hy.Row(this, 0, 8, "支付方式", cmb_pay);
            btn_ok = Trade.Btn(this, 195, 345, "充次", Save);
            Trade.Btn(this, 295, 345, "关闭", (s, e) => Close());
            // The amount is count × the service's 零售价; for example, 3 and 25 give "75.00". A count
            // that does not parse leaves the amount as it was, and the operator may still
            // overwrite it.
            EventHandler price = (s, e) =>
            {
                double n;
                if (cmb_service.SelectedIndex >= 0 && double.TryParse(txt_num.Text, out n)) txt_money.Text = (n * Convert.ToDouble(svc.Rows[cmb_service.SelectedIndex]["零售价"])).ToString("0.00");
            };
            cmb_service.SelectedIndexChanged += price;
            txt_num.TextChanged += price;
            Load += (s, e) => Hy.Try(this, () =>
            {
                svc = Trade.Query("select 编号,名称,零售价 from t_set_shop_list where 单位='次' order by id");
                foreach (DataRow x in svc.Rows) cmb_service.Items.Add(x["名称"].ToString());
                // Selecting the first service fires price, which fills the amount for the default
                // count of 1.
                if (svc.Rows.Count > 0) cmb_service.SelectedIndex = 0;
            });
        }

        private void Find(object sender, EventArgs e)
        {
            r = null;
            info.Text = "";
            Hy.Try(this, () =>
            {
                var t = Trade.Query("select * from t_set_kaika where 卡号=@p0 or 手机=@p0", txt_ka.Text.Trim());
                // Exactly one row must match, so a phone number shared by several cards is refused
                // until the card number is entered.
                if (t.Rows.Count != 1) throw new Exception(t.Rows.Count == 0 ? "信息不存在" : "此条信息有多个数据，请按卡号查询！");
                // A non-null reason from Trade.Refuse rejects the card, and r stays null.
                string why = Trade.Refuse(t.Rows[0]);
                if (why != null) throw new Exception(why);
                r = t.Rows[0];
                info.Text = Hy.Text(r, "卡号", "姓名", "剩余金额", "剩余次数");
            });
        }

        private void Save(object sender, EventArgs e)
        {
            int n = 0;
            double money = 0;
            // The checks run in order, and only the first failure is shown: no member, no service,
            // a count that is not a positive integer, an amount that is not a non-negative number,
            // or a 会员卡 payment above the card's 剩余金额.
            string why = r == null ? "请先查询会员" : cmb_service.SelectedIndex < 0 ? "没有单位为次的服务项目" : !int.TryParse(txt_num.Text, out n) || n <= 0 ? "次数必须是正整数"
                : !double.TryParse(txt_money.Text, out money) || money < 0 ? "金额必须是数字" : cmb_pay.Text == "会员卡" && money > Convert.ToDouble(r["剩余金额"]) ? "卡内余额不足" : null;
            if (why != null) { Hy.Msg(this, why); return; }
            DataRow s = svc.Rows[cmb_service.SelectedIndex];
            string ka = r["卡号"].ToString();
            // Both commands share these values: @p0 count, @p1 card, @p2 service code, @p3 service
            // name, @p4 the amount taken from the card (0 unless paid by 会员卡), @p5 store.
            object[] v = { n, ka, s["编号"], s["名称"], cmb_pay.Text == "会员卡" ? money : 0, global.Static_DianPu };
            // The existence check runs while the commands are built. An existing row for this card
            // and service gains n uses; otherwise a new row copies userid and 姓名 from t_set_kaika.
            if (!Hy.Try(this, () => Hy.Run("会员充次:" + ka + " " + s["名称"] + " " + n + "次",
                Trade.Cmd(Trade.Query("select 卡号 from t_set_cika where 卡号=@p0 and 编号=@p1", ka, s["编号"]).Rows.Count > 0
                    ? "update t_set_cika set 剩余次数=剩余次数+@p0 where 卡号=@p1 and 编号=@p2" : "insert into t_set_cika (userid,卡号,姓名,编号,名称,剩余次数,店名) select id,卡号,姓名,@p2,@p3,@p0,@p5 from t_set_kaika where 卡号=@p1", v),
                Trade.Cmd("update t_set_kaika set 剩余次数=剩余次数+@p0,剩余金额=剩余金额-@p4 where 卡号=@p1", v),
                Trade.Pos(ka, "会员充次", cmb_pay.Text, money, 0, s["名称"] + " " + n + "次")))) return;
            Hy.Msg(this, "充次成功");
            Find(null, null);
        }
    }
}

/*
 * Recharges the card of the member row passed in and shows that member's details. On load it
 * closes with a message when the member is frozen or expired. On 充值, one Hy.Run call adds the
 * amount and points to t_set_kaika and writes a 充值收费 pay row. The SMS goes out only after that
 * call succeeds, and then the form closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.会员管理
{
    /// <summary>Recharges a member's card: 剩余金额 up, a 充值收费 row, points as on opening.</summary>
    public partial class Frm_Ka_Chongzhi : MetroForm
    {
        internal TextBox txt_money = new TextBox();
        internal ComboBox cmb_pay = Hy.Combo("现金", "银行卡", "微信", "支付宝", "其他");
        internal Button btn_ok;
        readonly DataRow r;

        public Frm_Ka_Chongzhi(DataSet data)
        {
            // Only the first row of the first table is used, so the caller must supply at least
            // one row.
            r = data.Tables[0].Rows[0];
            Text = "会员充值";
            Resizable = false;
            ClientSize = new Size(300, 270);
            Hy.Info(this, 15).Text = Hy.Text(r, "卡号", "姓名", "会员类型", "剩余金额", "积分余额", "有效期至");
            Hy.Row(this, 0, 4, "充值金额", txt_money);
            Hy.Row(this, 0, 5, "支付方式", cmb_pay);
            AcceptButton = btn_ok = Trade.Btn(this, 100, 225, "充值", Save);
            Trade.Btn(this, 200, 225, "取消", (s, e) => Close());
            Load += (s, e) =>
            {
                string why = Trade.Refuse(r);
                if (why == null) return;
                Hy.Msg(this, why);
                Close();
            };
        }

        private async void Save(object sender, EventArgs e)
        {
            double money;
            // A zero, negative or non-numeric amount is refused before anything is written.
            if (!double.TryParse(txt_money.Text, out money) || money <= 0) { Hy.Msg(this, "充值金额必须是大于0的数字"); return; }
            string ka = r["卡号"].ToString();
            // Points follow the opening rule in Hy.Points, e.g. a recharge of 100 at ratio 1 gives
            // 100 points when jifeng_kaihu is on.
            double jf = Hy.Points(money);
            if (!Hy.Try(this, () => Hy.Run("会员充值:" + ka,
                Trade.Cmd("update t_set_kaika set 剩余金额=剩余金额+@p0,积分余额=积分余额+@p1 where 卡号=@p2", money, jf, ka),
                Trade.Pos(ka, "充值收费", cmb_pay.Text, money, jf, "会员充值")))) return;
            await Hy.Sms(string.Format("尊敬的{0}，您的会员卡{1}充值{2}元成功，积分增加{3}。", r["姓名"], ka, money, jf), r["手机"], global.static_message_chongzhi);
            Hy.Msg(this, "充值成功");
            Close();
        }
    }
}

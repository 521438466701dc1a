/*
 * Changes one member's points balance. Load checks the right and the trade password before the
 * form is used, and closes the form on any failure. Save either adds the entered number to the
 * balance passed in or replaces it with that number, and refuses a result below 0. It then passes
 * the card update and a log entry from Trade.Pos to Hy.Run. Only if Hy.Try reports success are the
 * SMS, the message and Close reached.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Forms;
using 会员管理系统.会员管理;

namespace 会员管理系统.营销管理.修改积分
{
    /// <summary>Adds to or sets a member's points (editjf right; the trade password when the member has one).</summary>
    public partial class Frm_Modify_points : MetroForm
    {
        internal ComboBox cmb_mode = Hy.Combo("增加积分", "修改为");
        internal TextBox txt_jf = new TextBox(), txt_beizhu = new TextBox();
        internal Button btn_ok;
        readonly string ka, pass;
        /// <summary>
        /// This is the balance as it was when the form opened. Save computes from it and does not
        /// reread the card.
        /// </summary>
        readonly double jifen;
        readonly DataRow row;

        public Frm_Modify_points(string kahao, string name, double jifen, string tradePass, DataRow row)
        {
            ka = kahao;
            pass = tradePass;
            this.jifen = jifen;
            this.row = row;
            Text = "修改积分";
            Resizable = false;
            ClientSize = new Size(300, 230);
            Hy.Info(this, 15).Text = "卡号：" + kahao + "\r\n姓名：" + name + "\r\n积分余额：" + jifen;
            Hy.Row(this, 0, 2, "方式", cmb_mode);
            Hy.Row(this, 0, 3, "积分", txt_jf);
            Hy.Row(this, 0, 4, "备注", txt_beizhu);
            AcceptButton = btn_ok = Trade.Btn(this, 100, 185, "保存", Save);
            Trade.Btn(this, 200, 185, "取消", (s, e) => Close());
            Load += (s, e) =>
            {
                string why = null;
                if (!Hy.Try(this, () => Class.SetPerMission.GetPerMission(global.static_userid)) || !global.static_perMisson.editjf) why = "您没有权限操作此模块，请向管理员申请！";
                else if (pass != "")
                {
                    var f = new Frm_Edit_From_Ka("输入此会员交易密码", "请输入交易密码");
                    f.ShowDialog(this);
                    if (f.GetKa() != pass) why = "交易密码错误";
                }
                if (why == null) return;
                Hy.Msg(this, why);
                Close();
            };
        }

        private async void Save(object sender, EventArgs e)
        {
            double x;
            if (!double.TryParse(txt_jf.Text, out x)) { Hy.Msg(this, "积分必须是数字"); return; }
            // d is the change that is logged and texted. With a balance of 100, adding -30 gives
            // now 70 and d -30, while setting 80 gives now 80 and d -20.
            double now = cmb_mode.SelectedIndex == 0 ? jifen + x : x, d = now - jifen;
            if (now < 0) { Hy.Msg(this, "积分余额不能小于0"); return; }
            if (!Hy.Try(this, () => Hy.Run("修改积分:" + ka,
                Trade.Cmd("update t_set_kaika set 积分余额=@p0 where 卡号=@p1", now, ka),
                Trade.Pos(ka, "修改积分", null, 0, d, txt_beizhu.Text)))) return;
            await Hy.Sms(string.Format("尊敬的{0}，您的会员卡{1}积分变动{2}，剩余积分{3}。", row["姓名"], ka, d, now), row["手机"], global.static_message_jifen);
            Hy.Msg(this, "积分修改成功");
            Close();
        }
    }
}

/*
 * Shows the member in the first row of the given DataSet. After confirmation, it sets that card's
 * 状态, sends an SMS and closes. mode serves as the title, the button text and the switch: only "冻结"
 * writes '0', and any other mode writes '1'.
 */
using System;
using System.Data;
using System.Drawing;
using MetroFramework.Forms;

namespace 会员管理系统.会员管理.冻结解冻
{
    /// <summary>Freezes ("冻结", 状态 '0') or thaws ("解冻", 状态 '1') a member's card.</summary>
    public partial class Frm_Freezing_thawing : MetroForm
    {
        internal System.Windows.Forms.Button btn_ok;
        readonly DataRow r;
        readonly string mode;

        public Frm_Freezing_thawing(string mode, DataSet data)
        {
            this.mode = mode;
            // The DataSet must hold a first table with at least one row; that row is the member
            // acted on.
            r = data.Tables[0].Rows[0];
            Text = "会员" + mode;
            Resizable = false;
            ClientSize = new Size(300, 200);
            // A 状态 of '0' is shown as 已冻结, and every other value as 正常.
            Hy.Info(this, 15).Text = Hy.Text(r, "卡号", "姓名", "手机", "会员类型", "剩余金额") + "\r\n状态：" + (r["状态"].ToString() == "0" ? "已冻结" : "正常");
            btn_ok = Trade.Btn(this, 100, 155, mode, Save);
            Trade.Btn(this, 200, 155, "取消", (s, e) => Close());
        }

        private async void Save(object sender, EventArgs e)
        {
            string ka = r["卡号"].ToString();
            bool freeze = mode == "冻结";
            if (Hy.Msg(this, "确定" + mode + "会员卡" + ka + "？", System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes) return;
            if (!Hy.Try(this, () => Hy.Run(mode + "会员卡:" + ka, Trade.Cmd("update t_set_kaika set 状态=@p0 where 卡号=@p1", freeze ? "0" : "1", ka)))) return;
            // The SMS is sent only after the update succeeded. freeze picks the message setting,
            // and the send is awaited before the success message appears.
            await Hy.Sms(string.Format("尊敬的{0}，您的会员卡{1}已{2}。", r["姓名"], ka, mode), r["手机"], freeze ? global.static_message_dongjie : global.static_message_jiedong);
            Hy.Msg(this, mode + "成功");
            Close();
        }
    }
}

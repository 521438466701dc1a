/*
 * Opens a new member card, or edits an existing member's details, depending on whether the
 * constructor receives data. The readonly edit flag chosen there decides which inputs are locked
 * and which branch Save takes. For a new card, Save refuses an existing card number. It then
 * inserts the card row together with a payment record and sends a confirmation SMS. In edit mode,
 * Save updates the row keyed by the card number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Forms;
using 会员管理系统.会员管理;

namespace 会员管理系统.申办会籍
{
    /// <summary>Opens a member card with its opening payment, or ("修改资料") edits a member's details.</summary>
    public partial class Frm_ka_kaitong : MetroForm
    {
        internal TextBox txt_ka = new TextBox(), txt_bh = new TextBox(), txt_name = new TextBox(), txt_phone = new TextBox(),
            txt_pass = new TextBox(), txt_money = new TextBox { Text = "0" }, txt_beizhu = new TextBox();
        internal ComboBox cmb_sex = Hy.Combo("男", "女"), cmb_type = Hy.Combo(), cmb_pay = Hy.Combo("现金", "银行卡", "微信", "支付宝", "其他");
        internal DateTimePicker dtp_birth = new DateTimePicker { ShowCheckBox = true, Checked = false }, dtp_end = new DateTimePicker();
        internal Button btn_save;
        readonly bool edit;

        public Frm_ka_kaitong() : this("会员开卡", null)
        {
        }

        public Frm_ka_kaitong(string mode, DataSet data)
        {
            Text = mode;
            edit = data != null;
            Resizable = false;
            ClientSize = new Size(590, 270);
            // The card number is the update's key (where 卡号=@p0), so it is locked when editing.
            Hy.Row(this, 0, 0, "卡号", txt_ka).ReadOnly = edit;
            Hy.Row(this, 0, 1, "卡上编号", txt_bh);
            Hy.Row(this, 0, 2, "姓名", txt_name);
            Hy.Row(this, 0, 3, "性别", cmb_sex);
            Hy.Row(this, 0, 4, "手机", txt_phone);
            Hy.Row(this, 0, 5, "生日", dtp_birth);
            Hy.Row(this, 1, 0, "会员类型", cmb_type);
            Hy.Row(this, 1, 1, "有效期至", dtp_end);
            Hy.Row(this, 1, 2, "交易密码", txt_pass).UseSystemPasswordChar = true;
            // The amount and payment method are disabled when editing because the update statement
            // writes neither.
            Hy.Row(this, 1, 3, "开卡金额", txt_money).Enabled = !edit;
            Hy.Row(this, 1, 4, "支付方式", cmb_pay).Enabled = !edit;
            Hy.Row(this, 1, 5, "备注", txt_beizhu);
            btn_save = Trade.Btn(this, 385, 225, "保存", Save);
            Trade.Btn(this, 485, 225, "取消", (s, e) => Close());
            if (!edit)
                cmb_type.SelectedIndexChanged += (s, e) => Hy.Try(this, () =>
                {
                    var t = Trade.Query("select * from t_set_HuiYuanLeixing_Setting where 会员卡类型=@p0", cmb_type.Text).Rows[0];
                    int n = Convert.ToInt32(t["有效期长度"]), unit = Convert.ToInt32(t["有效期单位"]);
                    // Unit 1 means days, unit 2 means months and any other value means years. For
                    // example, n=6 with unit 2 sets the expiry six months from today. If the type
                    // has no settings row, Rows[0] throws.
                    dtp_end.Value = unit == 1 ? DateTime.Today.AddDays(n) : unit == 2 ? DateTime.Today.AddMonths(n) : DateTime.Today.AddYears(n);
                });
            Hy.Try(this, () => global.sqlhelp.queryAddCombox("select 会员卡类型 from t_set_HuiYuanLeixing_Setting", cmb_type, 0));
            if (!edit) return;
            DataRow r = data.Tables[0].Rows[0];
            txt_ka.Text = r["卡号"].ToString();
            txt_bh.Text = r["卡上编号"].ToString();
            txt_name.Text = r["姓名"].ToString();
            // Any stored sex other than 女 selects index 0.
            cmb_sex.SelectedIndex = r["性别"].ToString() == "女" ? 1 : 0;
            txt_phone.Text = r["手机"].ToString();
            cmb_type.SelectedIndex = global.get_combo_index(cmb_type, r["会员类型"].ToString());
            txt_pass.Text = r["交易密码"].ToString();
            txt_beizhu.Text = r["备注"].ToString();
            DateTime d;
            // The assignment sits inside the condition, so the birthday box is checked only when
            // the stored value parses. Otherwise it stays unchecked and Save writes null.
            if (dtp_birth.Checked = DateTime.TryParse(r["生日"].ToString(), out d)) dtp_birth.Value = d;
            if (DateTime.TryParse(r["有效期至"].ToString(), out d)) dtp_end.Value = d;
        }

        private async void Save(object sender, EventArgs e)
        {
            string ka = txt_ka.Text.Trim(), name = txt_name.Text.Trim(), phone = txt_phone.Text.Trim();
            double money = 0;
            // The checks run in order and the first failure wins: empty card number or name, then
            // a missing phone when needphone is set, then an amount that is not a number or is
            // below 0. In edit mode the disabled amount still holds the default 0, so it passes.
            string why = ka == "" || name == "" ? "卡号和姓名不能为空" : global.static_perMisson.needphone && phone == "" ? "请输入手机号"
                : !double.TryParse(txt_money.Text, out money) || money < 0 ? "开卡金额必须是不小于0的数字" : null;
            if (why != null) { Hy.Msg(this, why); return; }
            // The list order matches @p0 to @p9 in both the update and the insert. The birthday is
            // null when its box is unchecked.
            var v = new List<object> { ka, txt_bh.Text.Trim(), name, cmb_type.Text, cmb_sex.Text, phone, dtp_birth.Checked ? (object)dtp_birth.Value.Date : null, dtp_end.Value.Date, txt_pass.Text, txt_beizhu.Text };
            if (edit)
            {
                if (Hy.Try(this, () => Hy.Run("修改会员资料:" + ka, Trade.Cmd("update t_set_kaika set 卡上编号=@p1,姓名=@p2,会员类型=@p3,性别=@p4,手机=@p5,生日=@p6,有效期至=@p7,交易密码=@p8,备注=@p9 where 卡号=@p0", v.ToArray()))))
                {
                    Hy.Msg(this, "修改成功");
                    Close();
                }
                return;
            }
            double jf = Hy.Points(money);
            // These values become @p10 to @p12 of the insert: remaining balance, points and shop.
            v.AddRange(new object[] { money, jf, global.Static_DianPu });
            if (!Hy.Try(this, () =>
            {
                // Throwing here stops the insert and payment record from running. Save returns
                // when Hy.Try reports false, so no SMS is sent.
                if (Trade.Query("select id from t_set_kaika where 卡号=@p0", ka).Rows.Count > 0) throw new Exception("此卡号已存在");
                Hy.Run("会员开卡:" + ka,
                    Trade.Cmd("insert into t_set_kaika (卡号,卡上编号,姓名,会员类型,性别,手机,生日,有效期至,交易密码,备注,剩余金额,积分余额,店名,剩余次数,状态,开卡时间) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,0,'1',getdate())", v.ToArray()),
                    Trade.Pos(ka, "开户收费", cmb_pay.Text, money, jf, "会员开卡"));
            })) return;
            // The SMS is sent only after the write succeeds. It is awaited before the success
            // message and the close.
            await Hy.Sms(string.Format("尊敬的{0}，您已成功开通会员卡{1}，卡内余额{2}元，积分{3}。", name, ka, money, jf), phone, global.static_message_kaika);
            Hy.Msg(this, "开卡成功");
            Close();
        }
    }
}

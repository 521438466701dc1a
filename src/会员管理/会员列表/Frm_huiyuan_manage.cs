/*
 * Lists members from t_set_kaika in one of two modes chosen by the title. The normal list searches
 * card number, name and phone with one LIKE pattern and offers edit and delete. 生日提醒 shows only
 * members whose birthday falls within the next five days, with no search box or buttons. After
 * each edit or delete the list reloads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Forms;
using 会员管理系统.申办会籍;

namespace 会员管理系统.会员管理.会员列表
{
    /// <summary>The member list, searched by 卡号/姓名/手机, with edit and delete; ("生日提醒") members whose birthday is in the next 5 days.</summary>
    public partial class Frm_huiyuan_manage : MetroForm
    {
        internal TextBox txt_key = new TextBox();
        internal ListView lv;
        internal Button btn_edit, btn_del;
        readonly bool birthday;

        public Frm_huiyuan_manage() : this("会员列表")
        {
        }

        public Frm_huiyuan_manage(string mode)
        {
            Text = mode;
            birthday = mode == "生日提醒";
            ClientSize = new Size(1000, 560);
            lv = Trade.Grid(this, 15, 55, 970, 490, "id,卡号,卡上编号,姓名,会员类型,性别,手机,生日,有效期至,剩余金额,积分余额,剩余次数,状态,店名", 95);
            if (!birthday)
            {
                Hy.Row(this, 0, 0, "卡号/姓名/手机", txt_key);
                AcceptButton = Trade.Btn(this, 290, 12, "查询", (s, e) => Fill());
                btn_edit = Trade.Btn(this, 390, 12, "修改资料", Edit);
                btn_del = Trade.Btn(this, 490, 12, "删除", Delete);
            }
            Load += (s, e) => Fill();
        }

        internal void Fill()
        {
            // The birthday is moved to this year and also to next year, so a date early in January
            // is still found late in December; e.g. on 29 December, a 2 January birthday matches
            // through the second form.
            Hy.Try(this, () => Trade.Fill(lv, birthday
                ? Trade.Query("select * from t_set_kaika where dateadd(year,year(getdate())-year(生日),生日) between getdate() and dateadd(day,5,getdate()) OR dateadd(year,year(getdate())-year(生日)+1,生日) between getdate() and dateadd(day,5,getdate())")
                : Trade.Query("select * from t_set_kaika where 卡号 like @p0 or 姓名 like @p0 or 手机 like @p0 order by id", "%" + txt_key.Text.Trim() + "%")));
        }

        private void Edit(object sender, EventArgs e)
        {
            if (lv.SelectedItems.Count == 0) return;
            // The member is reloaded by id and opened in Frm_ka_kaitong in 修改资料 mode; the list
            // reloads after the dialog closes.
            Hy.Try(this, () => new Frm_ka_kaitong("修改资料", Trade.Query("select * from t_set_kaika where id=@p0", int.Parse(lv.SelectedItems[0].Text)).DataSet).ShowDialog());
            Fill();
        }

        private void Delete(object sender, EventArgs e)
        {
            if (lv.SelectedItems.Count == 0) return;
            // Permissions are loaded for the current user just before delhy is checked.
            Class.SetPerMission.GetPerMission(global.static_userid);
            string ka = lv.SelectedItems[0].SubItems[1].Text;
            if (!global.static_perMisson.delhy) Hy.Msg(this, "您没有权限操作此模块，请向管理员申请！");
            else if (Hy.Msg(this, "确定删除会员" + ka + "？", MessageBoxButtons.YesNo) == DialogResult.Yes)
                Hy.Try(this, () => Hy.Run("删除会员:" + ka, Trade.Cmd("delete from t_set_kaika where id=@p0", int.Parse(lv.SelectedItems[0].Text)), Trade.Cmd("delete from t_set_cika where 卡号=@p0", ka)));
            Fill();
        }
    }
}

/*
 * Manages member types in t_set_HuiYuanLeixing_Setting. Selecting a listed type copies its values
 * into the edit fields. Add, edit and delete each write through Hy.Run with a log text and then
 * reload the list. The period unit is stored as the combo index plus one and shown as 天, 月 or 年.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.会员管理
{
    /// <summary>Lists, adds, edits and deletes member types.</summary>
    public partial class Frm_HuiYuanLeiXing : MetroForm
    {
        /// <summary>
        /// A new type starts with a discount of 100 and a points ratio of 0.
        /// </summary>
        internal TextBox txt_name = new TextBox(), txt_len = new TextBox(), txt_zk = new TextBox { Text = "100" }, txt_jf = new TextBox { Text = "0" };
        internal ComboBox cmb_unit = Hy.Combo("天", "月", "年");
        internal ListView lv;
        internal Button btn_add, btn_edit, btn_del;

        public Frm_HuiYuanLeiXing()
        {
            Text = "会员类型";
            Resizable = false;
            ClientSize = new Size(620, 420);
            lv = Trade.Grid(this, 15, 15, 590, 215, "id,会员卡类型,有效期长度,有效期单位,打折比例,积分比例", 95);
            Hy.Row(this, 0, 7, "会员卡类型", txt_name);
            Hy.Row(this, 0, 8, "有效期长度", txt_len);
            Hy.Row(this, 0, 9, "有效期单位", cmb_unit);
            Hy.Row(this, 1, 7, "打折比例(%)", txt_zk);
            Hy.Row(this, 1, 8, "积分比例", txt_jf);
            btn_add = Trade.Btn(this, 305, 370, "添加", (s, e) => Save(false));
            btn_edit = Trade.Btn(this, 405, 370, "修改", (s, e) => Save(true));
            btn_del = Trade.Btn(this, 505, 370, "删除", Delete);
            lv.SelectedIndexChanged += (s, e) =>
            {
                if (lv.SelectedItems.Count == 0) return;
                var i = lv.SelectedItems[0].SubItems;
                txt_name.Text = i[1].Text;
                txt_len.Text = i[2].Text;
                cmb_unit.Text = i[3].Text;
                txt_zk.Text = i[4].Text;
                txt_jf.Text = i[5].Text;
            };
            Load += (s, e) => Fill();
        }

        void Fill()
        {
            // The case maps stored unit 1 to 天, 2 to 月 and anything else to 年, so the text matches
            // a combo item when a row is selected.
            Hy.Try(this, () => Trade.Fill(lv, Trade.Query("select id,会员卡类型,有效期长度,case 有效期单位 when 1 then '天' when 2 then '月' else '年' end as 有效期单位,打折比例,积分比例 from t_set_HuiYuanLeixing_Setting order by id")));
        }

        /// <summary>
        /// The id is the first column of the selected row, or 0 with none. Id 0 matches no row, so
        /// the duplicate check for an add excludes nothing.
        /// </summary>
        object Id() { return lv.SelectedItems.Count == 0 ? 0 : int.Parse(lv.SelectedItems[0].Text); }

        private void Save(bool edit)
        {
            string name = txt_name.Text.Trim();
            if (name == "" || !global.IsNumeric(txt_len.Text) || !global.IsNumeric(txt_zk.Text) || !global.IsNumeric(txt_jf.Text)) { Hy.Msg(this, "请填写类型名称，有效期长度、打折比例和积分比例须为数字"); return; }
            if (edit && lv.SelectedItems.Count == 0) { Hy.Msg(this, "请先选择要修改的类型"); return; }
            Hy.Try(this, () =>
            {
                // The same name under another id counts as a duplicate. An add compares against
                // every row, while an edit skips its own row. The exception reaches Hy.Try and
                // becomes a message box.
                if (Trade.Query("select id from t_set_HuiYuanLeixing_Setting where 会员卡类型=@p0 and id<>@p1", name, edit ? Id() : 0).Rows.Count > 0) throw new Exception("此会员类型已存在");
                // Both statements get six values. The insert uses only @p0–@p4, and the update
                // also uses @p5 as the id. The unit is SelectedIndex+1, e.g. 月 at index 1 is
                // stored as 2.
                Hy.Run((edit ? "修改" : "添加") + "会员类型:" + name, Trade.Cmd(edit
                    ? "update t_set_HuiYuanLeixing_Setting set 会员卡类型=@p0,有效期长度=@p1,有效期单位=@p2,打折比例=@p3,积分比例=@p4 where id=@p5"
                    : "insert into t_set_HuiYuanLeixing_Setting (会员卡类型,有效期长度,有效期单位,打折比例,积分比例) values(@p0,@p1,@p2,@p3,@p4)",
                    name, txt_len.Text.Trim(), (cmb_unit.SelectedIndex + 1).ToString(), txt_zk.Text.Trim(), txt_jf.Text.Trim(), Id()));
            });
            // The list reloads after a failed save as well.
            Fill();
        }

        private void Delete(object sender, EventArgs e)
        {
            // Nothing happens without a selection, or when the user declines the confirmation.
            if (lv.SelectedItems.Count == 0 || Hy.Msg(this, "确定删除会员类型" + lv.SelectedItems[0].SubItems[1].Text + "？", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            Hy.Try(this, () => Hy.Run("删除会员类型:" + lv.SelectedItems[0].SubItems[1].Text, Trade.Cmd("delete from t_set_HuiYuanLeixing_Setting where id=@p0", Id())));
            Fill();
        }
    }
}

/*
 * Maintains the staff table t_set_staff. It shows every row in a grid and copies the selected row
 * into the edit fields. One Save method handles both add and edit, and delete asks for
 * confirmation first. Every write first checks the operator's rights through DlgHelp.Need and then
 * reloads the grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace 会员管理系统.系统设置.员工管理
{
    public partial class Frm_staff : MetroForm
    {
        internal ListView lv;
        internal TextBox txtNo, txtName, txtPhone, txtRate;
        internal ComboBox cboDp;
        internal MetroButton btnAdd, btnEdit, btnDel;

        public Frm_staff()
        {
            Text = "员工管理";
            ClientSize = new Size(760, 500);
            // The column order matches the LoadList query. lv_SelectedIndexChanged reads SubItems
            // by these positions (0 id through 5 shop).
            lv = this.Grid(20, 60, 720, 300, "ID,员工号,姓名,手机,提成比例(%),店名", 118);
            lv.SelectedIndexChanged += lv_SelectedIndexChanged;
            this.Lbl("员工号", 20, 380);
            txtNo = this.Put(new TextBox(), 80, 380, 120);
            this.Lbl("姓名", 220, 380);
            txtName = this.Put(new TextBox(), 280, 380, 120);
            this.Lbl("手机", 420, 380);
            txtPhone = this.Put(new TextBox(), 480, 380, 140);
            this.Lbl("提成比例(%)", 20, 415);
            txtRate = this.Put(new TextBox(), 110, 415, 90, 0, "0");
            this.Lbl("店名", 220, 415);
            cboDp = this.Put(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 280, 415, 150);
            btnAdd = this.Put(new MetroButton(), 80, 455, 90, 0, "添加");
            btnAdd.Click += (s, e) => Save(true);
            btnEdit = this.Put(new MetroButton(), 190, 455, 90, 0, "修改");
            btnEdit.Click += (s, e) => Save(false);
            btnDel = this.Put(new MetroButton(), 300, 455, 90, 0, "删除");
            btnDel.Click += btnDel_Click;
            global.sqlhelp.queryAddCombox("select 店名 from t_set_dianpuSetting", cboDp, 0);
            // A new entry defaults to the current shop.
            cboDp.SelectedIndex = global.get_combo_index(cboDp, global.Static_DianPu);
            LoadList();
        }

        void LoadList()
        {
            lv.Items.Clear();
            // v + "" turns DBNull into an empty string so every cell gets text.
            foreach (DataRow r in Trade.Query("select id,员工号,姓名,手机,提成比例,店名 from t_set_staff order by id").Rows)
                ListView_Cs.ListViewAddItems(lv, Array.ConvertAll(r.ItemArray, v => v + ""));
        }

        private void lv_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lv.SelectedItems.Count == 0) return;
            var it = lv.SelectedItems[0].SubItems;
            txtNo.Text = it[1].Text;
            txtName.Text = it[2].Text;
            txtPhone.Text = it[3].Text;
            txtRate.Text = it[4].Text;
            cboDp.SelectedIndex = global.get_combo_index(cboDp, it[5].Text);
        }

        void Save(bool add)
        {
            DlgHelp.Run(this, () =>
            {
                // Add needs the addyd right and edit needs the edityg right. A missing right
                // throws, and Run shows the refusal.
                DlgHelp.Need(p => add ? p.addyd : p.edityg);
                // Add uses id "0". Edit needs a selected row, and Sel throws otherwise.
                string no = txtNo.Text.Trim(), name = txtName.Text.Trim(), id = add ? "0" : DlgHelp.Sel(lv).Text;
                double rate;
                if (no == "" || name == "") return "员工号和姓名不能为空！";
                // The rate must be a number from 0 to 100 inclusive. For example, 12.5 passes and
                // 101 is refused.
                if (!double.TryParse(txtRate.Text, out rate) || rate < 0 || rate > 100) return "提成比例必须是0到100之间的数字！";
                // The id<>@p1 condition skips the row being edited, so saving without changing the
                // staff number passes.
                if (Trade.Query("select id from t_set_staff where 员工号=@p0 and id<>@p1", no, int.Parse(id)).Rows.Count > 0) return "员工号已存在！";
                // Both statements share one parameter list. The insert uses only @p0 to @p4 and
                // ignores the id.
                DlgHelp.Exec(add ? "insert into t_set_staff (员工号,姓名,手机,提成比例,店名) values (@p0,@p1,@p2,@p3,@p4)"
                    : "update t_set_staff set 员工号=@p0,姓名=@p1,手机=@p2,提成比例=@p3,店名=@p4 where id=@p5",
                    no, name, txtPhone.Text.Trim(), rate, cboDp.Text, int.Parse(id));
                LoadList();
                return add ? "添加成功！" : "修改成功！";
            });
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            DlgHelp.Run(this, () =>
            {
                DlgHelp.Need(p => p.delyg);
                var it = DlgHelp.Sel(lv);
                // Declining returns an empty string, so Run shows no message.
                if (!DlgHelp.Sure(this, "确定删除员工" + it.SubItems[2].Text + "？")) return "";
                DlgHelp.Exec("delete from t_set_staff where id=@p0", int.Parse(it.Text));
                LoadList();
                return "删除成功！";
            });
        }
    }
}

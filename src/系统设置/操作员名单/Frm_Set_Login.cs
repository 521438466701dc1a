/*
 * Manages the operator accounts in t_set_login. The grid summarizes each row: whether a password
 * is set, whether there is a photo, and how many permissions are granted. Selecting a row fills
 * the edit fields, and double-clicking opens the permission dialog. Add, edit and delete check
 * rights through DlgHelp.Need and protect the admin account. Editing the logged-in operator also
 * updates the globals.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MetroFramework.Controls;
using MetroFramework.Forms;
using 会员管理系统.Class;

namespace 会员管理系统
{
    public partial class Frm_Set_Login : MetroForm
    {
        internal ListView lv;
        internal TextBox txtNo, txtName, txtPass;
        internal ComboBox cboDp;
        internal MetroButton btnAdd, btnEdit, btnDel;

        public Frm_Set_Login()
        {
            Text = "操作员名单";
            ClientSize = new Size(900, 500);
            // Column 0 is the id used as the key, and column 2 is the name used by the admin
            // checks.
            lv = this.Grid(20, 60, 860, 300, "ID,员工号,姓名,归属店,密码,头像,权限,上次登录时间", 105);
            lv.SelectedIndexChanged += lv_SelectedIndexChanged;
            lv.DoubleClick += lv_DoubleClick;
            this.Lbl("双击一行设置该操作员的权限", 20, 365);
            this.Lbl("员工号", 20, 400);
            txtNo = this.Put(new TextBox(), 80, 400, 120);
            this.Lbl("姓名", 215, 400);
            txtName = this.Put(new TextBox(), 260, 400, 120);
            this.Lbl("归属店", 395, 400);
            cboDp = this.Put(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 450, 400, 150);
            this.Lbl("密码", 615, 400);
            txtPass = this.Put(new TextBox { PasswordChar = '*' }, 660, 400, 120);
            btnAdd = this.Put(new MetroButton(), 80, 445, 90, 0, "添加");
            btnAdd.Click += (s, e) => Save(true);
            btnEdit = this.Put(new MetroButton(), 190, 445, 90, 0, "修改");
            btnEdit.Click += (s, e) => Save(false);
            btnDel = this.Put(new MetroButton(), 300, 445, 90, 0, "删除");
            btnDel.Click += btnDel_Click;
            global.sqlhelp.queryAddCombox("select 店名 from t_set_dianpuSetting", cboDp, 0);
            LoadList();
        }

        void LoadList()
        {
            lv.Items.Clear();
            // Passwords appear only as 已设置 or 未设置. The permission count counts the columns named
            // in string_permisson whose text is not "0", so null also counts. For example, values
            // 1, 0 and 1 give 2项.
            foreach (DataRow r in Trade.Query("select * from t_set_login order by id").Rows)
                ListView_Cs.ListViewAddItems(lv, r["id"] + "", r["员工号"] + "", r["姓名"] + "", r["归属店"] + "", r["密码"] + "" == "" ? "未设置" : "已设置",
                    r["头像"] is DBNull ? "无" : "有", SetPerMission.string_permisson.Count(p => r[p] + "" != "0") + "项", r["上次登录时间"] + "");
        }

        private void lv_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lv.SelectedItems.Count == 0) return;
            var it = lv.SelectedItems[0];
            txtNo.Text = it.SubItems[1].Text;
            txtName.Text = it.SubItems[2].Text;
            cboDp.SelectedIndex = global.get_combo_index(cboDp, it.SubItems[3].Text);
            // The password box is cleared on selection, and a blank password leaves the stored one
            // unchanged on edit.
            txtPass.Text = "";
        }

        internal void lv_DoubleClick(object sender, EventArgs e)
        {
            if (lv.SelectedItems.Count == 0) return;
            new 系统设置.操作员名单.Frm_Authorization(lv.SelectedItems[0]).ShowDialog(this);
            // The list reloads after the dialog closes so the permission count is current.
            LoadList();
        }

        void Save(bool add)
        {
            DlgHelp.Run(this, () =>
            {
                DlgHelp.Need(p => add ? p.czyadd : p.editczy);
                string no = txtNo.Text.Trim(), name = txtName.Text.Trim(), id = add ? "0" : DlgHelp.Sel(lv).Text;
                if (no == "" || name == "") return "员工号和姓名不能为空！";
                // The row named admin can be edited but not renamed.
                if (!add && lv.SelectedItems[0].SubItems[2].Text == "admin" && name != "admin") return "admin不能改名！";
                // Both the staff number and the name must be unique among the other rows.
                if (Trade.Query("select id from t_set_login where (员工号=@p0 or 姓名=@p1) and id<>@p2", no, name, int.Parse(id)).Rows.Count > 0)
                    return "员工号或姓名已存在！";
                object[] ps = { no, name, cboDp.Text, txtPass.Text, int.Parse(id) };
                // The update writes 密码 only when the box is non-empty. The insert always writes
                // it, so a blank box stores an empty password.
                DlgHelp.Exec(add ? "insert into t_set_login (员工号,姓名,归属店,密码) values (@p0,@p1,@p2,@p3)"
                    : "update t_set_login set 员工号=@p0,姓名=@p1,归属店=@p2" + (txtPass.Text == "" ? "" : ",密码=@p3") + " where id=@p4", ps);
                // When the saved row is the logged-in operator, the globals are refreshed so the
                // new name and shop take effect at once.
                if (id == global.static_userid + "")
                {
                    global.Static_UserName = name;
                    global.Static_DianPu = cboDp.Text;
                }
                LoadList();
                return add ? "添加成功！" : "修改成功！";
            });
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            DlgHelp.Run(this, () =>
            {
                DlgHelp.Need(p => p.delczy);
                var it = DlgHelp.Sel(lv);
                // Admin and the current operator are refused before the confirmation is shown.
                if (it.SubItems[2].Text == "admin" || it.Text == global.static_userid + "") return "不能删除admin或当前登录的操作员！";
                if (!DlgHelp.Sure(this, "确定删除操作员" + it.SubItems[2].Text + "？")) return "";
                DlgHelp.Exec("delete from t_set_login where id=@p0", int.Parse(it.Text));
                LoadList();
                return "删除成功！";
            });
        }
    }
}

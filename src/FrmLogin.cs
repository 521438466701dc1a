/*
 * Login window. When the form loads, the user names from t_set_login fill the combo; the login
 * button, also bound to Enter, checks the name and password against that table. On a match it
 * stores the user's id, name, shop and avatar in shared globals, stamps the last-login time, hides
 * itself and opens the main form, passing itself in.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace 会员管理系统
{
    public partial class FrmLogin : MetroForm
    {
        internal readonly ComboBox cmbUser = new ComboBox { Location = new Point(100, 40), Width = 200 };
        internal readonly TextBox txtPass = new TextBox { Location = new Point(100, 80), Width = 200, PasswordChar = '*' };
        internal readonly MetroButton btnLogin = new MetroButton { Text = "登录", Location = new Point(100, 125), Size = new Size(200, 32), FontSize = MetroButtonSize.Medium };

        public FrmLogin(FrmMain fm)
        {
            Text = "会员管理系统 - 登录";
            ClientSize = new Size(360, 190);
            Resizable = false;
            MaximizeBox = false;
            Controls.Add(new Label { Text = "用户名", Location = new Point(40, 43), AutoSize = true });
            Controls.Add(new Label { Text = "密  码", Location = new Point(40, 83), AutoSize = true });
            Controls.AddRange(new Control[] { cmbUser, txtPass, btnLogin });
            AcceptButton = btnLogin;
            btnLogin.Click += (s, e) => LogIn();
            Load += (s, e) =>
            {
                // A load failure only shows the message. The combo stays empty, and a name can
                // still be typed into it.
                try { global.sqlhelp.queryAddCombox("select 姓名 from t_set_login order by id", cmbUser, 0); }
                catch (Exception ex) { MetroMessageBox.Show(this, ex.Message); }
            };
        }

        private void LogIn()
        {
            string name = cmbUser.Text.Trim();
            // Surrounding spaces are trimmed first, so a name of only spaces counts as no name.
            if (name == "")
            {
                MetroMessageBox.Show(this, "请选择用户名", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                // Name and password go in as parameters, and a match needs both to equal one row.
                // Only the first matching row is used.
                DataTable t = global.sqlhelp.queryWithPar("select * from t_set_login where 姓名=@name and 密码=@pass",
                    new SqlParameter("@name", name), new SqlParameter("@pass", txtPass.Text)).Tables[0];
                if (t.Rows.Count == 0)
                {
                    MetroMessageBox.Show(this, "用户名或密码错误", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // On a mismatch the password is selected and focused so it can be retyped at
                    // once.
                    txtPass.SelectAll();
                    txtPass.Focus();
                    return;
                }
                DataRow row = t.Rows[0];
                // These globals are set before the update runs. If the update throws, they already
                // hold this user's values, while the error is shown and the form stays open.
                global.static_userid = Convert.ToInt32(row["id"]);
                global.Static_UserName = row["姓名"].ToString();
                global.Static_DianPu = row["归属店"].ToString();
                global.ImageLogoArray = row["头像"] as byte[];
                global.sqlhelp.updateWithPar("update t_set_login set 上次登录时间=getdate() where id=@id", new[] { new SqlParameter("@id", global.static_userid) });
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
                return;
            }
            // The login form is hidden, not closed, and handed to the new main form.
            Hide();
            new FrmMain(this).Show();
        }
    }
}

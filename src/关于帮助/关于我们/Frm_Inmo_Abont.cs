/*
 * Shows the assembly's name and version, plus the company read from t_set_ComSetting when the form
 * loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace 会员管理系统.关于帮助.关于我们
{
    public class Frm_Inmo_Abont : MetroForm
    {
        internal Label lab_info = new Label { Location = new Point(20, 70), Size = new Size(360, 120), Font = new Font("Microsoft Sans Serif", 12F) };

        public Frm_Inmo_Abont()
        {
            Text = "关于我们";
            ClientSize = new Size(400, 210);
            MaximizeBox = MinimizeBox = false;
            Resizable = false;
            Controls.Add(lab_info);
            Load += Frm_Inmo_Abont_Load;
        }

        private void Frm_Inmo_Abont_Load(object sender, EventArgs e)
        {
            var name = typeof(Frm_Inmo_Abont).Assembly.GetName();
            string company = "";
            try
            {
                var ds = global.sqlhelp.query("select top 1 company from t_set_ComSetting");
                // With no settings row, company stays empty.
                if (ds.Tables[0].Rows.Count > 0) company = ds.Tables[0].Rows[0][0].ToString();
            }
            catch (Exception ex)
            {
                // A failed query is reported, and the label is still filled with an empty 使用单位.
                MetroFramework.MetroMessageBox.Show(this, ex.Message);
            }
            lab_info.Text = name.Name + "\n版本：" + name.Version + "\n使用单位：" + company;
        }
    }
}

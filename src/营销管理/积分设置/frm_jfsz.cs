/*
 * A dialog for the points settings in the "jifeng" section of config.ini. On load it fills two
 * checkboxes and the ratio box. On confirm it checks that the ratio parses as a double, writes all
 * three keys, and closes.
 */
using System;
using System.Windows.Forms;

namespace 会员管理系统.营销管理.积分设置
{
    public partial class frm_jfsz : MetroFramework.Forms.MetroForm
    {
        public frm_jfsz()
        {
            InitializeComponent();
        }

        private void frm_jfsz_Load(object sender, EventArgs e)
        {
            // Any stored value other than "false", in any letter case, counts as checked,
            // including an empty or unexpected value.
            checkBox1.Checked = SetIni.ReadString("jifeng", "jifeng_kaihu", "false").ToLower() == "false" ? false : true;
            checkBox2.Checked = SetIni.ReadString("jifeng", "jifeng_xiaofei", "false").ToLower() == "false" ? false : true;
            textBox1.Text = SetIni.ReadString("jifeng", "jifengbili", "1");
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void metroButton1_Click(object sender, EventArgs e)
        {
            double pf_num;
            if (!double.TryParse(textBox1.Text, out pf_num))
            {
                MetroFramework.MetroMessageBox.Show(this, "兑换金额必须是数字", "错误");
                return;
            }
            else
            {
                // The ratio is saved from the parsed double, so "01" is stored as "1".
                // Checked.ToString() writes "True" or "False", which the load step lowercases
                // before comparing.
                SetIni.WriteString("jifeng", "jifengbili", pf_num.ToString());
                SetIni.WriteString("jifeng", "jifeng_kaihu", checkBox1.Checked.ToString());
                SetIni.WriteString("jifeng", "jifeng_xiaofei", checkBox2.Checked.ToString());

                MetroFramework.MetroMessageBox.Show(this, "保存成功", "提示");
                this.Close();
            }
        }
    }
}

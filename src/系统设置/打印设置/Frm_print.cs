/*
 * Loads and saves receipt-printer settings in the print INI section: the printer name, automatic
 * printing after a sale, and the number of copies. Values are read when the form is built, and the
 * button writes all three and closes the form.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace 会员管理系统.系统设置.打印设置
{
    public partial class Frm_print : MetroForm
    {
        internal ComboBox cboPrinter;
        internal CheckBox chkAuto;
        internal NumericUpDown numCount;
        internal MetroButton btnSave;

        public Frm_print()
        {
            Text = "打印设置";
            ClientSize = new Size(420, 260);
            this.Lbl("小票打印机", 20, 70);
            cboPrinter = this.Put(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 120, 70, 270);
            chkAuto = this.Put(new CheckBox { AutoSize = true }, 120, 110, 0, 0, "销售后自动打印小票");
            this.Lbl("打印份数", 20, 145);
            numCount = this.Put(new NumericUpDown { Minimum = 1, Maximum = 9 }, 120, 145, 60);
            btnSave = this.Put(new MetroButton(), 120, 190, 90, 0, "保存");
            btnSave.Click += btnSave_Click;

            // Entry 0 stands for the default printer and is saved as an empty name.
            cboPrinter.Items.Add("默认打印机");
            foreach (string p in PrinterSettings.InstalledPrinters) cboPrinter.Items.Add(p);
            cboPrinter.SelectedIndex = global.get_combo_index(cboPrinter, SetIni.ReadString("print", "printer_name", ""));
            chkAuto.Checked = SetIni.ReadString("print", "auto_print", "False").ToLower() == "true";
            int n;
            // The value is clamped to 1 to 9 to match the control's range, because assigning
            // outside it would throw. For example, 12 gives 9 and non-numeric text gives 1.
            numCount.Value = int.TryParse(SetIni.ReadString("print", "print_count", "1"), out n) ? Math.Max(1, Math.Min(9, n)) : 1;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Index 0 is saved as an empty name, and any other index saves the printer's name.
            SetIni.WriteString("print", "printer_name", cboPrinter.SelectedIndex > 0 ? cboPrinter.Text : "");
            SetIni.WriteString("print", "auto_print", chkAuto.Checked.ToString());
            SetIni.WriteString("print", "print_count", numCount.Value.ToString());
            MetroFramework.MetroMessageBox.Show(this, "保存成功！", "提示");
            Close();
        }
    }
}

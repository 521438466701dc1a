/*
 * A permission editor for one operator: the constructor fills the header labels from the selected
 * list row and loads that operator's permission flags into the group box checkboxes. Each entry of
 * SetPerMission.string_permisson is matched to the checkbox named "check_" plus that entry. Saving
 * walks the same names and writes "1" or "0" into t_set_login for the employee number shown in
 * label3. The select-all, clear and invert buttons change the checkboxes on screen only, and
 * nothing reaches the database until Save is clicked.
 */
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using 会员管理系统.Class;

namespace 会员管理系统.系统设置.操作员名单
{
	public class Frm_Authorization : MetroForm
	{
		/// <summary>
		/// label2, label3 and label5 are overwritten in the constructor. label3 also serves as the
		/// save key, because its text is the employee number used in the update's where clause.
		/// </summary>
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;

		private GroupBox groupBox1;

		private CheckBox check_djhy;

		private CheckBox check_czhy;

		private CheckBox check_edithy;

		private CheckBox check_delhy;

		private CheckBox check_xgzl;

		private CheckBox check_kaika;

		private CheckBox check_delall;

		private CheckBox check_editma;

		private CheckBox check_delyg;

		private CheckBox check_edityg;

		private CheckBox check_delczy;

		private CheckBox check_addyd;

		private CheckBox check_editczy;

		private CheckBox check_czyadd;

		private CheckBox check_editdianpu;

		private CheckBox check_qljf;

		private CheckBox check_editjf;

		private CheckBox check_dhjf;

		private CheckBox check_rkpd;

		private CheckBox check_pandianpd;

		private CheckBox check_ckpd;

		private CheckBox check_delpd;

		private CheckBox check_editpd;

		private CheckBox check_addpd;

		private CheckBox check_sz;

		private CheckBox check_printsz;

		private CheckBox check_tkth;

		private CheckBox check_kskf;

		private CheckBox check_salepd;

		private CheckBox check_daoruhy;

		private Label label8;

		private Label label7;

		private Label label9;

		private Label label12;

		private Label label11;

		private Label label10;

		private MetroButton metroButton1;

		private MetroButton metroButton2;

		private MetroButton metroButton3;

		private MetroButton metroButton4;

		private MetroButton metroButton5;

		private CheckBox check_xiugaidianpu;

		private CheckBox check_diaobopd;

		private CheckBox check_kskc;

		private CheckBox check_hyxc;

		private CheckBox check_spdr;

		private CheckBox check_needphone;

		private CheckBox check_acceptphone;

		private CheckBox check_acceptksbh;

		private CheckBox check_koufeihave;
        /// <summary>
        /// Built on the components container, so it is released in Dispose together with the form.
        /// </summary>
        private ToolTip toolTip1;
		private CheckBox check_czmxhz;
		private CheckBox check_ckhylb;
		private CheckBox check_jfsz;

		private IContainer components = null;

		/// <summary>
		/// The row must have at least eight subitems, and its first one must parse as an int.
		/// Otherwise the indexing or int.Parse throws before the form is shown.
		/// </summary>
		public Frm_Authorization(ListViewItem lv)
		{
			InitializeComponent();
			// The list item's column layout is fixed: 0 is the record id, 1 the employee number, 2
			// the operator name, 7 the last login time.
			this.label2.Text = lv.SubItems[2].Text;
			this.label3.Text = lv.SubItems[1].Text;
			this.label5.Text = lv.SubItems[7].Text;
			// Only the "admin" login may save or toggle boxes. Other users see the current rights
			// read-only.
			this.metroButton1.Enabled = (global.Static_UserName == "admin");
			// Only checkboxes are toggled; the section labels inside the group box stay enabled
			// regardless of the user.
			foreach (Control control in this.groupBox1.Controls)
			{
				if (control is CheckBox)
				{
					CheckBox checkBox = (CheckBox)control;
					checkBox.Enabled = (global.Static_UserName == "admin");
				}
			}
			// Permission values are read by position: the nth entry of the returned array belongs
			// to the nth name in SetPerMission.string_permisson. Both sequences must stay in the
			// same order, or boxes get another permission's value.
			string[] perMission = SetPerMission.GetPerMission(int.Parse(lv.SubItems[0].Text));
			// The returned array needs at least as many entries as string_permisson has names,
			// because index reaches the last name even when a box is missing.
			int index = 0;
            foreach (string name in SetPerMission.string_permisson)
            {
                // Each permission name maps to a checkbox named "check_" plus that name. Renaming
                // a checkbox silently drops it from both loading and saving.
                Control control = this.FindControl("check_" + name, this.groupBox1);
                if (control != null)
                {
                    ((CheckBox)control).Checked = (perMission[index] != "0");
                }
                // The index advances even when no box matches a name, so a permission without a
                // checkbox keeps the positions of the ones after it aligned.
                index++;
            }
        }

		private void checkBox8_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void checkBox7_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void checkBox6_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void checkBox5_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Select all, clear all and invert act on every checkbox in the group box, including the
		/// option checkboxes.
		/// </summary>
		private void metroButton3_Click(object sender, EventArgs e)
		{
			// Checked can be set on disabled boxes, so these buttons also change the view for
			// non-admin users. Their changes stay unsaved because the Save button is disabled for
			// them.
			foreach (Control control in this.groupBox1.Controls)
			{
				if (control is CheckBox)
				{
					CheckBox checkBox = (CheckBox)control;
					checkBox.Checked = true;
				}
			}
		}

		private void metroButton4_Click(object sender, EventArgs e)
		{
			foreach (Control control in this.groupBox1.Controls)
			{
				if (control is CheckBox)
				{
					CheckBox checkBox = (CheckBox)control;
					checkBox.Checked = false;
				}
			}
		}

		/// <summary>
		/// Each box flips on its own. A mix of three checked and two unchecked boxes becomes two
		/// checked and three unchecked.
		/// </summary>
		private void metroButton5_Click(object sender, EventArgs e)
		{
			foreach (Control control in this.groupBox1.Controls)
			{
				if (control is CheckBox)
				{
					CheckBox checkBox = (CheckBox)control;
					checkBox.Checked = (!checkBox.Checked);
				}
			}
		}

		/// <summary>
		/// Closes without writing anything, so any box changes made since opening are discarded.
		/// </summary>
		private void metroButton2_Click(object sender, EventArgs e)
		{
			base.Close();
		}

        private void metroButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // Each permission is written by its own update. If one fails, the earlier ones
                // stay saved and the loop stops at the exception.
                foreach (string name in SetPerMission.string_permisson)
                {
                    // Boxes are found through the same name mapping used while loading, so a name
                    // with no checkbox is skipped rather than written.
                    Control control = this.FindControl("check_" + name, this.groupBox1);
                    if (control != null)
                    {
                        CheckBox checkBox = (CheckBox)control;
                        // Stored as the text "1" or "0", which the constructor reads back through
                        // its != "0" test.
                        string value = checkBox.Checked ? "1" : "0";
                        // The permission name becomes the column name in the SQL, so every entry
                        // in string_permisson must be a column of t_set_login. Only the employee
                        // number has its quotes doubled.
                        global.sqlhelp.update("update  t_set_login set " + name + " = '" + value + "' where 员工号= '" + this.label3.Text.Replace("'", "''") + "'", true, "操作员权限设置", true);
                    }
                }
                // Reached only after every update has returned without throwing.
                MetroMessageBox.Show(this, "设置成功,权限已经设置生效！");
            }
            catch (Exception ex)
            {
                // The form stays open with its checkbox state intact, so Save can be clicked
                // again. That repeats every update from the first name.
                MetroMessageBox.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// Searches only the direct children of fatherControl, so a checkbox nested in another
        /// container inside the group box is never found.
        /// </summary>
        private Control FindControl(string controlName, Control fatherControl)
		{
			foreach (Control control in fatherControl.Controls)
			{
				if (control.Name == controlName)
				{
					return control;
				}
			}
			// A null result lets both the loading loop and the saving loop skip names without a
			// matching box.
			return null;
		}

		/// <summary>
		/// The tooltips explain the option boxes in the first row: partial matching, phone or card
		/// number in place of the card, and a required phone number.
		/// </summary>
		private void Frm_Authorization_Load(object sender, EventArgs e)
		{
			this.toolTip1.SetToolTip(this.check_koufeihave, "快速消费时，输入会员信息时是否自动展示包含输入信息的所有会员！");
			this.toolTip1.SetToolTip(this.check_acceptphone, "快速消费时，是否支持通过输入的手机号查询对应的会员信息消费！");
			this.toolTip1.SetToolTip(this.check_acceptksbh, "快速消费时，是否支持通过输入卡上编号查询对应的会员信息消费！");
			this.toolTip1.SetToolTip(this.check_needphone, "会员开会的时候，是否一定需要输入手机号！");
		}

		private void check_kaika_CheckedChanged(object sender, EventArgs e)
		{
			// The phone-required option only applies while card opening is allowed. It is greyed
			// out otherwise, but its checked state is still saved.
			this.check_needphone.Enabled = this.check_kaika.Checked;
		}

		private void check_acceptphone_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void check_acceptksbh_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void check_koufeihave_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void check_czmxhz_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void check_pandianpd_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void groupBox1_Enter(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// components holds toolTip1; the controls themselves are released by the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Name strings assigned here, not the field names, are what FindControl matches
		/// against "check_" plus a permission name. Each Name must stay identical to its permission
		/// entry. Only check_kaika's CheckedChanged handler does anything; the other wired handlers
		/// have empty bodies.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Frm_Authorization));
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.label6 = new Label();
			this.groupBox1 = new GroupBox();
			this.check_jfsz = new CheckBox();
			this.check_ckhylb = new CheckBox();
			this.check_czmxhz = new CheckBox();
			this.check_koufeihave = new CheckBox();
			this.check_acceptksbh = new CheckBox();
			this.check_acceptphone = new CheckBox();
			this.check_needphone = new CheckBox();
			this.check_spdr = new CheckBox();
			this.check_kskc = new CheckBox();
			this.check_hyxc = new CheckBox();
			this.check_diaobopd = new CheckBox();
			this.check_xiugaidianpu = new CheckBox();
			this.label12 = new Label();
			this.label11 = new Label();
			this.label10 = new Label();
			this.check_qljf = new CheckBox();
			this.check_editjf = new CheckBox();
			this.check_delall = new CheckBox();
			this.check_rkpd = new CheckBox();
			this.check_editma = new CheckBox();
			this.check_dhjf = new CheckBox();
			this.check_sz = new CheckBox();
			this.check_editdianpu = new CheckBox();
			this.check_pandianpd = new CheckBox();
			this.check_daoruhy = new CheckBox();
			this.check_ckpd = new CheckBox();
			this.check_printsz = new CheckBox();
			this.check_delpd = new CheckBox();
			this.check_editpd = new CheckBox();
			this.check_tkth = new CheckBox();
			this.check_addpd = new CheckBox();
			this.label9 = new Label();
			this.check_kskf = new CheckBox();
			this.check_djhy = new CheckBox();
			this.check_salepd = new CheckBox();
			this.check_czhy = new CheckBox();
			this.label8 = new Label();
			this.check_edithy = new CheckBox();
			this.check_delyg = new CheckBox();
			this.check_delhy = new CheckBox();
			this.check_edityg = new CheckBox();
			this.check_xgzl = new CheckBox();
			this.label7 = new Label();
			this.check_kaika = new CheckBox();
			this.check_delczy = new CheckBox();
			this.check_addyd = new CheckBox();
			this.check_editczy = new CheckBox();
			this.check_czyadd = new CheckBox();
			this.metroButton1 = new MetroButton();
			this.metroButton2 = new MetroButton();
			this.metroButton3 = new MetroButton();
			this.metroButton4 = new MetroButton();
			this.metroButton5 = new MetroButton();
			this.toolTip1 = new ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			base.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Font = new Font("宋体", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label1.Location = new Point(5, 56);
			this.label1.Name = "label1";
			this.label1.Size = new Size(85, 19);
			this.label1.TabIndex = 0;
			this.label1.Text = "操作员：";
			this.label2.AutoSize = true;
			this.label2.Font = new Font("宋体", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label2.Location = new Point(74, 56);
			this.label2.Name = "label2";
			this.label2.Size = new Size(66, 19);
			this.label2.TabIndex = 1;
			this.label2.Text = "操作员";
			this.label3.AutoSize = true;
			this.label3.Font = new Font("宋体", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label3.Location = new Point(258, 56);
			this.label3.Name = "label3";
			this.label3.Size = new Size(66, 19);
			this.label3.TabIndex = 3;
			this.label3.Text = "员工号";
			this.label4.AutoSize = true;
			this.label4.Font = new Font("宋体", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label4.Location = new Point(192, 56);
			this.label4.Name = "label4";
			this.label4.Size = new Size(85, 19);
			this.label4.TabIndex = 2;
			this.label4.Text = "员工号：";
			this.label5.AutoSize = true;
			this.label5.Font = new Font("宋体", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label5.Location = new Point(502, 56);
			this.label5.Name = "label5";
			this.label5.Size = new Size(47, 19);
			this.label5.TabIndex = 5;
			this.label5.Text = "时间";
			this.label6.AutoSize = true;
			this.label6.Font = new Font("宋体", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label6.Location = new Point(379, 56);
			this.label6.Name = "label6";
			this.label6.Size = new Size(133, 19);
			this.label6.TabIndex = 4;
			this.label6.Text = "上次登录时间:";
			this.groupBox1.BackColor = Color.FromArgb(255, 255, 255);
			this.groupBox1.Controls.Add(this.check_jfsz);
			this.groupBox1.Controls.Add(this.check_ckhylb);
			this.groupBox1.Controls.Add(this.check_czmxhz);
			this.groupBox1.Controls.Add(this.check_koufeihave);
			this.groupBox1.Controls.Add(this.check_acceptksbh);
			this.groupBox1.Controls.Add(this.check_acceptphone);
			this.groupBox1.Controls.Add(this.check_needphone);
			this.groupBox1.Controls.Add(this.check_spdr);
			this.groupBox1.Controls.Add(this.check_kskc);
			this.groupBox1.Controls.Add(this.check_hyxc);
			this.groupBox1.Controls.Add(this.check_diaobopd);
			this.groupBox1.Controls.Add(this.check_xiugaidianpu);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.check_qljf);
			this.groupBox1.Controls.Add(this.check_editjf);
			this.groupBox1.Controls.Add(this.check_delall);
			this.groupBox1.Controls.Add(this.check_rkpd);
			this.groupBox1.Controls.Add(this.check_editma);
			this.groupBox1.Controls.Add(this.check_dhjf);
			this.groupBox1.Controls.Add(this.check_sz);
			this.groupBox1.Controls.Add(this.check_editdianpu);
			this.groupBox1.Controls.Add(this.check_pandianpd);
			this.groupBox1.Controls.Add(this.check_daoruhy);
			this.groupBox1.Controls.Add(this.check_ckpd);this.groupBox1.Controls.Add(this.check_printsz);this.groupBox1.Controls.Add(this.check_delpd);
			this.groupBox1.Controls.Add(this.check_editpd);this.groupBox1.Controls.Add(this.check_tkth);this.groupBox1.Controls.Add(this.check_addpd);
			this.groupBox1.Controls.Add(this.label9);this.groupBox1.Controls.Add(this.check_kskf);this.groupBox1.Controls.Add(this.check_djhy);
			this.groupBox1.Controls.Add(this.check_salepd);this.groupBox1.Controls.Add(this.check_czhy);this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.check_edithy);this.groupBox1.Controls.Add(this.check_delyg);this.groupBox1.Controls.Add(this.check_delhy);
			this.groupBox1.Controls.Add(this.check_edityg);this.groupBox1.Controls.Add(this.check_xgzl);this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.check_kaika);this.groupBox1.Controls.Add(this.check_delczy);this.groupBox1.Controls.Add(this.check_addyd);
			this.groupBox1.Controls.Add(this.check_editczy);this.groupBox1.Controls.Add(this.check_czyadd);

			
			this.groupBox1.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.groupBox1.ForeColor = SystemColors.InactiveCaptionText;
			this.groupBox1.Location = new Point(9, 95);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(1096, 572);
			this.groupBox1.TabIndex = 69;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "请选择可操作权限(此权限只能用admin账户设置)：";
			this.groupBox1.Enter += new EventHandler(this.groupBox1_Enter);
			this.check_jfsz.AutoSize = true;
			this.check_jfsz.BackColor = Color.Transparent;
			this.check_jfsz.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_jfsz.ForeColor = Color.Black;
			this.check_jfsz.Location = new Point(437, 335);
			this.check_jfsz.Name = "check_jfsz";
			this.check_jfsz.Size = new Size(93, 25);
			this.check_jfsz.TabIndex = 70;
			this.check_jfsz.Text = "积分设置";
			this.check_jfsz.UseVisualStyleBackColor = false;
			this.check_ckhylb.AutoSize = true;
			this.check_ckhylb.BackColor = Color.Transparent;
			this.check_ckhylb.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_ckhylb.ForeColor = Color.Black;
			this.check_ckhylb.Location = new Point(25, 94);
			this.check_ckhylb.Name = "check_ckhylb";
			this.check_ckhylb.Size = new Size(93, 25);
			this.check_ckhylb.TabIndex = 69;
			this.check_ckhylb.Text = "会员列表";
			this.check_ckhylb.UseVisualStyleBackColor = false;
			this.check_czmxhz.AutoSize = true;
			this.check_czmxhz.BackColor = Color.Transparent;
			this.check_czmxhz.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_czmxhz.ForeColor = Color.Black;
			this.check_czmxhz.Location = new Point(790, 171);
			this.check_czmxhz.Name = "check_czmxhz";
			this.check_czmxhz.Size = new Size(125, 25);
			this.check_czmxhz.TabIndex = 68;
			this.check_czmxhz.Text = "充值明细汇总";
			this.check_czmxhz.UseVisualStyleBackColor = false;
			this.check_czmxhz.CheckedChanged += new EventHandler(this.check_czmxhz_CheckedChanged);
			this.check_koufeihave.AutoSize = true;
			this.check_koufeihave.BackColor = Color.Transparent;
			this.check_koufeihave.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_koufeihave.ForeColor = Color.Black;
			this.check_koufeihave.Location = new Point(945, 63);
			this.check_koufeihave.Name = "check_koufeihave";
			this.check_koufeihave.Size = new Size(125, 25);
			this.check_koufeihave.TabIndex = 67;
			this.check_koufeihave.Text = "信息包含匹配";
			this.check_koufeihave.UseVisualStyleBackColor = false;
			this.check_koufeihave.CheckedChanged += new EventHandler(this.check_koufeihave_CheckedChanged);
			this.check_acceptksbh.AutoSize = true;
			this.check_acceptksbh.BackColor = Color.Transparent;
			this.check_acceptksbh.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_acceptksbh.ForeColor = Color.Black;
			this.check_acceptksbh.Location = new Point(646, 63);
			this.check_acceptksbh.Name = "check_acceptksbh";
			this.check_acceptksbh.Size = new Size(237, 25);
			this.check_acceptksbh.TabIndex = 66;
			this.check_acceptksbh.Text = "支持卡上编号代替会员卡消费";
			this.check_acceptksbh.UseVisualStyleBackColor = false;
			this.check_acceptksbh.CheckedChanged += new EventHandler(this.check_acceptksbh_CheckedChanged);
			this.check_acceptphone.AutoSize = true;
			this.check_acceptphone.BackColor = Color.Transparent;
			this.check_acceptphone.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_acceptphone.ForeColor = Color.Black;
			this.check_acceptphone.Location = new Point(345, 63);
			this.check_acceptphone.Name = "check_acceptphone";
			this.check_acceptphone.Size = new Size(221, 25);
			this.check_acceptphone.TabIndex = 65;
			this.check_acceptphone.Text = "支持手机号代替会员卡消费";
			this.check_acceptphone.UseVisualStyleBackColor = false;
			this.check_acceptphone.CheckedChanged += new EventHandler(this.check_acceptphone_CheckedChanged);
			this.check_needphone.AutoSize = true;
			this.check_needphone.BackColor = Color.Transparent;
			this.check_needphone.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_needphone.ForeColor = Color.Black;
			this.check_needphone.Location = new Point(149, 63);
			this.check_needphone.Name = "check_needphone";
			this.check_needphone.Size = new Size(141, 25);
			this.check_needphone.TabIndex = 64;
			this.check_needphone.Text = "必须填写手机号";
			this.check_needphone.UseVisualStyleBackColor = false;
			this.check_spdr.AutoSize = true;
			this.check_spdr.BackColor = Color.Transparent;
			this.check_spdr.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_spdr.ForeColor = Color.Black;
			this.check_spdr.Location = new Point(26, 271);
			this.check_spdr.Name = "check_spdr";
			this.check_spdr.Size = new Size(93, 25);
			this.check_spdr.TabIndex = 63;
			this.check_spdr.Text = "商品导入";
			this.check_spdr.UseVisualStyleBackColor = false;
			this.check_kskc.AutoSize = true;
			this.check_kskc.BackColor = Color.Transparent;
			this.check_kskc.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_kskc.ForeColor = Color.Black;
			this.check_kskc.Location = new Point(669, 171);
			this.check_kskc.Name = "check_kskc";
			this.check_kskc.Size = new Size(93, 25);
			this.check_kskc.TabIndex = 62;
			this.check_kskc.Text = "快速扣次";
			this.check_kskc.UseVisualStyleBackColor = false;
			this.check_hyxc.AutoSize = true;
			this.check_hyxc.BackColor = Color.Transparent;
			this.check_hyxc.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_hyxc.ForeColor = Color.Black;
			this.check_hyxc.Location = new Point(149, 94);
			this.check_hyxc.Name = "check_hyxc";
			this.check_hyxc.Size = new Size(93, 25);
			this.check_hyxc.TabIndex = 61;
			this.check_hyxc.Text = "会员充次";
			this.check_hyxc.UseVisualStyleBackColor = false;
			this.check_diaobopd.AutoSize = true;
			this.check_diaobopd.BackColor = Color.Transparent;
			this.check_diaobopd.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_diaobopd.ForeColor = Color.Black;
			this.check_diaobopd.Location = new Point(790, 240);
			this.check_diaobopd.Name = "check_diaobopd";
			this.check_diaobopd.Size = new Size(93, 25);
			this.check_diaobopd.TabIndex = 60;
			this.check_diaobopd.Text = "商品调拨";
			this.check_diaobopd.UseVisualStyleBackColor = false;
			this.check_xiugaidianpu.AutoSize = true;
			this.check_xiugaidianpu.BackColor = Color.Transparent;
			this.check_xiugaidianpu.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_xiugaidianpu.ForeColor = Color.Black;
			this.check_xiugaidianpu.Location = new Point(483, 526);
			this.check_xiugaidianpu.Name = "check_xiugaidianpu";
			this.check_xiugaidianpu.Size = new Size(93, 25);
			this.check_xiugaidianpu.TabIndex = 59;
			this.check_xiugaidianpu.Text = "修改店铺";
			this.check_xiugaidianpu.UseVisualStyleBackColor = false;
			this.label12.AutoSize = true;
			this.label12.Font = new Font("宋体", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label12.ForeColor = Color.FromArgb(144, 32, 31);
			this.label12.Location = new Point(18, 387);
			this.label12.Name = "label12";
			this.label12.Size = new Size(256, 19);
			this.label12.TabIndex = 58;
			this.label12.Text = "对操作员和员工的操作权限：";
			this.label11.AutoSize = true;
			this.label11.Font = new Font("宋体", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label11.ForeColor = Color.FromArgb(144, 32, 31);
			this.label11.Location = new Point(18, 504);
			this.label11.Name = "label11";
			this.label11.Size = new Size(104, 19);
			this.label11.TabIndex = 57;
			this.label11.Text = "其它权限：";
			this.label10.AutoSize = true;
			this.label10.Font = new Font("宋体", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label10.ForeColor = Color.FromArgb(144, 32, 31);
			this.label10.Location = new Point(18, 313);
			this.label10.Name = "label10";
			this.label10.Size = new Size(104, 19);
			this.label10.TabIndex = 56;
			this.label10.Text = "积分权限：";
			this.check_qljf.AutoSize = true;
			this.check_qljf.BackColor = Color.Transparent;
			this.check_qljf.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_qljf.ForeColor = Color.Black;
			this.check_qljf.Location = new Point(298, 335);
			this.check_qljf.Name = "check_qljf";
			this.check_qljf.Size = new Size(93, 25);
			this.check_qljf.TabIndex = 40;
			this.check_qljf.Text = "积分清零";
			this.check_qljf.UseVisualStyleBackColor = false;
			this.check_editjf.AutoSize = true;
			this.check_editjf.BackColor = Color.Transparent;
			this.check_editjf.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_editjf.ForeColor = Color.Black;
			this.check_editjf.Location = new Point(155, 335);
			this.check_editjf.Name = "check_editjf";
			this.check_editjf.Size = new Size(93, 25);
			this.check_editjf.TabIndex = 39;
			this.check_editjf.Text = "修改积分";
			this.check_editjf.UseVisualStyleBackColor = false;
			this.check_delall.AutoSize = true;
			this.check_delall.BackColor = Color.Transparent;
			this.check_delall.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_delall.ForeColor = Color.Black;
			this.check_delall.Location = new Point(298, 526);
			this.check_delall.Name = "check_delall";
			this.check_delall.Size = new Size(151, 25);
			this.check_delall.TabIndex = 48;
			this.check_delall.Text = "删除数据(初始化)";
			this.check_delall.UseVisualStyleBackColor = false;
			this.check_rkpd.AutoSize = true;
			this.check_rkpd.BackColor = Color.Transparent;
			this.check_rkpd.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_rkpd.ForeColor = Color.Black;
			this.check_rkpd.Location = new Point(410, 240);
			this.check_rkpd.Name = "check_rkpd";
			this.check_rkpd.Size = new Size(93, 25);
			this.check_rkpd.TabIndex = 44;
			this.check_rkpd.Text = "商品入库";
			this.check_rkpd.UseVisualStyleBackColor = false;
			this.check_editma.AutoSize = true;
			this.check_editma.BackColor = Color.Transparent;
			this.check_editma.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_editma.ForeColor = Color.Black;
			this.check_editma.Location = new Point(155, 526);
			this.check_editma.Name = "check_editma";
			this.check_editma.Size = new Size(93, 25);
			this.check_editma.TabIndex = 47;
			this.check_editma.Text = "修改密码";
			this.check_editma.UseVisualStyleBackColor = false;
			this.check_dhjf.AutoSize = true;
			this.check_dhjf.BackColor = Color.Transparent;
			this.check_dhjf.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_dhjf.ForeColor = Color.Black;
			this.check_dhjf.Location = new Point(26, 335);
			this.check_dhjf.Name = "check_dhjf";
			this.check_dhjf.Size = new Size(93, 25);
			this.check_dhjf.TabIndex = 38;
			this.check_dhjf.Text = "积分兑换";
			this.check_dhjf.UseVisualStyleBackColor = false;
			this.check_sz.AutoSize = true;
			this.check_sz.BackColor = Color.Transparent;
			this.check_sz.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_sz.ForeColor = Color.Black;
			this.check_sz.Location = new Point(410, 171);
			this.check_sz.Name = "check_sz";
			this.check_sz.Size = new Size(109, 25);
			this.check_sz.TabIndex = 44;
			this.check_sz.Text = "非营业收支";
			this.check_sz.UseVisualStyleBackColor = false;
			this.check_sz.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
			this.check_editdianpu.AutoSize = true;
			this.check_editdianpu.BackColor = Color.Transparent;
			this.check_editdianpu.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_editdianpu.ForeColor = Color.Black;
			this.check_editdianpu.Location = new Point(26, 526);
			this.check_editdianpu.Name = "check_editdianpu";
			this.check_editdianpu.Size = new Size(93, 25);
			this.check_editdianpu.TabIndex = 38;
			this.check_editdianpu.Text = "系统设置";
			this.check_editdianpu.UseVisualStyleBackColor = false;
			this.check_pandianpd.AutoSize = true;
			this.check_pandianpd.BackColor = Color.Transparent;
			this.check_pandianpd.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_pandianpd.ForeColor = Color.Black;
			this.check_pandianpd.Location = new Point(669, 240);
			this.check_pandianpd.Name = "check_pandianpd";
			this.check_pandianpd.Size = new Size(93, 25);
			this.check_pandianpd.TabIndex = 43;
			this.check_pandianpd.Text = "商品盘点";
			this.check_pandianpd.UseVisualStyleBackColor = false;
			this.check_pandianpd.CheckedChanged += new EventHandler(this.check_pandianpd_CheckedChanged);
			this.check_daoruhy.AutoSize = true;
			this.check_daoruhy.BackColor = Color.Transparent;
			this.check_daoruhy.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_daoruhy.ForeColor = Color.Black;
			this.check_daoruhy.Location = new Point(533, 94);
			this.check_daoruhy.Name = "check_daoruhy";
			this.check_daoruhy.Size = new Size(93, 25);
			this.check_daoruhy.TabIndex = 44;
			this.check_daoruhy.Text = "导入会员";
			this.check_daoruhy.UseVisualStyleBackColor = false;
			this.check_ckpd.AutoSize = true;
			this.check_ckpd.BackColor = Color.Transparent;
			this.check_ckpd.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_ckpd.ForeColor = Color.Black;
			this.check_ckpd.Location = new Point(524, 240);
			this.check_ckpd.Name = "check_ckpd";
			this.check_ckpd.Size = new Size(93, 25);
			this.check_ckpd.TabIndex = 41;
			this.check_ckpd.Text = "商品出库";
			this.check_ckpd.UseVisualStyleBackColor = false;
			this.check_printsz.AutoSize = true;
			this.check_printsz.BackColor = Color.Transparent;
			this.check_printsz.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_printsz.ForeColor = Color.Black;
			this.check_printsz.Location = new Point(524, 171);
			this.check_printsz.Name = "check_printsz";
			this.check_printsz.Size = new Size(93, 25);
			this.check_printsz.TabIndex = 41;
			this.check_printsz.Text = "打印小票";
			this.check_printsz.UseVisualStyleBackColor = false;
			this.check_printsz.CheckedChanged += new EventHandler(this.checkBox5_CheckedChanged);
			this.check_delpd.AutoSize = true;
			this.check_delpd.BackColor = Color.Transparent;
			this.check_delpd.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_delpd.ForeColor = Color.Black;
			this.check_delpd.Location = new Point(298, 240);
			this.check_delpd.Name = "check_delpd";
			this.check_delpd.Size = new Size(93, 25);
			this.check_delpd.TabIndex = 40;
			this.check_delpd.Text = "删除商品";
			this.check_delpd.UseVisualStyleBackColor = false;
			this.check_editpd.AutoSize = true;
			this.check_editpd.BackColor = Color.Transparent;
			this.check_editpd.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_editpd.ForeColor = Color.Black;
			this.check_editpd.Location = new Point(155, 240);
			this.check_editpd.Name = "check_editpd";
			this.check_editpd.Size = new Size(125, 25);
			this.check_editpd.TabIndex = 39;
			this.check_editpd.Text = "编辑商品资料";
			this.check_editpd.UseVisualStyleBackColor = false;
			this.check_tkth.AutoSize = true;
			this.check_tkth.BackColor = Color.Transparent;
			this.check_tkth.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_tkth.ForeColor = Color.Black;
			this.check_tkth.Location = new Point(298, 171);
			this.check_tkth.Name = "check_tkth";
			this.check_tkth.Size = new Size(93, 25);
			this.check_tkth.TabIndex = 40;
			this.check_tkth.Text = "退款退货";
			this.check_tkth.UseVisualStyleBackColor = false;
			this.check_tkth.CheckedChanged += new EventHandler(this.checkBox6_CheckedChanged);
			this.check_addpd.AutoSize = true;
			this.check_addpd.BackColor = Color.Transparent;
			this.check_addpd.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_addpd.ForeColor = Color.Black;
			this.check_addpd.Location = new Point(26, 240);
			this.check_addpd.Name = "check_addpd";
			this.check_addpd.Size = new Size(93, 25);
			this.check_addpd.TabIndex = 38;
			this.check_addpd.Text = "添加商品";
			this.check_addpd.UseVisualStyleBackColor = false;
			this.label9.AutoSize = true;
			this.label9.Font = new Font("宋体", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label9.ForeColor = Color.FromArgb(144, 32, 31);
			this.label9.Location = new Point(18, 218);
			this.label9.Name = "label9";
			this.label9.Size = new Size(104, 19);
			this.label9.TabIndex = 55;
			this.label9.Text = "商品权限：";
			this.check_kskf.AutoSize = true;
			this.check_kskf.BackColor = Color.Transparent;
			this.check_kskf.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_kskf.ForeColor = Color.Black;
			this.check_kskf.Location = new Point(155, 171);
			this.check_kskf.Name = "check_kskf";
			this.check_kskf.Size = new Size(93, 25);
			this.check_kskf.TabIndex = 39;
			this.check_kskf.Text = "快速扣费";
			this.check_kskf.UseVisualStyleBackColor = false;
			this.check_kskf.CheckedChanged += new EventHandler(this.checkBox7_CheckedChanged);
			this.check_djhy.AutoSize = true;
			this.check_djhy.BackColor = Color.Transparent;
			this.check_djhy.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_djhy.ForeColor = Color.Black;
			this.check_djhy.Location = new Point(792, 94);
			this.check_djhy.Name = "check_djhy";
			this.check_djhy.Size = new Size(132, 25);
			this.check_djhy.TabIndex = 43;
			this.check_djhy.Text = "会员冻结/解冻";
			this.check_djhy.UseVisualStyleBackColor = false;
			this.check_salepd.AutoSize = true;
			this.check_salepd.BackColor = Color.Transparent;
			this.check_salepd.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_salepd.ForeColor = Color.Black;
			this.check_salepd.Location = new Point(26, 171);
			this.check_salepd.Name = "check_salepd";
			this.check_salepd.Size = new Size(93, 25);
			this.check_salepd.TabIndex = 38;
			this.check_salepd.Text = "商品销售";
			this.check_salepd.UseVisualStyleBackColor = false;
			this.check_salepd.CheckedChanged += new EventHandler(this.checkBox8_CheckedChanged);
			this.check_czhy.AutoSize = true;
			this.check_czhy.BackColor = Color.Transparent;
			this.check_czhy.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_czhy.ForeColor = Color.Black;
			this.check_czhy.Location = new Point(945, 94);
			this.check_czhy.Name = "check_czhy";
			this.check_czhy.Size = new Size(93, 25);
			this.check_czhy.TabIndex = 42;
			this.check_czhy.Text = "会员充值";
			this.check_czhy.UseVisualStyleBackColor = false;
			this.label8.AutoSize = true;
			this.label8.Font = new Font("宋体", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label8.ForeColor = Color.FromArgb(144, 32, 31);
			this.label8.Location = new Point(18, 144);
			this.label8.Name = "label8";
			this.label8.Size = new Size(142, 19);
			this.label8.TabIndex = 54;
			this.label8.Text = "日常业务权限：";
			this.check_edithy.AutoSize = true;
			this.check_edithy.BackColor = Color.Transparent;
			this.check_edithy.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_edithy.ForeColor = Color.Black;
			this.check_edithy.Location = new Point(647, 94);
			this.check_edithy.Name = "check_edithy";
			this.check_edithy.Size = new Size(125, 25);
			this.check_edithy.TabIndex = 41;
			this.check_edithy.Text = "编辑会员类型";
			this.check_edithy.UseVisualStyleBackColor = false;
			this.check_delyg.AutoSize = true;
			this.check_delyg.BackColor = Color.Transparent;
			this.check_delyg.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_delyg.ForeColor = Color.Black;
			this.check_delyg.Location = new Point(298, 416);
			this.check_delyg.Name = "check_delyg";
			this.check_delyg.Size = new Size(93, 25);
			this.check_delyg.TabIndex = 46;
			this.check_delyg.Text = "删除员工";
			this.check_delyg.UseVisualStyleBackColor = false;
			this.check_delhy.AutoSize = true;
			this.check_delhy.BackColor = Color.Transparent;
			this.check_delhy.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_delhy.ForeColor = Color.Black;
			this.check_delhy.Location = new Point(421, 94);
			this.check_delhy.Name = "check_delhy";
			this.check_delhy.Size = new Size(93, 25);
			this.check_delhy.TabIndex = 40;
			this.check_delhy.Text = "删除会员";
			this.check_delhy.UseVisualStyleBackColor = false;
			this.check_edityg.AutoSize = true;
			this.check_edityg.BackColor = Color.Transparent;
			this.check_edityg.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_edityg.ForeColor = Color.Black;
			this.check_edityg.Location = new Point(155, 416);
			this.check_edityg.Name = "check_edityg";
			this.check_edityg.Size = new Size(125, 25);
			this.check_edityg.TabIndex = 45;
			this.check_edityg.Text = "修改员工资料";
			this.check_edityg.UseVisualStyleBackColor = false;
			this.check_xgzl.AutoSize = true;
			this.check_xgzl.BackColor = Color.Transparent;
			this.check_xgzl.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_xgzl.ForeColor = Color.Black;
			this.check_xgzl.Location = new Point(272, 94);
			this.check_xgzl.Name = "check_xgzl";
			this.check_xgzl.Size = new Size(125, 25);
			this.check_xgzl.TabIndex = 39;
			this.check_xgzl.Text = "修改会员资料";
			this.check_xgzl.UseVisualStyleBackColor = false;
			this.label7.AutoSize = true;
			this.label7.Font = new Font("宋体", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label7.ForeColor = Color.FromArgb(144, 32, 31);
			this.label7.Location = new Point(18, 33);
			this.label7.Name = "label7";
			this.label7.Size = new Size(104, 19);
			this.label7.TabIndex = 53;
			this.label7.Text = "会员权限：";
			this.check_kaika.AutoSize = true;
			this.check_kaika.BackColor = Color.Transparent;
			this.check_kaika.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_kaika.ForeColor = Color.Black;
			this.check_kaika.Location = new Point(26, 63);
			this.check_kaika.Name = "check_kaika";
			this.check_kaika.Size = new Size(93, 25);
			this.check_kaika.TabIndex = 38;
			this.check_kaika.Text = "会员开卡";
			this.check_kaika.UseVisualStyleBackColor = false;
			this.check_kaika.CheckedChanged += new EventHandler(this.check_kaika_CheckedChanged);
			this.check_delczy.AutoSize = true;
			this.check_delczy.BackColor = Color.Transparent;
			this.check_delczy.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_delczy.ForeColor = Color.Black;
			this.check_delczy.Location = new Point(298, 449);
			this.check_delczy.Name = "check_delczy";
			this.check_delczy.Size = new Size(109, 25);
			this.check_delczy.TabIndex = 44;
			this.check_delczy.Text = "删除操作员";
			this.check_delczy.UseVisualStyleBackColor = false;
			this.check_addyd.AutoSize = true;
			this.check_addyd.BackColor = Color.Transparent;
			this.check_addyd.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_addyd.ForeColor = Color.Black;
			this.check_addyd.Location = new Point(26, 416);
			this.check_addyd.Name = "check_addyd";
			this.check_addyd.Size = new Size(93, 25);
			this.check_addyd.TabIndex = 41;
			this.check_addyd.Text = "添加员工";
			this.check_addyd.UseVisualStyleBackColor = false;
			this.check_editczy.AutoSize = true;
			this.check_editczy.BackColor = Color.Transparent;
			this.check_editczy.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_editczy.ForeColor = Color.Black;
			this.check_editczy.Location = new Point(155, 449);
			this.check_editczy.Name = "check_editczy";
			this.check_editczy.Size = new Size(141, 25);
			this.check_editczy.TabIndex = 40;
			this.check_editczy.Text = "修改操作员资料";
			this.check_editczy.UseVisualStyleBackColor = false;
			this.check_czyadd.AutoSize = true;
			this.check_czyadd.BackColor = Color.Transparent;
			this.check_czyadd.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.check_czyadd.ForeColor = Color.Black;
			this.check_czyadd.Location = new Point(26, 449);
			this.check_czyadd.Name = "check_czyadd";
			this.check_czyadd.Size = new Size(109, 25);
			this.check_czyadd.TabIndex = 39;
			this.check_czyadd.Text = "添加操作员";
			this.check_czyadd.UseVisualStyleBackColor = false;
			this.metroButton1.Cursor = Cursors.Hand;
			this.metroButton1.FontSize = MetroButtonSize.Tall;
			this.metroButton1.Location = new Point(786, 685);
			this.metroButton1.Name = "metroButton1";
			this.metroButton1.Size = new Size(81, 39);
			this.metroButton1.TabIndex = 70;
			this.metroButton1.Text = "保存";
			this.metroButton1.UseSelectable = true;
			this.metroButton1.Click += new EventHandler(this.metroButton1_Click);
			this.metroButton2.Cursor = Cursors.Hand;
			this.metroButton2.FontSize = MetroButtonSize.Tall;
			this.metroButton2.Location = new Point(873, 685);
			this.metroButton2.Name = "metroButton2";
			this.metroButton2.Size = new Size(81, 39);
			this.metroButton2.TabIndex = 71;
			this.metroButton2.Text = "取消";
			this.metroButton2.UseSelectable = true;
			this.metroButton2.Click += new EventHandler(this.metroButton2_Click);
			this.metroButton3.Cursor = Cursors.Hand;
			this.metroButton3.FontSize = MetroButtonSize.Tall;
			this.metroButton3.Location = new Point(9, 685);
			this.metroButton3.Name = "metroButton3";
			this.metroButton3.Size = new Size(81, 39);
			this.metroButton3.TabIndex = 73;
			this.metroButton3.Text = "全选";
			this.metroButton3.UseSelectable = true;
			this.metroButton3.Click += new EventHandler(this.metroButton3_Click);
			this.metroButton4.Cursor = Cursors.Hand;
			this.metroButton4.FontSize = MetroButtonSize.Tall;
			this.metroButton4.Location = new Point(118, 685);
			this.metroButton4.Name = "metroButton4";
			this.metroButton4.Size = new Size(81, 39);
			this.metroButton4.TabIndex = 74;
			this.metroButton4.Text = "取消全选";
			this.metroButton4.UseSelectable = true;
			this.metroButton4.Click += new EventHandler(this.metroButton4_Click);
			this.metroButton5.Cursor = Cursors.Hand;
			this.metroButton5.FontSize = MetroButtonSize.Tall;
			this.metroButton5.Location = new Point(224, 685);
			this.metroButton5.Name = "metroButton5";
			this.metroButton5.Size = new Size(81, 39);
			this.metroButton5.TabIndex = 75;
			this.metroButton5.Text = "反选";
			this.metroButton5.UseSelectable = true;
			this.metroButton5.Click += new EventHandler(this.metroButton5_Click);
			this.toolTip1.IsBalloon = true;
			this.toolTip1.ToolTipIcon = ToolTipIcon.Info;
			this.toolTip1.ToolTipTitle = "提示";base.AutoScaleDimensions = new SizeF(6f, 12f);base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(1113, 734);
			base.Controls.Add(this.metroButton5);base.Controls.Add(this.metroButton4);base.Controls.Add(this.metroButton3);base.Controls.Add(this.metroButton2);
			base.Controls.Add(this.metroButton1);base.Controls.Add(this.groupBox1);
			base.Controls.Add(this.label5);base.Controls.Add(this.label6);base.Controls.Add(this.label3);
			base.Controls.Add(this.label4);base.Controls.Add(this.label2);base.Controls.Add(this.label1);
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.MaximizeBox = false;base.MinimizeBox = false;
			this.Movable = false;
			base.Name = "Frm_Authorization";
			this.Resizable = false;
			this.Text = "权限设置";
			this.Load += new EventHandler(this.Frm_Authorization_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
    }
}

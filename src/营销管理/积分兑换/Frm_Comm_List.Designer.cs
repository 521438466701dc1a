namespace 会员管理系统.营销管理.积分兑换
{
    partial class Frm_Comm_List
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_Comm_List));
            this.label1 = new System.Windows.Forms.Label();
            this.listView1 = new MaterialSkin.Controls.MaterialListView();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.Item_delete = new MetroFramework.Controls.MetroButton();
            this.Item_Clear = new MetroFramework.Controls.MetroButton();
            this.gift_Number_Minus = new MetroFramework.Controls.MetroButton();
            this.gift_Number_Add = new MetroFramework.Controls.MetroButton();
            this.listview2 = new MaterialSkin.Controls.MaterialListView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lab_needJf = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.total_num = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lab_yxqz = new System.Windows.Forms.Label();
            this.lab_jfye = new System.Windows.Forms.Label();
            this.lab_dh = new System.Windows.Forms.Label();
            this.lab_hyjb = new System.Windows.Forms.Label();
            this.lab_xm = new System.Windows.Forms.Label();
            this.lab_kh = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.gift_Number = new System.Windows.Forms.TextBox();
            this.button1 = new MetroFramework.Controls.MetroButton();
            this.txt_kahao = new System.Windows.Forms.TextBox();
            this.mabutton3 = new MaterialSkin.Controls.MaterialRaisedButton();
            this.lab_needJifeng = new MaterialSkin.Controls.MaterialRaisedButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ListViewHuiYuan = new MaterialSkin.Controls.MaterialListView();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(3, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 25);
            this.label1.TabIndex = 5;
            this.label1.Text = "编码/名称/缩写";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // listView1
            // 
            this.listView1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView1.Depth = 0;
            this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new System.Drawing.Point(-1, 73);
            this.listView1.MouseLocation = new System.Drawing.Point(-1, -1);
            this.listView1.MouseState = MaterialSkin.MouseState.OUT;
            this.listView1.Name = "listView1";
            this.listView1.OwnerDraw = true;
            this.listView1.Size = new System.Drawing.Size(392, 484);
            this.listView1.TabIndex = 8;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.textBox1.Location = new System.Drawing.Point(151, 41);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(226, 26);
            this.textBox1.TabIndex = 111;
            this.textBox1.Text = "编码名称或缩写";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.Enter += new System.EventHandler(this.textBox1_Enter);
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            // 
            // Item_delete
            // 
            this.Item_delete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Item_delete.FontSize = MetroFramework.MetroButtonSize.Medium;
            this.Item_delete.Location = new System.Drawing.Point(981, 369);
            this.Item_delete.Name = "Item_delete";
            this.Item_delete.Size = new System.Drawing.Size(84, 26);
            this.Item_delete.TabIndex = 120;
            this.Item_delete.Text = "删除 Del";
            this.Item_delete.UseSelectable = true;
            this.Item_delete.Click += new System.EventHandler(this.Item_delete_Click);
            // 
            // Item_Clear
            // 
            this.Item_Clear.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Item_Clear.FontSize = MetroFramework.MetroButtonSize.Medium;
            this.Item_Clear.Location = new System.Drawing.Point(891, 369);
            this.Item_Clear.Name = "Item_Clear";
            this.Item_Clear.Size = new System.Drawing.Size(84, 26);
            this.Item_Clear.TabIndex = 118;
            this.Item_Clear.Text = "清空 F2";
            this.Item_Clear.UseSelectable = true;
            this.Item_Clear.Click += new System.EventHandler(this.Item_Clear_Click);
            // 
            // gift_Number_Minus
            // 
            this.gift_Number_Minus.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gift_Number_Minus.FontSize = MetroFramework.MetroButtonSize.Medium;
            this.gift_Number_Minus.Location = new System.Drawing.Point(524, 369);
            this.gift_Number_Minus.Name = "gift_Number_Minus";
            this.gift_Number_Minus.Size = new System.Drawing.Size(56, 25);
            this.gift_Number_Minus.TabIndex = 117;
            this.gift_Number_Minus.Text = "-减";
            this.gift_Number_Minus.UseSelectable = true;
            this.gift_Number_Minus.Click += new System.EventHandler(this.gift_Number_Minus_Click);
            // 
            // gift_Number_Add
            // 
            this.gift_Number_Add.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gift_Number_Add.FontSize = MetroFramework.MetroButtonSize.Medium;
            this.gift_Number_Add.Location = new System.Drawing.Point(401, 369);
            this.gift_Number_Add.Name = "gift_Number_Add";
            this.gift_Number_Add.Size = new System.Drawing.Size(45, 25);
            this.gift_Number_Add.TabIndex = 116;
            this.gift_Number_Add.Text = "+加";
            this.gift_Number_Add.UseSelectable = true;
            this.gift_Number_Add.Click += new System.EventHandler(this.Sale_Number_Add_Click);
            // 
            // listview2
            // 
            this.listview2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.listview2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listview2.Depth = 0;
            this.listview2.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            this.listview2.FullRowSelect = true;
            this.listview2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listview2.Location = new System.Drawing.Point(401, 74);
            this.listview2.MouseLocation = new System.Drawing.Point(-1, -1);
            this.listview2.MouseState = MaterialSkin.MouseState.OUT;
            this.listview2.MultiSelect = false;
            this.listview2.Name = "listview2";
            this.listview2.OwnerDraw = true;
            this.listview2.Size = new System.Drawing.Size(668, 289);
            this.listview2.TabIndex = 115;
            this.listview2.UseCompatibleStateImageBehavior = false;
            this.listview2.View = System.Windows.Forms.View.Details;
            this.listview2.Click += new System.EventHandler(this.listview2_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.lab_needJf);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.total_num);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel2.Location = new System.Drawing.Point(401, 457);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(668, 39);
            this.panel2.TabIndex = 114;
            // 
            // lab_needJf
            // 
            this.lab_needJf.AutoSize = true;
            this.lab_needJf.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_needJf.Location = new System.Drawing.Point(326, 10);
            this.lab_needJf.Name = "lab_needJf";
            this.lab_needJf.Size = new System.Drawing.Size(40, 16);
            this.lab_needJf.TabIndex = 6;
            this.lab_needJf.Text = "0.00";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(249, 10);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 16);
            this.label10.TabIndex = 5;
            this.label10.Text = "所需积分:";
            // 
            // total_num
            // 
            this.total_num.AutoSize = true;
            this.total_num.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.total_num.Location = new System.Drawing.Point(82, 12);
            this.total_num.Name = "total_num";
            this.total_num.Size = new System.Drawing.Size(40, 16);
            this.total_num.TabIndex = 4;
            this.total_num.Text = "0.00";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(3, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 16);
            this.label8.TabIndex = 1;
            this.label8.Text = "合计数量:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lab_yxqz);
            this.panel1.Controls.Add(this.lab_jfye);
            this.panel1.Controls.Add(this.lab_dh);
            this.panel1.Controls.Add(this.lab_hyjb);
            this.panel1.Controls.Add(this.lab_xm);
            this.panel1.Controls.Add(this.lab_kh);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel1.Location = new System.Drawing.Point(401, 398);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(668, 53);
            this.panel1.TabIndex = 113;
            // 
            // lab_yxqz
            // 
            this.lab_yxqz.AutoSize = true;
            this.lab_yxqz.Location = new System.Drawing.Point(515, 31);
            this.lab_yxqz.Name = "lab_yxqz";
            this.lab_yxqz.Size = new System.Drawing.Size(0, 16);
            this.lab_yxqz.TabIndex = 11;
            // 
            // lab_jfye
            // 
            this.lab_jfye.AutoSize = true;
            this.lab_jfye.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_jfye.Location = new System.Drawing.Point(326, 31);
            this.lab_jfye.Name = "lab_jfye";
            this.lab_jfye.Size = new System.Drawing.Size(40, 16);
            this.lab_jfye.TabIndex = 10;
            this.lab_jfye.Text = "0.00";
            // 
            // lab_dh
            // 
            this.lab_dh.AutoSize = true;
            this.lab_dh.Location = new System.Drawing.Point(53, 31);
            this.lab_dh.Name = "lab_dh";
            this.lab_dh.Size = new System.Drawing.Size(0, 16);
            this.lab_dh.TabIndex = 9;
            // 
            // lab_hyjb
            // 
            this.lab_hyjb.AutoSize = true;
            this.lab_hyjb.Location = new System.Drawing.Point(515, 7);
            this.lab_hyjb.Name = "lab_hyjb";
            this.lab_hyjb.Size = new System.Drawing.Size(0, 16);
            this.lab_hyjb.TabIndex = 8;
            // 
            // lab_xm
            // 
            this.lab_xm.AutoSize = true;
            this.lab_xm.Location = new System.Drawing.Point(296, 7);
            this.lab_xm.Name = "lab_xm";
            this.lab_xm.Size = new System.Drawing.Size(0, 16);
            this.lab_xm.TabIndex = 7;
            // 
            // lab_kh
            // 
            this.lab_kh.AutoSize = true;
            this.lab_kh.Location = new System.Drawing.Point(52, 7);
            this.lab_kh.Name = "lab_kh";
            this.lab_kh.Size = new System.Drawing.Size(0, 16);
            this.lab_kh.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(469, 30);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 16);
            this.label7.TabIndex = 5;
            this.label7.Text = "截止：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(249, 30);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 16);
            this.label6.TabIndex = 4;
            this.label6.Text = "剩余积分：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(5, 30);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 16);
            this.label5.TabIndex = 3;
            this.label5.Text = "电话：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(468, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 16);
            this.label4.TabIndex = 2;
            this.label4.Text = "卡类：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(249, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 16);
            this.label3.TabIndex = 1;
            this.label3.Text = "姓名：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(4, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "会员：";
            // 
            // gift_Number
            // 
            this.gift_Number.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gift_Number.Location = new System.Drawing.Point(451, 369);
            this.gift_Number.Name = "gift_Number";
            this.gift_Number.Size = new System.Drawing.Size(68, 26);
            this.gift_Number.TabIndex = 112;
            this.gift_Number.Text = "1.00";
            this.gift_Number.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.gift_Number.TextChanged += new System.EventHandler(this.gift_Number_TextChanged);
            this.gift_Number.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Sale_Number_KeyPress);
            // 
            // button1
            // 
            this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button1.FontSize = MetroFramework.MetroButtonSize.Tall;
            this.button1.Location = new System.Drawing.Point(964, 41);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(101, 29);
            this.button1.TabIndex = 124;
            this.button1.Text = "查询";
            this.button1.UseSelectable = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // txt_kahao
            // 
            this.txt_kahao.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_kahao.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.txt_kahao.Location = new System.Drawing.Point(405, 41);
            this.txt_kahao.Name = "txt_kahao";
            this.txt_kahao.Size = new System.Drawing.Size(548, 29);
            this.txt_kahao.TabIndex = 123;
            this.txt_kahao.Text = "输入会员卡或者手机号";
            this.txt_kahao.TextChanged += new System.EventHandler(this.txt_kahao_TextChanged);
            this.txt_kahao.Enter += new System.EventHandler(this.txt_kahao_Enter);
            this.txt_kahao.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_kahao_KeyDown);
            this.txt_kahao.Leave += new System.EventHandler(this.txt_kahao_Leave);
            // 
            // mabutton3
            // 
            this.mabutton3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(125)))), ((int)(((byte)(164)))));
            this.mabutton3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mabutton3.Depth = 0;
            this.mabutton3.ForeColor = System.Drawing.Color.Black;
            this.mabutton3.Icon = null;
            this.mabutton3.Location = new System.Drawing.Point(401, 502);
            this.mabutton3.MouseState = MaterialSkin.MouseState.HOVER;
            this.mabutton3.Name = "mabutton3";
            this.mabutton3.Primary = true;
            this.mabutton3.Size = new System.Drawing.Size(313, 55);
            this.mabutton3.TabIndex = 125;
            this.mabutton3.Text = "确定兑换";
            this.mabutton3.UseVisualStyleBackColor = false;
            this.mabutton3.Click += new System.EventHandler(this.mabutton3_Click);
            this.mabutton3.MouseEnter += new System.EventHandler(this.mabutton3_MouseEnter);
            this.mabutton3.MouseLeave += new System.EventHandler(this.mabutton3_MouseLeave);
            // 
            // lab_needJifeng
            // 
            this.lab_needJifeng.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(125)))), ((int)(((byte)(164)))));
            this.lab_needJifeng.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lab_needJifeng.Depth = 0;
            this.lab_needJifeng.ForeColor = System.Drawing.Color.Black;
            this.lab_needJifeng.Icon = null;
            this.lab_needJifeng.Location = new System.Drawing.Point(750, 502);
            this.lab_needJifeng.MouseState = MaterialSkin.MouseState.HOVER;
            this.lab_needJifeng.Name = "lab_needJifeng";
            this.lab_needJifeng.Primary = true;
            this.lab_needJifeng.Size = new System.Drawing.Size(317, 55);
            this.lab_needJifeng.TabIndex = 126;
            this.lab_needJifeng.Text = "返回";
            this.lab_needJifeng.UseVisualStyleBackColor = false;
            this.lab_needJifeng.Click += new System.EventHandler(this.materialRaisedButton1_Click);
            this.lab_needJifeng.MouseEnter += new System.EventHandler(this.lab_needJifeng_MouseEnter);
            this.lab_needJifeng.MouseLeave += new System.EventHandler(this.lab_needJifeng_MouseLeave);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Silver;
            this.panel3.Location = new System.Drawing.Point(396, 42);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1, 515);
            this.panel3.TabIndex = 127;
            // 
            // ListViewHuiYuan
            // 
            this.ListViewHuiYuan.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.ListViewHuiYuan.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ListViewHuiYuan.Depth = 0;
            this.ListViewHuiYuan.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            this.ListViewHuiYuan.FullRowSelect = true;
            this.ListViewHuiYuan.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ListViewHuiYuan.Location = new System.Drawing.Point(401, 74);
            this.ListViewHuiYuan.MouseLocation = new System.Drawing.Point(-1, -1);
            this.ListViewHuiYuan.MouseState = MaterialSkin.MouseState.OUT;
            this.ListViewHuiYuan.Name = "ListViewHuiYuan";
            this.ListViewHuiYuan.OwnerDraw = true;
            this.ListViewHuiYuan.Size = new System.Drawing.Size(668, 289);
            this.ListViewHuiYuan.TabIndex = 128;
            this.ListViewHuiYuan.UseCompatibleStateImageBehavior = false;
            this.ListViewHuiYuan.View = System.Windows.Forms.View.Details;
            this.ListViewHuiYuan.Visible = false;
            this.ListViewHuiYuan.DoubleClick += new System.EventHandler(this.ListViewHuiYuan_DoubleClick);
            // 
            // Frm_Comm_List
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1070, 560);
            this.Controls.Add(this.ListViewHuiYuan);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.lab_needJifeng);
            this.Controls.Add(this.mabutton3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txt_kahao);
            this.Controls.Add(this.Item_delete);
            this.Controls.Add(this.Item_Clear);
            this.Controls.Add(this.gift_Number_Minus);
            this.Controls.Add(this.gift_Number_Add);
            this.Controls.Add(this.listview2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gift_Number);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Frm_Comm_List";
            this.Resizable = false;
            this.Text = "选择礼物";
            this.Load += new System.EventHandler(this.Frm_Comm_List_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm_Comm_List_KeyDown);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private MaterialSkin.Controls.MaterialListView listView1;
        private System.Windows.Forms.TextBox textBox1;
        private MetroFramework.Controls.MetroButton Item_delete;
        private MetroFramework.Controls.MetroButton Item_Clear;
        private MetroFramework.Controls.MetroButton gift_Number_Minus;
        private MetroFramework.Controls.MetroButton gift_Number_Add;
        public MaterialSkin.Controls.MaterialListView listview2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label total_num;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Label lab_yxqz;
        public System.Windows.Forms.Label lab_jfye;
        public System.Windows.Forms.Label lab_dh;
        public System.Windows.Forms.Label lab_hyjb;
        public System.Windows.Forms.Label lab_xm;
        public System.Windows.Forms.Label lab_kh;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox gift_Number;
        internal MetroFramework.Controls.MetroButton button1;
        internal System.Windows.Forms.TextBox txt_kahao;
        internal MaterialSkin.Controls.MaterialRaisedButton mabutton3;
        private MaterialSkin.Controls.MaterialRaisedButton lab_needJifeng;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lab_needJf;
        private System.Windows.Forms.Label label10;
        private MaterialSkin.Controls.MaterialListView ListViewHuiYuan;
    }
}

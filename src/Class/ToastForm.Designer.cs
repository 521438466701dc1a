namespace 会员管理系统.Class
{
    partial class ToastForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToastForm));
            this.lbShow = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lbShow
            // 
            this.lbShow.BackColor = System.Drawing.Color.Transparent;
            this.lbShow.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbShow.ForeColor = System.Drawing.Color.White;
            this.lbShow.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbShow.Location = new System.Drawing.Point(3, 70);
            this.lbShow.Name = "lbShow";
            this.lbShow.Size = new System.Drawing.Size(296, 32);
            this.lbShow.TabIndex = 0;
            this.lbShow.Text = "label1";
            this.lbShow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbShow.Click += new System.EventHandler(this.lbShow_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox1.Location = new System.Drawing.Point(97, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(100, 50);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // ToastForm
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(164)))), ((int)(((byte)(78)))));
            this.ClientSize = new System.Drawing.Size(297, 121);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lbShow);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ToastForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TransparencyKey = System.Drawing.Color.Maroon;
            this.Load += new System.EventHandler(this.ToastForm_Load_1);
            this.Click += new System.EventHandler(this.ToastForm_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ToastForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lbShow;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}

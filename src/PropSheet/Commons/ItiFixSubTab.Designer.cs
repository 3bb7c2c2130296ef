namespace Seltelix.PropSheet.Commons
{
    public partial class ItiFixSubTab
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.TabPage tabPage_Size;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkMatainRate;
        private Seltelix.Extension.TextBoxEx numericWidth;
        private Seltelix.Extension.TextBoxEx numericHeight;
        private System.Windows.Forms.Label lblUnitHeight;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblUnitWidth;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox2;
        private Seltelix.Extension.TextBoxEx numericY;
        private Seltelix.Extension.TextBoxEx numericX;
        private System.Windows.Forms.Label lblUnitX;
        private System.Windows.Forms.Label lblUnitY;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TabControl tabControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabPage_Size = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblUnitY = new System.Windows.Forms.Label();
            this.lblUnitX = new System.Windows.Forms.Label();
            this.numericX = new Seltelix.Extension.TextBoxEx();
            this.numericY = new Seltelix.Extension.TextBoxEx();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lblUnitWidth = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblUnitHeight = new System.Windows.Forms.Label();
            this.numericHeight = new Seltelix.Extension.TextBoxEx();
            this.numericWidth = new Seltelix.Extension.TextBoxEx();
            this.checkMatainRate = new System.Windows.Forms.CheckBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage_Size.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage_Size
            // 
            this.tabPage_Size.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage_Size.Controls.Add(this.groupBox1);
            this.tabPage_Size.Controls.Add(this.groupBox2);
            this.tabPage_Size.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Size.Name = "tabPage_Size";
            this.tabPage_Size.Size = new System.Drawing.Size(304, 390);
            this.tabPage_Size.TabIndex = 4;
            this.tabPage_Size.Text = "位置とサイズ";
            this.tabPage_Size.Enter += new System.EventHandler(this.tabPage_Size_Enter);
            this.tabPage_Size.Leave += new System.EventHandler(this.tabPage_Size_Leave);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.numericY);
            this.groupBox2.Controls.Add(this.numericX);
            this.groupBox2.Controls.Add(this.lblUnitX);
            this.groupBox2.Controls.Add(this.lblUnitY);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Location = new System.Drawing.Point(9, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(287, 78);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "オブジェクトの位置";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(7, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(49, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "横位置：";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(7, 51);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(49, 13);
            this.label10.TabIndex = 3;
            this.label10.Text = "縦位置：";
            // 
            // lblUnitY
            // 
            this.lblUnitY.AutoSize = true;
            this.lblUnitY.Location = new System.Drawing.Point(117, 51);
            this.lblUnitY.Name = "lblUnitY";
            this.lblUnitY.Size = new System.Drawing.Size(35, 13);
            this.lblUnitY.TabIndex = 5;
            this.lblUnitY.Text = "label7";
            // 
            // lblUnitX
            // 
            this.lblUnitX.AutoSize = true;
            this.lblUnitX.Location = new System.Drawing.Point(117, 24);
            this.lblUnitX.Name = "lblUnitX";
            this.lblUnitX.Size = new System.Drawing.Size(35, 13);
            this.lblUnitX.TabIndex = 2;
            this.lblUnitX.Text = "label7";
            // 
            // numericX
            // 
            this.numericX.Location = new System.Drawing.Point(62, 20);
            this.numericX.Name = "numericX";
            this.numericX.Size = new System.Drawing.Size(49, 20);
            this.numericX.TabIndex = 0;
            this.numericX.GotFocus += new System.EventHandler(this.numericX_GotFocus);
            this.numericX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericX_KeyDown);
            this.numericX.LostFocus += new System.EventHandler(this.numericX_LostFocus);
            // 
            // numericY
            // 
            this.numericY.Location = new System.Drawing.Point(62, 48);
            this.numericY.Name = "numericY";
            this.numericY.Size = new System.Drawing.Size(49, 20);
            this.numericY.TabIndex = 1;
            this.numericY.GotFocus += new System.EventHandler(this.numericX_GotFocus);
            this.numericY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericX_KeyDown);
            this.numericY.LostFocus += new System.EventHandler(this.numericX_LostFocus);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkMatainRate);
            this.groupBox1.Controls.Add(this.numericWidth);
            this.groupBox1.Controls.Add(this.numericHeight);
            this.groupBox1.Controls.Add(this.lblUnitHeight);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.lblUnitWidth);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(9, 88);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(287, 102);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "オブジェクトのサイズ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "幅：";
            // 
            // lblUnitWidth
            // 
            this.lblUnitWidth.AutoSize = true;
            this.lblUnitWidth.Location = new System.Drawing.Point(117, 26);
            this.lblUnitWidth.Name = "lblUnitWidth";
            this.lblUnitWidth.Size = new System.Drawing.Size(35, 13);
            this.lblUnitWidth.TabIndex = 2;
            this.lblUnitWidth.Text = "label7";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "高さ：";
            // 
            // lblUnitHeight
            // 
            this.lblUnitHeight.AutoSize = true;
            this.lblUnitHeight.Location = new System.Drawing.Point(117, 58);
            this.lblUnitHeight.Name = "lblUnitHeight";
            this.lblUnitHeight.Size = new System.Drawing.Size(35, 13);
            this.lblUnitHeight.TabIndex = 5;
            this.lblUnitHeight.Text = "label7";
            // 
            // numericHeight
            // 
            this.numericHeight.Location = new System.Drawing.Point(62, 54);
            this.numericHeight.Name = "numericHeight";
            this.numericHeight.Size = new System.Drawing.Size(49, 20);
            this.numericHeight.TabIndex = 1;
            this.numericHeight.GotFocus += new System.EventHandler(this.numericX_GotFocus);
            this.numericHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericX_KeyDown);
            this.numericHeight.LostFocus += new System.EventHandler(this.numericX_LostFocus);
            // 
            // numericWidth
            // 
            this.numericWidth.Location = new System.Drawing.Point(62, 22);
            this.numericWidth.Name = "numericWidth";
            this.numericWidth.Size = new System.Drawing.Size(49, 20);
            this.numericWidth.TabIndex = 0;
            this.numericWidth.TextChanged += new System.EventHandler(this.numericWidth_TextChanged);
            this.numericWidth.GotFocus += new System.EventHandler(this.numericX_GotFocus);
            this.numericWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericX_KeyDown);
            this.numericWidth.LostFocus += new System.EventHandler(this.numericX_LostFocus);
            // 
            // checkMatainRate
            // 
            this.checkMatainRate.AutoSize = true;
            this.checkMatainRate.Location = new System.Drawing.Point(6, 80);
            this.checkMatainRate.Name = "checkMatainRate";
            this.checkMatainRate.Size = new System.Drawing.Size(114, 17);
            this.checkMatainRate.TabIndex = 2;
            this.checkMatainRate.Text = "縦横比を保護する";
            this.checkMatainRate.UseVisualStyleBackColor = true;
            this.checkMatainRate.CheckedChanged += new System.EventHandler(this.checkMatainRate_CheckedChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPage_Size);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(312, 416);
            this.tabControl.TabIndex = 0;
            // 
            // ItiFixSubTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(312, 416);
            this.Controls.Add(this.tabControl);
            this.Name = "ItiFixSubTab";
            this.Text = "ItiFixSubTab";
            this.tabPage_Size.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

namespace Seltelix.PropSheet {
    partial class ItiPrpRect : System.Windows.Forms.Form, InterfaceObjectProperty {
        private System.Windows.Forms.ComboBox comboBoxFontName;
        private System.Windows.Forms.ComboBox comboBoxFontSize;
        private Seltelix.Extension.TextBoxEx txt_name;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label labelFontColor;
        private System.Windows.Forms.CheckBox checkBoxFontSizeAuto;
        private System.Windows.Forms.CheckBox checkBoxFontUnderline;
        private System.Windows.Forms.CheckBox checkBoxFontStrike;
        private System.Windows.Forms.CheckBox checkBoxFontItalic;
        private System.Windows.Forms.CheckBox checkBoxFontBold;
        private System.Windows.Forms.Button btnFontSizeIncrease;
        private System.Windows.Forms.Button btnFontSizeDecrease;
        private System.Windows.Forms.RadioButton radioButtonFontDirectNormal;
        private System.Windows.Forms.RadioButton radioButtonFontDirectVertical;
        private System.Windows.Forms.RadioButton rd_h_left;
        private System.Windows.Forms.RadioButton rd_h_center;
        private System.Windows.Forms.RadioButton rd_h_right;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.CheckBox chk_edit_formula;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnSettle;
        private System.Windows.Forms.CheckBox chk_fix;
        private System.Windows.Forms.CheckBox chk_print;
        private System.Windows.Forms.TrackBar track_clarity;
        private Seltelix.Extension.NumericUpDownEx num_clarity;
        private System.Windows.Forms.Button btn_rotate_CW;
        private System.Windows.Forms.Button btn_rotate_W;
        private Seltelix.Extension.NumericUpDownEx num_curl;
        private System.Windows.Forms.RadioButton rd_v_justify;
        private System.Windows.Forms.RadioButton rd_v_center;
        private System.Windows.Forms.RadioButton rd_v_bottom;
        private System.Windows.Forms.RadioButton rd_v_top;
        private Seltelix.Extension.NumericUpDownEx numericUpDownLetterDistance;
        private Seltelix.Extension.NumericUpDownEx numericUpDownLineSpace;
        private System.Windows.Forms.RadioButton rd_h_justify;
        private Seltelix.Extension.NumericUpDownEx numBottom;
        private Seltelix.Extension.NumericUpDownEx numTop;
        private Seltelix.Extension.NumericUpDownEx numRight;
        private Seltelix.Extension.NumericUpDownEx numLeft;
        private System.Windows.Forms.ComboBox cmbCurrency;
        private System.Windows.Forms.CheckBox chkZeroShow;
        private System.Windows.Forms.CheckBox chk1000;
        private System.Windows.Forms.CheckBox chkCurrency;
        private System.Windows.Forms.ComboBox cmbRound;
        private System.Windows.Forms.ComboBox cmbDecimalNum;
        private System.Windows.Forms.CheckBox checkBoxUseDateFormat;
        private System.Windows.Forms.ComboBox comboBoxUseDateFormat;
        private System.Windows.Forms.RadioButton rd_num_half;
        private System.Windows.Forms.RadioButton rd_num_full;
        private System.Windows.Forms.CheckBox checkBoxLinkTable;
        private System.Windows.Forms.CheckBox chk_Half_Fulll_Num;
        private System.Windows.Forms.ComboBox comboBoxField;
        private System.Windows.Forms.CheckBox chk_trim;
        private System.Windows.Forms.CheckBox checkBoxNoBackground;
        private System.Windows.Forms.CheckBox checkBoxNoWrap;
        private System.Windows.Forms.CheckBox checkBoxUseDateFormatStyle;
        private System.Windows.Forms.CheckBox checkBoxShiftDate;
        private System.Windows.Forms.TabPage tabPage_Formula;
        private System.Windows.Forms.GroupBox groupBox8;
        private Seltelix.Extension.TextBoxEx txtFormula;
        private System.Windows.Forms.ListBox lstRectObject;
        private System.Windows.Forms.Button btnNumPoint;
        private System.Windows.Forms.Button btnNum0;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnNum3;
        private System.Windows.Forms.Button btnNum2;
        private System.Windows.Forms.Button btnNum1;
        private System.Windows.Forms.Button btnRightBraket;
        private System.Windows.Forms.Button btnNum6;
        private System.Windows.Forms.Button btnNum5;
        private System.Windows.Forms.Button btnNum4;
        private System.Windows.Forms.Button btnLeftBraket;
        private System.Windows.Forms.Button btnPlus;
        private System.Windows.Forms.Button btnNum9;
        private System.Windows.Forms.Button btnMinus;
        private System.Windows.Forms.Button btnNum8;
        private System.Windows.Forms.Button btnMultiply;
        private System.Windows.Forms.Button btnNum7;
        private System.Windows.Forms.Button btnDivide;
        private System.Windows.Forms.Button btnStrSum;
        private System.Windows.Forms.TabPage tabPage_1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TabControl tabRectPrp;
        private System.Windows.Forms.TabPage tabPage_2;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numericUpDownShiftDate;
        private System.Windows.Forms.TextBox txtUseDateFormatStyle;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label6;
        private Seltelix.Extension.NumericUpDownEx numericUpDownLimitMax;
        private Seltelix.Extension.NumericUpDownEx numericUpDownLimitMin;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.CheckBox checkBoxFontSizeAutoLimit;
        private System.Windows.Forms.Timer tmTickValue;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.GroupBox groupBox1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItiPrpRect));
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label16;
            System.Windows.Forms.Label label17;
            this.numericUpDownLimitMax = new Seltelix.Extension.NumericUpDownEx();
            this.numericUpDownLimitMin = new Seltelix.Extension.NumericUpDownEx();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.checkBoxFontSizeAutoLimit = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnFontSizeDecrease = new System.Windows.Forms.Button();
            this.btnFontSizeIncrease = new System.Windows.Forms.Button();
            this.checkBoxFontUnderline = new System.Windows.Forms.CheckBox();
            this.checkBoxFontStrike = new System.Windows.Forms.CheckBox();
            this.checkBoxFontItalic = new System.Windows.Forms.CheckBox();
            this.checkBoxFontBold = new System.Windows.Forms.CheckBox();
            this.checkBoxFontSizeAuto = new System.Windows.Forms.CheckBox();
            this.labelFontColor = new System.Windows.Forms.Label();
            this.comboBoxFontSize = new System.Windows.Forms.ComboBox();
            this.comboBoxFontName = new System.Windows.Forms.ComboBox();
            this.radioButtonFontDirectVertical = new System.Windows.Forms.RadioButton();
            this.radioButtonFontDirectNormal = new System.Windows.Forms.RadioButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btn_cancel = new System.Windows.Forms.Button();
            this.chk_edit_formula = new System.Windows.Forms.CheckBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnSettle = new System.Windows.Forms.Button();
            this.chk_fix = new System.Windows.Forms.CheckBox();
            this.txt_name = new Seltelix.Extension.TextBoxEx();
            this.chk_print = new System.Windows.Forms.CheckBox();
            this.track_clarity = new System.Windows.Forms.TrackBar();
            this.num_clarity = new Seltelix.Extension.NumericUpDownEx();
            this.btn_rotate_CW = new System.Windows.Forms.Button();
            this.btn_rotate_W = new System.Windows.Forms.Button();
            this.num_curl = new Seltelix.Extension.NumericUpDownEx();
            this.rd_v_justify = new System.Windows.Forms.RadioButton();
            this.rd_v_center = new System.Windows.Forms.RadioButton();
            this.rd_v_bottom = new System.Windows.Forms.RadioButton();
            this.rd_v_top = new System.Windows.Forms.RadioButton();
            this.numericUpDownLetterDistance = new Seltelix.Extension.NumericUpDownEx();
            this.numericUpDownLineSpace = new Seltelix.Extension.NumericUpDownEx();
            this.rd_h_justify = new System.Windows.Forms.RadioButton();
            this.rd_h_right = new System.Windows.Forms.RadioButton();
            this.rd_h_center = new System.Windows.Forms.RadioButton();
            this.rd_h_left = new System.Windows.Forms.RadioButton();
            this.numBottom = new Seltelix.Extension.NumericUpDownEx();
            this.numTop = new Seltelix.Extension.NumericUpDownEx();
            this.numRight = new Seltelix.Extension.NumericUpDownEx();
            this.numLeft = new Seltelix.Extension.NumericUpDownEx();
            this.cmbCurrency = new System.Windows.Forms.ComboBox();
            this.chkZeroShow = new System.Windows.Forms.CheckBox();
            this.chk1000 = new System.Windows.Forms.CheckBox();
            this.chkCurrency = new System.Windows.Forms.CheckBox();
            this.cmbRound = new System.Windows.Forms.ComboBox();
            this.cmbDecimalNum = new System.Windows.Forms.ComboBox();
            this.checkBoxUseDateFormat = new System.Windows.Forms.CheckBox();
            this.comboBoxUseDateFormat = new System.Windows.Forms.ComboBox();
            this.rd_num_half = new System.Windows.Forms.RadioButton();
            this.rd_num_full = new System.Windows.Forms.RadioButton();
            this.checkBoxLinkTable = new System.Windows.Forms.CheckBox();
            this.chk_Half_Fulll_Num = new System.Windows.Forms.CheckBox();
            this.comboBoxField = new System.Windows.Forms.ComboBox();
            this.chk_trim = new System.Windows.Forms.CheckBox();
            this.checkBoxNoBackground = new System.Windows.Forms.CheckBox();
            this.checkBoxNoWrap = new System.Windows.Forms.CheckBox();
            this.checkBoxUseDateFormatStyle = new System.Windows.Forms.CheckBox();
            this.checkBoxShiftDate = new System.Windows.Forms.CheckBox();
            this.tabPage_Formula = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.txtFormula = new Seltelix.Extension.TextBoxEx();
            this.lstRectObject = new System.Windows.Forms.ListBox();
            this.btnNumPoint = new System.Windows.Forms.Button();
            this.btnNum0 = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNum3 = new System.Windows.Forms.Button();
            this.btnNum2 = new System.Windows.Forms.Button();
            this.btnNum1 = new System.Windows.Forms.Button();
            this.btnRightBraket = new System.Windows.Forms.Button();
            this.btnNum6 = new System.Windows.Forms.Button();
            this.btnNum5 = new System.Windows.Forms.Button();
            this.btnNum4 = new System.Windows.Forms.Button();
            this.btnLeftBraket = new System.Windows.Forms.Button();
            this.btnPlus = new System.Windows.Forms.Button();
            this.btnNum9 = new System.Windows.Forms.Button();
            this.btnMinus = new System.Windows.Forms.Button();
            this.btnNum8 = new System.Windows.Forms.Button();
            this.btnMultiply = new System.Windows.Forms.Button();
            this.btnNum7 = new System.Windows.Forms.Button();
            this.btnDivide = new System.Windows.Forms.Button();
            this.btnStrSum = new System.Windows.Forms.Button();
            this.tabPage_1 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tabRectPrp = new System.Windows.Forms.TabControl();
            this.tabPage_2 = new System.Windows.Forms.TabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.numericUpDownShiftDate = new System.Windows.Forms.NumericUpDown();
            this.txtUseDateFormatStyle = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tmTickValue = new System.Windows.Forms.Timer(this.components);
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            label3 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label16 = new System.Windows.Forms.Label();
            label17 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLimitMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLimitMin)).BeginInit();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.track_clarity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_clarity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_curl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLetterDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLeft)).BeginInit();
            this.tabPage_Formula.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tabPage_1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabRectPrp.SuspendLayout();
            this.tabPage_2.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownShiftDate)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.numericUpDownLimitMax);
            groupBox1.Controls.Add(this.numericUpDownLimitMin);
            groupBox1.Controls.Add(this.label24);
            groupBox1.Controls.Add(this.label23);
            groupBox1.Controls.Add(this.checkBoxFontSizeAutoLimit);
            groupBox1.Controls.Add(this.label6);
            groupBox1.Controls.Add(this.btnFontSizeDecrease);
            groupBox1.Controls.Add(this.btnFontSizeIncrease);
            groupBox1.Controls.Add(this.checkBoxFontUnderline);
            groupBox1.Controls.Add(this.checkBoxFontStrike);
            groupBox1.Controls.Add(this.checkBoxFontItalic);
            groupBox1.Controls.Add(this.checkBoxFontBold);
            groupBox1.Controls.Add(this.checkBoxFontSizeAuto);
            groupBox1.Controls.Add(this.labelFontColor);
            groupBox1.Controls.Add(this.comboBoxFontSize);
            groupBox1.Controls.Add(this.comboBoxFontName);
            groupBox1.Location = new System.Drawing.Point(8, 39);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(289, 113);
            groupBox1.TabIndex = 3;
            groupBox1.TabStop = false;
            groupBox1.Text = "フォントの設定";
            // 
            // numericUpDownLimitMax
            // 
            this.numericUpDownLimitMax.DecimalPlaces = 0;
            this.numericUpDownLimitMax.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLimitMax.Location = new System.Drawing.Point(227, 88);
            this.numericUpDownLimitMax.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownLimitMax.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownLimitMax.Name = "numericUpDownLimitMax";
            this.numericUpDownLimitMax.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownLimitMax.TabIndex = 12;
            this.numericUpDownLimitMax.Text = "0";
            this.numericUpDownLimitMax.UnitString = "px";
            this.numericUpDownLimitMax.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownLimitMax.ValueChanged += new System.EventHandler(this.numericUpDownLimitMax_ValueChanged);
            // 
            // numericUpDownLimitMin
            // 
            this.numericUpDownLimitMin.DecimalPlaces = 0;
            this.numericUpDownLimitMin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLimitMin.Location = new System.Drawing.Point(96, 88);
            this.numericUpDownLimitMin.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownLimitMin.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownLimitMin.Name = "numericUpDownLimitMin";
            this.numericUpDownLimitMin.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownLimitMin.TabIndex = 11;
            this.numericUpDownLimitMin.Text = "0";
            this.numericUpDownLimitMin.UnitString = "px";
            this.numericUpDownLimitMin.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownLimitMin.ValueChanged += new System.EventHandler(this.numericUpDownLimitMin_ValueChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(161, 92);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(60, 13);
            this.label24.TabIndex = 15;
            this.label24.Text = "最大サイズ";
            this.label24.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(30, 92);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(60, 13);
            this.label23.TabIndex = 14;
            this.label23.Text = "最小サイズ";
            this.label23.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxFontSizeAutoLimit
            // 
            this.checkBoxFontSizeAutoLimit.AutoSize = true;
            this.checkBoxFontSizeAutoLimit.Location = new System.Drawing.Point(9, 69);
            this.checkBoxFontSizeAutoLimit.Name = "checkBoxFontSizeAutoLimit";
            this.checkBoxFontSizeAutoLimit.Size = new System.Drawing.Size(222, 17);
            this.checkBoxFontSizeAutoLimit.TabIndex = 10;
            this.checkBoxFontSizeAutoLimit.Text = "自動フォントサイズ設定の範囲を指定する";
            this.checkBoxFontSizeAutoLimit.UseVisualStyleBackColor = true;
            this.checkBoxFontSizeAutoLimit.CheckedChanged += new System.EventHandler(this.checkBoxFontSizeAutoLimit_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(166, 46);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(19, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "色";
            // 
            // btnFontSizeDecrease
            // 
            this.btnFontSizeDecrease.Image = ((System.Drawing.Image)(resources.GetObject("btnFontSizeDecrease.Image")));
            this.btnFontSizeDecrease.Location = new System.Drawing.Point(237, 13);
            this.btnFontSizeDecrease.Name = "btnFontSizeDecrease";
            this.btnFontSizeDecrease.Size = new System.Drawing.Size(24, 24);
            this.btnFontSizeDecrease.TabIndex = 2;
            this.btnFontSizeDecrease.Text = "-";
            this.btnFontSizeDecrease.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTip.SetToolTip(this.btnFontSizeDecrease, "フォントサイズを小さくします");
            this.btnFontSizeDecrease.UseVisualStyleBackColor = true;
            this.btnFontSizeDecrease.Click += new System.EventHandler(this.btnFontSizeDecrease_Click);
            this.btnFontSizeDecrease.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnFontSizeIncrease_MouseDown);
            this.btnFontSizeDecrease.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnFontSizeIncrease_MouseUp);
            // 
            // btnFontSizeIncrease
            // 
            this.btnFontSizeIncrease.Image = ((System.Drawing.Image)(resources.GetObject("btnFontSizeIncrease.Image")));
            this.btnFontSizeIncrease.Location = new System.Drawing.Point(262, 13);
            this.btnFontSizeIncrease.Name = "btnFontSizeIncrease";
            this.btnFontSizeIncrease.Size = new System.Drawing.Size(24, 24);
            this.btnFontSizeIncrease.TabIndex = 3;
            this.btnFontSizeIncrease.Text = "+";
            this.btnFontSizeIncrease.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTip.SetToolTip(this.btnFontSizeIncrease, "フォントサイズを大きくします");
            this.btnFontSizeIncrease.UseVisualStyleBackColor = true;
            this.btnFontSizeIncrease.Click += new System.EventHandler(this.btnFontSizeIncrease_Click);
            this.btnFontSizeIncrease.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnFontSizeIncrease_MouseDown);
            this.btnFontSizeIncrease.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnFontSizeIncrease_MouseUp);
            // 
            // checkBoxFontUnderline
            // 
            this.checkBoxFontUnderline.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxFontUnderline.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxFontUnderline.Image")));
            this.checkBoxFontUnderline.Location = new System.Drawing.Point(99, 39);
            this.checkBoxFontUnderline.Name = "checkBoxFontUnderline";
            this.checkBoxFontUnderline.Size = new System.Drawing.Size(24, 24);
            this.checkBoxFontUnderline.TabIndex = 7;
            this.toolTip.SetToolTip(this.checkBoxFontUnderline, "下線");
            this.checkBoxFontUnderline.UseVisualStyleBackColor = true;
            this.checkBoxFontUnderline.CheckedChanged += new System.EventHandler(this.checkBoxFontUnderline_CheckedChanged);
            // 
            // checkBoxFontStrike
            // 
            this.checkBoxFontStrike.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxFontStrike.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxFontStrike.Image")));
            this.checkBoxFontStrike.Location = new System.Drawing.Point(129, 39);
            this.checkBoxFontStrike.Name = "checkBoxFontStrike";
            this.checkBoxFontStrike.Size = new System.Drawing.Size(24, 24);
            this.checkBoxFontStrike.TabIndex = 8;
            this.toolTip.SetToolTip(this.checkBoxFontStrike, "取り消し線");
            this.checkBoxFontStrike.UseVisualStyleBackColor = true;
            this.checkBoxFontStrike.CheckedChanged += new System.EventHandler(this.checkBoxFontStrike_CheckedChanged);
            // 
            // checkBoxFontItalic
            // 
            this.checkBoxFontItalic.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxFontItalic.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxFontItalic.Image")));
            this.checkBoxFontItalic.Location = new System.Drawing.Point(69, 39);
            this.checkBoxFontItalic.Name = "checkBoxFontItalic";
            this.checkBoxFontItalic.Size = new System.Drawing.Size(24, 24);
            this.checkBoxFontItalic.TabIndex = 6;
            this.toolTip.SetToolTip(this.checkBoxFontItalic, "斜体");
            this.checkBoxFontItalic.UseVisualStyleBackColor = true;
            this.checkBoxFontItalic.CheckedChanged += new System.EventHandler(this.checkBoxFontItalic_CheckedChanged);
            // 
            // checkBoxFontBold
            // 
            this.checkBoxFontBold.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxFontBold.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxFontBold.Image")));
            this.checkBoxFontBold.Location = new System.Drawing.Point(39, 39);
            this.checkBoxFontBold.Name = "checkBoxFontBold";
            this.checkBoxFontBold.Size = new System.Drawing.Size(24, 24);
            this.checkBoxFontBold.TabIndex = 5;
            this.toolTip.SetToolTip(this.checkBoxFontBold, "太字");
            this.checkBoxFontBold.UseVisualStyleBackColor = true;
            this.checkBoxFontBold.CheckedChanged += new System.EventHandler(this.checkBoxFontBold_CheckedChanged);
            // 
            // checkBoxFontSizeAuto
            // 
            this.checkBoxFontSizeAuto.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxFontSizeAuto.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxFontSizeAuto.Image")));
            this.checkBoxFontSizeAuto.Location = new System.Drawing.Point(9, 39);
            this.checkBoxFontSizeAuto.Name = "checkBoxFontSizeAuto";
            this.checkBoxFontSizeAuto.Size = new System.Drawing.Size(24, 24);
            this.checkBoxFontSizeAuto.TabIndex = 4;
            this.toolTip.SetToolTip(this.checkBoxFontSizeAuto, "フォントサイズをオブジェクトに合わせます");
            this.checkBoxFontSizeAuto.UseVisualStyleBackColor = true;
            this.checkBoxFontSizeAuto.CheckedChanged += new System.EventHandler(this.checkBoxFontSizeAuto_CheckedChanged);
            // 
            // labelFontColor
            // 
            this.labelFontColor.BackColor = System.Drawing.SystemColors.ControlText;
            this.labelFontColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelFontColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelFontColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelFontColor.Location = new System.Drawing.Point(191, 41);
            this.labelFontColor.Name = "labelFontColor";
            this.labelFontColor.Size = new System.Drawing.Size(47, 22);
            this.labelFontColor.TabIndex = 9;
            this.labelFontColor.Text = "                                     ";
            this.toolTip.SetToolTip(this.labelFontColor, "フォントの色");
            this.labelFontColor.Click += new System.EventHandler(this.labelFontColor_Click);
            // 
            // comboBoxFontSize
            // 
            this.comboBoxFontSize.FormattingEnabled = true;
            this.comboBoxFontSize.Location = new System.Drawing.Point(181, 15);
            this.comboBoxFontSize.Name = "comboBoxFontSize";
            this.comboBoxFontSize.Size = new System.Drawing.Size(54, 21);
            this.comboBoxFontSize.TabIndex = 1;
            this.toolTip.SetToolTip(this.comboBoxFontSize, "フォントサイズ");
            this.comboBoxFontSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxFontSize_SelectedIndexChanged);
            this.comboBoxFontSize.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFontSize_SelectionChangeCommitted);
            this.comboBoxFontSize.GotFocus += new System.EventHandler(this.comboBoxFontSize_GotFocus);
            this.comboBoxFontSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxFontSize_KeyDown);
            this.comboBoxFontSize.LostFocus += new System.EventHandler(this.comboBoxFontSize_LostFocus);
            // 
            // comboBoxFontName
            // 
            this.comboBoxFontName.FormattingEnabled = true;
            this.comboBoxFontName.Location = new System.Drawing.Point(9, 15);
            this.comboBoxFontName.Name = "comboBoxFontName";
            this.comboBoxFontName.Size = new System.Drawing.Size(166, 21);
            this.comboBoxFontName.TabIndex = 0;
            this.toolTip.SetToolTip(this.comboBoxFontName, "フォント");
            this.comboBoxFontName.SelectedIndexChanged += new System.EventHandler(this.comboBoxFontName_SelectedIndexChanged);
            this.comboBoxFontName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFontName_SelectionChangeCommitted);
            this.comboBoxFontName.GotFocus += new System.EventHandler(this.comboBoxFontName_GotFocus);
            this.comboBoxFontName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxFontName_KeyDown);
            this.comboBoxFontName.LostFocus += new System.EventHandler(this.comboBoxFontName_LostFocus);
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.radioButtonFontDirectVertical);
            groupBox2.Controls.Add(this.radioButtonFontDirectNormal);
            groupBox2.Location = new System.Drawing.Point(8, 158);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(161, 42);
            groupBox2.TabIndex = 4;
            groupBox2.TabStop = false;
            groupBox2.Text = "文字の方向";
            // 
            // radioButtonFontDirectVertical
            // 
            this.radioButtonFontDirectVertical.AutoCheck = false;
            this.radioButtonFontDirectVertical.AutoSize = true;
            this.radioButtonFontDirectVertical.Location = new System.Drawing.Point(81, 19);
            this.radioButtonFontDirectVertical.Name = "radioButtonFontDirectVertical";
            this.radioButtonFontDirectVertical.Size = new System.Drawing.Size(58, 17);
            this.radioButtonFontDirectVertical.TabIndex = 1;
            this.radioButtonFontDirectVertical.TabStop = true;
            this.radioButtonFontDirectVertical.Text = "縦書き";
            this.toolTip.SetToolTip(this.radioButtonFontDirectVertical, "縦書きに設定します");
            this.radioButtonFontDirectVertical.UseVisualStyleBackColor = true;
            this.radioButtonFontDirectVertical.Click += new System.EventHandler(this.radioButtonFontDirectVertical_Click);
            // 
            // radioButtonFontDirectNormal
            // 
            this.radioButtonFontDirectNormal.AutoCheck = false;
            this.radioButtonFontDirectNormal.AutoSize = true;
            this.radioButtonFontDirectNormal.Location = new System.Drawing.Point(11, 19);
            this.radioButtonFontDirectNormal.Name = "radioButtonFontDirectNormal";
            this.radioButtonFontDirectNormal.Size = new System.Drawing.Size(58, 17);
            this.radioButtonFontDirectNormal.TabIndex = 0;
            this.radioButtonFontDirectNormal.TabStop = true;
            this.radioButtonFontDirectNormal.Text = "横書き";
            this.toolTip.SetToolTip(this.radioButtonFontDirectNormal, "横書きに設定します");
            this.radioButtonFontDirectNormal.UseVisualStyleBackColor = true;
            this.radioButtonFontDirectNormal.Click += new System.EventHandler(this.radioButtonFontDirectNormal_Click);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(16, 375);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(77, 13);
            label3.TabIndex = 12;
            label3.Text = "表示の透明度";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 21);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(43, 13);
            label1.TabIndex = 1;
            label1.Text = "横位置";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 46);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(43, 13);
            label2.TabIndex = 3;
            label2.Text = "縦位置";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(177, 22);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(43, 13);
            label4.TabIndex = 5;
            label4.Text = "行間隔";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(166, 46);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(55, 13);
            label5.TabIndex = 7;
            label5.Text = "文字間隔";
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new System.Drawing.Point(6, 39);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(55, 13);
            label17.TabIndex = 2;
            label17.Text = "端数処理";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(6, 17);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(91, 13);
            label16.TabIndex = 0;
            label16.Text = "小数点以下桁数";
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(38, 375);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(106, 22);
            this.btn_cancel.TabIndex = 22;
            this.btn_cancel.Text = "キャンセル";
            this.toolTip.SetToolTip(this.btn_cancel, "計算式の編集をキャンセルします");
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // chk_edit_formula
            // 
            this.chk_edit_formula.Appearance = System.Windows.Forms.Appearance.Button;
            this.chk_edit_formula.Location = new System.Drawing.Point(6, 19);
            this.chk_edit_formula.Name = "chk_edit_formula";
            this.chk_edit_formula.Size = new System.Drawing.Size(285, 24);
            this.chk_edit_formula.TabIndex = 0;
            this.chk_edit_formula.Text = "計算式の編集";
            this.chk_edit_formula.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.chk_edit_formula, "計算式の編集を開始します");
            this.chk_edit_formula.UseVisualStyleBackColor = true;
            this.chk_edit_formula.CheckedChanged += new System.EventHandler(this.chk_edit_formula_CheckedChanged);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(6, 193);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(126, 22);
            this.btnClear.TabIndex = 2;
            this.btnClear.Text = "数式を削除";
            this.toolTip.SetToolTip(this.btnClear, "入力されている計算式を削除します");
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSettle
            // 
            this.btnSettle.Location = new System.Drawing.Point(167, 375);
            this.btnSettle.Name = "btnSettle";
            this.btnSettle.Size = new System.Drawing.Size(106, 22);
            this.btnSettle.TabIndex = 23;
            this.btnSettle.Text = "確定";
            this.toolTip.SetToolTip(this.btnSettle, "編集した計算式を確定します");
            this.btnSettle.UseVisualStyleBackColor = true;
            this.btnSettle.Click += new System.EventHandler(this.btnSettle_Click);
            // 
            // chk_fix
            // 
            this.chk_fix.Appearance = System.Windows.Forms.Appearance.Button;
            this.chk_fix.Image = ((System.Drawing.Image)(resources.GetObject("chk_fix.Image")));
            this.chk_fix.Location = new System.Drawing.Point(269, 9);
            this.chk_fix.Name = "chk_fix";
            this.chk_fix.Size = new System.Drawing.Size(24, 24);
            this.chk_fix.TabIndex = 2;
            this.toolTip.SetToolTip(this.chk_fix, "オブジェクトを固定します");
            this.chk_fix.UseVisualStyleBackColor = true;
            this.chk_fix.CheckedChanged += new System.EventHandler(this.chk_fix_CheckedChanged);
            // 
            // txt_name
            // 
            this.txt_name.Location = new System.Drawing.Point(17, 11);
            this.txt_name.MaxLength = 16;
            this.txt_name.Name = "txt_name";
            this.txt_name.Size = new System.Drawing.Size(224, 20);
            this.txt_name.TabIndex = 0;
            this.toolTip.SetToolTip(this.txt_name, "オブジェクトの名前を設定します");
            this.txt_name.TextChanged += new System.EventHandler(this.txt_name_TextChanged);
            this.txt_name.GotFocus += new System.EventHandler(this.txt_name_GotFocus);
            this.txt_name.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_name_KeyDown);
            this.txt_name.LostFocus += new System.EventHandler(this.txt_name_LostFocus);
            // 
            // chk_print
            // 
            this.chk_print.Appearance = System.Windows.Forms.Appearance.Button;
            this.chk_print.Image = ((System.Drawing.Image)(resources.GetObject("chk_print.Image")));
            this.chk_print.Location = new System.Drawing.Point(244, 9);
            this.chk_print.Name = "chk_print";
            this.chk_print.Size = new System.Drawing.Size(24, 24);
            this.chk_print.TabIndex = 1;
            this.toolTip.SetToolTip(this.chk_print, "オブジェクトを印刷対象にします");
            this.chk_print.UseVisualStyleBackColor = true;
            this.chk_print.CheckedChanged += new System.EventHandler(this.chk_print_CheckedChanged);
            // 
            // track_clarity
            // 
            this.track_clarity.AutoSize = false;
            this.track_clarity.BackColor = System.Drawing.SystemColors.Control;
            this.track_clarity.Location = new System.Drawing.Point(165, 361);
            this.track_clarity.Maximum = 100;
            this.track_clarity.Name = "track_clarity";
            this.track_clarity.Size = new System.Drawing.Size(132, 41);
            this.track_clarity.TabIndex = 9;
            this.track_clarity.TickFrequency = 10;
            this.track_clarity.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.toolTip.SetToolTip(this.track_clarity, "オブジェクト背景の透明度を設定します");
            this.track_clarity.Scroll += new System.EventHandler(this.track_clarity_Scroll);
            // 
            // num_clarity
            // 
            this.num_clarity.DecimalPlaces = 0;
            this.num_clarity.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num_clarity.Location = new System.Drawing.Point(99, 371);
            this.num_clarity.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.num_clarity.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.num_clarity.Name = "num_clarity";
            this.num_clarity.Size = new System.Drawing.Size(60, 20);
            this.num_clarity.TabIndex = 8;
            this.num_clarity.Text = "0";
            this.toolTip.SetToolTip(this.num_clarity, "オブジェクト背景の透明度を設定します");
            this.num_clarity.UnitString = "px";
            this.num_clarity.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.num_clarity.ValueChanged += new System.EventHandler(this.numericUpDownTransparent_ValueChanged);
            // 
            // btn_rotate_CW
            // 
            this.btn_rotate_CW.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btn_rotate_CW.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btn_rotate_CW.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_rotate_CW.BackgroundImage")));
            this.btn_rotate_CW.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_rotate_CW.Location = new System.Drawing.Point(70, 14);
            this.btn_rotate_CW.Margin = new System.Windows.Forms.Padding(0);
            this.btn_rotate_CW.Name = "btn_rotate_CW";
            this.btn_rotate_CW.Size = new System.Drawing.Size(24, 24);
            this.btn_rotate_CW.TabIndex = 1;
            this.btn_rotate_CW.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip.SetToolTip(this.btn_rotate_CW, "文字オブジェクトを左に90度回転させます");
            this.btn_rotate_CW.UseVisualStyleBackColor = false;
            this.btn_rotate_CW.Click += new System.EventHandler(this.btn_rotate_CW_Click);
            // 
            // btn_rotate_W
            // 
            this.btn_rotate_W.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btn_rotate_W.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_rotate_W.BackgroundImage")));
            this.btn_rotate_W.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_rotate_W.Location = new System.Drawing.Point(95, 14);
            this.btn_rotate_W.Margin = new System.Windows.Forms.Padding(0);
            this.btn_rotate_W.Name = "btn_rotate_W";
            this.btn_rotate_W.Size = new System.Drawing.Size(24, 24);
            this.btn_rotate_W.TabIndex = 2;
            this.btn_rotate_W.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip.SetToolTip(this.btn_rotate_W, "オブジェクトを右に90度回転させます");
            this.btn_rotate_W.UseVisualStyleBackColor = true;
            this.btn_rotate_W.Click += new System.EventHandler(this.btn_rotate_W_Click);
            // 
            // num_curl
            // 
            this.num_curl.DecimalPlaces = 0;
            this.num_curl.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num_curl.Location = new System.Drawing.Point(7, 16);
            this.num_curl.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.num_curl.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.num_curl.Name = "num_curl";
            this.num_curl.Size = new System.Drawing.Size(59, 20);
            this.num_curl.TabIndex = 0;
            this.num_curl.Text = "0";
            this.toolTip.SetToolTip(this.num_curl, "オブジェクトの角度を設定します");
            this.num_curl.UnitString = "px";
            this.num_curl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.num_curl.ValueChanged += new System.EventHandler(this.num_curl_ValueChanged);
            // 
            // rd_v_justify
            // 
            this.rd_v_justify.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_v_justify.AutoCheck = false;
            this.rd_v_justify.Image = ((System.Drawing.Image)(resources.GetObject("rd_v_justify.Image")));
            this.rd_v_justify.Location = new System.Drawing.Point(128, 41);
            this.rd_v_justify.Name = "rd_v_justify";
            this.rd_v_justify.Size = new System.Drawing.Size(24, 24);
            this.rd_v_justify.TabIndex = 8;
            this.rd_v_justify.TabStop = true;
            this.toolTip.SetToolTip(this.rd_v_justify, "均等割り付け");
            this.rd_v_justify.UseVisualStyleBackColor = true;
            this.rd_v_justify.Click += new System.EventHandler(this.rd_v_top_CheckedChanged);
            // 
            // rd_v_center
            // 
            this.rd_v_center.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_v_center.AutoCheck = false;
            this.rd_v_center.Image = ((System.Drawing.Image)(resources.GetObject("rd_v_center.Image")));
            this.rd_v_center.Location = new System.Drawing.Point(78, 41);
            this.rd_v_center.Name = "rd_v_center";
            this.rd_v_center.Size = new System.Drawing.Size(24, 24);
            this.rd_v_center.TabIndex = 6;
            this.rd_v_center.TabStop = true;
            this.toolTip.SetToolTip(this.rd_v_center, "中央揃え");
            this.rd_v_center.UseVisualStyleBackColor = true;
            this.rd_v_center.Click += new System.EventHandler(this.rd_v_top_CheckedChanged);
            // 
            // rd_v_bottom
            // 
            this.rd_v_bottom.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_v_bottom.AutoCheck = false;
            this.rd_v_bottom.Image = ((System.Drawing.Image)(resources.GetObject("rd_v_bottom.Image")));
            this.rd_v_bottom.Location = new System.Drawing.Point(103, 41);
            this.rd_v_bottom.Name = "rd_v_bottom";
            this.rd_v_bottom.Size = new System.Drawing.Size(24, 24);
            this.rd_v_bottom.TabIndex = 7;
            this.rd_v_bottom.TabStop = true;
            this.toolTip.SetToolTip(this.rd_v_bottom, "下詰め");
            this.rd_v_bottom.UseVisualStyleBackColor = true;
            this.rd_v_bottom.Click += new System.EventHandler(this.rd_v_top_CheckedChanged);
            // 
            // rd_v_top
            // 
            this.rd_v_top.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_v_top.AutoCheck = false;
            this.rd_v_top.Image = ((System.Drawing.Image)(resources.GetObject("rd_v_top.Image")));
            this.rd_v_top.Location = new System.Drawing.Point(53, 41);
            this.rd_v_top.Name = "rd_v_top";
            this.rd_v_top.Size = new System.Drawing.Size(24, 24);
            this.rd_v_top.TabIndex = 5;
            this.rd_v_top.TabStop = true;
            this.toolTip.SetToolTip(this.rd_v_top, "上詰め");
            this.rd_v_top.UseVisualStyleBackColor = true;
            this.rd_v_top.Click += new System.EventHandler(this.rd_v_top_CheckedChanged);
            // 
            // numericUpDownLetterDistance
            // 
            this.numericUpDownLetterDistance.DecimalPlaces = 1;
            this.numericUpDownLetterDistance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLetterDistance.Location = new System.Drawing.Point(227, 42);
            this.numericUpDownLetterDistance.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownLetterDistance.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownLetterDistance.Name = "numericUpDownLetterDistance";
            this.numericUpDownLetterDistance.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownLetterDistance.TabIndex = 9;
            this.numericUpDownLetterDistance.Text = "0";
            this.toolTip.SetToolTip(this.numericUpDownLetterDistance, "文字間隔を設定します");
            this.numericUpDownLetterDistance.UnitString = "px";
            this.numericUpDownLetterDistance.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownLetterDistance.ValueChanged += new System.EventHandler(this.numericUpDownLetterDistance_ValueChanged);
            this.numericUpDownLetterDistance.LostFocus += new System.EventHandler(this.numRight_LostFocus);
            // 
            // numericUpDownLineSpace
            // 
            this.numericUpDownLineSpace.DecimalPlaces = 1;
            this.numericUpDownLineSpace.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLineSpace.Location = new System.Drawing.Point(227, 16);
            this.numericUpDownLineSpace.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownLineSpace.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownLineSpace.Name = "numericUpDownLineSpace";
            this.numericUpDownLineSpace.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownLineSpace.TabIndex = 4;
            this.numericUpDownLineSpace.Text = "0";
            this.toolTip.SetToolTip(this.numericUpDownLineSpace, "行間隔を設定します");
            this.numericUpDownLineSpace.UnitString = "px";
            this.numericUpDownLineSpace.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownLineSpace.ValueChanged += new System.EventHandler(this.numericUpDownLineSpace_ValueChanged);
            this.numericUpDownLineSpace.LostFocus += new System.EventHandler(this.numRight_LostFocus);
            // 
            // rd_h_justify
            // 
            this.rd_h_justify.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_h_justify.AutoCheck = false;
            this.rd_h_justify.Image = ((System.Drawing.Image)(resources.GetObject("rd_h_justify.Image")));
            this.rd_h_justify.Location = new System.Drawing.Point(128, 15);
            this.rd_h_justify.Name = "rd_h_justify";
            this.rd_h_justify.Size = new System.Drawing.Size(24, 24);
            this.rd_h_justify.TabIndex = 3;
            this.rd_h_justify.TabStop = true;
            this.toolTip.SetToolTip(this.rd_h_justify, "均等割り付け");
            this.rd_h_justify.UseVisualStyleBackColor = true;
            this.rd_h_justify.Click += new System.EventHandler(this.rd_h_left_CheckedChanged);
            // 
            // rd_h_right
            // 
            this.rd_h_right.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_h_right.AutoCheck = false;
            this.rd_h_right.Image = ((System.Drawing.Image)(resources.GetObject("rd_h_right.Image")));
            this.rd_h_right.Location = new System.Drawing.Point(103, 15);
            this.rd_h_right.Name = "rd_h_right";
            this.rd_h_right.Size = new System.Drawing.Size(24, 24);
            this.rd_h_right.TabIndex = 2;
            this.rd_h_right.TabStop = true;
            this.toolTip.SetToolTip(this.rd_h_right, "右詰め");
            this.rd_h_right.UseVisualStyleBackColor = true;
            this.rd_h_right.Click += new System.EventHandler(this.rd_h_left_CheckedChanged);
            // 
            // rd_h_center
            // 
            this.rd_h_center.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_h_center.AutoCheck = false;
            this.rd_h_center.Image = ((System.Drawing.Image)(resources.GetObject("rd_h_center.Image")));
            this.rd_h_center.Location = new System.Drawing.Point(78, 15);
            this.rd_h_center.Name = "rd_h_center";
            this.rd_h_center.Size = new System.Drawing.Size(24, 24);
            this.rd_h_center.TabIndex = 1;
            this.rd_h_center.TabStop = true;
            this.toolTip.SetToolTip(this.rd_h_center, "中央揃え");
            this.rd_h_center.UseVisualStyleBackColor = true;
            this.rd_h_center.Click += new System.EventHandler(this.rd_h_left_CheckedChanged);
            // 
            // rd_h_left
            // 
            this.rd_h_left.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_h_left.AutoCheck = false;
            this.rd_h_left.Image = ((System.Drawing.Image)(resources.GetObject("rd_h_left.Image")));
            this.rd_h_left.Location = new System.Drawing.Point(53, 15);
            this.rd_h_left.Name = "rd_h_left";
            this.rd_h_left.Size = new System.Drawing.Size(24, 24);
            this.rd_h_left.TabIndex = 0;
            this.rd_h_left.TabStop = true;
            this.toolTip.SetToolTip(this.rd_h_left, "左詰め");
            this.rd_h_left.UseVisualStyleBackColor = true;
            this.rd_h_left.Click += new System.EventHandler(this.rd_h_left_CheckedChanged);
            // 
            // numBottom
            // 
            this.numBottom.DecimalPlaces = 1;
            this.numBottom.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numBottom.Location = new System.Drawing.Point(157, 41);
            this.numBottom.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numBottom.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numBottom.Name = "numBottom";
            this.numBottom.Size = new System.Drawing.Size(50, 20);
            this.numBottom.TabIndex = 3;
            this.numBottom.Text = "0";
            this.toolTip.SetToolTip(this.numBottom, "下側の余白を設定します");
            this.numBottom.UnitString = "px";
            this.numBottom.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numBottom.ValueChanged += new System.EventHandler(this.numBottom_ValueChanged);
            this.numBottom.LostFocus += new System.EventHandler(this.numRight_LostFocus);
            // 
            // numTop
            // 
            this.numTop.DecimalPlaces = 1;
            this.numTop.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTop.Location = new System.Drawing.Point(52, 41);
            this.numTop.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numTop.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numTop.Name = "numTop";
            this.numTop.Size = new System.Drawing.Size(50, 20);
            this.numTop.TabIndex = 2;
            this.numTop.Text = "0";
            this.toolTip.SetToolTip(this.numTop, "上側の余白を設定します");
            this.numTop.UnitString = "px";
            this.numTop.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numTop.ValueChanged += new System.EventHandler(this.numTop_ValueChanged);
            this.numTop.LostFocus += new System.EventHandler(this.numRight_LostFocus);
            // 
            // numRight
            // 
            this.numRight.DecimalPlaces = 1;
            this.numRight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRight.Location = new System.Drawing.Point(157, 15);
            this.numRight.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numRight.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numRight.Name = "numRight";
            this.numRight.Size = new System.Drawing.Size(50, 20);
            this.numRight.TabIndex = 1;
            this.numRight.Text = "0";
            this.toolTip.SetToolTip(this.numRight, "右側の余白を設定します");
            this.numRight.UnitString = "px";
            this.numRight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numRight.ValueChanged += new System.EventHandler(this.numRight_ValueChanged);
            this.numRight.LostFocus += new System.EventHandler(this.numRight_LostFocus);
            // 
            // numLeft
            // 
            this.numLeft.DecimalPlaces = 1;
            this.numLeft.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLeft.Location = new System.Drawing.Point(52, 15);
            this.numLeft.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numLeft.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numLeft.Name = "numLeft";
            this.numLeft.Size = new System.Drawing.Size(50, 20);
            this.numLeft.TabIndex = 0;
            this.numLeft.Text = "0";
            this.toolTip.SetToolTip(this.numLeft, "左側の余白を設定します");
            this.numLeft.UnitString = "px";
            this.numLeft.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numLeft.ValueChanged += new System.EventHandler(this.numLeft_ValueChanged);
            this.numLeft.LostFocus += new System.EventHandler(this.numRight_LostFocus);
            // 
            // cmbCurrency
            // 
            this.cmbCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCurrency.FormattingEnabled = true;
            this.cmbCurrency.Location = new System.Drawing.Point(136, 61);
            this.cmbCurrency.Name = "cmbCurrency";
            this.cmbCurrency.Size = new System.Drawing.Size(152, 21);
            this.cmbCurrency.TabIndex = 5;
            this.toolTip.SetToolTip(this.cmbCurrency, "表示する通貨記号を設定します");
            this.cmbCurrency.SelectedIndexChanged += new System.EventHandler(this.cmbCurrency_SelectedIndexChanged);
            // 
            // chkZeroShow
            // 
            this.chkZeroShow.AutoSize = true;
            this.chkZeroShow.Location = new System.Drawing.Point(8, 116);
            this.chkZeroShow.Name = "chkZeroShow";
            this.chkZeroShow.Size = new System.Drawing.Size(152, 17);
            this.chkZeroShow.TabIndex = 7;
            this.chkZeroShow.Text = "ゼロの場合に非表示にする";
            this.toolTip.SetToolTip(this.chkZeroShow, "数値が0の場合に値を非表示にします");
            this.chkZeroShow.UseVisualStyleBackColor = true;
            this.chkZeroShow.CheckedChanged += new System.EventHandler(this.chkZeroShow_CheckedChanged);
            // 
            // chk1000
            // 
            this.chk1000.AutoSize = true;
            this.chk1000.Location = new System.Drawing.Point(8, 90);
            this.chk1000.Name = "chk1000";
            this.chk1000.Size = new System.Drawing.Size(146, 17);
            this.chk1000.TabIndex = 6;
            this.chk1000.Text = "裄区切り記号を表示する";
            this.toolTip.SetToolTip(this.chk1000, "数値に3桁毎カンマを付けて表示します");
            this.chk1000.UseVisualStyleBackColor = true;
            this.chk1000.CheckedChanged += new System.EventHandler(this.chk1000_CheckedChanged);
            // 
            // chkCurrency
            // 
            this.chkCurrency.AutoSize = true;
            this.chkCurrency.Location = new System.Drawing.Point(8, 64);
            this.chkCurrency.Name = "chkCurrency";
            this.chkCurrency.Size = new System.Drawing.Size(126, 17);
            this.chkCurrency.TabIndex = 4;
            this.chkCurrency.Text = "通貨記号を表示する";
            this.toolTip.SetToolTip(this.chkCurrency, "数値に通貨記号を付けて表示します");
            this.chkCurrency.UseVisualStyleBackColor = true;
            this.chkCurrency.CheckedChanged += new System.EventHandler(this.chkCurrency_CheckedChanged);
            // 
            // cmbRound
            // 
            this.cmbRound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRound.FormattingEnabled = true;
            this.cmbRound.Items.AddRange(new object[] {
            "四捨五入",
            "切り捨て",
            "切り上げ"});
            this.cmbRound.Location = new System.Drawing.Point(136, 37);
            this.cmbRound.Name = "cmbRound";
            this.cmbRound.Size = new System.Drawing.Size(152, 21);
            this.cmbRound.TabIndex = 3;
            this.toolTip.SetToolTip(this.cmbRound, "端数の処理方法を設定します");
            this.cmbRound.SelectedIndexChanged += new System.EventHandler(this.cmbRound_SelectedIndexChanged);
            // 
            // cmbDecimalNum
            // 
            this.cmbDecimalNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDecimalNum.FormattingEnabled = true;
            this.cmbDecimalNum.Items.AddRange(new object[] {
            "0桁",
            "1桁",
            "2桁",
            "3桁",
            "自動"});
            this.cmbDecimalNum.Location = new System.Drawing.Point(136, 13);
            this.cmbDecimalNum.Name = "cmbDecimalNum";
            this.cmbDecimalNum.Size = new System.Drawing.Size(152, 21);
            this.cmbDecimalNum.TabIndex = 1;
            this.toolTip.SetToolTip(this.cmbDecimalNum, "小数点以下の表示桁数を設定します");
            this.cmbDecimalNum.SelectedIndexChanged += new System.EventHandler(this.cmbDecimalNum_SelectedIndexChanged);
            // 
            // checkBoxUseDateFormat
            // 
            this.checkBoxUseDateFormat.AutoSize = true;
            this.checkBoxUseDateFormat.Location = new System.Drawing.Point(8, 17);
            this.checkBoxUseDateFormat.Name = "checkBoxUseDateFormat";
            this.checkBoxUseDateFormat.Size = new System.Drawing.Size(98, 17);
            this.checkBoxUseDateFormat.TabIndex = 0;
            this.checkBoxUseDateFormat.Text = "自動日付入力";
            this.toolTip.SetToolTip(this.checkBoxUseDateFormat, "日付の自動入力を設定します");
            this.checkBoxUseDateFormat.UseVisualStyleBackColor = true;
            this.checkBoxUseDateFormat.CheckedChanged += new System.EventHandler(this.checkBoxUseDateFormat_CheckedChanged);
            // 
            // comboBoxUseDateFormat
            // 
            this.comboBoxUseDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUseDateFormat.FormattingEnabled = true;
            this.comboBoxUseDateFormat.ItemHeight = 13;
            this.comboBoxUseDateFormat.Location = new System.Drawing.Point(136, 15);
            this.comboBoxUseDateFormat.Name = "comboBoxUseDateFormat";
            this.comboBoxUseDateFormat.Size = new System.Drawing.Size(152, 21);
            this.comboBoxUseDateFormat.TabIndex = 1;
            this.toolTip.SetToolTip(this.comboBoxUseDateFormat, "日付のフォーマットを設定します");
            this.comboBoxUseDateFormat.SelectedIndexChanged += new System.EventHandler(this.comboBoxUseDateFormat_SelectedIndexChanged);
            this.comboBoxUseDateFormat.SelectionChangeCommitted += new System.EventHandler(this.comboBoxField_SelectionChangeCommitted);
            // 
            // rd_num_half
            // 
            this.rd_num_half.AutoSize = true;
            this.rd_num_half.Location = new System.Drawing.Point(169, 88);
            this.rd_num_half.Name = "rd_num_half";
            this.rd_num_half.Size = new System.Drawing.Size(82, 17);
            this.rd_num_half.TabIndex = 5;
            this.rd_num_half.Text = "半角に変換";
            this.toolTip.SetToolTip(this.rd_num_half, "数字をすべて半角にします");
            this.rd_num_half.UseVisualStyleBackColor = true;
            this.rd_num_half.CheckedChanged += new System.EventHandler(this.rd_num_full_CheckedChanged);
            // 
            // rd_num_full
            // 
            this.rd_num_full.AutoSize = true;
            this.rd_num_full.Location = new System.Drawing.Point(40, 88);
            this.rd_num_full.Name = "rd_num_full";
            this.rd_num_full.Size = new System.Drawing.Size(82, 17);
            this.rd_num_full.TabIndex = 4;
            this.rd_num_full.Text = "全角に変換";
            this.toolTip.SetToolTip(this.rd_num_full, "数字をすべて全角にします");
            this.rd_num_full.UseVisualStyleBackColor = true;
            this.rd_num_full.CheckedChanged += new System.EventHandler(this.rd_num_full_CheckedChanged);
            // 
            // checkBoxLinkTable
            // 
            this.checkBoxLinkTable.AutoSize = true;
            this.checkBoxLinkTable.Location = new System.Drawing.Point(8, 19);
            this.checkBoxLinkTable.Name = "checkBoxLinkTable";
            this.checkBoxLinkTable.Size = new System.Drawing.Size(98, 17);
            this.checkBoxLinkTable.TabIndex = 0;
            this.checkBoxLinkTable.Text = "表データとリンク";
            this.checkBoxLinkTable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.checkBoxLinkTable, "表データの列を関連付けます");
            this.checkBoxLinkTable.UseVisualStyleBackColor = true;
            this.checkBoxLinkTable.CheckedChanged += new System.EventHandler(this.checkBoxLinkTable_CheckedChanged);
            // 
            // chk_Half_Fulll_Num
            // 
            this.chk_Half_Fulll_Num.AutoSize = true;
            this.chk_Half_Fulll_Num.Location = new System.Drawing.Point(8, 65);
            this.chk_Half_Fulll_Num.Name = "chk_Half_Fulll_Num";
            this.chk_Half_Fulll_Num.Size = new System.Drawing.Size(165, 17);
            this.chk_Half_Fulll_Num.TabIndex = 3;
            this.chk_Half_Fulll_Num.Text = "数字の全角/半角変換を行う";
            this.chk_Half_Fulll_Num.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.chk_Half_Fulll_Num, "関連付けたデータの数字を変換します");
            this.chk_Half_Fulll_Num.UseVisualStyleBackColor = true;
            this.chk_Half_Fulll_Num.CheckedChanged += new System.EventHandler(this.chk_Half_Fulll_Num_CheckedChanged);
            // 
            // comboBoxField
            // 
            this.comboBoxField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxField.Enabled = false;
            this.comboBoxField.FormattingEnabled = true;
            this.comboBoxField.ItemHeight = 13;
            this.comboBoxField.Location = new System.Drawing.Point(136, 16);
            this.comboBoxField.Name = "comboBoxField";
            this.comboBoxField.Size = new System.Drawing.Size(152, 21);
            this.comboBoxField.TabIndex = 1;
            this.toolTip.SetToolTip(this.comboBoxField, "関連付ける列を選択します");
            this.comboBoxField.SelectedIndexChanged += new System.EventHandler(this.comboBoxField_SelectedIndexChanged);
            this.comboBoxField.SelectionChangeCommitted += new System.EventHandler(this.comboBoxField_SelectionChangeCommitted);
            // 
            // chk_trim
            // 
            this.chk_trim.AutoSize = true;
            this.chk_trim.Location = new System.Drawing.Point(8, 42);
            this.chk_trim.Name = "chk_trim";
            this.chk_trim.Size = new System.Drawing.Size(161, 17);
            this.chk_trim.TabIndex = 2;
            this.chk_trim.Text = "文頭・文末のスペースを削除";
            this.chk_trim.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.chk_trim, "関連付けたデータのスペースを削除します");
            this.chk_trim.UseVisualStyleBackColor = true;
            this.chk_trim.CheckedChanged += new System.EventHandler(this.chk_trim_CheckedChanged);
            // 
            // checkBoxNoBackground
            // 
            this.checkBoxNoBackground.AutoSize = true;
            this.checkBoxNoBackground.Location = new System.Drawing.Point(14, 382);
            this.checkBoxNoBackground.Name = "checkBoxNoBackground";
            this.checkBoxNoBackground.Size = new System.Drawing.Size(225, 17);
            this.checkBoxNoBackground.TabIndex = 4;
            this.checkBoxNoBackground.Text = "印刷時に文字オブジェクト下の背景を消去";
            this.toolTip.SetToolTip(this.checkBoxNoBackground, "文字オブジェクト下の背景を白色で塗りつぶして出力します\r\n（背景画像付き印刷時のみ有効となります）");
            this.checkBoxNoBackground.UseVisualStyleBackColor = true;
            this.checkBoxNoBackground.CheckedChanged += new System.EventHandler(this.checkBoxNoBackground_CheckedChanged);
            // 
            // checkBoxNoWrap
            // 
            this.checkBoxNoWrap.AutoSize = true;
            this.checkBoxNoWrap.Location = new System.Drawing.Point(14, 358);
            this.checkBoxNoWrap.Name = "checkBoxNoWrap";
            this.checkBoxNoWrap.Size = new System.Drawing.Size(158, 17);
            this.checkBoxNoWrap.TabIndex = 3;
            this.checkBoxNoWrap.Text = "テキストを自動で改行しない";
            this.toolTip.SetToolTip(this.checkBoxNoWrap, "常に入力テキストを１行で表示させます");
            this.checkBoxNoWrap.UseVisualStyleBackColor = true;
            this.checkBoxNoWrap.CheckedChanged += new System.EventHandler(this.checkBoxNoWrap_CheckedChanged);
            // 
            // checkBoxUseDateFormatStyle
            // 
            this.checkBoxUseDateFormatStyle.AutoSize = true;
            this.checkBoxUseDateFormatStyle.Location = new System.Drawing.Point(22, 40);
            this.checkBoxUseDateFormatStyle.Name = "checkBoxUseDateFormatStyle";
            this.checkBoxUseDateFormatStyle.Size = new System.Drawing.Size(107, 17);
            this.checkBoxUseDateFormatStyle.TabIndex = 2;
            this.checkBoxUseDateFormatStyle.Text = "表示形式を定義";
            this.toolTip.SetToolTip(this.checkBoxUseDateFormatStyle, "日付の自動入力を設定します");
            this.checkBoxUseDateFormatStyle.UseVisualStyleBackColor = true;
            this.checkBoxUseDateFormatStyle.CheckedChanged += new System.EventHandler(this.checkBoxUseDateFormatStyle_CheckedChanged);
            // 
            // checkBoxShiftDate
            // 
            this.checkBoxShiftDate.AutoSize = true;
            this.checkBoxShiftDate.Location = new System.Drawing.Point(22, 62);
            this.checkBoxShiftDate.Name = "checkBoxShiftDate";
            this.checkBoxShiftDate.Size = new System.Drawing.Size(128, 17);
            this.checkBoxShiftDate.TabIndex = 4;
            this.checkBoxShiftDate.Text = "表示日付をシフトする";
            this.toolTip.SetToolTip(this.checkBoxShiftDate, "日付の自動入力を設定します");
            this.checkBoxShiftDate.UseVisualStyleBackColor = true;
            this.checkBoxShiftDate.CheckedChanged += new System.EventHandler(this.checkBoxShiftDate_CheckedChanged);
            // 
            // tabPage_Formula
            // 
            this.tabPage_Formula.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage_Formula.Controls.Add(this.btn_cancel);
            this.tabPage_Formula.Controls.Add(this.groupBox8);
            this.tabPage_Formula.Controls.Add(this.btnSettle);
            this.tabPage_Formula.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Formula.Name = "tabPage_Formula";
            this.tabPage_Formula.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Formula.Size = new System.Drawing.Size(304, 404);
            this.tabPage_Formula.TabIndex = 1;
            this.tabPage_Formula.Text = "計算式";
            this.tabPage_Formula.Click += new System.EventHandler(this.tabPage_Formula_Click);
            this.tabPage_Formula.Enter += new System.EventHandler(this.tabPage_1_Enter);
            this.tabPage_Formula.Leave += new System.EventHandler(this.tabPage_1_Leave);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.chk_edit_formula);
            this.groupBox8.Controls.Add(this.txtFormula);
            this.groupBox8.Controls.Add(this.lstRectObject);
            this.groupBox8.Controls.Add(this.btnNumPoint);
            this.groupBox8.Controls.Add(this.btnNum0);
            this.groupBox8.Controls.Add(this.btnBack);
            this.groupBox8.Controls.Add(this.btnNum3);
            this.groupBox8.Controls.Add(this.btnNum2);
            this.groupBox8.Controls.Add(this.btnNum1);
            this.groupBox8.Controls.Add(this.btnRightBraket);
            this.groupBox8.Controls.Add(this.btnNum6);
            this.groupBox8.Controls.Add(this.btnNum5);
            this.groupBox8.Controls.Add(this.btnNum4);
            this.groupBox8.Controls.Add(this.btnLeftBraket);
            this.groupBox8.Controls.Add(this.btnPlus);
            this.groupBox8.Controls.Add(this.btnNum9);
            this.groupBox8.Controls.Add(this.btnMinus);
            this.groupBox8.Controls.Add(this.btnNum8);
            this.groupBox8.Controls.Add(this.btnMultiply);
            this.groupBox8.Controls.Add(this.btnNum7);
            this.groupBox8.Controls.Add(this.btnDivide);
            this.groupBox8.Controls.Add(this.btnStrSum);
            this.groupBox8.Controls.Add(this.btnClear);
            this.groupBox8.Location = new System.Drawing.Point(4, 6);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(296, 363);
            this.groupBox8.TabIndex = 0;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "計算式入力";
            // 
            // txtFormula
            // 
            this.txtFormula.Location = new System.Drawing.Point(6, 49);
            this.txtFormula.Multiline = true;
            this.txtFormula.Name = "txtFormula";
            this.txtFormula.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFormula.Size = new System.Drawing.Size(285, 133);
            this.txtFormula.TabIndex = 1;
            this.txtFormula.TextChanged += new System.EventHandler(this.txtFormula_TextChanged);
            this.txtFormula.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFormula_KeyDown);
            // 
            // lstRectObject
            // 
            this.lstRectObject.FormattingEnabled = true;
            this.lstRectObject.Location = new System.Drawing.Point(138, 193);
            this.lstRectObject.Name = "lstRectObject";
            this.lstRectObject.Size = new System.Drawing.Size(153, 160);
            this.lstRectObject.TabIndex = 22;
            this.lstRectObject.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstRectObject_MouseDoubleClick);
            // 
            // btnNumPoint
            // 
            this.btnNumPoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNumPoint.Location = new System.Drawing.Point(70, 329);
            this.btnNumPoint.Name = "btnNumPoint";
            this.btnNumPoint.Size = new System.Drawing.Size(28, 23);
            this.btnNumPoint.TabIndex = 19;
            this.btnNumPoint.Text = ".";
            this.btnNumPoint.UseVisualStyleBackColor = true;
            this.btnNumPoint.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnNum0
            // 
            this.btnNum0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum0.Location = new System.Drawing.Point(6, 329);
            this.btnNum0.Name = "btnNum0";
            this.btnNum0.Size = new System.Drawing.Size(60, 23);
            this.btnNum0.TabIndex = 20;
            this.btnNum0.Text = "０";
            this.btnNum0.UseVisualStyleBackColor = true;
            this.btnNum0.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnBack
            // 
            this.btnBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBack.Location = new System.Drawing.Point(102, 221);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(28, 23);
            this.btnBack.TabIndex = 21;
            this.btnBack.Text = "BS";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNum3
            // 
            this.btnNum3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum3.Location = new System.Drawing.Point(70, 302);
            this.btnNum3.Name = "btnNum3";
            this.btnNum3.Size = new System.Drawing.Size(28, 23);
            this.btnNum3.TabIndex = 18;
            this.btnNum3.Text = "３";
            this.btnNum3.UseVisualStyleBackColor = true;
            this.btnNum3.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnNum2
            // 
            this.btnNum2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum2.Location = new System.Drawing.Point(38, 302);
            this.btnNum2.Name = "btnNum2";
            this.btnNum2.Size = new System.Drawing.Size(28, 23);
            this.btnNum2.TabIndex = 17;
            this.btnNum2.Text = "２";
            this.btnNum2.UseVisualStyleBackColor = true;
            this.btnNum2.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnNum1
            // 
            this.btnNum1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum1.Location = new System.Drawing.Point(6, 302);
            this.btnNum1.Name = "btnNum1";
            this.btnNum1.Size = new System.Drawing.Size(28, 23);
            this.btnNum1.TabIndex = 16;
            this.btnNum1.Text = "１";
            this.btnNum1.UseVisualStyleBackColor = true;
            this.btnNum1.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnRightBraket
            // 
            this.btnRightBraket.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRightBraket.Location = new System.Drawing.Point(38, 221);
            this.btnRightBraket.Name = "btnRightBraket";
            this.btnRightBraket.Size = new System.Drawing.Size(28, 23);
            this.btnRightBraket.TabIndex = 5;
            this.btnRightBraket.Text = "）";
            this.btnRightBraket.UseVisualStyleBackColor = true;
            this.btnRightBraket.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnNum6
            // 
            this.btnNum6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum6.Location = new System.Drawing.Point(70, 275);
            this.btnNum6.Name = "btnNum6";
            this.btnNum6.Size = new System.Drawing.Size(28, 23);
            this.btnNum6.TabIndex = 15;
            this.btnNum6.Text = "６";
            this.btnNum6.UseVisualStyleBackColor = true;
            this.btnNum6.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnNum5
            // 
            this.btnNum5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum5.Location = new System.Drawing.Point(38, 275);
            this.btnNum5.Name = "btnNum5";
            this.btnNum5.Size = new System.Drawing.Size(28, 23);
            this.btnNum5.TabIndex = 14;
            this.btnNum5.Text = "５";
            this.btnNum5.UseVisualStyleBackColor = true;
            this.btnNum5.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnNum4
            // 
            this.btnNum4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum4.Location = new System.Drawing.Point(6, 275);
            this.btnNum4.Name = "btnNum4";
            this.btnNum4.Size = new System.Drawing.Size(28, 23);
            this.btnNum4.TabIndex = 13;
            this.btnNum4.Text = "４";
            this.btnNum4.UseVisualStyleBackColor = true;
            this.btnNum4.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnLeftBraket
            // 
            this.btnLeftBraket.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLeftBraket.Location = new System.Drawing.Point(6, 221);
            this.btnLeftBraket.Name = "btnLeftBraket";
            this.btnLeftBraket.Size = new System.Drawing.Size(28, 23);
            this.btnLeftBraket.TabIndex = 4;
            this.btnLeftBraket.Text = "（";
            this.btnLeftBraket.UseVisualStyleBackColor = true;
            this.btnLeftBraket.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnPlus
            // 
            this.btnPlus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPlus.Location = new System.Drawing.Point(102, 329);
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.Size = new System.Drawing.Size(28, 23);
            this.btnPlus.TabIndex = 7;
            this.btnPlus.Text = "＋";
            this.btnPlus.UseVisualStyleBackColor = true;
            this.btnPlus.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnNum9
            // 
            this.btnNum9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum9.Location = new System.Drawing.Point(70, 248);
            this.btnNum9.Name = "btnNum9";
            this.btnNum9.Size = new System.Drawing.Size(28, 23);
            this.btnNum9.TabIndex = 12;
            this.btnNum9.Text = "９";
            this.btnNum9.UseVisualStyleBackColor = true;
            this.btnNum9.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnMinus
            // 
            this.btnMinus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMinus.Location = new System.Drawing.Point(102, 302);
            this.btnMinus.Name = "btnMinus";
            this.btnMinus.Size = new System.Drawing.Size(28, 23);
            this.btnMinus.TabIndex = 8;
            this.btnMinus.Text = "－";
            this.btnMinus.UseVisualStyleBackColor = true;
            this.btnMinus.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnNum8
            // 
            this.btnNum8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum8.Location = new System.Drawing.Point(38, 248);
            this.btnNum8.Name = "btnNum8";
            this.btnNum8.Size = new System.Drawing.Size(28, 23);
            this.btnNum8.TabIndex = 11;
            this.btnNum8.Text = "８";
            this.btnNum8.UseVisualStyleBackColor = true;
            this.btnNum8.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnMultiply
            // 
            this.btnMultiply.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMultiply.Location = new System.Drawing.Point(102, 275);
            this.btnMultiply.Name = "btnMultiply";
            this.btnMultiply.Size = new System.Drawing.Size(28, 23);
            this.btnMultiply.TabIndex = 9;
            this.btnMultiply.Text = "×";
            this.btnMultiply.UseVisualStyleBackColor = true;
            this.btnMultiply.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnNum7
            // 
            this.btnNum7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum7.Location = new System.Drawing.Point(6, 248);
            this.btnNum7.Name = "btnNum7";
            this.btnNum7.Size = new System.Drawing.Size(28, 23);
            this.btnNum7.TabIndex = 10;
            this.btnNum7.Text = "７";
            this.btnNum7.UseVisualStyleBackColor = true;
            this.btnNum7.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnDivide
            // 
            this.btnDivide.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDivide.Location = new System.Drawing.Point(102, 248);
            this.btnDivide.Name = "btnDivide";
            this.btnDivide.Size = new System.Drawing.Size(28, 23);
            this.btnDivide.TabIndex = 6;
            this.btnDivide.Text = "÷";
            this.btnDivide.UseVisualStyleBackColor = true;
            this.btnDivide.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // btnStrSum
            // 
            this.btnStrSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStrSum.Location = new System.Drawing.Point(70, 221);
            this.btnStrSum.Name = "btnStrSum";
            this.btnStrSum.Size = new System.Drawing.Size(28, 23);
            this.btnStrSum.TabIndex = 6;
            this.btnStrSum.Text = "＆";
            this.btnStrSum.UseVisualStyleBackColor = true;
            this.btnStrSum.Click += new System.EventHandler(this.btnMultiply_Click);
            // 
            // tabPage_1
            // 
            this.tabPage_1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage_1.Controls.Add(this.chk_fix);
            this.tabPage_1.Controls.Add(this.txt_name);
            this.tabPage_1.Controls.Add(this.chk_print);
            this.tabPage_1.Controls.Add(this.track_clarity);
            this.tabPage_1.Controls.Add(this.num_clarity);
            this.tabPage_1.Controls.Add(this.groupBox3);
            this.tabPage_1.Controls.Add(this.groupBox10);
            this.tabPage_1.Controls.Add(this.groupBox5);
            this.tabPage_1.Controls.Add(label3);
            this.tabPage_1.Controls.Add(groupBox2);
            this.tabPage_1.Controls.Add(groupBox1);
            this.tabPage_1.Location = new System.Drawing.Point(4, 22);
            this.tabPage_1.Name = "tabPage_1";
            this.tabPage_1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_1.Size = new System.Drawing.Size(304, 404);
            this.tabPage_1.TabIndex = 0;
            this.tabPage_1.Text = "文字1";
            this.tabPage_1.Enter += new System.EventHandler(this.tabPage_1_Enter);
            this.tabPage_1.Leave += new System.EventHandler(this.tabPage_1_Leave);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btn_rotate_CW);
            this.groupBox3.Controls.Add(this.btn_rotate_W);
            this.groupBox3.Controls.Add(this.num_curl);
            this.groupBox3.Location = new System.Drawing.Point(175, 158);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(122, 42);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "角度";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.rd_v_justify);
            this.groupBox10.Controls.Add(this.rd_v_center);
            this.groupBox10.Controls.Add(this.rd_v_bottom);
            this.groupBox10.Controls.Add(this.rd_v_top);
            this.groupBox10.Controls.Add(this.numericUpDownLetterDistance);
            this.groupBox10.Controls.Add(this.numericUpDownLineSpace);
            this.groupBox10.Controls.Add(label4);
            this.groupBox10.Controls.Add(label2);
            this.groupBox10.Controls.Add(this.rd_h_justify);
            this.groupBox10.Controls.Add(this.rd_h_right);
            this.groupBox10.Controls.Add(this.rd_h_center);
            this.groupBox10.Controls.Add(this.rd_h_left);
            this.groupBox10.Controls.Add(label1);
            this.groupBox10.Controls.Add(label5);
            this.groupBox10.Location = new System.Drawing.Point(8, 206);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(289, 74);
            this.groupBox10.TabIndex = 6;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "整列";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.numBottom);
            this.groupBox5.Controls.Add(this.numTop);
            this.groupBox5.Controls.Add(this.numRight);
            this.groupBox5.Controls.Add(this.numLeft);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Location = new System.Drawing.Point(8, 286);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(289, 69);
            this.groupBox5.TabIndex = 7;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "余白設定";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(111, 45);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(43, 13);
            this.label14.TabIndex = 6;
            this.label14.Text = "下余白";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 45);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(43, 13);
            this.label13.TabIndex = 4;
            this.label13.Text = "上余白";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(111, 19);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(43, 13);
            this.label12.TabIndex = 2;
            this.label12.Text = "右余白";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 19);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(43, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "左余白";
            // 
            // tabRectPrp
            // 
            this.tabRectPrp.Controls.Add(this.tabPage_1);
            this.tabRectPrp.Controls.Add(this.tabPage_2);
            this.tabRectPrp.Controls.Add(this.tabPage_Formula);
            this.tabRectPrp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabRectPrp.Location = new System.Drawing.Point(0, 0);
            this.tabRectPrp.Name = "tabRectPrp";
            this.tabRectPrp.SelectedIndex = 0;
            this.tabRectPrp.Size = new System.Drawing.Size(312, 430);
            this.tabRectPrp.TabIndex = 0;
            // 
            // tabPage_2
            // 
            this.tabPage_2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage_2.Controls.Add(this.groupBox9);
            this.tabPage_2.Controls.Add(this.groupBox11);
            this.tabPage_2.Controls.Add(this.groupBox4);
            this.tabPage_2.Controls.Add(this.checkBoxNoBackground);
            this.tabPage_2.Controls.Add(this.checkBoxNoWrap);
            this.tabPage_2.Location = new System.Drawing.Point(4, 22);
            this.tabPage_2.Name = "tabPage_2";
            this.tabPage_2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_2.Size = new System.Drawing.Size(304, 404);
            this.tabPage_2.TabIndex = 3;
            this.tabPage_2.Text = "文字2";
            this.tabPage_2.Enter += new System.EventHandler(this.tabPage_1_Enter);
            this.tabPage_2.Leave += new System.EventHandler(this.tabPage_1_Leave);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.cmbCurrency);
            this.groupBox9.Controls.Add(this.chkZeroShow);
            this.groupBox9.Controls.Add(this.chk1000);
            this.groupBox9.Controls.Add(this.chkCurrency);
            this.groupBox9.Controls.Add(this.cmbRound);
            this.groupBox9.Controls.Add(label17);
            this.groupBox9.Controls.Add(this.cmbDecimalNum);
            this.groupBox9.Controls.Add(label16);
            this.groupBox9.Location = new System.Drawing.Point(6, 211);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(294, 141);
            this.groupBox9.TabIndex = 2;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "フォーマット";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.label7);
            this.groupBox11.Controls.Add(this.numericUpDownShiftDate);
            this.groupBox11.Controls.Add(this.txtUseDateFormatStyle);
            this.groupBox11.Controls.Add(this.checkBoxShiftDate);
            this.groupBox11.Controls.Add(this.checkBoxUseDateFormatStyle);
            this.groupBox11.Controls.Add(this.comboBoxUseDateFormat);
            this.groupBox11.Controls.Add(this.checkBoxUseDateFormat);
            this.groupBox11.Location = new System.Drawing.Point(6, 123);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(294, 84);
            this.groupBox11.TabIndex = 1;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "自動日付入力";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(224, 64);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(19, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "日";
            // 
            // numericUpDownShiftDate
            // 
            this.numericUpDownShiftDate.DecimalPlaces = 0;
            this.numericUpDownShiftDate.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownShiftDate.Location = new System.Drawing.Point(169, 61);
            this.numericUpDownShiftDate.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownShiftDate.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.numericUpDownShiftDate.Name = "numericUpDownShiftDate";
            this.numericUpDownShiftDate.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownShiftDate.TabIndex = 5;
            this.numericUpDownShiftDate.Text = "0";
            this.numericUpDownShiftDate.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownShiftDate.ValueChanged += new System.EventHandler(this.numericUpDownShiftDate_ValueChanged);
            // 
            // txtUseDateFormatStyle
            // 
            this.txtUseDateFormatStyle.Location = new System.Drawing.Point(136, 39);
            this.txtUseDateFormatStyle.Name = "txtUseDateFormatStyle";
            this.txtUseDateFormatStyle.Size = new System.Drawing.Size(152, 20);
            this.txtUseDateFormatStyle.TabIndex = 3;
            this.txtUseDateFormatStyle.TextChanged += new System.EventHandler(this.txtUseDateFormatStyle_TextChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rd_num_half);
            this.groupBox4.Controls.Add(this.rd_num_full);
            this.groupBox4.Controls.Add(this.chk_Half_Fulll_Num);
            this.groupBox4.Controls.Add(this.comboBoxField);
            this.groupBox4.Controls.Add(this.chk_trim);
            this.groupBox4.Controls.Add(this.checkBoxLinkTable);
            this.groupBox4.Location = new System.Drawing.Point(6, 6);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(294, 111);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "表データリンク";
            // 
            // tmTickValue
            // 
            this.tmTickValue.Tick += new System.EventHandler(this.tmTickValue_Tick);
            // 
            // ItiPrpRect
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(312, 430);
            this.Controls.Add(this.tabRectPrp);
            this.Name = "ItiPrpRect";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "文字";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLimitMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLimitMin)).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.track_clarity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_clarity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_curl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLetterDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLeft)).EndInit();
            this.tabPage_Formula.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.tabPage_1.ResumeLayout(false);
            this.tabPage_1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabRectPrp.ResumeLayout(false);
            this.tabPage_2.ResumeLayout(false);
            this.tabPage_2.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownShiftDate)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

using Seltelix.Extension;
using Seltelix.Objects;
using Seltelix.Basic;
using Seltelix.Script;
using Seltelix.Design;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Seltelix.PropSheet
{
    partial class ItiPrpRect : Form, InterfaceObjectProperty
    {
        private IContainer components;
        private TabPage tabPage_Formula;
        private GroupBox groupBox8;
        private Button btnSettle;
        private TextBoxEx txtFormula;
        private ListBox lstRectObject;
        private Button btnNumPoint;
        private Button btnNum0;
        private Button btnBack;
        private Button btnNum3;
        private Button btnNum2;
        private Button btnNum1;
        private Button btnRightBraket;
        private Button btnNum6;
        private Button btnNum5;
        private Button btnNum4;
        private Button btnLeftBraket;
        private Button btnPlus;
        private Button btnNum9;
        private Button btnMinus;
        private Button btnNum8;
        private Button btnMultiply;
        private Button btnNum7;
        private Button btnStrSum;
        private Button btnClear;
        private TabPage tabPage_1;
        private GroupBox groupBox10;
        private NumericUpDownEx numericUpDownLetterDistance;
        private NumericUpDownEx numericUpDownLineSpace;
        private GroupBox groupBox5;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label10;
        private NumericUpDownEx numBottom;
        private NumericUpDownEx numTop;
        private NumericUpDownEx numRight;
        private NumericUpDownEx numLeft;
        private RadioButton radioButtonFontDirectVertical;
        private RadioButton radioButtonFontDirectNormal;
        private Button btnFontSizeDecrease;
        private Button btnFontSizeIncrease;
        private CheckBox checkBoxFontUnderline;
        private CheckBox checkBoxFontStrike;
        private CheckBox checkBoxFontItalic;
        private CheckBox checkBoxFontBold;
        private CheckBox checkBoxFontSizeAuto;
        private Label labelFontColor;
        private ComboBox comboBoxFontSize;
        private ComboBox comboBoxFontName;
        private TabControl tabRectPrp;
        private TabPage tabPage_2;
        private Label label6;
        private GroupBox groupBox3;
        private NumericUpDownEx num_curl;
        private Button btn_rotate_W;
        private Button btn_rotate_CW;
        private RadioButton rd_h_left;
        private RadioButton rd_h_right;
        private RadioButton rd_h_center;
        private RadioButton rd_h_justify;
        private RadioButton rd_v_justify;
        private RadioButton rd_v_bottom;
        private RadioButton rd_v_center;
        private RadioButton rd_v_top;
        private NumericUpDownEx num_clarity;
        private TrackBar track_clarity;
        private CheckBox checkBoxLinkTable;
        private CheckBox checkBoxUseDateFormat;
        private CheckBox checkBoxNoBackground;
        private CheckBox checkBoxNoWrap;
        private ComboBox comboBoxUseDateFormat;
        private ComboBox comboBoxField;
        private CheckBox chk_trim;
        private CheckBox chk_Half_Fulll_Num;
        private GroupBox groupBox4;
        private RadioButton rd_num_full;
        private RadioButton rd_num_half;
        private GroupBox groupBox11;
        private GroupBox groupBox9;
        private ComboBox cmbCurrency;
        private CheckBox chkZeroShow;
        private CheckBox chk1000;
        private CheckBox chkCurrency;
        private ComboBox cmbRound;
        private ComboBox cmbDecimalNum;
        private CheckBox chk_edit_formula;
        private Button btn_cancel;
        private CheckBox chk_fix;
        private TextBoxEx txt_name;
        private CheckBox chk_print;
        private Timer tmTickValue;
        private ToolTip toolTip;
        private Button btnDivide;
        private TextBox txtUseDateFormatStyle;
        private CheckBox checkBoxShiftDate;
        private CheckBox checkBoxUseDateFormatStyle;
        private NumericUpDown numericUpDownShiftDate;
        private Label label7;
        private NumericUpDownEx numericUpDownLimitMax;
        private NumericUpDownEx numericUpDownLimitMin;
        private Label label24;
        private Label label23;
        private CheckBox checkBoxFontSizeAutoLimit;

        public List<ItiRect> m_itiListRect;
        private bool bIsUserMouseClick;
        private float fIncrement;
        private string strTxtName;
        private string strFontName;
        private bool bIsChanged;

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}

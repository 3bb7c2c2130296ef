/*
 * Models a text rectangle whose shown text comes from one of four sources, which TextMode picks in
 * priority order: a formula result, a linked table field, the current date, or the typed runs.
 * Most text and font setters call Refresh, which recomputes m_strText and refits the automatic
 * font size. When the rectangle belongs to the active page, Refresh also writes the rectangle's
 * caption, names and formula into row Index-1 of the formula sheet. The unrotated Size and the
 * rotated bounding Region are kept in step through SetBounds, and FitFontSize measures with
 * ItiObjectView.MeasureText so the fitted size matches drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace Seltelix.Objects
{
    /// <summary>
    /// 矩形 (文字のオブジェクト)
    /// </summary>
    [Serializable]
    public class ItiRect : ItiDrawObject
    {
        /// <summary>
        /// 数式シートで数式を置く列
        /// </summary>
        public const int FORMULA_COLUMN = 0;

        /// <summary>
        /// 数式シートで表示文字 (キャプション) を置く列
        /// </summary>
        public const int CAPTION_COLUMN = 500;

        /// <summary>
        /// 日付の書式の一覧
        /// </summary>
        public static List<string> ListDateTimeFormat = new List<string>();

        /// <summary>
        /// 和暦の年 (元号 2 文字 + 引用符で囲んだ年)。Substring(2) は年だけの書式。
        /// </summary>
        public static string SpecialYear = "  ";

        #region Member Variables
        /// <summary>
        /// One-based row in the formula sheet (row Index-1); values below 1 keep the rectangle out
        /// of the sheet.
        /// </summary>
        public int m_nIndex;
        public string m_strNumerical = "";
        /// <summary>
        /// Set by Formula: false when the formula contains '&amp;' anywhere other than a trailing
        /// &amp;''.
        /// </summary>
        public bool m_bIsNumber = true;
        public bool m_bNoBackInPrint;
        /// <summary>
        /// Transparency in percent; 100, the starting value, draws no background.
        /// </summary>
        public short m_nTransparent = 100;
        public Color m_colorBack = Color.White;
        public ItiCurrencySign m_enumCurrencyIdx = ItiCurrencySign.None;
        public ItiNumPoint m_enumNumPoint = ItiNumPoint.Auto;
        public ItiRoundMethod m_enumRound = ItiRoundMethod.HalfUp;
        public bool m_bUseComma;
        public bool m_bHideZero;
        /// <summary>
        /// Set by ItiLabelTable.AssignCellLabel and written into the sheet as an extra name.
        /// </summary>
        public string m_TableCellLabel = "";
        public FontStyle fontStyle = FontStyle.Regular;

        /// <summary>
        /// 入力された文字 (フォントごとの並び)
        /// </summary>
        public List<ItiTextRun> m_listRuns = new List<ItiTextRun>();

        /// <summary>
        /// 所属するラベル表
        /// </summary>
        public ItiLabelTable m_itiLabelTable;

        private string m_strText = "";
        private string m_strTextFormat = "";
        private string m_strFormula = "";
        private string m_strFormulaText = "";
        /// <summary>
        /// The formula text that belonged to the last formula accepted without error, restored when
        /// a new formula fails.
        /// </summary>
        private string m_strFormulaTextOfFormula = "";
        private int m_nTableRowIndex;
        private int m_nTableFieldIndex;
        private bool m_bTrim;
        private CONVERT_HALF2FULL m_convert = CONVERT_HALF2FULL.NONE;
        private string m_strDateTimeFormat = "";
        private string m_strDateTimeFormatStyle = "";
        private bool m_bDefaultDateFormatState;
        private bool m_bDefaultShiftDateTimeState;
        private int m_nDefaultShiftDateTime;
        private bool m_bFontAutoSize;
        private bool m_bFontSizeAutoLimit;
        private int m_nFontSizeMin;
        private int m_nFontSizeMax;
        /// <summary>
        /// Result of the last FitFontSize; DrawRuns applies it to every run when automatic size is
        /// on.
        /// </summary>
        private float m_fAutoFontSize = 12f;
        private bool m_bRangeState;
        private float m_fCurl;
        /// <summary>
        /// Unrotated size; m_rcRegion is the bounding box after rotation by m_fCurl.
        /// </summary>
        private SizeF m_szSize;
        private int m_nMarginLeft, m_nMarginTop, m_nMarginRight, m_nMarginBottom;
        private string m_strFontName = "";
        private float m_fFontSize = 12f;
        private Color m_colorFont = Color.Black;
        #endregion

        public ItiRect()
        {
            // Left is the start edge on either axis, so a vertical alignment of left means the
            // top.
            AlignTextHorizon = ItiTextAlignment.left;
            AlignTextVertical = ItiTextAlignment.left;
        }

        #region Date formats
        /// <summary>
        /// 日付の書式の一覧を作る (strExtra が空でなければ最後に加える)。和暦は今日から求める。
        /// </summary>
        public static void LoadDateTimeFormatList(int n, string strExtra)
        {
            // The list is replaced, not extended, so loading again doesn't duplicate entries.
            ListDateTimeFormat = new List<string>
            {
                "yyyy/MM/dd", "yyyy年MM月dd日", "yyyy年M月d日", "yy/MM/dd", "MM/dd", "M月d日",
                "ggee年M月d日", "eeee年MM月dd日", "yyyy", "yy", "y", "ee", "MM", "dd", "ddd"
            };
            if (!string.IsNullOrEmpty(strExtra))
            {
                ListDateTimeFormat.Add(strExtra);
            }
            // SpecialYear is the era name followed by the quoted era year, for example the era
            // name then "'5'" in the fifth year, fixed at the time of loading.
            SpecialYear = EraName(DateTime.Now) + "'" + EraYear(DateTime.Now) + "'";
        }

        private static DateTimeFormatInfo JapaneseEraFormat()
        {
            // The clone is given JapaneseCalendar so era names resolve, since ja-JP otherwise
            // formats with the Gregorian calendar.
            var format = (DateTimeFormatInfo)new CultureInfo("ja-JP").DateTimeFormat.Clone();
            format.Calendar = new JapaneseCalendar();
            return format;
        }

        /// <summary>
        /// 元号 (JapaneseCalendar から求める)
        /// </summary>
        public static string EraName(DateTime date)
        {
            DateTimeFormatInfo format = JapaneseEraFormat();
            return format.GetEraName(format.Calendar.GetEra(date));
        }

        /// <summary>
        /// 元号の年
        /// </summary>
        public static int EraYear(DateTime date)
        {
            return new JapaneseCalendar().GetYear(date);
        }

        /// <summary>
        /// 日付を書式にする: gg は元号、eeee は元号と年、ee は元号の年
        /// </summary>
        public static string FormatDate(DateTime date, string strFormat)
        {
            // Era tokens become quoted literals that ToString copies as they are, and eeee is
            // replaced before ee so it is not read as two ee tokens. Example: in year 5,
            // "eeee年M月d日" becomes the quoted era name and "'5'" followed by 年M月d日.
            string strEraYear = "'" + EraYear(date) + "'";
            string s = strFormat.Replace("gg", "'" + EraName(date) + "'")
                                .Replace("eeee", "'" + EraName(date) + "'" + strEraYear)
                                .Replace("ee", strEraYear);
            if (s.Length == 1)
            {
                // 1 文字は標準書式になるので、カスタム書式として扱う
                s = "%" + s;
            }
            // This format info keeps the Gregorian calendar, so yyyy still gives the Western year.
            return date.ToString(s, new CultureInfo("ja-JP").DateTimeFormat);
        }
        #endregion

        #region Number format
        /// <summary>
        /// カンマと通貨記号を除く。数字が残れば true。数字でなくても bIsNumber が false なら
        /// 文字のまま true。
        /// </summary>
        public static bool RemoveFormatNumber(ref string strNumber, bool bIsNumber)
        {
            // Null counts as empty, and commas and currency signs are stripped, so " ¥1,234 "
            // becomes "1234". On failure, strNumber is left as it was passed, and the result only
            // says whether non-numeric text is allowed.
            string s = (strNumber ?? "").Trim();
            foreach (char sign in ",¥$£€")
            {
                s = s.Replace(sign.ToString(), "");
            }
            decimal d;
            // Invariant culture keeps '.' as the decimal point whatever the machine's locale is.
            if (decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                strNumber = s;
                return true;
            }
            return !bIsNumber;
        }

        /// <summary>
        /// m_strNumerical を書式 (桁数・端数処理・カンマ・通貨・ゼロ非表示) にして表示し、
        /// 書式にした数を返す。数でない文字はそのまま表示して返す (空の文字は null。"" はエラー)。
        /// </summary>
        public string MakeFormatNumber()
        {
            string strShown;
            // The TextFormat setter calls Refresh, so the rectangle updates right away.
            string strResult = FormatNumerical(out strShown);
            TextFormat = strShown;
            return strResult;
        }

        /// <summary>
        /// MakeFormatNumber の書式づけ (表示する文字は strShown)。表示は変えない。
        /// </summary>
        private string FormatNumerical(out string strShown)
        {
            decimal value;
            if (!decimal.TryParse(m_strNumerical ?? "", NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                // Non-numeric text is shown with the sheet markers decoded, and empty input
                // returns null.
                strShown = UnifiedTextFormat(m_strNumerical ?? "");
                return string.IsNullOrEmpty(m_strNumerical) ? null : m_strNumerical;
            }
            string strPattern = m_bUseComma ? "#,##0" : "0";
            // Auto falls to the else branch: no rounding is done, and the # places drop trailing
            // zeros.
            if (m_enumNumPoint >= ItiNumPoint.Zero && m_enumNumPoint <= ItiNumPoint.Three)
            {
                int nDigits = (int)m_enumNumPoint;
                decimal scale = 1;
                // scale is 10 to the power nDigits, for example 100 for two digits.
                for (int i = 0; i < nDigits; i++)
                {
                    scale *= 10;
                }
                switch (m_enumRound)
                {
                    case ItiRoundMethod.Down:
                        // Down truncates toward zero: at two digits, 1.239 and -1.239 give 1.23
                        // and -1.23.
                        value = decimal.Truncate(value * scale) / scale;
                        break;
                    case ItiRoundMethod.Up:
                        // Up rounds away from zero: 1.231 gives 1.24, and -1.231 gives -1.24.
                        value = Math.Sign(value) * decimal.Ceiling(Math.Abs(value) * scale) / scale;
                        break;
                    default:
                        // HalfUp, and any other value, rounds halves away from zero: 2.345 gives
                        // 2.35, where banker's rounding would give 2.34.
                        value = Math.Round(value, nDigits, MidpointRounding.AwayFromZero);
                        break;
                }
                if (nDigits > 0)
                {
                    strPattern += "." + new string('0', nDigits);
                }
            }
            else
            {
                strPattern += ".############################";
            }
            // The absolute value is formatted so the minus sign can go in front of the currency
            // sign. At two digits, -0.004 rounds to 0 and so gets no minus sign.
            string strFormatted = Math.Abs(value).ToString(strPattern, CultureInfo.InvariantCulture);
            if (m_enumCurrencyIdx >= ItiCurrencySign.Yen && m_enumCurrencyIdx <= ItiCurrencySign.Euro)
            {
                // The enum's numeric value indexes this string, so the order of the signs must
                // match the enum.
                strFormatted = "¥$£€"[(int)m_enumCurrencyIdx] + strFormatted;
            }
            if (value < 0)
            {
                strFormatted = "-" + strFormatted;
            }
            // Hiding zero blanks only the shown text; the returned string is still, for example,
            // "0".
            strShown = (m_bHideZero && value == 0) ? "" : strFormatted;
            return strFormatted;
        }

        /// <summary>
        /// 表示する文字: 数式の印 (^þ^ 改行、^ý^ \\、^ü^ '、^ú^ ") を文字に戻し、改行をそろえる
        /// </summary>
        public string UnifiedTextFormat(string s)
        {
            s = (s ?? "").Replace("^þ^", "\n").Replace("^ý^", "\\").Replace("^ü^", "'").Replace("^ú^", "\"");
            // Every line end becomes "\r\n": "a\rb\nc" gives "a\r\nb\r\nc".
            return s.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
        }

        /// <summary>
        /// 数式の結果の表示文字
        /// </summary>
        public string TextFormat
        {
            get { return m_strTextFormat; }
            set
            {
                m_strTextFormat = value ?? "";
                Refresh();
            }
        }
        #endregion

        #region Text
        /// <summary>
        /// 表示する文字
        /// </summary>
        public string Text
        {
            get { return m_strText; }
        }

        /// <summary>
        /// 入力された文字 (設定するとオブジェクトのフォントの 1 つの並びになる)
        /// </summary>
        public string UserText
        {
            get { return string.Concat(m_listRuns.Select(run => run.m_strText)); }
            set
            {
                // Any per-run formatting is lost; the new single run uses the object font.
                m_listRuns = new List<ItiTextRun> { new ItiTextRun(value ?? "", fontSize, fontStyle, fontName, fontColor) };
                Refresh();
            }
        }

        public ItiRectTextMode TextMode
        {
            get
            {
                // The modes are checked in priority order, so a rectangle with both a formula and
                // a date format shows the formula.
                if (m_strFormula != "")
                {
                    return ItiRectTextMode.Formula;
                }
                if (m_nTableFieldIndex >= 1)
                {
                    return ItiRectTextMode.Table;
                }
                if (m_strDateTimeFormat != "")
                {
                    return ItiRectTextMode.Date;
                }
                return ItiRectTextMode.Text;
            }
        }

        /// <summary>
        /// 表示する文字を求め直し、数式シートのキャプションを更新する
        /// </summary>
        public void Refresh()
        {
            switch (TextMode)
            {
                case ItiRectTextMode.Formula:
                    // The shown text is written straight into the field rather than through
                    // TextFormat, whose setter would call Refresh again.
                    FormatNumerical(out m_strTextFormat);
                    m_strText = m_strTextFormat;
                    break;
                case ItiRectTextMode.Table:
                    m_strText = LinkedText();
                    break;
                case ItiRectTextMode.Date:
                    // The date is taken at each refresh, so the text shows the day of the last
                    // refresh, shifted by m_nDefaultShiftDateTime days when that shift is enabled.
                    DateTime date = DateTime.Now;
                    if (m_bDefaultShiftDateTimeState)
                    {
                        date = date.AddDays(m_nDefaultShiftDateTime);
                    }
                    try
                    {
                        // DefaultDateFormatState picks the style field over m_strDateTimeFormat,
                        // and a format that ToString rejects leaves the text empty.
                        m_strText = FormatDate(date, m_bDefaultDateFormatState ? m_strDateTimeFormatStyle : m_strDateTimeFormat);
                    }
                    catch (FormatException)
                    {
                        m_strText = "";
                    }
                    break;
                default:
                    m_strText = UserText;
                    break;
            }
            // The size is refitted to the new text before the sheet receives it.
            FitFontSize();
            PlaceInSheet();
        }

        /// <summary>
        /// リンクしたフィールドの値 (Trim と数字の全角・半角変換の後)
        /// </summary>
        private string LinkedText()
        {
            SheetView sheet = m_pDocument == null || m_pDocument.m_itiTable == null ? null : m_pDocument.m_itiTable.m_sheet;
            // Without a document, table or sheet, or with the row or field outside the sheet, the
            // text is empty. The field index is used directly as the sheet column.
            if (sheet == null || m_nTableRowIndex < 0 || m_nTableRowIndex >= sheet.RowCount || m_nTableFieldIndex >= sheet.ColumnCount)
            {
                return "";
            }
            // Convert.ToString turns a null cell into "".
            string s = Convert.ToString(sheet.GetValue(m_nTableRowIndex, m_nTableFieldIndex));
            if (m_bTrim)
            {
                s = s.Trim();
            }
            var sb = new StringBuilder(s);
            for (int i = 0; i < sb.Length; i++)
            {
                // Only the digits 0 to 9 are converted: with HALF2FULL, "A12" becomes "A１２", and
                // other characters stay as they are.
                if (m_convert == CONVERT_HALF2FULL.HALF2FULL && sb[i] >= '0' && sb[i] <= '9')
                {
                    sb[i] = (char)(sb[i] - '0' + '０');
                }
                else if (m_convert == CONVERT_HALF2FULL.FULL2HALF && sb[i] >= '０' && sb[i] <= '９')
                {
                    sb[i] = (char)(sb[i] - '０' + '0');
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 数式シート (ウインドウのもの、コマンドライン印刷ではアプリケーションのもの)
        /// </summary>
        public static SheetView FormulaSheet
        {
            get { return ItiApp.IsProcessCommandLine ? ItiApp.fpSheetForFormula : (ItiApp.MainFrame == null ? null : ItiApp.MainFrame.SheetForFormula); }
        }

        /// <summary>
        /// 開いているページの矩形なら、数式シートの行 Index - 1 にキャプション・名前・数式を置く
        /// </summary>
        private void PlaceInSheet()
        {
            SheetView sheet = FormulaSheet;
            // The active page is the window's document, or the TabDocument of ItiApp.itiDoc in
            // command-line mode.
            ItiDocument active = ItiApp.IsProcessCommandLine
                ? (ItiApp.itiDoc == null ? null : ItiApp.itiDoc.TabDocument)
                : (ItiApp.MainFrame == null ? null : ItiApp.MainFrame.Document);
            // Rectangles of other pages, or with Index outside 1..RowCount, are not written.
            if (sheet == null || m_nIndex < 1 || m_nIndex > sheet.RowCount || m_pDocument == null || m_pDocument != active)
            {
                return;
            }
            int nRow = m_nIndex - 1;
            // Example: Index 3 puts the name n3 on row 2, column 500.
            sheet.SetCustomName("n" + m_nIndex, nRow, CAPTION_COLUMN);
            if (!string.IsNullOrEmpty(m_TableCellLabel))
            {
                // The table label is a second name on the same cell.
                sheet.SetCustomName(m_TableCellLabel, nRow, CAPTION_COLUMN);
            }
            // Double quotes are stored as ^ú^, the marker that UnifiedTextFormat turns back into
            // quotes.
            sheet.SetValue(nRow, CAPTION_COLUMN, m_strText.Replace("\"", "^ú^"));
            // The formula cell is assigned only when its formula differs from m_strFormula.
            if (sheet.Cells[nRow, FORMULA_COLUMN].Formula != m_strFormula)
            {
                sheet.Cells[nRow, FORMULA_COLUMN].Formula = m_strFormula;
            }
        }

        public override int Index
        {
            get { return m_nIndex; }
            set
            {
                m_nIndex = value;
                // Changing Index writes this rectangle into its new row at once.
                PlaceInSheet();
            }
        }

        /// <summary>
        /// 数式 (数式タブが保存する形)。不正な数式は ArgumentException。
        /// </summary>
        public string Formula
        {
            get { return m_strFormula; }
            set
            {
                string strOld = m_strFormula;
                m_strFormula = value ?? "";
                // A trailing &'' is ignored by this test, so "A1&''" still counts as a number
                // while "A1&B1" does not.
                string strBody = m_strFormula.EndsWith("&''") ? m_strFormula.Substring(0, m_strFormula.Length - 3) : m_strFormula;
                m_bIsNumber = strBody.IndexOf('&') < 0;
                // Clearing the formula also clears the last number and its shown text.
                if (m_strFormula == "")
                {
                    m_strNumerical = "";
                    m_strTextFormat = "";
                }
                try
                {
                    // Refresh can throw ArgumentException while the new formula is already stored.
                    Refresh();
                }
                catch (ArgumentException)
                {
                    // 計算できない数式は、入力された数式とともに残さない
                    m_strFormulaText = m_strFormulaTextOfFormula;
                    // The recursive call reruns this setter with the old formula, restoring
                    // m_bIsNumber and the display, before the exception is passed on to the
                    // caller.
                    Formula = strOld;
                    throw;
                }
                // Only a formula that refreshed cleanly records its text as the one to restore.
                m_strFormulaTextOfFormula = m_strFormulaText;
            }
        }

        /// <summary>
        /// 入力された数式
        /// </summary>
        public string FormulaText
        {
            get { return m_strFormulaText; }
            set { m_strFormulaText = value ?? ""; }
        }

        public int TableRowIndex
        {
            get { return m_nTableRowIndex; }
            set
            {
                // Each of these setters refreshes at once, so the shown text and the sheet follow
                // every change.
                m_nTableRowIndex = value;
                Refresh();
            }
        }

        /// <summary>
        /// リンクするフィールド (1 から、0 と -1 はリンクなし)
        /// </summary>
        public int TableFieldIndex
        {
            get { return m_nTableFieldIndex; }
            set
            {
                m_nTableFieldIndex = value;
                Refresh();
            }
        }

        public bool Trim
        {
            get { return m_bTrim; }
            set
            {
                m_bTrim = value;
                Refresh();
            }
        }

        public CONVERT_HALF2FULL NumericConvertState
        {
            get { return m_convert; }
            set
            {
                m_convert = value;
                Refresh();
            }
        }

        public string DateTimeFormat
        {
            get { return m_strDateTimeFormat; }
            set
            {
                m_strDateTimeFormat = value ?? "";
                Refresh();
            }
        }

        public string DateTimeFormatStyle
        {
            get { return m_strDateTimeFormatStyle; }
            set
            {
                m_strDateTimeFormatStyle = value ?? "";
                Refresh();
            }
        }

        public bool DefaultDateFormatState
        {
            get { return m_bDefaultDateFormatState; }
            set
            {
                m_bDefaultDateFormatState = value;
                Refresh();
            }
        }

        public bool DefaultShiftDateTimeState
        {
            get { return m_bDefaultShiftDateTimeState; }
            set
            {
                m_bDefaultShiftDateTimeState = value;
                Refresh();
            }
        }

        public int DefaultShiftDateTime
        {
            get { return m_nDefaultShiftDateTime; }
            set
            {
                m_nDefaultShiftDateTime = value;
                Refresh();
            }
        }

        /// <summary>
        /// 自由書式の入力欄の文字
        /// </summary>
        public string DefaultDateFormat { get; set; } = "";
        #endregion

        #region Fonts
        /// <summary>
        /// フォント名 (設定するとすべての並びに与える)
        /// </summary>
        public string fontName
        {
            get { return m_strFontName; }
            set
            {
                m_strFontName = value ?? "";
                // The lambda reads the field, which is already set.
                ApplyToRuns(run => run.m_strFontName = m_strFontName);
            }
        }

        /// <summary>
        /// フォントサイズ (設定するとすべての並びに与える)
        /// </summary>
        public float fontSize
        {
            get { return m_fFontSize; }
            set
            {
                m_fFontSize = value;
                ApplyToRuns(run => run.m_fSize = value);
            }
        }

        /// <summary>
        /// 文字の色 (設定するとすべての並びに与える)
        /// </summary>
        public Color fontColor
        {
            get { return m_colorFont; }
            set
            {
                m_colorFont = value;
                ApplyToRuns(run => run.m_color = value);
            }
        }

        private void ApplyToRuns(Action<ItiTextRun> change)
        {
            // Every run is changed first, and Refresh runs once at the end.
            m_listRuns.ForEach(change);
            Refresh();
        }

        /// <summary>
        /// フォント名が空なら既定のフォントにする
        /// </summary>
        public void SetEmptyedDefaultFont()
        {
            if (string.IsNullOrEmpty(fontName))
            {
                // The field is set directly, so nothing refreshes, and runs without a name then
                // take this name.
                m_strFontName = ItiRegistry.AutoValue.FontName;
            }
            foreach (ItiTextRun run in m_listRuns.Where(run => string.IsNullOrEmpty(run.m_strFontName)))
            {
                run.m_strFontName = fontName;
            }
        }

        /// <summary>
        /// 文字をフォントとともに反映する。ウインドウのエディタがこの矩形を編集中なら、
        /// エディタの並びをそのまま取り込む。そうでなければ並びはそのままにする。
        /// どちらでもオブジェクトのフォントをこのフォントにする。
        /// </summary>
        public void UpdateUserText(float fSize, FontStyle style, string strName, Color color)
        {
            ItiEditBox editor = ItiApp.MainFrame == null ? null : ItiApp.MainFrame.TextEditor;
            // Runs are taken from the editor only while it is editing this very rectangle.
            if (editor != null && editor.State == EDITOR_STATE.EDITING && editor.m_itiRect == this)
            {
                m_listRuns = editor.GetRuns();
            }
            // The fields are set directly so Refresh runs once rather than once per property.
            m_fFontSize = fSize;
            fontStyle = style;
            m_strFontName = strName;
            m_colorFont = color;
            Refresh();
        }

        private ItiTextRun FirstRun
        {
            // With no runs, a temporary run in the object font answers instead and is not stored.
            get { return m_listRuns.Count > 0 ? m_listRuns[0] : new ItiTextRun("", fontSize, fontStyle, fontName, fontColor); }
        }

        public float GetFirstFontSize()
        {
            return FirstRun.m_fSize;
        }

        public FontStyle GetFirstFontStyle()
        {
            return FirstRun.m_style;
        }

        public string GetFirstFontName()
        {
            return FirstRun.m_strFontName;
        }

        public Color GetFirstFontColor()
        {
            return FirstRun.m_color;
        }

        /// <summary>
        /// すべての並びのスタイルの 1 ビットを設定・解除する
        /// </summary>
        public void SetFontStyle(FontStyle style, bool bSet)
        {
            foreach (ItiTextRun run in m_listRuns)
            {
                // Example: clearing Bold from Bold|Italic leaves Italic.
                run.m_style = bSet ? (run.m_style | style) : (run.m_style & ~style);
            }
            fontStyle = bSet ? (fontStyle | style) : (fontStyle & ~style);
            Refresh();
        }

        /// <summary>
        /// 並びのフォントがそろっているか: [0]名前 [1]サイズ [2]色 (そろっていれば 1、混在なら -1)、
        /// [3]太字 [4]斜体 [5]下線 [6]取り消し線 (すべてにあれば 1、どれにもなければ 0、混在なら
        /// -1)、[7]未使用。
        /// </summary>
        public int[] IsSameFontFormat()
        {
            return SameFontFormat(m_listRuns.Count > 0 ? m_listRuns : new List<ItiTextRun> { FirstRun });
        }

        internal static int[] SameFontFormat(List<ItiTextRun> runs)
        {
            // Name, size and colour start as "same", the four style flags start as "none", and [7]
            // stays 1.
            var result = new int[] { 1, 1, 1, 0, 0, 0, 0, 1 };
            FontStyle[] styles = { FontStyle.Bold, FontStyle.Italic, FontStyle.Underline, FontStyle.Strikeout };
            for (int n = 0; n < styles.Length; n++)
            {
                int nWith = runs.Count(run => (run.m_style & styles[n]) != 0);
                // Example: 3 runs, 2 of them bold, give -1 for bold.
                result[3 + n] = nWith == 0 ? 0 : (nWith == runs.Count ? 1 : -1);
            }
            // Comparing neighbours is enough, because any two different runs imply that some
            // adjacent pair differs.
            for (int i = 1; i < runs.Count; i++)
            {
                ItiTextRun a = runs[i - 1], b = runs[i];
                if (a.m_strFontName != b.m_strFontName) result[0] = -1;
                if (a.m_fSize != b.m_fSize) result[1] = -1;
                // ToArgb compares colour values only, so a named colour equals the same ARGB
                // value.
                if (a.m_color.ToArgb() != b.m_color.ToArgb()) result[2] = -1;
            }
            return result;
        }

        /// <summary>
        /// 描く並び: 入力した文字ならその並び、それ以外は表示文字をオブジェクトのフォントで
        /// </summary>
        public List<ItiTextRun> DrawRuns()
        {
            return DrawRuns(m_fAutoFontSize);
        }

        /// <summary>
        /// 描く並び (自動サイズのときは fAutoSize の大きさで)
        /// </summary>
        private List<ItiTextRun> DrawRuns(float fAutoSize)
        {
            // The runs are copied, so the default name and automatic size set below never change
            // the stored runs.
            List<ItiTextRun> runs = TextMode == ItiRectTextMode.Text
                ? m_listRuns.Select(run => new ItiTextRun(run.m_strText, run.m_fSize, run.m_style, run.m_strFontName, run.m_color)).ToList()
                : new List<ItiTextRun> { new ItiTextRun(m_strText, fontSize, fontStyle, fontName, fontColor) };
            foreach (ItiTextRun run in runs)
            {
                if (string.IsNullOrEmpty(run.m_strFontName))
                {
                    // A run without a name falls back to the object's font name, or to
                    // ItiRegistry.AutoValue.FontName when that is empty too.
                    run.m_strFontName = string.IsNullOrEmpty(fontName) ? ItiRegistry.AutoValue.FontName : fontName;
                }
                if (m_bFontAutoSize)
                {
                    // Automatic size overrides every run's size, so mixed sizes become one size.
                    run.m_fSize = fAutoSize;
                }
            }
            return runs;
        }

        public bool FontAutoSize
        {
            get { return m_bFontAutoSize; }
            set
            {
                m_bFontAutoSize = value;
                // These settings refit the size but do not recompute the text.
                FitFontSize();
            }
        }

        public bool DefaultFontSizeAutoLimit
        {
            get { return m_bFontSizeAutoLimit; }
            set
            {
                m_bFontSizeAutoLimit = value;
                FitFontSize();
            }
        }

        public int DefaultFontSizeMin
        {
            get { return m_nFontSizeMin; }
            set
            {
                m_nFontSizeMin = value;
                FitFontSize();
            }
        }

        public int DefaultFontSizeMax
        {
            get { return m_nFontSizeMax; }
            set
            {
                m_nFontSizeMax = value;
                FitFontSize();
            }
        }

        /// <summary>
        /// 自動サイズが上限または下限で止められたか
        /// </summary>
        public bool GetRangeState
        {
            get { return m_bRangeState; }
        }

        /// <summary>
        /// 自動サイズのときの文字の大きさ
        /// </summary>
        public float AutoFontSize
        {
            get { return m_fAutoFontSize; }
        }

        /// <summary>
        /// 枠 (余白を除く) に、描くときと同じ行間と文字間で収まる最大のフォントサイズを求める。
        /// 上下限があればその中に止める。
        /// </summary>
        private void FitFontSize()
        {
            // The range flag is reset on every call, including when automatic size is off.
            m_bRangeState = false;
            if (!m_bFontAutoSize)
            {
                return;
            }
            // The box is the size less the margins. For vertical text it is swapped, because
            // MeasureText reports the writing direction as Width.
            SizeF box = new SizeF(m_szSize.Width - m_nMarginLeft - m_nMarginRight, m_szSize.Height - m_nMarginTop - m_nMarginBottom);
            if (Vertical)
            {
                box = new SizeF(box.Height, box.Width);
            }
            // A binary search runs between 1 and 400 until the bounds are within 0.25, which takes
            // 11 halvings; fLow only ever rises to sizes that measured as fitting.
            float fLow = 1f, fHigh = 400f;
            using (var bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                while (fHigh - fLow > 0.25f)
                {
                    float fMid = (fLow + fHigh) / 2;
                    // The wrap limit is the box's writing length, the same one DrawText uses, so
                    // the fitted text wraps the same way when drawn.
                    SizeF size = ItiObjectView.MeasureText(g, this, DrawRuns(fMid), box.Width);
                    if (size.Width <= box.Width && size.Height <= box.Height)
                    {
                        fLow = fMid;
                    }
                    else
                    {
                        fHigh = fMid;
                    }
                }
            }
            // The size is rounded down to half points, so 13.7 becomes 13.5.
            float fSize = (float)Math.Floor(fLow * 2) / 2;
            if (m_bFontSizeAutoLimit)
            {
                if (m_nFontSizeMax > 0 && fSize > m_nFontSizeMax)
                {
                    fSize = m_nFontSizeMax;
                    m_bRangeState = true;
                }
                // The minimum is applied after the maximum, so if the minimum is larger it wins.
                if (m_nFontSizeMin > 0 && fSize < m_nFontSizeMin)
                {
                    fSize = m_nFontSizeMin;
                    m_bRangeState = true;
                }
            }
            // The size is never below 1, even when nothing fits.
            m_fAutoFontSize = Math.Max(1f, fSize);
        }
        #endregion

        #region Layout
        private bool m_bVertical;
        private float m_fLineSpace;
        private float m_fCharDistance;

        public bool Vertical
        {
            get { return m_bVertical; }
            set
            {
                // The writing direction changes the measured box, so the size is refitted; the
                // alignment setters don't refit.
                m_bVertical = value;
                FitFontSize();
            }
        }

        public ItiTextAlignment AlignTextHorizon { get; set; }

        public ItiTextAlignment AlignTextVertical { get; set; }

        /// <summary>
        /// 行間 (ピクセル)
        /// </summary>
        public float LineSpace
        {
            get { return m_fLineSpace; }
            set
            {
                m_fLineSpace = value;
                FitFontSize();
            }
        }

        /// <summary>
        /// 文字間 (ピクセル)
        /// </summary>
        public float CharDistance
        {
            get { return m_fCharDistance; }
            set
            {
                m_fCharDistance = value;
                FitFontSize();
            }
        }

        public bool NoWrap { get; set; }

        public bool IsInLabelTable
        {
            get { return m_itiLabelTable != null; }
        }

        public Padding GetMargin()
        {
            return new Padding(m_nMarginLeft, m_nMarginTop, m_nMarginRight, m_nMarginBottom);
        }

        public void SetMargin(Padding margin)
        {
            // Margins shrink the fit box, so the size is refitted.
            m_nMarginLeft = margin.Left;
            m_nMarginTop = margin.Top;
            m_nMarginRight = margin.Right;
            m_nMarginBottom = margin.Bottom;
            FitFontSize();
        }

        public override bool CanRotate
        {
            get { return true; }
        }

        /// <summary>
        /// 回転 (度)。Size は回転前の大きさ、Region は回転後の外接矩形。
        /// </summary>
        public float Curl
        {
            get { return m_fCurl; }
            set
            {
                // The centre is read before the angle changes, so rotation pivots about it: a
                // 100x40 rectangle turned 90 degrees gets a 40x100 bounding box with the same
                // centre.
                PointF ptCenter = Center;
                m_fCurl = value;
                SetBounds(ptCenter);
            }
        }

        private PointF Center
        {
            get { return new PointF(m_rcRegion.X + m_rcRegion.Width / 2, m_rcRegion.Y + m_rcRegion.Height / 2); }
        }

        /// <summary>
        /// 中心と回転前の大きさから外接矩形を求める
        /// </summary>
        private void SetBounds(PointF ptCenter)
        {
            double rad = m_fCurl * Math.PI / 180;
            float c = (float)Math.Abs(Math.Cos(rad)), s = (float)Math.Abs(Math.Sin(rad));
            // Example: a 100x40 rectangle at 30 degrees (cos 0.866, sin 0.5) gives a bounding box
            // 106.6 wide and 84.6 high.
            float w = m_szSize.Width * c + m_szSize.Height * s;
            float h = m_szSize.Width * s + m_szSize.Height * c;
            m_rcRegion = new RectangleF(ptCenter.X - w / 2, ptCenter.Y - h / 2, w, h);
        }

        public override RectangleF Region
        {
            get { return m_rcRegion; }
            set
            {
                // Angles that are multiples of 360, negative ones included, count as unrotated,
                // and then the new region also sets the size. When rotated, only the centre of
                // value is used, so the rectangle moves but keeps its size.
                if (m_fCurl % 360 == 0)
                {
                    m_rcRegion = value;
                    m_szSize = value.Size;
                }
                else
                {
                    SetBounds(new PointF(value.X + value.Width / 2, value.Y + value.Height / 2));
                }
                FitFontSize();
            }
        }

        public override SizeF Size
        {
            get { return m_szSize; }
            set
            {
                m_szSize = value;
                if (m_fCurl % 360 == 0)
                {
                    m_rcRegion.Size = value;
                }
                else
                {
                    // When rotated, the bounding box is rebuilt around the current centre.
                    SetBounds(Center);
                }
                FitFontSize();
            }
        }

        /// <summary>
        /// 描き直す領域 (回転後の外接矩形)
        /// </summary>
        public Region ClipRegion()
        {
            RectangleF rc = m_rcRegion;
            // The rectangle grows by 2 on each side, so a 10x10 box gives a 14x14 region.
            rc.Inflate(2, 2);
            return new Region(rc);
        }

        /// <summary>
        /// ウインドウがあれば領域を描き直す
        /// </summary>
        public void Invalidate()
        {
            // Nothing is invalidated in command-line mode or without a main window.
            if (!ItiApp.IsProcessCommandLine && ItiApp.MainFrame != null)
            {
                ItiApp.MainFrame.Workspace.Invalidate(ClipRegion());
            }
        }
        #endregion
    }
}

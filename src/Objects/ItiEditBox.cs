/*
 * A rich text box laid over a rectangle to edit its text in place, keeping one font per character
 * run. BeginEdit copies the rectangle's runs into the box and enters EDITING. Leaving EDITING,
 * whether by setting State to HIDE, pressing Escape or hiding the control, calls the rectangle's
 * UpdateUserText with the first run's size, style, name and colour, then repaints it. Formatting
 * commands act either on the selected characters or, with nothing selected, on the typing format
 * at the caret. Layout setters pass their values straight to the rectangle being edited.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Seltelix.Objects
{
    /// <summary>
    /// 矩形の文字をその場で編集するエディタ
    /// </summary>
    public class ItiEditBox : RichTextBox
    {
        /// <summary>
        /// 編集中の矩形
        /// </summary>
        public ItiRect m_itiRect;

        private EDITOR_STATE m_state = EDITOR_STATE.HIDE;

        public ItiEditBox()
        {
            Visible = false;
            BorderStyle = BorderStyle.FixedSingle;
            DetectUrls = false;
        }

        /// <summary>
        /// 状態。HIDE にすると編集を終え、矩形が文字を並びごと受け取る。
        /// </summary>
        public EDITOR_STATE State
        {
            get { return m_state; }
            set
            {
                // Only the change from EDITING to HIDE commits, so setting HIDE again, or before
                // any edit, leaves the rectangle alone.
                if (value == EDITOR_STATE.HIDE && m_state == EDITOR_STATE.EDITING && m_itiRect != null)
                {
                    m_itiRect.UpdateUserText(GetFirstFontSize(), GetFirstFontStyle(), GetFirstFontName(), GetFirstFontColor());
                    m_itiRect.Invalidate();
                }
                // The state is stored before Visible changes, so the OnVisibleChanged this
                // triggers sees HIDE and does not commit a second time.
                m_state = value;
                Visible = value == EDITOR_STATE.EDITING;
            }
        }

        /// <summary>
        /// 矩形の文字を並びごと読み込んで編集を始める
        /// </summary>
        public void BeginEdit(ItiRect rect)
        {
            if (m_state == EDITOR_STATE.EDITING)
            {
                // Commits the rectangle currently being edited before switching to the new one.
                State = EDITOR_STATE.HIDE;
            }
            m_itiRect = rect;
            RectangleF rc = rect.Region;
            // Coordinates are truncated, and the box is kept at least 20 by 20 pixels even for a
            // tiny rectangle.
            Bounds = new Rectangle((int)rc.X, (int)rc.Y, Math.Max(20, (int)rc.Width), Math.Max(20, (int)rc.Height));
            // 文字は表示してから入れる (Mono の RichTextBox は表示するときに文字の色を消す)
            Enabled = true;
            Visible = true;
            Clear();
            Font = new Font(string.IsNullOrEmpty(rect.GetFirstFontName()) ? ItiRegistry.AutoValue.FontName : rect.GetFirstFontName(), rect.GetFirstFontSize(), rect.GetFirstFontStyle());
            foreach (ItiTextRun run in rect.m_listRuns)
            {
                // Each run is appended at the end with its own font and colour, and its CRLF line
                // breaks are turned into single LF.
                Select(TextLength, 0);
                SelectionFont = new Font(string.IsNullOrEmpty(run.m_strFontName) ? ItiRegistry.AutoValue.FontName : run.m_strFontName, run.m_fSize, run.m_style);
                SelectionColor = run.m_color;
                SelectedText = run.m_strText.Replace("\r\n", "\n");
            }
            // An empty rectangle sets its own font and colour as the typing format, so the first
            // character typed uses them.
            if (rect.m_listRuns.Count == 0)
            {
                SelectionFont = new Font(string.IsNullOrEmpty(rect.fontName) ? ItiRegistry.AutoValue.FontName : rect.fontName, rect.fontSize, rect.fontStyle);
                SelectionColor = rect.fontColor;
            }
            WordWrap = !rect.NoWrap;
            // Set directly rather than through State, so no commit is attempted.
            m_state = EDITOR_STATE.EDITING;
            Select(TextLength, 0);
            Focus();
        }

        /// <summary>
        /// 文字をフォントごとの並びにする
        /// </summary>
        public List<ItiTextRun> GetRuns()
        {
            var runs = new List<ItiTextRun>();
            // The loop selects one character at a time, so the user's selection is saved here and
            // restored before returning.
            int nStart = SelectionStart, nLength = SelectionLength;
            string strText = Text;
            for (int i = 0; i < strText.Length; i++)
            {
                Select(i, 1);
                Font font = SelectionFont ?? Font;
                var run = new ItiTextRun(strText[i].ToString(), font.Size, font.Style, font.Name, SelectionColor);
                // Adjacent characters that SameFont treats as alike are merged, so "ab" followed
                // by a differently formatted "c" gives the runs "ab" and "c".
                if (runs.Count > 0 && runs[runs.Count - 1].SameFont(run))
                {
                    runs[runs.Count - 1].m_strText += run.m_strText;
                }
                else
                {
                    runs.Add(run);
                }
            }
            Select(nStart, nLength);
            return runs;
        }

        /// <summary>
        /// 選択した文字 (なければ入力位置の書式) のフォントを変える
        /// </summary>
        private void ChangeSelectionFont(Func<Font, Font> change, Color? color)
        {
            int nStart = SelectionStart, nLength = SelectionLength;
            // With no selection, or a single uniform font, one assignment changes either the
            // typing format or the whole selection at once.
            if (nLength == 0 || SelectionFonts().TrueForAll(f => f.Equals(SelectionFont)))
            {
                SelectionFont = change(SelectionFont ?? Font);
                if (color.HasValue)
                {
                    SelectionColor = color.Value;
                }
                return;
            }
            // Mixed fonts are changed one character at a time, so each keeps its other attributes;
            // a bold letter and a regular letter stay that way when only the size changes.
            for (int i = nStart; i < nStart + nLength; i++)
            {
                Select(i, 1);
                SelectionFont = change(SelectionFont ?? Font);
                if (color.HasValue)
                {
                    SelectionColor = color.Value;
                }
            }
            Select(nStart, nLength);
        }

        /// <summary>
        /// 選択した文字のフォント (ばらばらなら null)
        /// </summary>
        private List<Font> SelectionFonts()
        {
            var fonts = new List<Font>();
            int nStart = SelectionStart, nLength = SelectionLength;
            if (nLength == 0)
            {
                fonts.Add(SelectionFont ?? Font);
                return fonts;
            }
            for (int i = nStart; i < nStart + nLength; i++)
            {
                Select(i, 1);
                fonts.Add(SelectionFont ?? Font);
            }
            Select(nStart, nLength);
            return fonts;
        }

        /// <summary>
        /// 選択した文字のサイズ (混在なら 0)
        /// </summary>
        public float GetSelectionFontSize()
        {
            List<Font> fonts = SelectionFonts();
            // Every size is compared with the first character's, so a selection of 10 and 12 point
            // letters gives 0.
            return fonts.TrueForAll(f => f.Size == fonts[0].Size) ? fonts[0].Size : 0;
        }

        public string GetSelectionFontName()
        {
            List<Font> fonts = SelectionFonts();
            return fonts.TrueForAll(f => f.Name == fonts[0].Name) ? fonts[0].Name : "";
        }

        public Color GetSelectionFontColor()
        {
            return SelectionColor;
        }

        public void SetSelectionFontStyle(FontStyle style, bool bSet)
        {
            // Adds or removes only the given style bit, so clearing Bold on Bold|Italic leaves
            // Italic.
            ChangeSelectionFont(f => new Font(f, bSet ? (f.Style | style) : (f.Style & ~style)), null);
        }

        public void SetSelectionFontName(string strName)
        {
            ChangeSelectionFont(f => new Font(strName, f.Size, f.Style), null);
        }

        public void SetSelectionFontColor(Color color)
        {
            ChangeSelectionFont(f => f, color);
        }

        public void SetSelectionFontSize(float fSize)
        {
            ChangeSelectionFont(f => new Font(f.FontFamily, fSize, f.Style), null);
        }

        /// <summary>
        /// 自動サイズの上下限から決まるサイズを、すべての文字に設定する
        /// </summary>
        public void SetSelectionFontSizeForLimit(float fSize)
        {
            int nStart = SelectionStart, nLength = SelectionLength;
            SelectAll();
            SetSelectionFontSize(fSize);
            Select(nStart, nLength);
        }

        /// <summary>
        /// 入力位置の書式のフォント名 (選択した文字は SetSelectionFontName が変える)
        /// </summary>
        public void SetFontName(string strName)
        {
            // Does nothing when text is selected.
            if (SelectionLength == 0)
            {
                SelectionFont = new Font(strName, (SelectionFont ?? Font).Size, (SelectionFont ?? Font).Style);
            }
        }

        private void SetTypingStyle(FontStyle style, bool bSet)
        {
            Font f = SelectionFont ?? Font;
            SelectionFont = new Font(f, bSet ? (f.Style | style) : (f.Style & ~style));
        }

        public void SetFontBoldStyle(bool bSet)
        {
            SetTypingStyle(FontStyle.Bold, bSet);
        }

        public void SetFontItalicStyle(bool bSet)
        {
            SetTypingStyle(FontStyle.Italic, bSet);
        }

        public void SetFontUnderlineStyle(bool bSet)
        {
            SetTypingStyle(FontStyle.Underline, bSet);
        }

        public void SetFontStrikeStyle(bool bSet)
        {
            SetTypingStyle(FontStyle.Strikeout, bSet);
        }

        private ItiTextRun FirstRun()
        {
            // GetRuns walks every character, so each of the GetFirst methods below makes a full
            // pass over the text.
            List<ItiTextRun> runs = GetRuns();
            if (runs.Count > 0)
            {
                return runs[0];
            }
            Font f = SelectionFont ?? Font;
            return new ItiTextRun("", f.Size, f.Style, f.Name, SelectionColor);
        }

        public float GetFirstFontSize()
        {
            return FirstRun().m_fSize;
        }

        public FontStyle GetFirstFontStyle()
        {
            return FirstRun().m_style;
        }

        public string GetFirstFontName()
        {
            return FirstRun().m_strFontName;
        }

        public Color GetFirstFontColor()
        {
            return FirstRun().m_color;
        }

        public int[] IsSameFontFormat()
        {
            List<ItiTextRun> runs = GetRuns();
            return ItiRect.SameFontFormat(runs.Count > 0 ? runs : new List<ItiTextRun> { FirstRun() });
        }

        public Padding GetMargin()
        {
            // Without a rectangle, the margin reads as empty, and SetMargin and the layout setters
            // below do nothing.
            return m_itiRect == null ? Padding.Empty : m_itiRect.GetMargin();
        }

        public void SetMargin(Padding margin)
        {
            m_itiRect?.SetMargin(margin);
        }

        public bool FontAutoSize
        {
            set { if (m_itiRect != null) m_itiRect.FontAutoSize = value; }
        }

        public bool NoWrap
        {
            set
            {
                WordWrap = !value;
                if (m_itiRect != null) m_itiRect.NoWrap = value;
            }
        }

        public float LineSpace
        {
            set { if (m_itiRect != null) m_itiRect.LineSpace = value; }
        }

        public float CharDistance
        {
            set { if (m_itiRect != null) m_itiRect.CharDistance = value; }
        }

        public bool Vertical
        {
            set { if (m_itiRect != null) m_itiRect.Vertical = value; }
        }

        /// <summary>
        /// 編集中に隠されたら、State = HIDE と同じに編集を終える
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // This handles the box being hidden from outside; when the State setter hides it, HIDE
            // is already stored, so nothing runs here.
            if (!Visible && m_state == EDITOR_STATE.EDITING)
            {
                State = EDITOR_STATE.HIDE;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape commits the edit rather than discarding it, and the key is not passed on
                // to the base handler.
                State = EDITOR_STATE.HIDE;
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }
}

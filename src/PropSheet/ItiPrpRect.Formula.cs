/*
 * Edits a formula in a text box and applies it to the selected rects, and applies the
 * number-format choices to the same rects. Keystrokes, calculator buttons and double-clicks on the
 * object list change the text in txtFormula, and CanInput and the bracket and operator sets decide
 * where inserted tokens go. Settling, from the Settle button or Enter, records an undo step and
 * calls SetFormula. SetFormula converts the display text through MakeRealFormulaString and
 * NomalizeFormula, then writes FormulaText and Formula to every rect in m_itiListRect. The format
 * checkboxes and combos write their value to each rect, copy it to ItiRegistry.AutoValue and mark
 * the document modified. Those handlers return early while IsLoading is set, so code can set
 * controls without running them.
 */
using System;
using System.Linq;

using System.Drawing;
using System.Windows.Forms;


using FarPoint.Win.Spread;

using Seltelix.Objects;
using Seltelix.MainClasses;
using Seltelix.Properties;

namespace Seltelix.PropSheet
{
    /// <summary>
    /// ItiRect의 자료속성을 지정하는 Form
    /// </summary>
    internal partial class ItiPrpRect : System.Windows.Forms.Form, InterfaceObjectProperty
    {
        /// <summary>
        /// Turns typed operator keys into characters inserted at the caret, swallows keys the box
        /// must not receive, and settles the formula on Enter. Every key, swallowed or not, sets
        /// bIsChanged, and only the Enter path clears it.
        /// </summary>
        private void txtFormula_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            bIsChanged = true;
            if (e.Shift)
            {
                // A lone Shift press returns here, so holding Shift does nothing. Another key
                // listed in ShiftKeys is swallowed while Shift is down, and any other shifted key
                // falls through to the shared checks below.
                if (e.KeyCode == Keys.ShiftKey)
                {
                    return;
                }
                else if (ShiftKeys.Contains(e.KeyCode))
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    return;
                }
            }
            else
            {
                // Unshifted Oemplus is swallowed. Only the shifted form can reach the plus branch
                // further down, and only when ShiftKeys does not list Oemplus.
                if (e.KeyCode == Keys.Oemplus)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    return;
                }
                else if (e.KeyCode == Keys.OemQuestion)
                {
                    // The caret is saved first because assigning Text moves it. The character goes
                    // in at SelectionStart and any selected text stays; for example "12" with the
                    // caret at 1 becomes "1/2" with the caret at 2.
                    int nPos = txtFormula.SelectionStart;
                    txtFormula.Text = txtFormula.Text.Substring(0, txtFormula.SelectionStart) + '/' + (txtFormula.SelectionStart != txtFormula.Text.Length ? txtFormula.Text.Substring(txtFormula.SelectionStart, txtFormula.Text.Length - txtFormula.SelectionStart) : "");
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    txtFormula.SelectionStart = nPos + 1;
                    return;
                }
            }

            // The keypad operators are handled whether or not Shift is held, since a shifted key
            // not listed in ShiftKeys falls through to here.
            if (e.KeyCode == Keys.Divide)
            {
                int nPos = txtFormula.SelectionStart;
                txtFormula.Text = txtFormula.Text.Substring(0, txtFormula.SelectionStart) + '/' + (txtFormula.SelectionStart != txtFormula.Text.Length ? txtFormula.Text.Substring(txtFormula.SelectionStart, txtFormula.Text.Length - txtFormula.SelectionStart) : "");
                e.Handled = true;
                e.SuppressKeyPress = true;
                txtFormula.SelectionStart = nPos + 1;
                return;
            }
            else if (e.KeyCode == Keys.Multiply)
            {
                int nPos = txtFormula.SelectionStart;
                txtFormula.Text = txtFormula.Text.Substring(0, txtFormula.SelectionStart) + '*' + (txtFormula.SelectionStart != txtFormula.Text.Length ? txtFormula.Text.Substring(txtFormula.SelectionStart, txtFormula.Text.Length - txtFormula.SelectionStart) : "");
                e.Handled = true;
                e.SuppressKeyPress = true;
                txtFormula.SelectionStart = nPos + 1;
                return;
            }
            else if (e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus)
            {
                // The keypad minus and the main-keyboard minus both insert '-'.
                int nPos = txtFormula.SelectionStart;
                txtFormula.Text = txtFormula.Text.Substring(0, txtFormula.SelectionStart) + '-' + (txtFormula.SelectionStart != txtFormula.Text.Length ? txtFormula.Text.Substring(txtFormula.SelectionStart, txtFormula.Text.Length - txtFormula.SelectionStart) : "");
                e.Handled = true;
                e.SuppressKeyPress = true;
                txtFormula.SelectionStart = nPos + 1;
                return;
            }
            else if (e.KeyCode == Keys.Add || (e.Shift && e.KeyCode == Keys.Oemplus))
            {
                int nPos = txtFormula.SelectionStart;
                txtFormula.Text = txtFormula.Text.Substring(0, txtFormula.SelectionStart) + '+' + (txtFormula.SelectionStart != txtFormula.Text.Length ? txtFormula.Text.Substring(txtFormula.SelectionStart, txtFormula.Text.Length - txtFormula.SelectionStart) : "");
                e.Handled = true;
                e.SuppressKeyPress = true;
                txtFormula.SelectionStart = nPos + 1;
                return;
            }
            else if (e.KeyCode == Keys.Return)
            {
                // An open in-place text editor is hidden before the formula is applied.
                if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
                {
                    ItiApp.MainFrame.TextEditor.Visible = false;
                }
                bIsChanged = false;
                // Marker strings left in the text become escape sequences again in every segment
                // that is neither a cell address nor a used name, before SetFormula converts the
                // text once more.
                txtFormula.Text = NomalizeFormula(txtFormula.Text, false);
                // The undo step is taken here, before SetFormula changes the rects, under the same
                // rule as btnSettle_Click, which then takes none for the formula box.
                if ("" != str_old_formula || "" != txtFormula.Text)
                {
                    MainClasses.ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, Int32.MaxValue);
                }
                // When the apply succeeds, an empty formula also clears each rect's TextFormat,
                // and the date-format and link-table controls are reset.
                if (SetFormula(true))
                {
                    if (txtFormula.Text == "")
                    {
                        foreach (ItiRect rect in m_itiListRect)
                        {
                            rect.TextFormat = "";
                        }
                    }
                    // IsLoading is held while those controls are reset so that their change
                    // handlers, which test it, do nothing.
                    IsLoading = true;
                    comboBoxUseDateFormat.SelectedIndex = -1;
                    comboBoxUseDateFormat.Enabled = false;
                    checkBoxUseDateFormat.CheckState = CheckState.Unchecked;
                    comboBoxField.SelectedIndex = -1;
                    comboBoxField.Enabled = false;
                    checkBoxLinkTable.CheckState = CheckState.Unchecked;
                    IsLoading = false;
                }
                e.Handled = true;
                e.SuppressKeyPress = true;
                // Settle runs even when SetFormula failed; it calls SetFormula again.
                btnSettle_Click(sender, e);
            }
        }

        /// <summary>
        /// Only the box is emptied; the rects keep their formula until it is settled. The document
        /// goes into object-selection mode for formula editing, and m_bInputSettle marks the input
        /// as settled.
        /// </summary>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            txtFormula.Text = "";
            txtFormula.Focus();
            m_bInputSettle = true;
            ItiApp.MainFrame.Document.IsSelectObjectModeForFormulaEdit = true;
        }

        /// <summary>
        /// Removes the last token from the end of the formula. A trailing operator, open bracket or
        /// close bracket is removed as one character; otherwise everything after the last operator
        /// or open bracket goes. For example "A1+25" becomes "A1+", then "A1", and with no operator
        /// or bracket left the box becomes empty.
        /// </summary>
        private void btnBack_Click(object sender, System.EventArgs e)
        {
            string szFormula = txtFormula.Text;

            // Empty text returns here, which also keeps IsLastOperator and the Substring calls
            // below from running on an empty string.
            if (szFormula.Length < 1)
            {
                txtFormula.Focus();
                return;
            }

            if (IsLastOperator(szFormula))
            {
                szFormula = szFormula.Substring(0, szFormula.Length - 1);
            }
            else
            {
                if (strBracketClose.IndexOf(szFormula.Substring(szFormula.Length - 1, 1)) != -1)
                {
                    szFormula = szFormula.Substring(0, szFormula.Length - 1);
                }
                else
                {
                    // LastIndexOfAny gives -1 when neither set occurs, so Substring(0, 0) empties
                    // the text.
                    int index = Math.Max(szFormula.LastIndexOfAny(strOperator.ToCharArray()), szFormula.LastIndexOfAny(strBracketOpen.ToCharArray()));
                    szFormula = szFormula.Substring(0, index + 1);
                }
            }
            txtFormula.Text = szFormula;
            txtFormula.SelectionStart = szFormula.Length;
            txtFormula.Focus();

            // A box emptied this way counts as settled, as after btnClear_Click.
            if (txtFormula.Text == "")
            {
                m_bInputSettle = true;
            }
        }

        /// <summary>
        /// Shared click handler for the calculator buttons. The button's Name picks the character,
        /// and any unlisted name inserts '0'.
        /// </summary>
        private void btnMultiply_Click(object sender, System.EventArgs e)
        {
            char key;
            switch (((Button)sender).Name)
            {
                case "btnNum0": key = '0'; break;
                case "btnNum1": key = '1'; break;
                case "btnNum2": key = '2'; break;
                case "btnNum3": key = '3'; break;
                case "btnNum4": key = '4'; break;
                case "btnNum5": key = '5'; break;
                case "btnNum6": key = '6'; break;
                case "btnNum7": key = '7'; break;
                case "btnNum8": key = '8'; break;
                case "btnNum9": key = '9'; break;
                case "btnNumPoint": key = '.'; break;
                case "btnMultiply": key = '*'; break;
                case "btnDivide": key = '/'; break;
                case "btnPlus": key = '+'; break;
                case "btnMinus": key = '-'; break;
                case "btnLeftBraket": key = '('; break;
                case "btnRightBraket": key = ')'; break;
                case "btnStrSum": key = '&'; break;
                default: key = '0'; break;
            }
            // With the caret at the start of non-empty text, the character is appended at the end
            // instead of going before the first character.
            if (txtFormula.SelectionStart == 0 && txtFormula.Text != "")
            {
                txtFormula.Text = txtFormula.Text + key;
            }
            else
            {
                // Otherwise it is inserted at the caret, as in txtFormula_KeyDown, and focus and
                // caret are restored after Text is reassigned.
                int nPos = txtFormula.SelectionStart;
                txtFormula.Text = txtFormula.Text.Substring(0, txtFormula.SelectionStart) + key + (txtFormula.SelectionStart != txtFormula.Text.Length ? txtFormula.Text.Substring(txtFormula.SelectionStart, txtFormula.Text.Length - txtFormula.SelectionStart) : "");
                txtFormula.Focus();
                txtFormula.SelectionStart = nPos + 1;
                txtFormula.SelectionLength = 0;
            }
            // Any character inserted here marks the input as not settled.
            m_bInputSettle = false;            
        }

        /// <summary>
        /// Applies the text in the box to every selected rect, records the undo step and refreshes
        /// the form and the object list window.
        /// </summary>
        private void btnSettle_Click(object sender, System.EventArgs e)
        {
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.Visible = false;
            }
            // When the formula was empty at the start of editing and is still empty, nothing is
            // applied and no undo step is recorded.
            if ("" == str_old_formula && "" == txtFormula.Text)
            {
                RestoreProperties();
                return;
            }

            // The undo step is recorded before SetFormula, so it is added even when the formula is
            // rejected. Enter in the formula box has recorded it already.
            if (sender != txtFormula)
            {
                MainClasses.ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, Int32.MaxValue);
            }
            if (SetFormula(true))
            {
                // SetFormula returns true for empty text without touching the rects. So here an
                // empty formula is cleared from each rect directly, and the union of their clip
                // regions is repainted.
                if (txtFormula.Text == "")
                {
                    Region clip = new Region();
                    foreach (ItiRect rect in m_itiListRect)
                    {
                        rect.Formula = "";

                        rect.FormulaText = "";
                        clip.Union(rect.ClipRegion());
                    }
                    ItiApp.MainFrame.Workspace.Invalidate(clip);
                    clip.Dispose();
                }
                RestoreProperties();
                ItiApp.MainFrame.UpdateToolStrip();
            }
            // The object list window is refreshed whether or not SetFormula succeeded, but only
            // once its handle exists.
            if (ItiApp.MainFrame.form_view_objects != null)
            {
                if (ItiApp.MainFrame.form_view_objects.IsHandleCreated)
                {
                    ItiApp.MainFrame.form_view_objects.Restore();
                }
            }
        }

        /// <summary>
        /// Puts back the text saved in str_old_formula when editing began, and the FormulaText of
        /// each rect; the rects' Formula is not touched here.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            txtFormula.Text = str_old_formula;
            // IsLoading keeps chk_edit_formula_CheckedChanged from checking the box again, which
            // it does for any uncheck made while IsLoading is false.
            IsLoading = true;
            chk_edit_formula.Checked = false;
            IsLoading = false;
            foreach (ItiRect iti_rect in m_itiListRect)
            {
                iti_rect.FormulaText = str_old_formula;

            }
            m_bInputSettle = true;
            ItiApp.MainFrame.Document.IsSelectObjectModeForFormulaEdit = false;
            UpdateControls();
            ItiApp.MainFrame.UpdateToolStrip();
        }

        private void chk_edit_formula_CheckedChanged(object sender, System.EventArgs e)
        {
            if (IsLoading) return;

            // Checking the box starts an edit and copies the current text into str_old_formula,
            // which btnSettle_Click compares against and btn_cancel_Click restores.
            if (chk_edit_formula.Checked)
            {
                str_old_formula = txtFormula.Text;
                UpdateControls();
                ItiApp.MainFrame.UpdateToolStrip();
                txtFormula.Focus();
                txtFormula.SelectionStart = txtFormula.Text.Length;
                txtFormula.SelectionLength = 0;
            }
            else
            {
                // An uncheck by the user is undone at once, so only code that sets IsLoading, such
                // as btn_cancel_Click, can clear the box.
                IsLoading = true;
                chk_edit_formula.Checked = true;
                txtFormula.Focus();
                IsLoading = false;
            }
        }        

        /// <summary>
        /// Applies the thousands-separator choice to every selected rect, stores it in
        /// ItiRegistry.AutoValue and marks the document modified.
        /// </summary>
        private void chk1000_CheckedChanged(object sender, System.EventArgs e)
        {
            if (IsLoading) return;

            // An editing text editor is disabled and hidden first. The second check drops the
            // change if the editor still reports EDITING afterwards.
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiEditBox te = ItiApp.MainFrame.TextEditor;
                te.Enabled = false;
                te.Visible = false;
            }

            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING) return;

            // The undo step is taken before the rects change, so undoing returns the previous
            // setting.
            MainClasses.ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, Int32.MaxValue);
            foreach (ItiRect rect in m_itiListRect)
            {
                rect.m_bUseComma = chk1000.Checked; 
                rect.Refresh();
            }
            ItiRegistry.AutoValue.Use1000 = chk1000.Checked;
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.Workspace.Invalidate();
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// Keeps cmbCurrency in step with the checkbox: checked selects index 0 and unchecked
        /// selects -1.
        /// </summary>
        private void chkCurrency_CheckedChanged(object sender, System.EventArgs e)
        {
            if (IsLoading) return;
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiEditBox te = ItiApp.MainFrame.TextEditor;
                te.Enabled = false;
                te.Visible = false;
            }

            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING) return;

            // Setting the index a combo already holds raises no SelectedIndexChanged, so the
            // handler is called directly; otherwise the assignment raises it. Either way
            // cmbCurrency_SelectedIndexChanged records the undo step and updates the rects.
            if (cmbCurrency.SelectedIndex == (chkCurrency.Checked ? 0 : -1))
            {
                cmbCurrency_SelectedIndexChanged(sender, e);
            }
            else
            {
                cmbCurrency.SelectedIndex = chkCurrency.Checked ? 0 : -1;
            }

            ItiRegistry.AutoValue.CheckCurrency = chkCurrency.Checked;

            UpdateControls();
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.Workspace.Invalidate();
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// Writes the hide-zero choice to each rect and rebuilds its number format. No undo step is
        /// recorded, and the text editor is not checked here.
        /// </summary>
        private void chkZeroShow_CheckedChanged(object sender, System.EventArgs e)
        {
            if (IsLoading) return;
            foreach (ItiRect rect in m_itiListRect)
            {
                rect.m_bHideZero = chkZeroShow.Checked;
                rect.MakeFormatNumber();
            }
            ItiRegistry.AutoValue.HideZero = chkZeroShow.Checked;
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.Workspace.Invalidate();
            ItiApp.MainFrame.UpdateToolStrip();
        }

        private void cmbDecimalNum_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (IsLoading) return;

            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiEditBox te = ItiApp.MainFrame.TextEditor;
                te.Enabled = false;
                te.Visible = false;
            }

            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING) return;

            MainClasses.ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, Int32.MaxValue);
            foreach (ItiRect rect in m_itiListRect)
            {
                // The combo index is cast straight to ItiNumPoint, so the item order must match
                // that enum's values. FormulaRefresh runs after every rect is reformatted.
                rect.m_enumNumPoint = (ItiNumPoint)cmbDecimalNum.SelectedIndex;
                rect.MakeFormatNumber();
            }
            ItiRegistry.AutoValue.DecimalPoint = cmbDecimalNum.SelectedIndex;
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
            ItiApp.MainFrame.FormulaRefresh();
        }

        private void cmbRound_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (IsLoading) return;
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiEditBox te = ItiApp.MainFrame.TextEditor;
                te.Enabled = false;
                te.Visible = false;
            }

            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING) return;

            MainClasses.ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, Int32.MaxValue);
            foreach (ItiRect rect in m_itiListRect)
            {
                // As with the decimal places, the combo index is cast straight to ItiRoundMethod,
                // so item order and enum values must agree.
                rect.m_enumRound = (ItiRoundMethod)cmbRound.SelectedIndex;
                rect.MakeFormatNumber();
            }

            ItiRegistry.AutoValue.DecimalRound = cmbRound.SelectedIndex;
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
            ItiApp.MainFrame.FormulaRefresh();
        }

        private void cmbCurrency_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (IsLoading) return;
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiEditBox te = ItiApp.MainFrame.TextEditor;
                te.Enabled = false;
                te.Visible = false;
            }

            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING) return;

            MainClasses.ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, Int32.MaxValue);
            foreach (ItiRect rect in m_itiListRect)
            {
                // Rects receive -1, cast to ItiCurrencySign, whenever chkCurrency is unchecked,
                // while the registry stores the combo index as it stands.
                int nSignIndex = chkCurrency.Checked ? cmbCurrency.SelectedIndex : -1;
                rect.m_enumCurrencyIdx = (ItiCurrencySign)nSignIndex;
                rect.MakeFormatNumber();
            }
            ItiRegistry.AutoValue.Currency = cmbCurrency.SelectedIndex;
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        private void lstRectObject_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Items read "name = caption" as built by InsertItemsToList, and the text before
                // the space that precedes '=' is taken as the name. For "Rect3 = 12", '=' is at 6,
                // end is 5 and the name is "Rect3". The name is added in quotes, under
                // AddStringInEquation's rules.
                string szRectName = (string)lstRectObject.SelectedItem;
                int begin = 0, end;
                end = szRectName.IndexOf("=") - 1;//범위를 얻기위한 처리
                szRectName = szRectName.Substring(begin, end - begin);
                txtFormula.Text = AddStringInEquation(txtFormula.Text, "\"" + szRectName + "\"");
                txtFormula.SelectionStart = txtFormula.TextLength;
                txtFormula.Focus();
            }
            catch (Exception ex)
            {
                // If nothing is selected or the item has no '=', the exception is logged and the
                // formula stays as it was.
                ItiApp.WriteLogFile(ex.ToString());
            }
        }

        /// <summary>
        /// Builds the stored formula from the displayed one. Splitting on double quotes yields
        /// segments both inside and outside quotes. Each is looked up, with its 't' characters
        /// removed, as a cell of the formula sheet, and a hit loses its surrounding quotes;
        /// otherwise a used document name becomes "n" plus its index. For example "\"A1\"+2" splits
        /// into "", "A1" and "+2", and if A1 is a cell the result is "A1+2".
        /// </summary>
        private string MakeRealFormulaString(string strInput)
        {
            char[] charsplit = { '"' };
            string[] split = strInput.Split(charsplit);

            string strFormula = strInput;

            bool bIsUsedName = false;
            int nIndexOfName = -1;

            SheetView sv = ItiApp.MainFrame.SheetForFormula;
            Cell c = null;
            foreach (string st in split)
            {
                string szAddress = st.Replace("t", "");
                c = sv.Cells[szAddress];
                if (c != null)
                {
                    // Replace acts on every occurrence of the quoted segment, not only the current
                    // one.
                    strFormula = strFormula.Replace("\"" + st + "\"", st);
                    continue;
                }
                bIsUsedName = ItiApp.MainFrame.Document.IsUsedName(st, ref nIndexOfName);
                if (bIsUsedName)
                {
                    strFormula = strFormula.Replace("\"" + st + "\"", "n" + nIndexOfName.ToString());
                }
            }
            return strFormula;
        }

        /// <summary>
        /// Translates escape sequences. With bNomalize true, line breaks are removed and four
        /// backslash sequences are replaced by marker strings, in the order written. With false,
        /// each segment that is neither a cell nor a used name has the markers turned back.
        /// </summary>
        private string NomalizeFormula(string strInput, bool bNomalize)
        {
            if (!bNomalize)
            {
                char[] charsplit = { '"' };
                string[] split = strInput.Split(charsplit);
                int nIndexOfName = -1;
                bool bIsUsedName = false;
                SheetView sv = ItiApp.MainFrame.SheetForFormula;
                Cell c = null;
                foreach (string st in split)
                {
                    // Empty segments, which come from adjacent quotes or quotes at either end, are
                    // skipped because String.Replace throws on an empty search string.
                    if (st == "")
                    {
                        continue;
                    }
                    string szAddress = st.Replace("t", "");
                    c = sv.Cells[szAddress];
                    if (c != null)
                    {
                        continue;
                    }

                    bIsUsedName = ItiApp.MainFrame.Document.IsUsedName(st, ref nIndexOfName);
                    if (bIsUsedName)
                    {
                        continue;
                    }

                    string strTemp = st.Replace("\n", "");
                    strTemp = strTemp.Replace("\r", "");
                    strTemp = strTemp.Replace("^þ^", "\\n");
                    strTemp = strTemp.Replace("^ý^", "\\\\");
                    strTemp = strTemp.Replace("^ü^", "\\'");
                    // This marker turns back into a bare double quote, while the true branch made
                    // it from backslash plus double quote.
                    strTemp = strTemp.Replace("^ú^", "\"");
                    // The replacement applies across the whole input, so identical text elsewhere
                    // changes too.
                    strInput = strInput.Replace(st, strTemp);
                }
                return strInput;
            }
            else
            {
                strInput = strInput.Replace("\n", "");
                strInput = strInput.Replace("\r", "");
                strInput = strInput.Replace("\\n", "^þ^");
                strInput = strInput.Replace("\\\\", "^ý^");
                strInput = strInput.Replace("\\'", "^ü^");
                strInput = strInput.Replace("\\\"", "^ú^");

                return strInput;
            }
        }

        /// <summary>
        /// Adds a token to the formula as CanInput decides: Add appends it, Replace swaps the
        /// trailing operand, and Not or any other result leaves the text unchanged. Empty input
        /// returns the text as it is.
        /// </summary>
        private string AddStringInEquation(string strParsing, string strInput)
        {
            if (strInput.Length < 1)
            {
                return strParsing;
            }

            int nLastPos;
            int nPrevPos;
            string strText;

            switch (CanInput(strParsing, strInput))
            {
                case ActionAdd.Add:
                    {
                        strText = strParsing + strInput;
                    }
                    break;
                case ActionAdd.Replace:
                    {
                        //대치의 예로써 (셀좌표 또는 지역변수 --> 숫자)나 (숫자) --> 숫자.. 이 있는데 정수 부분만 대치되도록 을 한다
                        try
                        {
                            // A closing bracket at the end blocks replacement and the text is
                            // kept. Past this point nLastPos is -1, so it does not change the
                            // Math.Max below.
                            nLastPos = strParsing.Substring(strParsing.Length - 1, 1).LastIndexOfAny(strBracketClose.ToCharArray());
                            if (-1 != nLastPos)
                            {
                                strText = strParsing;
                                break;
                            }
                            nPrevPos = Math.Max(nLastPos, Math.Max(strParsing.LastIndexOfAny(strOperator.ToCharArray()), strParsing.LastIndexOfAny(strBracketOpen.ToCharArray())));
                            // With no operator or open bracket anywhere, the whole text is
                            // replaced by the input.
                            if (-1 == nPrevPos)
                            {
                                strText = strInput;
                                break;
                            }
                            // When the operator or bracket is the last character, it is dropped:
                            // "3*" with input "\"B2\"" gives "3\"B2\"".
                            if (strParsing.Length - 1 == nPrevPos)
                            {
                                strText = strParsing.Substring(0, strParsing.Length - 1) + strInput;
                                break;
                            }
                            // Otherwise everything after the last operator or bracket is replaced:
                            // "A1+25" gives "A1+\"B2\"".
                            strText = strParsing.Substring(0, nPrevPos + 1) + strInput;
                        }
                        catch (Exception e)
                        {
                            // An exception in this branch, such as Substring receiving a negative
                            // start on empty text, is logged and the text kept.
                            ItiApp.WriteLogFile(e.ToString());
                            return strParsing;
                        }
                    }
                    break;
                case ActionAdd.Not:
                    {
                        return strParsing;
                    }
                default:
                    {
                        return strParsing;
                    }
            }

            return strText;
        }

        private void ShowErrorMessage(object sender, string p)
        {
            try
            {
                // Shows p as a tooltip on the sender, which must be a window; a failure is logged,
                // not raised.
                toolTip.Show(p, (System.Windows.Forms.IWin32Window)sender);
            }
            catch (Exception e)
            {
                ItiApp.WriteLogFile(e.ToString());
            }
        }

        private void InsertItemsToList(ItiRect itiRect)
        {
            //타원, 사각형 등의 개체는 캡션값을 가져오기 위해서
            string szCaption = "";
            // The entry shows m_TableCellLabel whenever it is non-empty, even for a rect in a
            // label table, whose caption still comes from the sheet.
            bool bIsUsedLabel = itiRect.m_TableCellLabel != null && itiRect.m_TableCellLabel != "";
            // During command-line processing the sheet comes from ItiApp instead of the main
            // frame.
            SheetView sv = ItiApp.IsProcessCommandLine ? ItiApp.fpSheetForFormula : ItiApp.MainFrame.SheetForFormula;

            if (itiRect.m_TableCellLabel != null && itiRect.m_TableCellLabel != "" && !itiRect.IsInLabelTable)//레이블표 사용중인 개체
            {
                // The caption is the rect's text with commas and the currency symbols in the
                // literal removed, or "0.0" when there is no numeric value.
                if (itiRect.m_strNumerical != null && itiRect.m_strNumerical != "")
                {
                    szCaption = itiRect.Text.Replace(",", "");
                    for (int i = 0; i < "¥$£€".Length; i++)
                    {
                        szCaption = szCaption.Replace(Convert.ToString("¥$£€"[i]), "");
                    }
                }
                else
                {
                    szCaption = "0.0";
                }

                // Leading zeros are stripped but the last character is always kept, so "000"
                // becomes "0".
                int nFirstAt = 0;
                while (nFirstAt < szCaption.Length - 1)
                {
                    if ('0' != szCaption[nFirstAt]) break;
                    nFirstAt++;
                }
                szCaption = szCaption.Substring(nFirstAt);

                // Trailing zeros after a point are stripped down to the second character.
                // "0012.500" becomes "12.500", then "12.5". "0.0" becomes ".0", then ".", then
                // "0." and "0", and ends as "0.0".
                if (szCaption.Contains('.'))
                {
                    int nLastAt = szCaption.Length - 1;
                    while (1 <= nLastAt)
                    {
                        if ('0' != szCaption[nLastAt]) break;
                        nLastAt--;
                    }

                    szCaption = szCaption.Substring(0, nLastAt + 1);
                }

                //아무것도 없는 경우 0으로 표시
                if (szCaption == "")
                {
                    // This also keeps the first- and last-character reads below from indexing an
                    // empty string.
                    szCaption = "0.0";
                }

                //제일 앞이 .만 남았다면
                if ('.' == szCaption[0])
                {
                    szCaption = "0" + szCaption;
                }
                //제일 뒤가 .만 남았다면
                if ('.' == szCaption[szCaption.Length - 1])
                {
                    szCaption = szCaption.Substring(0, szCaption.Length - 1);
                }

                //0만 남았다면
                if ("0" == szCaption)
                {
                    szCaption = "0.0";
                }
            }
            else
            {
                // Other objects take their caption from the formula sheet's caption column at
                // row Index - 1, with the quote marker turned back into a quote.
                szCaption = Convert.ToString(sv.GetValue(itiRect.Index - 1, ItiRect.CAPTION_COLUMN));
                szCaption = szCaption.Replace("^ú^", "\"");
            }
            // Only rects outside m_itiListRect are listed, so the rects being edited are not
            // offered as operands.
            if (-1 == m_itiListRect.IndexOf(itiRect))
            {
                lstRectObject.Items.Add((bIsUsedLabel ? itiRect.m_TableCellLabel : itiRect.Name) + " = " + szCaption);
            }
        }

        private bool IsLastOperator(string strParsing)
        {
            // The caller must pass non-empty text, since Substring throws when the length is zero.
            string strChar = strParsing.Substring(strParsing.Length - 1, 1);

            if (strOperator.IndexOf(strChar) != -1 || strBracketOpen.IndexOf(strChar) != -1)
            {
                return true;
            }

            return false;
        }

        private bool checkFormulaValue(string formulaValue)
        {
            // Returns true only when '&' occurs after the first character; a leading '&', or none,
            // gives false.
            if (formulaValue.IndexOf("&") > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool SetFormula(bool bAllowEmptyFormula)
        {
            // Applies txtFormula to every rect in m_itiListRect. The caret is saved so it can be
            // put back after an error message.
            int nCaretPos = txtFormula.SelectionStart;
            string strErrMsg = "";
            Region clip = new Region();
            try
            {
                string strFormula = txtFormula.Text;
                string strRealFormula = "";
                // Empty text with bAllowEmptyFormula returns true at once. The finally block runs
                // with no message, and the rects, the repaint and the settle flags are untouched.
                // With false, empty text goes on to the conversion and ends in an error.
                if ("" == strFormula)
                {
                    if (bAllowEmptyFormula)
                    {
                        return true;
                    }
                }
                // The text passes through MakeRealFormulaString and then NomalizeFormula(true). An
                // empty result is thrown as a plain exception and shows the InvalidFormula text.
                strRealFormula = MakeRealFormulaString(strFormula);
                strRealFormula = NomalizeFormula(strRealFormula, true);
                if ("" == strRealFormula)
                {
                    throw new Exception();
                }

                foreach (ItiRect rect in m_itiListRect)
                {
                    // Clip regions are gathered as the loop goes, so rects updated before an
                    // exception are still repainted.
                    clip.Union(rect.ClipRegion());
                    rect.FormulaText = strFormula; //순수 수식 : Formula
                    // Without an '&' past the first character, "&''" is appended once, so "A1+2"
                    // becomes "A1+2&''". From the second rect on the value already contains '&',
                    // so every rect gets the same string.
                    if (!checkFormulaValue(strRealFormula))
                    {
                        strRealFormula = strRealFormula + "&" + "''";
                    }
                    rect.Formula = strRealFormula; //캡션표기
                }
            }
            catch (Exception e)
            {
                // An exception that carries an inner exception shows that message; any other shows
                // InvalidFormula.
                if (null != e.InnerException)
                {
                    strErrMsg = e.InnerException.Message;
                }
                else
                {
                    strErrMsg = Properties.Resources.InvalidFormula;
                }
            }
            finally
            {
                if (strErrMsg != "")
                {
                    MessageBox.Show(strErrMsg, Application.ProductName);
                    txtFormula.Focus();
                    txtFormula.SelectionStart = nCaretPos;
                    txtFormula.SelectionLength = 0;
                }
            }

            ItiApp.MainFrame.Workspace.Invalidate(clip);
            clip.Dispose();

            // With bAllowEmptyFormula, success settles the input and leaves object-selection mode,
            // and failure returns false. Without it the result is true even after an error.
            if (bAllowEmptyFormula)
            {
                if ("" == strErrMsg)
                {
                    m_bInputSettle = true;
                    ItiApp.MainFrame.Document.IsSelectObjectModeForFormulaEdit = false;
                    return true;
                }
                return false;
            }
            return true;
        }

        private InputSign IsOperator(string p)
        {
            // Classifies one token. String.IndexOf with an empty string returns 0, so an empty
            // token comes out as Operator.
            if (strOperator.IndexOf(p) != -1)
            {
                return InputSign.Operator;
            }
            else if (strBracketOpen.IndexOf(p) != -1)
            {
                return InputSign.OpenBracket;
            }
            if (strBracketClose.IndexOf(p) != -1)
            {
                return InputSign.CloseBracket;
            }
            float result = 0;
            string szTemp = p;
            // Lowercasing and turning 'n' into '1' let a name reference such as "n3", as written
            // by MakeRealFormulaString, parse as a number ("13").
            szTemp = szTemp.ToLower().Replace("n", "1");
            if (float.TryParse(szTemp, out result))
            {
                return InputSign.Number;
            }
            else
            {
                szTemp = p;
                FarPoint.Win.Spread.Cell c = null;
                SheetView sv = ItiApp.MainFrame.SheetForFormula;
                // Otherwise the token, with 't' removed, is looked up as a cell. A lookup that
                // throws counts as no cell and gives Error.
                try
                {
                    c = sv.Cells[szTemp.Replace("t", "")];
                }
                catch
                {
                    c = null;
                }
                if (c != null)
                {
                    return InputSign.Number;
                }
                else
                {
                    return InputSign.Error;
                }
            }

        }
    }
}

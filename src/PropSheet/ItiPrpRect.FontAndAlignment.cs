/*
 * Moves edits made on the rectangle property panel's controls onto every rectangle in
 * m_itiListRect: text alignment, font name, size and colour, date format, table field link,
 * rotation and name. Most handlers follow one path: they return while IsLoading is set, hide the
 * text editor if it is editing or send the change to its selection instead, record an undo
 * snapshot unless the preview panel is active, set the property on each rectangle, and invalidate
 * the union of the rectangles' clip regions. Most then store the value in ItiRegistry.AutoValue,
 * mark the document modified and refresh the tool strip. IsLoading keeps handlers from reacting to
 * changes the code makes itself. bIsUserMouseClick marks a user pick so a SelectedIndexChanged
 * handler acts on it once. fPrevFontSize, strFontName and strTxtName hold earlier values to fall
 * back on, and UpdateControls recomputes which controls are enabled.
 */
namespace Seltelix.PropSheet
{
    using FarPoint.Win.Spread;
    using Seltelix;
    using Seltelix.MainClasses;
    using Seltelix.Objects;
    using Seltelix.Properties;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal partial class ItiPrpRect : Form, InterfaceObjectProperty
    {
        #region Event Handlers
        /// <summary>
        /// Shared by the four horizontal alignment radio buttons. It finds the alignment from the
        /// sender's control name, so renaming a button without changing the matching case makes the
        /// handler do nothing.
        /// </summary>
        private void rd_h_left_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }

            ItiTextAlignment itiTextAlignment = ItiTextAlignment.none;
            string controlName = ((Control)sender).Name;

            switch (controlName)
            {
                case "rd_h_left":
                    itiTextAlignment = ItiTextAlignment.left;
                    break;
                case "rd_h_center":
                    itiTextAlignment = ItiTextAlignment.centre;
                    break;
                case "rd_h_right":
                    itiTextAlignment = ItiTextAlignment.right;
                    break;
                case "rd_h_justify":
                    itiTextAlignment = ItiTextAlignment.justify;
                    break;
                default:
                    itiTextAlignment = ItiTextAlignment.none;
                    break;
            }

            // A sender whose name matches none of the cases gives none, and nothing is changed.
            if (itiTextAlignment == ItiTextAlignment.none)
            {
                return;
            }

            // The buttons are re-synced under IsLoading, so the CheckedChanged events this raises
            // return at the guard above.
            SetAlignHorizonal(itiTextAlignment);
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.State = EDITOR_STATE.HIDE;
            }
            // The snapshot is taken before any rectangle changes, so undo restores the state from
            // before this pick.
            if (!ItiApp.IsPreviewObjectPanel)
            {
                ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, int.MaxValue);
            }

            // Only the area covered by the changed rectangles is repainted, not the whole
            // workspace.
            Region invalidateRegion = new Region();
            foreach (ItiRect RectObj in m_itiListRect)
            {
                RectObj.AlignTextHorizon = itiTextAlignment;
                invalidateRegion.Union(RectObj.ClipRegion());
            }

            ItiApp.MainFrame.Workspace.Invalidate(invalidateRegion);
            // The enum is stored as its integer value.
            ItiRegistry.AutoValue.AlignTextHorizon = Convert.ToInt32(itiTextAlignment);
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// Vertical counterpart of the horizontal handler. It reuses the same enum, so top maps to
        /// left and bottom maps to right; rd_v_bottom, for example, stores ItiTextAlignment.right
        /// in AlignTextVertical.
        /// </summary>
        private void rd_v_top_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }

            ItiTextAlignment itiTextAlignment = ItiTextAlignment.none;
            string controlName = ((Control)sender).Name;

            switch (controlName)
            {
                case "rd_v_top":
                    itiTextAlignment = ItiTextAlignment.left;
                    break;
                case "rd_v_center":
                    itiTextAlignment = ItiTextAlignment.centre;
                    break;
                case "rd_v_bottom":
                    itiTextAlignment = ItiTextAlignment.right;
                    break;
                case "rd_v_justify":
                    itiTextAlignment = ItiTextAlignment.justify;
                    break;
                default:
                    itiTextAlignment = ItiTextAlignment.none;
                    break;
            }

            if (itiTextAlignment == ItiTextAlignment.none)
            {
                return;
            }

            SetAlignVertical(itiTextAlignment);
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.State = EDITOR_STATE.HIDE;
            }
            if (!ItiApp.IsPreviewObjectPanel)
            {
                ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, int.MaxValue);
            }

            Region invalidateRegion = new Region();
            foreach (ItiRect RectObj in m_itiListRect)
            {
                RectObj.AlignTextVertical = itiTextAlignment;
                invalidateRegion.Union(RectObj.ClipRegion());
            }

            ItiApp.MainFrame.Workspace.Invalidate(invalidateRegion);
            ItiRegistry.AutoValue.AlignTextVertical = Convert.ToInt32(itiTextAlignment);
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// A valid pick ticks checkBoxUseDateFormat and gives each rectangle
        /// ItiRect.ListDateTimeFormat at the same index, so the combo items must stay in the same
        /// order as that list. SelectedIndex -1 leaves the rectangles unchanged, but the editor is
        /// still hidden.
        /// </summary>
        private void comboBoxUseDateFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }

            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.State = EDITOR_STATE.HIDE;
            }

            if (comboBoxUseDateFormat.SelectedIndex >= 0)
            {
                checkBoxUseDateFormat.CheckState = CheckState.Checked;

                Region invalidateRegion = new Region();
                foreach (ItiRect RectObj in m_itiListRect)
                {
                    RectObj.DateTimeFormat = ItiRect.ListDateTimeFormat[comboBoxUseDateFormat.SelectedIndex];
                    invalidateRegion.Union(RectObj.ClipRegion());
                }
                ItiApp.MainFrame.Workspace.Invalidate(invalidateRegion);
            }
        }

        private void comboBoxField_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only for a user pick, not when code sets the
            // selection. The flag lets SelectedIndexChanged ignore changes made while loading, and
            // that handler clears it once used. Where SelectedIndexChanged came first (Mono), the
            // pick is applied here; the font name and size lists do the same.
            bIsUserMouseClick = true;
            if (sender == comboBoxField)
            {
                comboBoxField_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Acts only when a SelectionChangeCommitted has set bIsUserMouseClick, and clears it so
        /// the pick is applied once.
        /// </summary>
        private void comboBoxField_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsLoading || !bIsUserMouseClick)
            {
                return;
            }
            bIsUserMouseClick = false;

            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.State = EDITOR_STATE.HIDE;
            }

            Region invalidateRegion = new Region();
            foreach (ItiRect RectObj in m_itiListRect)
            {
                // The row comes from the active row of the main spread's active sheet. A negative
                // index, when no row is active, is clamped to 0.
                RectObj.TableRowIndex = ItiApp.MainFrame.GetSpread().ActiveSheet.ActiveRowIndex;
                if (RectObj.TableRowIndex < 0)
                {
                    RectObj.TableRowIndex = 0;
                }
                // The field index is one more than the combo index because LoadTableData skips
                // column 0, so combo item 0 is spread column 1.
                RectObj.TableFieldIndex = comboBoxField.SelectedIndex + 1;
                invalidateRegion.Union(RectObj.ClipRegion());
            }

            ItiApp.MainFrame.Workspace.Invalidate(invalidateRegion);

            // The frame's object list is rebuilt after the link changes.
            ItiApp.MainFrame.RefreshObjectRectList();
        }

        /// <summary>
        /// The name in the box when it gains focus is kept so it can be put back on leaving.
        /// </summary>
        private void comboBoxFontName_GotFocus(object sender, EventArgs e)
        {
            strFontName = comboBoxFontName.Text;
        }

        private void comboBoxFontName_LostFocus(object sender, EventArgs e)
        {
            // Leaving the box empty restores the name it had on entry. A non-empty name is left as
            // typed.
            if (comboBoxFontName.Text == "" && strFontName != "")
            {
                comboBoxFontName.Text = strFontName;
            }
        }

        /// <summary>
        /// Does not check IsLoading; only bIsUserMouseClick gates it, and the flag is cleared at
        /// once. An empty name or an empty rectangle list changes nothing.
        /// </summary>
        private void comboBoxFontName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bIsUserMouseClick)
            {
                return;
            }
            bIsUserMouseClick = false;

            try
            {
                string fontName = comboBoxFontName.Text;
                if (fontName == "" || m_itiListRect.Count == 0)
                {
                    return;
                }

                // While the text editor is editing, the name goes to the editor and its selection
                // only. No undo snapshot is taken and the rectangles are not touched.
                if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
                {
                    ItiApp.MainFrame.TextEditor.SetFontName(fontName);
                    ItiApp.MainFrame.TextEditor.SetSelectionFontName(fontName);
                }
                else
                {
                    if (!ItiApp.IsPreviewObjectPanel)
                    {
                        ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, int.MaxValue);
                    }

                    Region invalidateRegion = new Region();
                    foreach (ItiRect RectObj in m_itiListRect)
                    {
                        RectObj.fontName = fontName;

                        invalidateRegion.Union(RectObj.ClipRegion());
                    }
                    ItiApp.MainFrame._iti6document.IsModified = true;
                    ItiApp.MainFrame.UpdateToolStrip();
                    ItiApp.MainFrame.Workspace.Invalidate(invalidateRegion);
                }
                // The name is stored in AutoValue on both branches.
                ItiRegistry.AutoValue.FontName = fontName;
            }
            catch (Exception exception)
            {
                // Any failure is only logged; the panel shows nothing.
                ItiApp.WriteLogFile(exception.ToString());
            }
        }

        /// <summary>
        /// Any key sets the flag, so a later SelectedIndexChanged from typing or arrow keys applies
        /// the name. Return applies the typed text at once.
        /// </summary>
        private void comboBoxFontName_KeyDown(object sender, KeyEventArgs e)
        {
            bIsUserMouseClick = true;
            if (e.KeyCode == Keys.Return)
            {
                comboBoxFontName_SelectedIndexChanged(sender, e);
            }
        }

        private void comboBoxFontName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bIsUserMouseClick = true;
            comboBoxFontName_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Return commits the typed size with no step, and a size out of range shows a message.
        /// </summary>
        private void comboBoxFontSize_KeyDown(object sender, KeyEventArgs e)
        {
            bIsUserMouseClick = true;
            if (e.KeyCode == Keys.Return)
            {
                setComboBoxFontSize(0f, true);
            }
        }

        /// <summary>
        /// Keeps the first rectangle's size as the fallback for setComboBoxFontSize when the typed
        /// text does not parse. It reads m_itiListRect[0], so the list must not be empty when focus
        /// arrives.
        /// </summary>
        private void comboBoxFontSize_GotFocus(object sender, EventArgs e)
        {
            fPrevFontSize = m_itiListRect[0].fontSize;
        }

        /// <summary>
        /// Leaving the box always commits its text.
        /// </summary>
        private void comboBoxFontSize_LostFocus(object sender, EventArgs e)
        {
            setComboBoxFontSize(0f, true);
        }

        private void comboBoxFontSize_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bIsUserMouseClick = true;
            comboBoxFontSize_SelectedIndexChanged(sender, e);
        }

        private void comboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            IsLoading = false;

            if (bIsUserMouseClick)
            {
                bIsUserMouseClick = false;
                setComboBoxFontSize(0f, true);
            }
        }

        /// <summary>
        /// The dialog opens on the colour currently shown in the label.
        /// </summary>
        private void labelFontColor_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.ShowHelp = true;
            colorDialog.Color = labelFontColor.BackColor;

            if (colorDialog.ShowDialog(ItiApp.MainFrame) == DialogResult.OK)
            {
                // While editing, the colour goes to the editor's selection. The edited rectangle's
                // user text is then rebuilt from the editor's first-run size, style, name and
                // colour. This branch writes nothing to AutoValue and does not mark the document
                // modified.
                if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
                {
                    ItiApp.MainFrame.TextEditor.SetSelectionFontColor(colorDialog.Color);

                    if (ItiApp.MainFrame.TextEditor.m_itiRect != null)
                    {
                        ItiEditBox box = ItiApp.MainFrame.TextEditor;
                        box.m_itiRect.UpdateUserText(box.GetFirstFontSize(), box.GetFirstFontStyle(), box.GetFirstFontName(),
                            box.GetFirstFontColor());
                    }

                    labelFontColor.BackColor = colorDialog.Color;
                }
                else
                {
                    Region invalidateRegion = new Region();
                    foreach (ItiRect RectObj in m_itiListRect)
                    {
                        RectObj.fontColor = colorDialog.Color;

                        // After fontColor changes, each rectangle rebuilds its user text from its
                        // own first-run attributes.
                        RectObj.UpdateUserText(RectObj.GetFirstFontSize(), RectObj.GetFirstFontStyle(), RectObj.GetFirstFontName(), 
                            RectObj.GetFirstFontColor());

                        invalidateRegion.Union(RectObj.ClipRegion());
                    }
                    labelFontColor.BackColor = colorDialog.Color;
                    ItiRegistry.AutoValue.FontColor = colorDialog.Color;

                    ItiApp.MainFrame._iti6document.IsModified = true;
                    ItiApp.MainFrame.UpdateToolStrip();
                    ItiApp.MainFrame.Workspace.Invalidate(invalidateRegion);
                }
            }
        }
        
        /// <summary>
        /// Copies the slider value into num_clarity and runs the numeric handler directly, so both
        /// controls share one path.
        /// </summary>
        private void track_clarity_Scroll(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            num_clarity.Value = track_clarity.Value;
            this.numericUpDownTransparent_ValueChanged(sender, e);
        }

        /// <summary>
        /// Repeats a size step while a size button is held down. It stops the timer if auto size
        /// has been turned on, and it shows no range message.
        /// </summary>
        private void tmTickValue_Tick(object sender, EventArgs e)
        {
            if (checkBoxFontSizeAuto.Checked)
            {
                tmTickValue.Enabled = false;
                return;
            }

            setComboBoxFontSize(fIncrement, false);
            bIsUserMouseClick = true;
            // Math.Abs(f)/f is +1 or -1, so the step grows by 0.5 in its own direction on each
            // tick: 0.5, 1.0, 1.5, 2.0. Because the size is rounded half-to-even, a start of 12
            // goes 12.5→12, then 13, then 14.5→14, then 16.
            fIncrement += Math.Abs(fIncrement) / (fIncrement) * 0.5f;
        }

        /// <summary>
        /// The name held on entry is what gets restored if the document rejects the new one.
        /// </summary>
        private void txt_name_GotFocus(object sender, EventArgs e)
        {
            strTxtName = txt_name.Text;
        }
        
        private void txt_name_LostFocus(object sender, EventArgs e)
        {
            if (ItiApp.MainFrame == null || ItiApp.MainFrame.Document == null)
            {
                return;
            }

            // The document checks the new name against the first rectangle. A refused name is
            // reverted.
            bool retValue = ItiApp.MainFrame.Document.IsNameChangable(m_itiListRect[0], this.txt_name.Text);
            if (!retValue)
            {
                txt_name.Text = strTxtName;
            }
        }

        private void txt_name_KeyDown(object sender, KeyEventArgs e)
        {
            // Return moves focus to the tab control, which raises LostFocus and runs the name
            // check.
            if (e.KeyCode == Keys.Return)
            {
                tabRectPrp.Focus();
                e.Handled = false;
            }
        }

        // ***********************begins to process panel focus event.
        private void tabPage_1_Enter(object sender, EventArgs e)
        {
            // Both panel-focus flags on the main frame are set together on enter and cleared
            // together on leave.
            ItiApp.MainFrame.bIsPropertyPanelFocused = true;
            ItiApp.MainFrame.bIsTablePanelFocused = true;
        }

        private void tabPage_1_Leave(object sender, EventArgs e)
        {
            ItiApp.MainFrame.bIsPropertyPanelFocused = false;
            ItiApp.MainFrame.bIsTablePanelFocused = false;
        }

        /// <summary>
        /// Ignored in auto-size mode. Otherwise it steps the size up by 1, with a message if the
        /// result is out of range.
        /// </summary>
        private void btnFontSizeIncrease_Click(object sender, EventArgs e)
        {
            if (checkBoxFontSizeAuto.Checked)
            {
                return;
            }

            bIsUserMouseClick = true;
            setComboBoxFontSize(1f, true);
        }

        /// <summary>
        /// Ignored in auto-size mode. Otherwise it steps the size down by 1, with a message if the
        /// result is out of range.
        /// </summary>
        private void btnFontSizeDecrease_Click(object sender, EventArgs e)
        {
            if (checkBoxFontSizeAuto.Checked)
            {
                return;
            }

            bIsUserMouseClick = true;
            setComboBoxFontSize(-1f, true);
        }

        /// <summary>
        /// Shared by both size buttons. The sender picks the sign of the first step, and the timer
        /// then repeats the step.
        /// </summary>
        private void btnFontSizeIncrease_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender == this.btnFontSizeDecrease)
            {
                fIncrement = -0.5f;
            }
            else
            {
                fIncrement = 0.5f;
            }
            tmTickValue.Enabled = true;
        }

        private void btnFontSizeIncrease_MouseUp(object sender, MouseEventArgs e)
        {
            // Zeroing the step and stopping the timer ends the repeat.
            fIncrement = 0f;
            tmTickValue.Enabled = false;
        }

        private void btn_rotate_CW_Click(object sender, EventArgs e)
        {
            // For whole-degree values this gives the largest multiple of 90 strictly below the
            // current angle, wrapped into 0–359. For example 0 → (269/90 floored to 2, minus 3) ×
            // 90 = -90 → 270, 90 → 0, 45 → 0, and 359 → 270.
            decimal num = (Math.Floor(((num_curl.Value + 359M) - 90M) / 90M) - 3M) * 90M;
            if (num >= 360M)
            {
                num -= 360M;
            }
            else if (num < 0M)
            {
                num = 360M + num;
            }

            // This snapshot is taken even in the preview panel, unlike the other handlers.
            ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, int.MaxValue);
            num_curl.Value = num;
        }

        private void btn_rotate_W_Click(object sender, EventArgs e)
        {
            // Gives the smallest multiple of 90 strictly above the current angle, wrapped. For
            // example 0 → 90, 45 → 90, and 270 → 360 → 0.
            decimal num = Math.Floor((num_curl.Value + 90M) / 90M) * 90M;
            if (num >= 360M)
            {
                num -= 360M;
            }
            else if (num < 0M)
            {
                num = 360M + num;
            }

            ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, int.MaxValue);
            num_curl.Value = num;
        }

        //***********************end the property panel focus event

        private ItiTextAlignment GetAlignVertical()
        {
            // Reads the vertical buttons back into the shared enum: bottom is right and top is
            // left. It returns none when no button is checked.
            if (rd_v_bottom.Checked)
            {
                return ItiTextAlignment.right;
            }
            if (rd_v_top.Checked)
            {
                return ItiTextAlignment.left;
            }
            if (rd_v_center.Checked)
            {
                return ItiTextAlignment.centre;
            }
            if (rd_v_justify.Checked)
            {
                return ItiTextAlignment.justify;
            }

            return ItiTextAlignment.none;
        }

        /// <summary>
        /// Reads the horizontal buttons back into the enum, returning none when no button is
        /// checked.
        /// </summary>
        private ItiTextAlignment GetAlignHorizonal()
        {
            if (rd_h_right.Checked)
            {
                return ItiTextAlignment.right;
            }
            if (rd_h_left.Checked)
            {
                return ItiTextAlignment.left;
            }
            if (rd_h_center.Checked)
            {
                return ItiTextAlignment.centre;
            }
            if (rd_h_justify.Checked)
            {
                return ItiTextAlignment.justify;
            }

            return ItiTextAlignment.none;
        }

        /// <summary>
        /// Keeps only the ItiRect items from the view's full selection. It returns null, not an
        /// empty list, when there is no main frame or no rectangle is selected, so callers must
        /// test for null.
        /// </summary>
        private List<ItiRect> GetSelectedObjects()
        {
            MainFrame frame = ItiApp.MainFrame;
            if (frame == null)
            {
                return null;
            }

            List<ItiRect> result = new List<ItiRect>();
            foreach (ItiDrawObject drawObject in frame.View.SelctedObjectAll)
            {
                if (drawObject is ItiRect)
                {
                    result.Add((ItiRect)drawObject);
                }
            }

            if (result.Count < 1)
            {
                return null;
            }

            return result;
        }

        private void LoadFontInfo()
        {
            ItiEditBox editor = ItiApp.MainFrame.TextEditor;
            // Set before any control is filled, so handlers that test IsLoading ignore the values
            // written here.
            IsLoading = true;
            if (editor.Visible && editor.State == EDITOR_STATE.EDITING)
            {
                try
                {
                    // Entries 3 to 6 describe bold, italic, underline and strikeout across the
                    // selection. A negative entry shows as indeterminate, a positive one as
                    // checked and zero as unchecked.
                    int[] sameFontFormat = editor.IsSameFontFormat();

                    if (sameFontFormat[3] < 0)
                    {
                        checkBoxFontBold.CheckState = CheckState.Indeterminate;
                    }
                    else
                    {
                        checkBoxFontBold.CheckState = sameFontFormat[3] > 0 ? CheckState.Checked : CheckState.Unchecked;
                    }

                    if (sameFontFormat[4] < 0)
                    {
                        checkBoxFontItalic.CheckState = CheckState.Indeterminate;
                    }
                    else
                    {
                        checkBoxFontItalic.CheckState = sameFontFormat[4] > 0 ? CheckState.Checked : CheckState.Unchecked;
                    }

                    if (sameFontFormat[5] < 0)
                    {
                        checkBoxFontUnderline.CheckState = CheckState.Indeterminate;
                    }
                    else
                    {
                        checkBoxFontUnderline.CheckState = sameFontFormat[5] > 0 ? CheckState.Checked : CheckState.Unchecked;
                    }

                    if (sameFontFormat[6] < 0)
                    {
                        checkBoxFontStrike.CheckState = CheckState.Indeterminate;
                    }
                    else
                    {
                        checkBoxFontStrike.CheckState = sameFontFormat[6] > 0 ? CheckState.Checked : CheckState.Unchecked;
                    }

                    comboBoxFontName.Text = editor.GetSelectionFontName();
                    float fontsize = editor.GetSelectionFontSize();
                    // A size of zero or less, as with a mixed selection, leaves the size box
                    // blank.
                    if (fontsize > 0f)
                    {
                        comboBoxFontSize.Text = Convert.ToString(fontsize);
                    }
                    else
                    {
                        comboBoxFontSize.Text = "";
                    }
                    labelFontColor.BackColor = editor.GetSelectionFontColor();
                }
                catch (Exception ex)
                {
                    // A failure while reading the editor is only logged, and the panel keeps what
                    // it had.
                    ItiApp.WriteLogFile(ex.ToString());
                }
            }
            else
            {
                // An empty or null rectangle list loads nothing.
                if (m_itiListRect == null || m_itiListRect.Count <= 0)
                {
                    return;
                }
                if (IsLoading)
                {
                    return;
                }
                IsLoading = true;

                checkBoxFontItalic.Checked = (m_itiListRect[0].fontStyle & FontStyle.Italic) == FontStyle.Italic;
                checkBoxFontBold.Checked = (m_itiListRect[0].fontStyle & FontStyle.Bold) == FontStyle.Bold;
                checkBoxFontStrike.Checked = (m_itiListRect[0].fontStyle & FontStyle.Strikeout) == FontStyle.Strikeout;
                checkBoxFontUnderline.Checked = (m_itiListRect[0].fontStyle & FontStyle.Underline) == FontStyle.Underline;

                comboBoxFontName.Text = m_itiListRect[0].fontName;
                comboBoxFontSize.Text = m_itiListRect[0].fontSize.ToString();
                IsLoading = false;
            }
        }

        /// <summary>
        /// Sets the numeric conversion state on each rectangle and repaints the whole workspace. No
        /// undo snapshot is taken.
        /// </summary>
        private void makeNumToFullHalf(CONVERT_HALF2FULL chfState)
        {
            foreach (ItiRect RectObj in m_itiListRect)
            {
                RectObj.NumericConvertState = chfState;
            }
            ItiApp.MainFrame.Workspace.Invalidate();

            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }


        /// <summary>
        /// Fills the field combo from the main spread's column names. Linking is disabled unless a
        /// spread exists with exactly one sheet.
        /// </summary>
        private void LoadTableData()
        {
            comboBoxField.Items.Clear();
            FpSpread spread = ItiApp.MainFrame.GetSpread();
            if (spread == null || spread.Sheets.Count != 1)
            {
                checkBoxLinkTable.Enabled = false;
                comboBoxField.Enabled = false;
                return;
            }
            checkBoxLinkTable.Enabled = true;

            String strTmpData = "";
            // Column 0 is skipped. Each column uses its label, or the first column-header cell's
            // value when the label is empty.
            for (int i = 1; i < spread.Sheets[0].ColumnCount; i++)
            {
                strTmpData = spread.Sheets[0].Columns.Get(i).Label;
                if (strTmpData.Length < 1)
                {
                    strTmpData = Convert.ToString(spread.Sheets[0].ColumnHeader.Cells.Get(0, i).Value);
                }

                int cnt = 0;
                for (int j = 0; j < comboBoxField.Items.Count; j++)
                {
                    if (comboBoxField.Items[j].ToString() == strTmpData || comboBoxField.Items[j].ToString().StartsWith(strTmpData + "("))
                    {
                        cnt++;
                    }
                }
                // A repeated name gets the count of that name already listed, with or without a
                // suffix, so the second "Name" is added as "Name(1)" and the third as "Name(2)".
                if (cnt > 0)
                {
                    strTmpData += "(" + cnt + ")";
                }

                comboBoxField.Items.Add(strTmpData);
            }
        }

        /// <summary>
        /// Checks exactly the button matching the value, or none for none, with IsLoading raised so
        /// the CheckedChanged handlers return early.
        /// </summary>
        private void SetAlignVertical(ItiTextAlignment itiTextAlignment)
        {
            IsLoading = true;
            rd_v_bottom.Checked = itiTextAlignment == ItiTextAlignment.right;
            rd_v_top.Checked = itiTextAlignment == ItiTextAlignment.left;
            rd_v_center.Checked = itiTextAlignment == ItiTextAlignment.centre;
            rd_v_justify.Checked = itiTextAlignment == ItiTextAlignment.justify;
            IsLoading = false;
        }

        /// <summary>
        /// Horizontal counterpart of SetAlignVertical, with the same IsLoading guard.
        /// </summary>
        private void SetAlignHorizonal(ItiTextAlignment itiTextAlignment)
        {
            IsLoading = true;
            rd_h_right.Checked = itiTextAlignment == ItiTextAlignment.right;
            rd_h_left.Checked = itiTextAlignment == ItiTextAlignment.left;
            rd_h_center.Checked = itiTextAlignment == ItiTextAlignment.centre;
            rd_h_justify.Checked = itiTextAlignment == ItiTextAlignment.justify;
            IsLoading = false;
        }

        /// <summary>
        /// Applies a font size, either typed or stepped by fIncAmount. It returns if IsLoading is
        /// already set, so a nested call from a change event does nothing.
        /// </summary>
        private void setComboBoxFontSize(float fIncAmount, bool bMessage)
        {
            if (IsLoading)
            {
                return;
            }
            IsLoading = true;

            float fontSize = fPrevFontSize;

            try
            {
                // Text plus step is rounded to a whole size. Anything outside 1–999 is clamped:
                // "1200" becomes 999 and "0.4" rounds to 0 and becomes 1. bMessage only controls
                // the range message.
                fontSize = Convert.ToSingle(Math.Round(Convert.ToSingle(comboBoxFontSize.Text) + fIncAmount));
                if (fontSize < 1.0f || fontSize >= 1000.0f)
                {
                    if (bMessage)
                    {
                        MessageBox.Show(Resources.InvalidFontSizeRange, Application.ProductName);
                    }
                    if (fontSize < 1.0f)
                    {
                        fontSize = 1f;
                    }
                    else
                    {
                        fontSize = 999f;
                    }
                }
                // Only a size that parsed successfully becomes the new fallback.
                fPrevFontSize = fontSize;
            }
            catch (FormatException)
            {
                // A parse failure always shows a message, whatever bMessage says, and falls back
                // to fPrevFontSize.
                MessageBox.Show(Resources.InvalidNumberValue, Application.ProductName);
                fontSize = fPrevFontSize;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Application.ProductName);
                fontSize = fPrevFontSize;
            }

            // While editing, only the editor's selection is resized and the edited rectangle's
            // user text is rebuilt. No undo or AutoValue is written here.
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.SetSelectionFontSize(fontSize);
                if (ItiApp.MainFrame.TextEditor.m_itiRect != null)
                {
                    ItiEditBox box = ItiApp.MainFrame.TextEditor;
                    box.m_itiRect.UpdateUserText(box.GetFirstFontSize(), box.GetFirstFontStyle(), box.GetFirstFontName(),
                        box.GetFirstFontColor());
                }
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                {
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, int.MaxValue);
                }

                Region invalidateRegion = new Region();
                foreach (ItiRect RectObj in m_itiListRect)
                {
                    RectObj.fontSize = fontSize;

                    RectObj.UpdateUserText(RectObj.GetFirstFontSize(), RectObj.GetFirstFontStyle(), RectObj.GetFirstFontName(),
                        RectObj.GetFirstFontColor());

                    invalidateRegion.Union(RectObj.ClipRegion());
                }

                ItiRegistry.AutoValue.FontSize = fontSize;
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
                ItiApp.MainFrame.Workspace.Invalidate(invalidateRegion);
            }
            // The box is rewritten with the size actually applied, so a clamped or fallback value
            // replaces what was typed.
            comboBoxFontSize.Text = Convert.ToString(fontSize);

            IsLoading = false;
        }
        #endregion

        #region InterfaceObjectProperty Members
        /// <summary>
        /// Enables or disables the transparency number box and slider together.
        /// </summary>
        public void EnableTransparencyCtrl(bool bIsEnable)
        {
            num_clarity.Enabled = bIsEnable;
            track_clarity.Enabled = bIsEnable;
        }

        public void UpdateControls()
        {
            // Transparency is off while the text editor is editing. The formula-mode step at the
            // end can turn the number box back on.
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                num_clarity.Enabled = false;
                track_clarity.Enabled = false;
            }
            else
            {
                num_clarity.Enabled = true;
                track_clarity.Enabled = true;
            }

            IsLoading = true;
            // The limit controls are set again further down from the Checked state after
            // auto-limit is reconciled, and that later assignment is the one that stands.
            numericUpDownLimitMax.Enabled = numericUpDownLimitMin.Enabled = label23.Enabled = label24.Enabled =
                (checkBoxFontSizeAutoLimit.CheckState == CheckState.Checked);

            checkBoxUseDateFormatStyle.Enabled = checkBoxShiftDate.Enabled =
                (checkBoxUseDateFormat.CheckState == CheckState.Checked);

            // The custom style box needs its own checkbox and an enabled parent. The preset combo
            // is enabled only when the custom style box is not.
            txtUseDateFormatStyle.Enabled = (checkBoxUseDateFormatStyle.Enabled &&
                    checkBoxUseDateFormatStyle.CheckState == CheckState.Checked);
            numericUpDownShiftDate.Enabled = label7.Enabled =
                (checkBoxShiftDate.Enabled && checkBoxShiftDate.CheckState == CheckState.Checked);
            comboBoxUseDateFormat.Enabled = (checkBoxUseDateFormat.Checked && !txtUseDateFormatStyle.Enabled);
            IsLoading = false;

            IsLoading = true;
            // Rotation is locked when the object is fixed or when the first rectangle belongs to a
            // group. This reads m_itiListRect[0], so the list must not be empty.
            num_curl.Enabled = btn_rotate_CW.Enabled = btn_rotate_W.Enabled =
                !(chk_fix.Checked || m_itiListRect[0].m_bIsGroupMember);
            IsLoading = false;

            if (ItiApp.MainFrame.ForcedEdit_LabelTable != null)
            {
                txt_name.Enabled = false;
            }
            else
            {
                // Renaming is possible only when exactly one rectangle is shown and the frame has
                // no ForcedEdit_LabelTable.
                txt_name.Enabled = (m_itiListRect.Count == 1);
            }

            cmbCurrency.Enabled = chkCurrency.Checked;

            comboBoxFontSize.Enabled = !checkBoxFontSizeAuto.Checked;
            // Turning auto size off also clears the auto-limit checkbox.
            checkBoxFontSizeAutoLimit.Checked = checkBoxFontSizeAuto.Checked && checkBoxFontSizeAutoLimit.Checked;
            checkBoxFontSizeAutoLimit.Enabled = checkBoxFontSizeAuto.Checked;

            label23.Enabled = label24.Enabled = numericUpDownLimitMax.Enabled = numericUpDownLimitMin.Enabled = checkBoxFontSizeAutoLimit.Checked;

            comboBoxField.Enabled = chk_trim.Enabled = chk_Half_Fulll_Num.Enabled =
                (checkBoxLinkTable.CheckState == CheckState.Checked);

            // The full/half radio buttons need a table link and a half/full checkbox that is not
            // unchecked, so an indeterminate state also enables them.
            rd_num_full.Enabled = rd_num_half.Enabled = ((checkBoxLinkTable.CheckState == CheckState.Checked &&
                !(chk_Half_Fulll_Num.CheckState == CheckState.Unchecked)));

            txtFormula.Enabled = btnClear.Enabled = btnLeftBraket.Enabled = btnRightBraket.Enabled = btnStrSum.Enabled = btnPlus.Enabled =
                btnMinus.Enabled = btnMultiply.Enabled = lstRectObject.Enabled = btnNum7.Enabled = btnNum8.Enabled = btnNum9.Enabled =
                btnNum4.Enabled = btnNum5.Enabled = btnNum6.Enabled = btnNum6.Enabled = btnNum1.Enabled = btnNum2.Enabled = btnNum3.Enabled =
                btnNumPoint.Enabled = btnNum0.Enabled = btnBack.Enabled = btnStrSum.Enabled = btnDivide.Enabled = btn_cancel.Enabled = btnSettle.Enabled =
                chk_edit_formula.Checked;

            // The document's formula selection mode follows the checkbox. Turning it on clears the
            // selected object index and name, hides the editor and re-enables the transparency
            // number box.
            ItiApp.MainFrame.Document.IsSelectObjectModeForFormulaEdit = chk_edit_formula.Checked;
            if (ItiApp.MainFrame.Document.IsSelectObjectModeForFormulaEdit)
            {
                ItiApp.MainFrame.Document.SelectedObjectIdx  = "";
                ItiApp.MainFrame.Document.SelectedObjectName = "";
                ItiApp.MainFrame.TextEditor.State  = EDITOR_STATE.HIDE;
                num_clarity.Enabled                = true;
            }
        }
        #endregion

    }
}

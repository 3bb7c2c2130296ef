/*
 * Handlers that push the text-rectangle property sheet's control values into the drawing. Each
 * handler returns at once while IsLoading is set, so values the code writes into controls do not
 * loop back as user edits. Most then pick one of two targets: the shared inline TextEditor when it
 * is editing, or every rectangle in m_itiListRect otherwise. On the rectangle path they union each
 * ClipRegion so only those areas repaint, set IsModified and refresh the tool strip; some first
 * record an undo step. Several also store the value in ItiRegistry.AutoValue, and a few re-sync
 * sibling controls inside an IsLoading bracket.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Seltelix.Extension;
using Seltelix.MainClasses;
using Seltelix.Objects;
using Seltelix.Properties;

namespace Seltelix.PropSheet
{
    internal partial class ItiPrpRect : Form, InterfaceObjectProperty
    {
        /// <summary>
        /// Toggles italic along one of three paths. If the editor is editing non-empty text, it
        /// styles the selection. If the editor is editing empty text, it sets the style for typing.
        /// Otherwise it restyles every selected rectangle. The underline and strikeout handlers
        /// below follow the same pattern with a different FontStyle flag.
        /// </summary>
        private void checkBoxFontItalic_CheckedChanged(object sender, EventArgs e)
        {
            // IsLoading is raised while the sheet fills its controls from the selection, so
            // setting Checked there does not restyle anything.
            if (IsLoading)
            {
                return;
            }
            // Editing with text: only the selected characters change, so the rectangle behind the
            // editor is told the new attributes of its first run rather than the checkbox value.
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING && ItiApp.MainFrame.TextEditor.Text != "")
            {
                ItiApp.MainFrame.TextEditor.SetSelectionFontStyle(FontStyle.Italic, checkBoxFontItalic.Checked);
                if (ItiApp.MainFrame.TextEditor.m_itiRect != null)
                {
                    var itiEditBox = ItiApp.MainFrame.TextEditor;
                    // UpdateUserText takes size, style, name and colour read back from the
                    // editor's first run, so the rectangle's stored user text matches what the
                    // selection now shows.
                    itiEditBox.m_itiRect.UpdateUserText(itiEditBox.GetFirstFontSize(), itiEditBox.GetFirstFontStyle(),
                        itiEditBox.GetFirstFontName(), itiEditBox.GetFirstFontColor());
                }
                ItiApp.MainFrame.TextEditor.Invalidate();
                // The early return skips the ItiRegistry.AutoValue update at the end, so styling a
                // selection leaves the default style for new rectangles unchanged.
                return;
            }
            else if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING && ItiApp.MainFrame.TextEditor.Text == "")
            {
                // With no text yet there is nothing to select, so the style is set for what will
                // be typed. Focus goes back to the editor so typing can continue, and control then
                // falls through to the registry update.
                ItiApp.MainFrame.TextEditor.SetFontItalicStyle(checkBoxFontItalic.Checked);
                ItiApp.MainFrame.TextEditor.Focus();
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                {
                    // The undo snapshot is taken before any rectangle changes, so undo restores
                    // the pre-change state; the preview panel records none.
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, int.MaxValue);
                }

                // A new Region starts empty and grows by each rectangle's clip area. With no
                // rectangles selected the union stays empty and nothing repaints.
                var region = new Region();
                foreach (var rect in m_itiListRect)
                {
                    rect.SetFontStyle(FontStyle.Italic, checkBoxFontItalic.Checked);
                    // After the style flag changes, the rectangle's own first-run attributes are
                    // fed back into UpdateUserText so its stored text formatting follows the new
                    // style.
                    rect.UpdateUserText(rect.GetFirstFontSize(), rect.GetFirstFontStyle(),
                        rect.GetFirstFontName(), rect.GetFirstFontColor());
                    region.Union(rect.ClipRegion());
                }
                ItiApp.MainFrame.Workspace.Invalidate(region);
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
            // AutoValue.FontStyle is a flag set, so only the italic bit is changed. For example,
            // Bold|Italic (1|2 = 3) with the box cleared becomes 3 & ~2 = 1 (Bold), and Bold with
            // the box checked becomes 1 | 2 = 3.
            if (checkBoxFontItalic.Checked)
            {
                ItiRegistry.AutoValue.FontStyle |= FontStyle.Italic;
            }
            else
            {
                ItiRegistry.AutoValue.FontStyle &= ~FontStyle.Italic;
            }
        }

        /// <summary>
        /// Same three paths as the italic handler, applied to the underline flag.
        /// </summary>
        private void checkBoxFontUnderline_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING && ItiApp.MainFrame.TextEditor.Text != "")
            {
                ItiApp.MainFrame.TextEditor.SetSelectionFontStyle(FontStyle.Underline, checkBoxFontUnderline.Checked);
                if (ItiApp.MainFrame.TextEditor.m_itiRect != null)
                {
                    var itiEditBox = ItiApp.MainFrame.TextEditor;
                    itiEditBox.m_itiRect.UpdateUserText(itiEditBox.GetFirstFontSize(), itiEditBox.GetFirstFontStyle(),
                        itiEditBox.GetFirstFontName(), itiEditBox.GetFirstFontColor());
                }
                ItiApp.MainFrame.TextEditor.Invalidate();
                return;
            }
            else if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING && ItiApp.MainFrame.TextEditor.Text == "")
            {
                ItiApp.MainFrame.TextEditor.SetFontUnderlineStyle(checkBoxFontUnderline.Checked);
                ItiApp.MainFrame.TextEditor.Focus();
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                {
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, int.MaxValue);
                }

                var region = new Region();
                foreach (var rect in m_itiListRect)
                {
                    rect.SetFontStyle(FontStyle.Underline, checkBoxFontUnderline.Checked);
                    rect.UpdateUserText(rect.GetFirstFontSize(), rect.GetFirstFontStyle(),
                        rect.GetFirstFontName(), rect.GetFirstFontColor());
                    region.Union(rect.ClipRegion());
                }
                ItiApp.MainFrame.Workspace.Invalidate(region);
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
            if (checkBoxFontUnderline.Checked)
            {
                // Sets only the Underline bit (4) in the default style, so bits set by the other
                // checkboxes are kept.
                ItiRegistry.AutoValue.FontStyle |= FontStyle.Underline;
            }
            else
            {
                ItiRegistry.AutoValue.FontStyle &= ~FontStyle.Underline;
            }
        }

        /// <summary>
        /// Same three paths as the italic handler, applied to the strikeout flag.
        /// </summary>
        private void checkBoxFontStrike_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING && ItiApp.MainFrame.TextEditor.Text != "")
            {
                ItiApp.MainFrame.TextEditor.SetSelectionFontStyle(FontStyle.Strikeout, checkBoxFontStrike.Checked);
                if (ItiApp.MainFrame.TextEditor.m_itiRect != null)
                {
                    var itiEditBox = ItiApp.MainFrame.TextEditor;
                    itiEditBox.m_itiRect.UpdateUserText(itiEditBox.GetFirstFontSize(), itiEditBox.GetFirstFontStyle(),
                        itiEditBox.GetFirstFontName(), itiEditBox.GetFirstFontColor());
                }
                ItiApp.MainFrame.TextEditor.Invalidate();
                return;
            }
            else if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING && ItiApp.MainFrame.TextEditor.Text == "")
            {
                ItiApp.MainFrame.TextEditor.SetFontStrikeStyle(checkBoxFontStrike.Checked);
                ItiApp.MainFrame.TextEditor.Focus();
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                {
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, int.MaxValue);
                }

                var region = new Region();
                foreach (var rect in m_itiListRect)
                {
                    rect.SetFontStyle(FontStyle.Strikeout, checkBoxFontStrike.Checked);
                    rect.UpdateUserText(rect.GetFirstFontSize(), rect.GetFirstFontStyle(),
                        rect.GetFirstFontName(), rect.GetFirstFontColor());
                    region.Union(rect.ClipRegion());
                }
                ItiApp.MainFrame.Workspace.Invalidate(region);
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
            if (checkBoxFontStrike.Checked)
            {
                // Sets or clears only the Strikeout bit (8) and keeps the other default-style
                // bits.
                ItiRegistry.AutoValue.FontStyle |= FontStyle.Strikeout;
            }
            else
            {
                ItiRegistry.AutoValue.FontStyle &= ~FontStyle.Strikeout;
            }
        }

        /// <summary>
        /// Turns off line wrapping. While editing it goes straight to the editor. That path records
        /// no undo step, does not touch the default, and does not mark the document modified.
        /// </summary>
        private void checkBoxNoWrap_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.NoWrap = checkBoxNoWrap.Checked;
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                {
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, int.MaxValue);
                }
                var region = new Region();
                // Rectangles take the flag directly; NoWrap is not a font style, so there is no
                // UpdateUserText step here.
                foreach (var rect in m_itiListRect)
                {
                    rect.NoWrap = checkBoxNoWrap.Checked;
                    region.Union(rect.ClipRegion());
                }
                ItiApp.MainFrame.Workspace.Invalidate(region);
                // Only the rectangle path makes the wrap setting the default for new rectangles.
                ItiRegistry.AutoValue.NoWrap = checkBoxNoWrap.Checked;
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        /// <summary>
        /// Sets the flag that leaves out the background when printing. The on-screen look does not
        /// change, so nothing is invalidated, no undo step is recorded, and the editor's state is
        /// ignored.
        /// </summary>
        private void checkBoxNoBackground_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }

            foreach (var rect in m_itiListRect)
            {
                rect.m_bNoBackInPrint = checkBoxNoBackground.Checked;
            }
            ItiRegistry.AutoValue.NoBackInPrint = checkBoxNoBackground.Checked;
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// Links the selected rectangles to a field of the active spreadsheet row, or unlinks them.
        /// Any open edit is hidden first, because the rectangle's text source changes.
        /// </summary>
        private void checkBoxLinkTable_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }

            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.State = EDITOR_STATE.HIDE;
            }
            if (!checkBoxLinkTable.Checked)
            {
                // bIsUserMouseClick is cleared before the combo is reset to its first entry, so
                // the programmatic change can be told apart from a user pick. The guard avoids
                // setting index 0 on an empty list.
                if (comboBoxField.Items.Count > 0)
                {
                    bIsUserMouseClick = false;
                    comboBoxField.SelectedIndex = 0;
                }
                var region = new Region();
                foreach (var rect in m_itiListRect)
                {
                    // A field index of -1 marks the rectangle as unlinked.
                    rect.TableFieldIndex = -1;
                    region.Union(rect.ClipRegion());
                }
                ItiApp.MainFrame.Workspace.Invalidate(region);
            }
            else
            {
                // A linked rectangle does not keep a date format, so the date checkbox is cleared
                // with IsLoading raised. This keeps checkBoxUseDateFormat_CheckedChanged from
                // running and rewriting formats mid-change.
                IsLoading = true;
                checkBoxUseDateFormat.Checked = false;
                comboBoxUseDateFormat.Enabled = false;
                IsLoading = false;

                // current editing item reset
                if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
                {
                    ItiApp.MainFrame.TextEditor.State = EDITOR_STATE.HIDE;
                }

                var region = new Region();
                foreach (var rect in m_itiListRect)
                {
                    // ActiveRowIndex can be negative when the sheet has no active row, so the next
                    // lines clamp it to row 0.
                    rect.TableRowIndex = ItiApp.MainFrame.GetSpread().ActiveSheet.ActiveRowIndex;
                    if (rect.TableRowIndex < 0)
                    {
                        rect.TableRowIndex = 0;
                    }
                    // Combo entries are shifted by one against field indexes: entry 0 links field
                    // 1, entry 2 links field 3. With nothing selected (-1) the stored index
                    // becomes 0.
                    rect.TableFieldIndex = comboBoxField.SelectedIndex + 1;
                    region.Union(rect.ClipRegion());
                }
                ItiApp.MainFrame.Workspace.Invalidate(region);
            }

            // Formulas are recalculated after the links change so linked text shows current
            // values. The object list and the sheet's controls are then rebuilt to match.
            ItiApp.MainFrame.FormulaRefresh();
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();

            ItiApp.MainFrame.RefreshObjectRectList();
            UpdateControls();
        }

        /// <summary>
        /// Clears or applies a date format on the selected rectangles. An empty string removes the
        /// format; otherwise the combo's entry picks one from ItiRect.ListDateTimeFormat by the
        /// same index.
        /// </summary>
        private void checkBoxUseDateFormat_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.State = EDITOR_STATE.HIDE;
            }

            var region = new Region();
            if (!checkBoxUseDateFormat.Checked)
            {
                foreach (var rect in m_itiListRect)
                {
                    rect.DateTimeFormat = "";
                    region.Union(rect.ClipRegion());
                }
            }
            else
            {
                // The combo index is used directly as a position in ListDateTimeFormat, so the two
                // lists must stay aligned and equal in length.
                if (comboBoxUseDateFormat.SelectedIndex >= 0)
                {
                    foreach (var rect in m_itiListRect)
                    {
                        rect.DateTimeFormat = ItiRect.ListDateTimeFormat[comboBoxUseDateFormat.SelectedIndex];
                        rect.DefaultDateFormatState =
                            (checkBoxUseDateFormatStyle.CheckState == CheckState.Checked);
                        // The style box is overwritten on each pass. With several rectangles
                        // selected it ends up holding the last one's DefaultDateFormat, and each
                        // rectangle copies the box value when the style checkbox is checked.
                        txtUseDateFormatStyle.Text = rect.DefaultDateFormat;

                        rect.DefaultShiftDateTimeState =
                            (checkBoxShiftDate.CheckState == CheckState.Checked);
                        // This write to the shift box is not inside an IsLoading bracket.
                        numericUpDownShiftDate.Value = rect.DefaultShiftDateTime;
                        if (checkBoxUseDateFormatStyle.CheckState == CheckState.Checked)
                        {
                            rect.DateTimeFormatStyle = txtUseDateFormatStyle.Text;
                        }
                        region.Union(rect.ClipRegion());
                    }
                }
                else
                {
                    // With no format chosen, the first entry is selected and no rectangle changes
                    // here. The region stays empty, so the invalidate below repaints nothing.
                    comboBoxUseDateFormat.SelectedIndex = 0;
                }
            }
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();

            // RestoreProperties reloads the controls from the rectangles. The object view is
            // restored only once its window handle exists.
            RestoreProperties();
            if (ItiApp.MainFrame.form_view_objects != null)
            {
                if (ItiApp.MainFrame.form_view_objects.IsHandleCreated)
                {
                    ItiApp.MainFrame.form_view_objects.Restore();
                }
            }

            UpdateControls();
            // The repaint comes last, after the controls and object view reflect the new format.
            ItiApp.MainFrame.Workspace.Invalidate(region);
        }

        /// <summary>
        /// Marks the selected rectangles as printed or not, and makes that the default for new
        /// rectangles. The object view is restored whenever it exists, with no handle check.
        /// </summary>
        private void chk_print_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }

            var region = new Region();
            foreach (var rect in m_itiListRect)
            {
                rect.IsPrinted = chk_print.Checked;
                region.Union(rect.ClipRegion());
            }
            ItiRegistry.AutoValue.IsPrinted = chk_print.Checked;
            if (ItiApp.MainFrame.form_view_objects != null)
            {
                ItiApp.MainFrame.form_view_objects.Restore();
            }
            ItiApp.MainFrame.Workspace.Invalidate(region);
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }


        /// <summary>
        /// Locks or unlocks the selected rectangles' regions. UpdateControls runs first so the
        /// sheet's controls match the new lock state.
        /// </summary>
        private void chk_fix_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            foreach (ItiRect rect in m_itiListRect)
            {
                rect.SetLockRegion = chk_fix.Checked;
            }

            UpdateControls();

            if (ItiApp.MainFrame.form_view_objects != null)
            {
                ItiApp.MainFrame.form_view_objects.Restore();
            }
            // No region is gathered here, so the whole workspace repaints. ShowProperty at the end
            // shows the property sheet again for the changed selection.
            ItiApp.MainFrame.Workspace.Invalidate();
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
            ItiApp.MainFrame.ShowProperty();
        }

        /// <summary>
        /// Three-state switch for digit width conversion. The width radios are usable when the box
        /// is Checked or Indeterminate, and disabled when Unchecked.
        /// </summary>
        private void chk_Half_Fulll_Num_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            rd_num_full.Enabled = rd_num_half.Enabled
                                  = !(chk_Half_Fulll_Num.CheckState == CheckState.Unchecked);

            // The radios are enabled just above, so if rd_num_full was not already checked this
            // assignment raises its handler, which runs its own conversion first. When Unchecked,
            // the radios are disabled and that handler returns early.
            rd_num_full.Checked = true;
            // Only a fully Checked box converts half-width digits to full-width. Indeterminate and
            // Unchecked both pass NONE.
            makeNumToFullHalf(chk_Half_Fulll_Num.CheckState == CheckState.Checked
                                  ? CONVERT_HALF2FULL.HALF2FULL
                                  : CONVERT_HALF2FULL.NONE);
        }

        /// <summary>
        /// Indeterminate counts as off here: only CheckState.Checked turns trimming on.
        /// </summary>
        private void chk_trim_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            foreach (ItiRect rect in m_itiListRect)
            {
                rect.Trim = (chk_trim.CheckState == CheckState.Checked);
            }
            ItiApp.MainFrame.Workspace.Invalidate();
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// Line spacing is in box units. convertVResolution with false turns the entered value into
        /// the internal value stored on the editor or rectangles.
        /// </summary>
        private void numericUpDownLineSpace_ValueChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            // The entered value goes to the box after converting it with convertVResolution.
            var lineSpace = Convert.ToSingle(numericUpDownLineSpace.Value);
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                // While editing, only the editor changes. The box is rewritten with the entered
                // value under IsLoading so this handler is not raised again.
                ItiApp.MainFrame.TextEditor.LineSpace = convertVResolution(lineSpace, false);
                IsLoading = true;
                numericUpDownLineSpace.Value = Convert.ToDecimal(lineSpace);
                IsLoading = false;
            }
            else
            {
                var region = new Region();
                foreach (var rect in m_itiListRect)
                {
                    // Each rectangle gets the same converted value.
                    rect.LineSpace = convertVResolution(lineSpace, false);
                    region.Union(rect.ClipRegion());
                }
                IsLoading = true;
                // The box is refreshed from the first rectangle's stored spacing, converted with
                // true, so it shows what was actually stored. This needs at least one selected
                // rectangle, or the index throws.
                numericUpDownLineSpace.Value =
                    Convert.ToDecimal(convertVResolution(m_itiListRect[0].LineSpace, true));
                IsLoading = false;
                ItiApp.MainFrame.Workspace.Invalidate(region);
                // The default for new rectangles keeps the value as entered, not the converted
                // one.
                ItiRegistry.AutoValue.LineSpace = lineSpace;
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        /// <summary>
        /// Letter spacing follows the same steps as line spacing, but uses the horizontal
        /// conversion because the distance runs along the text line.
        /// </summary>
        private void numericUpDownLetterDistance_ValueChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            var charDistance = Convert.ToSingle(numericUpDownLetterDistance.Value);
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.CharDistance = convertHResolution(charDistance, false);
                IsLoading = true;
                numericUpDownLetterDistance.Value = Convert.ToDecimal(charDistance);
                IsLoading = false;
            }
            else
            {
                var region = new Region();
                foreach (var rect in m_itiListRect)
                {
                    rect.CharDistance = convertHResolution(charDistance, false);
                    region.Union(rect.ClipRegion());
                }
                IsLoading = true;
                numericUpDownLetterDistance.Value =
                    Convert.ToDecimal(convertHResolution(m_itiListRect[0].CharDistance, true));
                IsLoading = false;
                ItiApp.MainFrame.Workspace.Invalidate(region);
                ItiRegistry.AutoValue.CharDistance = charDistance;
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        /// <summary>
        /// Sets the transparency of the selected rectangles from num_clarity, stored as a 16-bit
        /// value.
        /// </summary>
        private void numericUpDownTransparent_ValueChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            var region = new Region();
            foreach (ItiRect rect in m_itiListRect)
            {
                rect.m_nTransparent = Convert.ToInt16(num_clarity.Value);
                region.Union(rect.ClipRegion());
            }
            // The track bar is synced under IsLoading so its own change handler does not set the
            // value a second time.
            IsLoading = true;
            track_clarity.Value = (int)num_clarity.Value;
            IsLoading = false;
            ItiRegistry.AutoValue.DecimalTransparent = Convert.ToInt16(num_clarity.Value);
            ItiApp.MainFrame.Workspace.Invalidate(region);
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// Changes only the left inner margin. Reading the current margin first keeps the other
        /// three sides as they are.
        /// </summary>
        private void numLeft_ValueChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                var padding = ItiApp.MainFrame.TextEditor.GetMargin();
                // Horizontal resolution is used for left and right margins. Convert.ToInt32 rounds
                // the float to the nearest whole number, with halves going to the even neighbour
                // (2.5 becomes 2, 3.5 becomes 4).
                padding.Left = Convert.ToInt32(convertHResolution(Convert.ToSingle(numLeft.Value), false));
                // While editing, only the editor's margin changes. The document is not marked
                // modified and the workspace is not repainted.
                ItiApp.MainFrame.TextEditor.SetMargin(padding);
            }
            else
            {
                var region = new Region();
                foreach (ItiRect rect in m_itiListRect)
                {
                    var padding = rect.GetMargin();
                    padding.Left = Convert.ToInt32(convertHResolution(Convert.ToSingle(numLeft.Value), false));
                    rect.SetMargin(padding);
                    region.Union(rect.ClipRegion());
                }

                ItiApp.MainFrame.Workspace.Invalidate(region);
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        /// <summary>
        /// Right inner margin; same steps as the left, the other sides kept.
        /// </summary>
        private void numRight_ValueChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                var padding = ItiApp.MainFrame.TextEditor.GetMargin();
                padding.Right = Convert.ToInt32(convertHResolution(Convert.ToSingle(numRight.Value), false));
                ItiApp.MainFrame.TextEditor.SetMargin(padding);
            }
            else
            {
                var region = new Region();
                foreach (ItiRect rect in m_itiListRect)
                {
                    var padding = rect.GetMargin();
                    padding.Right = Convert.ToInt32(convertHResolution(Convert.ToSingle(numRight.Value), false));
                    rect.SetMargin(padding);
                    region.Union(rect.ClipRegion());
                }

                ItiApp.MainFrame.Workspace.Invalidate(region);
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        /// <summary>
        /// Top inner margin; vertical resolution is used because this distance runs down the page.
        /// </summary>
        private void numTop_ValueChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                var padding = ItiApp.MainFrame.TextEditor.GetMargin();
                padding.Top = Convert.ToInt32(convertVResolution(Convert.ToSingle(numTop.Value), false));
                ItiApp.MainFrame.TextEditor.SetMargin(padding);
            }
            else
            {
                var region = new Region();
                foreach (ItiRect rect in m_itiListRect)
                {
                    var padding = rect.GetMargin();
                    padding.Top = Convert.ToInt32(convertVResolution(Convert.ToSingle(numTop.Value), false));
                    rect.SetMargin(padding);
                    region.Union(rect.ClipRegion());
                }

                ItiApp.MainFrame.Workspace.Invalidate(region);
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        /// <summary>
        /// Bottom inner margin, converted with vertical resolution like the top.
        /// </summary>
        private void numBottom_ValueChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                var padding = ItiApp.MainFrame.TextEditor.GetMargin();
                padding.Bottom = Convert.ToInt32(convertVResolution(Convert.ToSingle(numBottom.Value), false));
                ItiApp.MainFrame.TextEditor.SetMargin(padding);
            }
            else
            {
                var region = new Region();
                foreach (ItiRect rect in m_itiListRect)
                {
                    var padding = rect.GetMargin();
                    padding.Bottom =
                        Convert.ToInt32(convertVResolution(Convert.ToSingle(numBottom.Value), false));
                    rect.SetMargin(padding);
                    region.Union(rect.ClipRegion());
                }

                ItiApp.MainFrame.Workspace.Invalidate(region);
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        /// <summary>
        /// When a box is left with its text erased, its Value still holds the last accepted number,
        /// so that number is written back as text. Both NumericUpDown and NumericUpDownEx senders
        /// are handled.
        /// </summary>
        private void numRight_LostFocus(object sender, EventArgs e)
        {
            if (((Control)sender).Text == "")
            {
                if (sender is NumericUpDown)
                {
                    ((Control)sender).Text = Convert.ToString((sender as NumericUpDown).Value);
                }
                else if (sender is NumericUpDownEx)
                {
                    ((Control)sender).Text = Convert.ToString((sender as NumericUpDownEx).Value);
                }
            }
        }

        /// <summary>
        /// Sets the rotation angle of the selected rectangles, folded into 0 up to but not
        /// including 360.
        /// </summary>
        private void num_curl_ValueChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            // Assigning Value raises this handler again, so the folding repeats in nested calls.
            // For example, 730 becomes 370 and then 10; -30 becomes 330.
            if (num_curl.Value >= 360)
            {
                num_curl.Value = num_curl.Value - 360;
            }
            if (num_curl.Value < 0)
            {
                num_curl.Value = 360 + num_curl.Value;
            }
            foreach (ItiRect itiRect in m_itiListRect)
            {
                itiRect.Curl = Convert.ToSingle(num_curl.Value);
            }
            ItiApp.MainFrame.Workspace.Invalidate();
            ItiApp.MainFrame._iti6document.IsModified = true;

            // The flag is set before RefreshProperty so the main frame can tell this rotation came
            // from the numeric box.
            ItiApp.MainFrame.m_bItiRectIsRotatingByAngleNumeric = true;

            ItiApp.MainFrame.RefreshProperty();

            ItiApp.MainFrame.UpdateToolStrip();
            // Focus goes back to the angle box, since RefreshProperty may have moved it.
            num_curl.Focus();
        }

        /// <summary>
        /// Click rather than CheckedChanged, so this runs only on user clicks. The pair is forced
        /// into opposite states by hand, so vertical and normal are never both checked.
        /// </summary>
        private void radioButtonFontDirectVertical_Click(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            radioButtonFontDirectVertical.Checked = true;
            if (radioButtonFontDirectNormal.Checked == radioButtonFontDirectVertical.Checked)
            {
                radioButtonFontDirectNormal.Checked = !radioButtonFontDirectVertical.Checked;
            }
            // While editing, only the editor changes direction. The default for new rectangles and
            // the undo history are updated only on the rectangle path.
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.Vertical = radioButtonFontDirectVertical.Checked;
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                {
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, int.MaxValue);
                }
                var region = new Region();
                foreach (var rect in m_itiListRect)
                {
                    rect.Vertical = radioButtonFontDirectVertical.Checked;
                    region.Union(rect.ClipRegion());
                }
                ItiApp.MainFrame.Workspace.Invalidate(region);
                ItiRegistry.AutoValue.StringVertical = radioButtonFontDirectVertical.Checked;
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        /// <summary>
        /// Mirror of the vertical handler: Vertical is stored as the inverse of the normal button.
        /// </summary>
        private void radioButtonFontDirectNormal_Click(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            radioButtonFontDirectNormal.Checked = true;
            if (radioButtonFontDirectVertical.Checked == radioButtonFontDirectNormal.Checked)
            {
                radioButtonFontDirectVertical.Checked = !radioButtonFontDirectNormal.Checked;
            }
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.Vertical = !radioButtonFontDirectNormal.Checked;
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                {
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, int.MaxValue);
                }
                var region = new Region();
                foreach (var rect in m_itiListRect)
                {
                    rect.Vertical = !radioButtonFontDirectNormal.Checked;
                    region.Union(rect.ClipRegion());
                }
                ItiApp.MainFrame.Workspace.Invalidate(region);
                ItiRegistry.AutoValue.StringVertical = !radioButtonFontDirectNormal.Checked;
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        /// <summary>
        /// Runs both when rd_num_full becomes checked and when it is unchecked. Checked converts
        /// half-width to full-width; unchecked converts full-width to half-width.
        /// </summary>
        private void rd_num_full_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            // Disabled radios mean the parent checkbox is Unchecked, so no conversion happens.
            if (!rd_num_half.Enabled)
            {
                return;
            }
            makeNumToFullHalf(rd_num_full.Checked
                                  ? CONVERT_HALF2FULL.HALF2FULL
                                  : CONVERT_HALF2FULL.FULL2HALF);
        }
    }
}

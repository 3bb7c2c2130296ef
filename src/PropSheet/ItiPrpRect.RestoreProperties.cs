/*
 * Loads rectangle objects' settings into the property sheet and writes control edits back to them.
 * RestoreProperties either inserts an object name picked on the canvas into the formula text, or
 * reads the current selection and fills the formula tab through LoadFormulaInfo, which also stores
 * that selection in m_itiListRect for the handlers. Each non-empty change handler returns at once
 * while IsLoading is set, so filling controls during a load writes nothing back. Otherwise it
 * applies the control value to every object in m_itiListRect or to the active text editor, and
 * most handlers then invalidate the workspace, mark the document modified and refresh the tool
 * strip. The two resolution helpers convert lengths between the document's unit and screen pixels.
 */
using Seltelix.Extension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Seltelix.MainClasses;
using Seltelix.Objects;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Seltelix.PropSheet
{
    /// <summary>
    /// Property sheet for rectangle objects.
    /// </summary>
    partial class ItiPrpRect : Form, InterfaceObjectProperty
    {

        #region Class local variables.

        /// <summary>
        /// Objects that every change handler in this sheet updates. LoadFormulaInfo assigns it from
        /// the current selection, so handlers that run before the first load would iterate a null
        /// list.
        /// </summary>
        public List<ItiRect> m_itiListRect;

        /// <summary>
        /// Gate for the one-character symbol replacement in txtFormula_TextChanged. The handler
        /// clears it before rewriting the text, so the nested TextChanged raised by that rewrite
        /// does not replace again.
        /// </summary>
        private bool bIsChanged;


        #endregion

        #region Load/Unload event handlers.


        /// <summary>
        /// While true, every non-empty change handler returns immediately, so control values set
        /// during a load are not copied back into the objects or counted as a document
        /// modification.
        /// </summary>
        public System.Boolean IsLoading { get; set; }

        /// <summary>
        /// Has two modes. If the document holds an object picked for formula editing and is not
        /// already in that mode, it inserts that object's quoted name into the formula. Otherwise,
        /// while the tab control is visible, it reloads the sheet from the current selection.
        /// Exceptions are logged and never rethrown.
        /// </summary>
        public void RestoreProperties()
        {
            try
            {
                this.IsLoading = true;
                // SelectedObjectIdx is non-empty only while a pick is pending. The mode flag is
                // tested first so that a pick is consumed once, and the flag is set straight away
                // so later calls take the reload branch.
                if (!ItiApp.MainFrame.Document.IsSelectObjectModeForFormulaEdit && (ItiApp.MainFrame.Document.SelectedObjectIdx != ""))
                {
                    ItiApp.MainFrame.Document.IsSelectObjectModeForFormulaEdit = true;

                    try
                    {
                        string strObjName = ItiApp.MainFrame.Document.SelectedObjectName;

                        // IsLoading is cleared only around the text assignment so that
                        // txtFormula_TextChanged runs for the inserted name and marks the document
                        // modified. The previous value is then restored.
                        bool isload = this.IsLoading;

                        this.IsLoading = false;

                        // The name is wrapped in double quotes before AddStringInEquation merges
                        // it into the existing formula text.
                        txtFormula.Text = AddStringInEquation(txtFormula.Text, "\"" + strObjName + "\"");
                        this.IsLoading = isload;

                        // Selects the first list entry whose text contains the name as a
                        // substring. If "Rect1" comes earlier in the list than "Rect10", picking
                        // Rect10 selects "Rect1". The loop stops at the first hit.
                        for (int n = 0; n < lstRectObject.Items.Count; n++)
                        {

                            if (((string)lstRectObject.Items[n]).IndexOf(strObjName) != -1)
                            {
                                lstRectObject.SelectedIndex = n;
                                break;
                            }
                        }

                        // Puts the caret after the inserted text and focuses the box, so the user
                        // can keep typing the formula.
                        txtFormula.SelectionStart = txtFormula.TextLength;
                        txtFormula.Focus();


                    }
                    catch (Exception ex)
                    {
                        ItiApp.WriteLogFile(ex.ToString());
                    }
                    // Clearing the pending pick makes the next call skip this branch. Both are
                    // cleared even when the insert above threw, because the catch only logs.
                    ItiApp.MainFrame.Document.SelectedObjectIdx = "";
                    ItiApp.MainFrame.Document.SelectedObjectName = "";

                    this.IsLoading = false;
                    // This path returns before UpdateControls, so control enabling is not
                    // refreshed after a name is inserted.
                    return;
                }
                else
                {
                    // When the property tabs are hidden nothing is loaded, and the method returns
                    // without calling UpdateControls.
                    if ((this.tabRectPrp.Visible))
                    {
                        try
                        {
                            m_bInputSettle = true;
                            List<ItiRect> itilistRect = GetSelectedObjects();
                            // With no selected rectangles the method returns early.
                            // LoadFormulaInfo is not called, so m_itiListRect keeps the previous
                            // selection.
                            if (itilistRect == null || itilistRect.Count < 1)
                            {
                                return;
                            }
                            // The main info is loaded before the formula info. LoadFormulaInfo is
                            // the step that replaces m_itiListRect with this list.
                            LoadMainInfo(itilistRect);
                            LoadFormulaInfo(itilistRect);
                        }
                        catch (Exception ex)
                        {
                            ItiApp.WriteLogFile(ex.ToString());
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                this.IsLoading = false;
            }
            catch (Exception ex)
            {
                // Logs only the exception message, unlike the inner catches, which log the full
                // ToString output with the stack trace.
                ItiApp.WriteLogFile(ex.Message);
            }


            // Runs after a normal reload and after a caught outer exception, but not after any of
            // the early returns above.
            UpdateControls();
        }



        /// <summary>
        /// Reports the drawing-object type this sheet edits, as required by
        /// InterfaceObjectProperty.
        /// </summary>
        public Type GetOwnerItiDrawObjectType()
        {

            return typeof(ItiRect);
        }

        /// <summary>
        /// Exposes the sheet's tab control through the interface, so callers can reach the property
        /// pages.
        /// </summary>
        public TabControl PropertyContainer
        {
            get { return this.tabRectPrp; }
        }
        #endregion

        #region UI Event Handler

        private void txt_name_TextChanged(object sender, EventArgs e)
        {
        }

        private void tabPage_Formula_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns the automatic font-size limit on or off for every selected rectangle. When it is
        /// turned on, a min or max still at 0 is filled in first and shown in the spinners. When it
        /// is turned off, the size from comboBoxFontSize is applied again, either to the editor
        /// selection or to each object.
        /// </summary>
        private void checkBoxFontSizeAutoLimit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.IsLoading) return;
            foreach (ItiRect itirect in m_itiListRect)
            {

                itirect.DefaultFontSizeAutoLimit = checkBoxFontSizeAutoLimit.CheckState == CheckState.Checked;
                // With the registry default in use, zero limits are taken from the registry
                // defaults. Otherwise the next branch uses the combo's size for both: text "12"
                // gives min 12 and max 12. Convert.ToInt32 needs the combo text to be a whole
                // number.
                if (checkBoxFontSizeAutoLimit.CheckState == CheckState.Checked && ItiRegistry.Default.DefaultFontSizeUseState)//若默認下
                {
                    if (itirect.DefaultFontSizeMin == 0)
                    {
                        itirect.DefaultFontSizeMin = ItiRegistry.Default.DefaultFontSizeMin;
                    }
                    if (itirect.DefaultFontSizeMax == 0)
                    {
                        itirect.DefaultFontSizeMax = ItiRegistry.Default.DefaultFontSizeMax;

                    }
                    // Setting Value while IsLoading is false raises the spinners' ValueChanged
                    // handlers, so this can cascade into numericUpDownLimitMin/Max_ValueChanged.
                    // With several objects, the spinners end up showing the last object's limits.
                    numericUpDownLimitMin.Value = Convert.ToDecimal(itirect.DefaultFontSizeMin);
                    numericUpDownLimitMax.Value = Convert.ToDecimal(itirect.DefaultFontSizeMax);
                }
                else if (checkBoxFontSizeAutoLimit.CheckState == CheckState.Checked)
                {
                    if (itirect.DefaultFontSizeMin == 0)
                    {
                        itirect.DefaultFontSizeMin = Convert.ToInt32(this.comboBoxFontSize.Text);
                    }
                    if (itirect.DefaultFontSizeMax == 0)
                    {
                        itirect.DefaultFontSizeMax = Convert.ToInt32(this.comboBoxFontSize.Text);
                    }
                    numericUpDownLimitMin.Value = Convert.ToDecimal(itirect.DefaultFontSizeMin);
                    numericUpDownLimitMax.Value = Convert.ToDecimal(itirect.DefaultFontSizeMax);
                }
                else//把自動限制字體取消
                {
                    // While the text editor is open, the size goes to the editor's selection and
                    // the edited rectangle's user text is rebuilt from the editor's first font.
                    // This block runs once for each object in the list.
                    if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
                    {
                        ItiApp.MainFrame.TextEditor.SetSelectionFontSizeForLimit(Convert.ToSingle(comboBoxFontSize.Text));

                        if (ItiApp.MainFrame.TextEditor.m_itiRect != null)//在文本編輯狀態也需要直接改變，不然之下的changed會改回原來的值
                        {
                            ItiApp.MainFrame.TextEditor.m_itiRect.UpdateUserText(ItiApp.MainFrame.TextEditor.GetFirstFontSize(), ItiApp.MainFrame.TextEditor.GetFirstFontStyle(), ItiApp.MainFrame.TextEditor.GetFirstFontName(), ItiApp.MainFrame.TextEditor.GetFirstFontColor());
                        }

                        ItiApp.MainFrame.TextEditor.Focus();
                        ItiApp.MainFrame.TextEditor.Invalidate();


                    }
                    else
                    {
                        // An undo snapshot is pushed only outside the preview panel, and one
                        // snapshot is pushed for each object in the list.
                        if (ItiApp.IsPreviewObjectPanel == false)
                        {
                            ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, Int32.MaxValue);
                        }
                        // Resets the object's font size to the combo value, then rebuilds its user
                        // text from the object's own first font attributes.
                        itirect.fontSize = Convert.ToSingle(comboBoxFontSize.Text);
                        itirect.UpdateUserText(itirect.GetFirstFontSize(), itirect.GetFirstFontStyle(), itirect.GetFirstFontName(), itirect.GetFirstFontColor());
                    }

                }
            }

            ItiApp.MainFrame.Workspace.Invalidate();
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
            // Remembers the checkbox state in the registry AutoValue settings, so it can be used
            // as the default later.
            ItiRegistry.AutoValue.DefaultFontSizeUseState = checkBoxFontSizeAutoLimit.Checked;
            UpdateControls();
        }

        /// <summary>
        /// Stores the new lower font-size limit on every object and applies a font size chosen from
        /// the two limits and the combo size. It also writes the limit to the registry AutoValue
        /// settings and returns focus to the spinner.
        /// </summary>
        private void numericUpDownLimitMin_ValueChanged(object sender, EventArgs e)
        {
            if (this.IsLoading) return;
            // Stops the minimum from going above a non-zero maximum. A maximum of 0 leaves the
            // minimum unclamped. Because setting Value raises ValueChanged again, the rest of this
            // method also runs in that nested call.
            if ((numericUpDownLimitMax.Value < numericUpDownLimitMin.Value) && ((numericUpDownLimitMax.Value != 0)))
            {
                numericUpDownLimitMin.Value = numericUpDownLimitMax.Value;
            }
            // Wraps values at 1000: 1003 becomes 3 and -2 becomes 998. Each adjustment raises
            // ValueChanged again before the current call continues.
            if (numericUpDownLimitMin.Value >= 1000)
            {
                numericUpDownLimitMin.Value = numericUpDownLimitMin.Value - 1000;

            }
            if (numericUpDownLimitMin.Value < 0)
            {
                numericUpDownLimitMin.Value = 1000 + numericUpDownLimitMin.Value;

            }
            foreach (ItiRect itirect in m_itiListRect)
            {

                itirect.DefaultFontSizeMin = (int)numericUpDownLimitMin.Value;

                if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
                {
                    // Chooses the applied size. If max ≤ combo size, it uses min when
                    // GetRangeState is true and max otherwise; if max > combo size, it uses min.
                    // Example with min 8 and combo 24: max 20 and range state true gives 8, range
                    // state false gives 20; max 30 gives 8.
                    ItiApp.MainFrame.TextEditor.SetSelectionFontSizeForLimit((float)numericUpDownLimitMax.Value <= Convert.ToSingle(comboBoxFontSize.Text) ? (itirect.GetRangeState ? (float)numericUpDownLimitMin.Value : (float)numericUpDownLimitMax.Value) : (float)numericUpDownLimitMin.Value);

                    if (ItiApp.MainFrame.TextEditor.m_itiRect != null)
                    {

                        ItiApp.MainFrame.TextEditor.m_itiRect.UpdateUserText(ItiApp.MainFrame.TextEditor.GetFirstFontSize(), ItiApp.MainFrame.TextEditor.GetFirstFontStyle(), ItiApp.MainFrame.TextEditor.GetFirstFontName(), ItiApp.MainFrame.TextEditor.GetFirstFontColor());

                    }
                    ItiApp.MainFrame.TextEditor.Focus();
                    ItiApp.MainFrame.TextEditor.Invalidate();
                }
                else
                {
                    // Outside the editor, an undo snapshot is pushed for each object unless the
                    // preview panel is active, and the same size rule sets fontSize.
                    if (ItiApp.IsPreviewObjectPanel == false)
                    {
                        ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, Int32.MaxValue);
                    }

                    itirect.fontSize = (float)numericUpDownLimitMax.Value <= Convert.ToSingle(comboBoxFontSize.Text) ? (itirect.GetRangeState ? (float)numericUpDownLimitMin.Value : (float)numericUpDownLimitMax.Value) : (float)numericUpDownLimitMin.Value;
                    itirect.UpdateUserText(itirect.GetFirstFontSize(), itirect.GetFirstFontStyle(), itirect.GetFirstFontName(), itirect.GetFirstFontColor());
                }
            }

            ItiApp.MainFrame.Workspace.Invalidate();
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
            ItiRegistry.AutoValue.DefaultFontSizeMin = Convert.ToInt32(numericUpDownLimitMin.Value);
            UpdateControls();
            // Focus is taken back to the spinner because the editing branch above moves focus into
            // the text editor.
            numericUpDownLimitMin.Focus();
        }

        /// <summary>
        /// Mirrors the minimum handler for the upper limit. It clamps, wraps, stores the value on
        /// each object, applies a size, saves the value to the registry AutoValue settings and
        /// refocuses the spinner.
        /// </summary>
        private void numericUpDownLimitMax_ValueChanged(object sender, EventArgs e)
        {
            if (this.IsLoading) return;
            // Raises the maximum up to the minimum when it is non-zero and has fallen below it.
            // Setting Value re-enters this handler.
            if ((numericUpDownLimitMax.Value < numericUpDownLimitMin.Value) && ((numericUpDownLimitMax.Value != 0)))
            {
                numericUpDownLimitMax.Value = numericUpDownLimitMin.Value;

            }
            // Same wrap at 1000 as the minimum: 1005 becomes 5 and -1 becomes 999.
            if (numericUpDownLimitMax.Value >= 1000)
            {
                numericUpDownLimitMax.Value = numericUpDownLimitMax.Value - 1000;

            }
            if (numericUpDownLimitMax.Value < 0)
            {
                numericUpDownLimitMax.Value = 1000 + numericUpDownLimitMax.Value;
            }
            foreach (ItiRect itirect in m_itiListRect)
            {
                itirect.DefaultFontSizeMax = (int)numericUpDownLimitMax.Value;
                if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
                {
                    // Size rule for the maximum. If min ≥ combo size, it uses min; otherwise it
                    // uses min when GetRangeState is true and max when it is false. Example: min
                    // 10, combo 12, max 20 gives 20 when the range state is false and 10 when it
                    // is true.
                    ItiApp.MainFrame.TextEditor.SetSelectionFontSizeForLimit((float)numericUpDownLimitMin.Value >= Convert.ToSingle(comboBoxFontSize.Text) ? (float)numericUpDownLimitMin.Value : (itirect.GetRangeState ? (float)numericUpDownLimitMin.Value : (float)numericUpDownLimitMax.Value));
                    if (ItiApp.MainFrame.TextEditor.m_itiRect != null)
                    {
                        ItiApp.MainFrame.TextEditor.m_itiRect.UpdateUserText(ItiApp.MainFrame.TextEditor.GetFirstFontSize(), ItiApp.MainFrame.TextEditor.GetFirstFontStyle(), ItiApp.MainFrame.TextEditor.GetFirstFontName(), ItiApp.MainFrame.TextEditor.GetFirstFontColor());

                    }
                    ItiApp.MainFrame.TextEditor.Focus();
                    ItiApp.MainFrame.TextEditor.Invalidate();
                }
                else
                {
                    if (ItiApp.IsPreviewObjectPanel == false)
                    {
                        ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, Int32.MaxValue);
                    }
                    itirect.fontSize = (float)numericUpDownLimitMin.Value >= Convert.ToSingle(comboBoxFontSize.Text) ? (float)numericUpDownLimitMin.Value : (itirect.GetRangeState ? (float)numericUpDownLimitMin.Value : (float)numericUpDownLimitMax.Value);
                    itirect.UpdateUserText(itirect.GetFirstFontSize(), itirect.GetFirstFontStyle(), itirect.GetFirstFontName(), itirect.GetFirstFontColor());
                }
            }

            ItiApp.MainFrame.Workspace.Invalidate();
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
            ItiRegistry.AutoValue.DefaultFontSizeMax = Convert.ToInt32(numericUpDownLimitMax.Value);
            UpdateControls();
            numericUpDownLimitMax.Focus();
        }

        /// <summary>
        /// Turns the date shift on or off for the selection. The text editor is hidden first, so
        /// that the objects are changed directly rather than through an open edit.
        /// </summary>
        private void checkBoxShiftDate_CheckedChanged(object sender, EventArgs e)
        {
            if (this.IsLoading) return;
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.State = EDITOR_STATE.HIDE;
            }
            foreach (ItiRect itirect in m_itiListRect)
            {
                itirect.DefaultShiftDateTimeState = checkBoxShiftDate.CheckState == CheckState.Checked;
                // With a single object, the spinner and the date format are re-synced from the
                // controls. With several objects, each object's own values are assigned back to
                // it, so that objects with different settings keep them.
                if (m_itiListRect.Count == 1)
                {
                    if (checkBoxShiftDate.CheckState == CheckState.Checked)//若默認下
                    {

                        // When the box is checked, the spinner shows the object's stored shift.
                        // Because IsLoading is false, a changed Value raises
                        // numericUpDownShiftDate_ValueChanged for the same list.
                        numericUpDownShiftDate.Value = itirect.DefaultShiftDateTime;
                        itirect.DefaultShiftDateTime = (int)numericUpDownShiftDate.Value;
                    }
                    // A preset format from ListDateTimeFormat is used only when the format box is
                    // checked, a combo item is selected, and the object's custom-style flag is
                    // off. Otherwise the custom style text from txtUseDateFormatStyle is applied.
                    if (this.checkBoxUseDateFormat.CheckState == CheckState.Checked && this.comboBoxUseDateFormat.SelectedIndex >= 0 && !itirect.DefaultDateFormatState)
                    {
                        itirect.DateTimeFormat = ItiRect.ListDateTimeFormat[this.comboBoxUseDateFormat.SelectedIndex];
                    }
                    else
                    {
                        itirect.DateTimeFormatStyle = txtUseDateFormatStyle.Text;
                    }
                }
                else
                {
                    if (checkBoxShiftDate.CheckState == CheckState.Checked)//若默認下
                    {
                        itirect.DefaultShiftDateTime = itirect.DefaultShiftDateTime;
                    }
                    if (!itirect.DefaultDateFormatState)
                    {
                        itirect.DateTimeFormat = itirect.DateTimeFormat;
                    }
                    else
                    {
                        itirect.DateTimeFormatStyle = itirect.DateTimeFormatStyle;
                    }
                }

            }

            ItiApp.MainFrame.Workspace.Invalidate();
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
            UpdateControls();
        }

        /// <summary>
        /// Stores the spinner's shift amount on every selected object, then re-applies the date
        /// format by the same single-object or multi-object rule as the shift checkbox handler.
        /// </summary>
        private void numericUpDownShiftDate_ValueChanged(object sender, EventArgs e)
        {
            if (this.IsLoading) return;
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.State = EDITOR_STATE.HIDE;
            }
            foreach (ItiRect itirect in m_itiListRect)
            {
                itirect.DefaultShiftDateTime = (int)numericUpDownShiftDate.Value;
                if (m_itiListRect.Count == 1)
                {
                    if (this.checkBoxUseDateFormat.CheckState == CheckState.Checked && this.comboBoxUseDateFormat.SelectedIndex >= 0 && !itirect.DefaultDateFormatState)
                    {
                        itirect.DateTimeFormat = ItiRect.ListDateTimeFormat[this.comboBoxUseDateFormat.SelectedIndex];
                    }
                    else
                    {
                        itirect.DateTimeFormatStyle = txtUseDateFormatStyle.Text;
                    }
                }
                else
                {
                    if (!itirect.DefaultDateFormatState)
                    {
                        itirect.DateTimeFormat = itirect.DateTimeFormat;
                    }
                    else
                    {
                        itirect.DateTimeFormatStyle = itirect.DateTimeFormatStyle;
                    }
                }
            }

            ItiApp.MainFrame.Workspace.Invalidate();
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
            UpdateControls();
            numericUpDownShiftDate.Focus();
        }

        /// <summary>
        /// The object's DefaultDateFormatState mirrors this checkbox, and the branch below reads
        /// the value just set. Checking the box therefore makes a single object take the style text
        /// rather than the preset format.
        /// </summary>
        private void checkBoxUseDateFormatStyle_CheckedChanged(object sender, EventArgs e)
        {
            if (this.IsLoading) return;
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.State = EDITOR_STATE.HIDE;
            }
            foreach (ItiRect itirect in m_itiListRect)
            {

                itirect.DefaultDateFormatState = checkBoxUseDateFormatStyle.CheckState == CheckState.Checked;
                if (m_itiListRect.Count == 1)
                {
                    if (this.checkBoxUseDateFormat.CheckState == CheckState.Checked && this.comboBoxUseDateFormat.SelectedIndex >= 0 && !itirect.DefaultDateFormatState)
                    {
                        itirect.DateTimeFormat = ItiRect.ListDateTimeFormat[this.comboBoxUseDateFormat.SelectedIndex];
                    }
                    else
                    {
                        itirect.DateTimeFormatStyle = txtUseDateFormatStyle.Text;
                    }
                }
                else
                {
                    if (!itirect.DefaultDateFormatState)
                    {
                        itirect.DateTimeFormat = itirect.DateTimeFormat;
                    }
                    else
                    {
                        itirect.DateTimeFormatStyle = itirect.DateTimeFormatStyle;
                    }
                }

            }

            ItiApp.MainFrame.Workspace.Invalidate();
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
            UpdateControls();
        }

        /// <summary>
        /// Copies the style text into both DefaultDateFormat and DateTimeFormatStyle for every
        /// object on each keystroke. Unlike the other handlers, it does not call UpdateControls.
        /// </summary>
        private void txtUseDateFormatStyle_TextChanged(object sender, EventArgs e)
        {
            if (this.IsLoading) return;
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.State = EDITOR_STATE.HIDE;
            }
            foreach (ItiRect itirect in m_itiListRect)
            {
                itirect.DefaultDateFormat = txtUseDateFormatStyle.Text;
                itirect.DateTimeFormatStyle = txtUseDateFormatStyle.Text;
            }

            ItiApp.MainFrame.Workspace.Invalidate();
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }
        /// <summary>
        /// Converts a horizontal length between the document's unit and screen pixels using the
        /// horizontal screen resolution. With bPrev false it goes from unit to pixels: 2.54 cm at
        /// 96 dpi gives 96. With bPrev true it goes from pixels back to the unit: 96 gives 2.54.
        /// Results are rounded to 2 decimals, and a unit not listed returns 0.
        /// </summary>
        public float convertHResolution(float fHRes, bool bPrev = false)
        {
            float ret = 0;
            switch (ItiApp.MainFrame._iti6document.m_enumPUnit)
            {
                case ItiUnit.Centimeter:
                    ret = bPrev ? fHRes * 2.54f / ItiApp.ScreenResolution.X : fHRes / 2.54f * ItiApp.ScreenResolution.X;
                    break;
                case ItiUnit.Inch:
                    ret = bPrev ? fHRes / ItiApp.ScreenResolution.X : fHRes * ItiApp.ScreenResolution.X;
                    break;
                case ItiUnit.Milimeter:
                    ret = bPrev ? fHRes * 25.4f / ItiApp.ScreenResolution.X : fHRes / 25.4f * ItiApp.ScreenResolution.X;
                    break;
                case ItiUnit.Pixel:
                    ret = fHRes;
                    break;
                case ItiUnit.Point:
                    // Points use 72 per inch. At 96 dpi, 72 pt converts to 96 px, and 48 px
                    // converts back to 36 pt.
                    ret = bPrev ? fHRes * 72f / ItiApp.ScreenResolution.X : fHRes / 72f * ItiApp.ScreenResolution.X;
                    break;
            }
            return Convert.ToSingle(Math.Round(ret, 2));
        }

        /// <summary>
        /// Vertical counterpart of convertHResolution. It uses the same unit factors and rounding
        /// but the Y screen resolution, which matters when the horizontal and vertical dpi differ.
        /// </summary>
        public float convertVResolution(float fVRes, bool bPrev = false)
        {
            float ret = 0;
            switch (ItiApp.MainFrame._iti6document.m_enumPUnit)
            {
                case ItiUnit.Centimeter:
                    ret = bPrev ? fVRes * 2.54f / ItiApp.ScreenResolution.Y : fVRes / 2.54f * ItiApp.ScreenResolution.Y;
                    break;
                case ItiUnit.Inch:
                    ret = bPrev ? fVRes / ItiApp.ScreenResolution.Y : fVRes * ItiApp.ScreenResolution.Y;
                    break;
                case ItiUnit.Milimeter:
                    ret = bPrev ? fVRes * 25.4f / ItiApp.ScreenResolution.Y : fVRes / 25.4f * ItiApp.ScreenResolution.Y;
                    break;
                case ItiUnit.Pixel:
                    ret = fVRes;
                    break;
                case ItiUnit.Point:
                    ret = bPrev ? fVRes * 72f / ItiApp.ScreenResolution.Y : fVRes / 72f * ItiApp.ScreenResolution.Y;
                    break;
            }
            return Convert.ToSingle(Math.Round(ret, 2));
        }
        #endregion

        #region Formula tab.

        /// <summary>
        /// Fills the formula tab from the given selection. It lists the document's rectangles, then
        /// shows each setting that all selected rectangles share. Where the values differ, the
        /// control shows a blank, an index of -1 or an indeterminate check. Any exception is logged
        /// and leaves the controls partly filled.
        /// </summary>
        private void LoadFormulaInfo(List<ItiRect> itilistRect)
        {
            bool bIsEqual = true;

            try
            {
                if (this.chk_edit_formula.Checked == true)
                {
                    this.chk_edit_formula.Checked = false;

                }
                // The list and the document are read through this field, so every handler works on
                // this selection from now on. The document is taken from the first element, so an
                // empty list throws and the exception is logged.
                m_itiListRect = itilistRect;//之後更新用
                this.lstRectObject.Items.Clear();
                // In forced label-table edit mode, only top-level rectangles that belong to a
                // label table are listed.
                if (ItiApp.MainFrame != null && ItiApp.MainFrame.ForcedEdit_LabelTable != null)
                {
                    foreach (ItiDrawObject itidrawObj in m_itiListRect[0].m_pDocument.m_listObjects)
                    {

                        if (itidrawObj is ItiRect)
                        {
                            if ((itidrawObj as ItiRect).IsInLabelTable)
                            {
                                InsertItemsToList(itidrawObj as ItiRect);
                                continue;
                            }
                        }

                    }
                }
                else
                {
                    // Otherwise, top-level rectangles outside label tables are listed, together
                    // with the rectangles held by table links and label tables. Group members are
                    // scanned one level deep, so a group nested inside a group is not expanded.
                    foreach (ItiDrawObject itidrawObj in m_itiListRect[0].m_pDocument.m_listObjects)
                    {
                        if (itidrawObj is ItiRect && (itidrawObj as ItiRect).IsInLabelTable == false)
                        {
                            InsertItemsToList(itidrawObj as ItiRect);
                            continue;
                        }
                        else if (itidrawObj is ItiTableLink)
                        {
                            ItiTableLink tableLink = itidrawObj as ItiTableLink;
                            foreach (ItiRect r in tableLink.m_listLinkRect)
                            {
                                InsertItemsToList(r);
                            }
                            continue;
                        }
                        else if (itidrawObj is ItiLabelTable)
                        {
                            ItiLabelTable labelTable = itidrawObj as ItiLabelTable;

                            foreach (ItiRect r in labelTable.m_listRects)
                            {
                                InsertItemsToList(r);
                            }

                            continue;

                        }

                        else if (itidrawObj is ItiGroup)
                        {

                            foreach (ItiDrawObject groupMember in ((ItiGroup)itidrawObj).m_listGroupObject)
                            {
                                if (groupMember is ItiRect && (groupMember as ItiRect).IsInLabelTable == false)
                                {
                                    InsertItemsToList(groupMember as ItiRect);
                                    continue;
                                }
                                else if (groupMember is ItiLabelTable)
                                {
                                    ItiLabelTable labelTable = groupMember as ItiLabelTable;
                                    foreach (ItiRect r in labelTable.m_listRects)
                                    {
                                        InsertItemsToList(r);
                                    }
                                    continue;

                                }
                                else if (groupMember is ItiTableLink)
                                {
                                    ItiTableLink tableLink = groupMember as ItiTableLink;
                                    foreach (ItiRect r in tableLink.m_listLinkRect)
                                    {
                                        InsertItemsToList(r);
                                    }
                                }

                            }

                        }

                    }


                }


                // Each property is compared on adjacent pairs only. For three objects it checks 1
                // against 0 and 2 against 1. A single object skips the loop and counts as equal.
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].Formula != m_itiListRect[i - 1].Formula)
                    {
                        bIsEqual = false;
                        break;
                    }
                }
                if (bIsEqual)
                {
                    // Equality is tested on Formula, but the box shows FormulaText, passed through
                    // NomalizeFormula.
                    txtFormula.Text = m_itiListRect[0].FormulaText;

                    txtFormula.Text = NomalizeFormula(txtFormula.Text, false);

                }
                else
                {
                    txtFormula.Text = "";
                }
                // In the preview panel the formula box is always cleared, whatever the selection
                // holds.
                if (ItiApp.IsPreviewObjectPanel == true)
                {
                    txtFormula.Text = "";
                }


                m_bInputSettle = true;
                bIsEqual = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].m_enumNumPoint != m_itiListRect[i - 1].m_enumNumPoint)
                    {
                        bIsEqual = false;
                        break;
                    }
                }
                if (bIsEqual)
                {
                    // The combo index is the enum value cast to int, so the combo items must
                    // follow the enum order.
                    cmbDecimalNum.SelectedIndex = (int)m_itiListRect[0].m_enumNumPoint;
                }
                else
                {
                    cmbDecimalNum.SelectedIndex = -1;
                }

                bIsEqual = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].m_enumRound != m_itiListRect[i - 1].m_enumRound)
                    {
                        bIsEqual = false;
                        break;
                    }
                }
                if (bIsEqual)
                {
                    cmbRound.SelectedIndex = (int)m_itiListRect[0].m_enumRound;
                }
                else
                {
                    cmbRound.SelectedIndex = -1;
                }

                bIsEqual = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].m_bUseComma != m_itiListRect[i - 1].m_bUseComma)
                    {
                        bIsEqual = false;
                        break;
                    }
                }
                if (bIsEqual)
                {
                    chk1000.CheckState = m_itiListRect[0].m_bUseComma ? CheckState.Checked : CheckState.Unchecked;
                }
                else
                {
                    chk1000.CheckState = CheckState.Indeterminate;
                }

                bIsEqual = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].m_enumCurrencyIdx != m_itiListRect[i - 1].m_enumCurrencyIdx)
                    {
                        bIsEqual = false;
                        break;
                    }
                }
                if (bIsEqual)
                {
                    // A currency of None shows as unchecked. For a mixed selection the combo is
                    // enabled with no item selected, so the user can pick one currency for all
                    // objects.
                    chkCurrency.CheckState = m_itiListRect[0].m_enumCurrencyIdx == ItiCurrencySign.None ? CheckState.Unchecked : CheckState.Checked;
                    cmbCurrency.SelectedIndex = (int)m_itiListRect[0].m_enumCurrencyIdx;
                }
                else
                {
                    chkCurrency.CheckState = CheckState.Indeterminate;
                    cmbCurrency.Enabled = true;

                    cmbCurrency.SelectedIndex = -1;
                }

                bIsEqual = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].m_bHideZero != m_itiListRect[i - 1].m_bHideZero)
                    {
                        bIsEqual = false;
                        break;
                    }
                }
                if (bIsEqual)
                {
                    // The checkbox is checked when m_bHideZero is true.
                    chkZeroShow.CheckState = m_itiListRect[0].m_bHideZero ? CheckState.Checked : CheckState.Unchecked;
                }
                else
                {
                    chkZeroShow.CheckState = CheckState.Indeterminate;
                }
            }
            catch (Exception ex)
            {
                ItiApp.WriteLogFile(ex.ToString());
            }
        }
        #endregion
        #region Button event handlers.
        /// <summary>
        /// Marks the document modified when the formula is edited. When bIsChanged is set, the
        /// character just before the caret is looked up in strHalfFullSymbols: indexes 0–1 become
        /// '(', 2–3 become '*', and 4–5 become ')'.
        /// </summary>
        private void txtFormula_TextChanged(object sender, EventArgs e)
        {
            if (this.IsLoading) return;
            txtFormula.Font = this.Font;
            if (this.bIsChanged)
            {
                this.bIsChanged = false;
                // The caret follows the last typed character, so left is its index. If the caret
                // is at position 0, left is -1, Substring throws, and the empty catch leaves the
                // text unchanged.
                int left = this.txtFormula.SelectionStart - 1;
                try
                {
                    string ch = this.txtFormula.Text.Substring(left, 1);
                    int n = this.strHalfFullSymbols.IndexOf(ch);
                    if (n >= 0 && n <= 1)
                    {
                        // Setting Text here raises TextChanged again. bIsChanged was already
                        // cleared, so the nested call skips this block and only marks the document
                        // modified.
                        this.txtFormula.Text = this.txtFormula.Text.Substring(0, left) + '(' + this.txtFormula.Text.Substring(left + 1, this.txtFormula.Text.Length - left - 1);
                    }
                    else if (n >= 2 && n <= 3)
                    {
                        this.txtFormula.Text = this.txtFormula.Text.Substring(0, left) + '*' + this.txtFormula.Text.Substring(left + 1, this.txtFormula.Text.Length - left - 1);
                    }
                    else if (n >= 4 && n <= 5)
                    {
                        this.txtFormula.Text = this.txtFormula.Text.Substring(0, left) + ')' + this.txtFormula.Text.Substring(left + 1, this.txtFormula.Text.Length - left - 1);
                    }
                    // Setting Text moves the caret, so it is put back just after the replaced
                    // character.
                    if (n > -1) { this.txtFormula.SelectionStart = left + 1; }
                }
                catch
                {
                }
            }


            string strOriginalText = this.txtFormula.Text;

            if (this.IsLoading)
            {
                this.txtFormula.Text = NomalizeFormula(strOriginalText, false);//Normalize formula will make multiple automatic changes to formula, so only do it if the form is loaded not because of user typing etc.
                return;
            }
            this.bIsChanged = false;

            // Each edit that reaches this point marks the document modified and refreshes the tool
            // strip. The workspace is not invalidated here.
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }
        #endregion

    }

}

/*
 * Fills the rectangle property sheet from one or more selected ItiRect objects, and sends two of
 * its checkbox edits back to the live text editor or to those rects. LoadMainInfo keeps the list
 * in m_itiListRect. For each property it checks whether all rects agree: if they do, the first
 * rect's value is shown; if not, the control is blanked, deselected or set to Indeterminate.
 * IsLoading is set to true before control writes because the two change handlers here return at
 * once while it is true, so loading is not taken as a user edit. Each handler checks whether the
 * text editor is in EDITING state, applies the change either there or to every rect in
 * m_itiListRect, and also writes the choice into ItiRegistry.AutoValue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Seltelix.Objects;
using Seltelix;
using Seltelix.MainClasses;

namespace Seltelix.PropSheet
{
    internal partial class ItiPrpRect : Form, InterfaceObjectProperty
    {
        /// <summary>
        /// The list must hold at least one rect. With an empty list, the first m_itiListRect[0]
        /// read throws, and the outer catch logs it with the sheet only partly filled. With exactly
        /// one rect, every comparison loop below is skipped, so each control shows that rect's own
        /// value.
        /// </summary>
        private void LoadMainInfo(List<ItiRect> itilistRect)
        {
            try
            {
                // Set before any control write, so change events raised while the form is filled
                // are ignored by handlers that test IsLoading.
                IsLoading = true;

                // Kept in a field so the change handlers act on the same rects the sheet is
                // showing.
                m_itiListRect = itilistRect;

                // Reused by every region below: true means all rects hold the same value for the
                // property being checked.
                bool same = true;
                //1: same, -1: differs between rects

                int[] sameFontFormat = m_itiListRect[0].IsSameFontFormat();

                // Merges each later rect's flag array into the first one. Any slot where a rect's
                // flag differs from the merged value becomes -1, and once it is -1 a rect flag of
                // 1 or 0 differs from it, so it stays -1. Example: first rect gives slot 1 = 1 and
                // the second gives slot 1 = 0, so slot 1 becomes -1 and the size box is cleared.
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    int[] tmpFont = m_itiListRect[i].IsSameFontFormat();
                    int nType = 0;
                    // Eight slots are merged. Slots 0 to 6 are read in this method: 0 font name, 1
                    // size, 2 colour, and 3 to 6 bold, italic, underline and strikeout.
                    for (nType = 0; nType < 8; nType++)
                    {
                        if (sameFontFormat[nType] != tmpFont[nType])
                        {
                            sameFontFormat[nType] = -1;
                        }
                    }

                }

                IsLoading = true;
                // A name is shown only for a single rect, since a group of rects has no single
                // name to show.
                if (m_itiListRect.Count > 1)
                {
                    txt_name.Text = "";
                }
                else
                {
                    txt_name.Text = m_itiListRect[0].Name;
                }

                // Font name is shown only when slot 0 is exactly 1. SelectedIndex -1 leaves the
                // combo with no font chosen when the fonts differ.
                if (sameFontFormat[0] == 1)
                { comboBoxFontName.Text = m_itiListRect[0].fontName; }
                else
                { comboBoxFontName.SelectedIndex = -1; }

                IsLoading = true;
                // font size
                if (sameFontFormat[1] == 1)
                { comboBoxFontSize.Text = Convert.ToString(m_itiListRect[0].fontSize); }
                else
                { comboBoxFontSize.SelectedIndex = -1; }

                // The size box can be edited only while automatic font sizing is off, because with
                // auto size the size is not typed in.
                comboBoxFontSize.Enabled = !checkBoxFontSizeAuto.Checked;

                //auto fontsize limit
                checkBoxFontSizeAutoLimit.Checked = checkBoxFontSizeAuto.Checked && checkBoxFontSizeAutoLimit.Checked;
                // The limit checkbox can be used only when auto size is on, and the line before it
                // forces the limit off when auto size is off.
                checkBoxFontSizeAutoLimit.Enabled = checkBoxFontSizeAuto.Checked;
                // The min and max boxes and their two labels follow the limit checkbox. They are
                // set again from its CheckState at the end of the DefaultFontSizeAutoLimit region.
                label23.Enabled = label24.Enabled = numericUpDownLimitMax.Enabled = numericUpDownLimitMin.Enabled = checkBoxFontSizeAutoLimit.Checked;

                IsLoading = true;
                // A mixed colour is shown with the neutral system InactiveBorder colour as the
                // swatch background.
                if (sameFontFormat[2] == 1)
                { labelFontColor.BackColor = m_itiListRect[0].fontColor; }
                else
                { labelFontColor.BackColor = SystemColors.InactiveBorder; }

                IsLoading = true;
                // The style slots test >= 0, not == 1 as the name, size and colour slots do, so
                // only a -1 slot gives Indeterminate. The checked state comes from the first
                // rect's fontStyle bit. Example: fontStyle Bold|Italic masked with Bold gives
                // Bold, so the box is Checked.
                if (sameFontFormat[3] >= 0)
                {
                    checkBoxFontBold.CheckState = ((m_itiListRect[0].fontStyle & FontStyle.Bold) == FontStyle.Bold) ? CheckState.Checked : CheckState.Unchecked;
                }
                else
                { checkBoxFontBold.CheckState = CheckState.Indeterminate; }

                IsLoading = true;
                if (sameFontFormat[4] >= 0)
                {
                    // Same rule as bold, using slot 4 and the Italic bit of the first rect.
                    checkBoxFontItalic.CheckState = ((m_itiListRect[0].fontStyle & FontStyle.Italic) == FontStyle.Italic) ? CheckState.Checked : CheckState.Unchecked;
                }
                else
                { checkBoxFontItalic.CheckState = CheckState.Indeterminate; }

                IsLoading = true;
                if (sameFontFormat[5] >= 0)
                {
                    // Same rule as bold, using slot 5 and the Underline bit.
                    checkBoxFontUnderline.CheckState = ((m_itiListRect[0].fontStyle & FontStyle.Underline) == FontStyle.Underline) ? CheckState.Checked : CheckState.Unchecked;
                }
                else
                { checkBoxFontUnderline.CheckState = CheckState.Indeterminate; }

                IsLoading = true;
                if (sameFontFormat[6] >= 0)
                {
                    // Same rule as bold, using slot 6 and the Strikeout bit.
                    checkBoxFontStrike.CheckState = ((m_itiListRect[0].fontStyle & FontStyle.Strikeout) == FontStyle.Strikeout) ? CheckState.Checked : CheckState.Unchecked;
                }
                else
                { checkBoxFontStrike.CheckState = CheckState.Indeterminate; }

                //direct
                IsLoading = true;
                // Each rect is compared with the one before it, stopping at the first mismatch.
                // Equal neighbours all the way through means all rects are equal. The same pattern
                // is used by every region that follows.
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].Vertical != m_itiListRect[i - 1].Vertical)
                    {
                        same = false; break;
                    }
                }
                // When all rects share a direction, one radio button is checked from the first
                // rect. When they differ, both are cleared so no direction looks selected.
                if (same)
                {
                    radioButtonFontDirectVertical.Checked = m_itiListRect[0].Vertical;
                    radioButtonFontDirectNormal.Checked = !m_itiListRect[0].Vertical;
                }
                else if (m_itiListRect.Count > 1)
                {
                    radioButtonFontDirectVertical.Checked = false;
                    radioButtonFontDirectNormal.Checked = false;
                }


                IsLoading = true;
                #region FontAutoSize
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].FontAutoSize != m_itiListRect[i - 1].FontAutoSize)
                    {
                        same = false; break;
                    }
                }
                if (same)
                {
                    IsLoading = true;
                    // Shows the shared auto-size flag. The checkbox changes made while IsLoading
                    // is true do not reach the rects.
                    checkBoxFontSizeAuto.CheckState = m_itiListRect[0].FontAutoSize ? CheckState.Checked : CheckState.Unchecked;

                    IsLoading = true;
                    //not auto, will allow to edit
                    checkBoxNoWrap.Enabled = !checkBoxFontSizeAuto.Checked;

                    // The size step buttons, like the no-wrap checkbox, are usable only when auto
                    // size is off.
                    btnFontSizeIncrease.Enabled = !checkBoxFontSizeAuto.Checked;
                    btnFontSizeDecrease.Enabled = !checkBoxFontSizeAuto.Checked;
                }
                else
                {
                    IsLoading = true;
                    // Mixed auto-size settings show as Indeterminate.
                    checkBoxFontSizeAuto.CheckState = CheckState.Indeterminate;

                    // For a WinForms CheckBox, Checked is also true in the Indeterminate state. So
                    // for a mixed selection, the no-wrap checkbox and both size buttons end up
                    // disabled.
                    IsLoading = true;
                    //not auto, will allow to edit
                    checkBoxNoWrap.Enabled = !checkBoxFontSizeAuto.Checked;

                    btnFontSizeIncrease.Enabled = !checkBoxFontSizeAuto.Checked;
                    btnFontSizeDecrease.Enabled = !checkBoxFontSizeAuto.Checked;
                }

                #endregion


                IsLoading = true;
                #region alignvertical
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].AlignTextVertical != m_itiListRect[i - 1].AlignTextVertical)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    // The shared vertical alignment goes to SetAlignVertical. A mixed selection
                    // passes ItiTextAlignment.none instead.
                    SetAlignVertical(m_itiListRect[0].AlignTextVertical);
                }
                else if (m_itiListRect.Count > 1)//>1
                {
                    SetAlignVertical(ItiTextAlignment.none);
                }
                #endregion


                IsLoading = true;
                #region alignhorizon
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].AlignTextHorizon != m_itiListRect[i - 1].AlignTextHorizon)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    // The same rule for horizontal alignment, through SetAlignHorizonal.
                    SetAlignHorizonal(m_itiListRect[0].AlignTextHorizon);
                }
                else if (m_itiListRect.Count > 1)//>1
                {
                    SetAlignHorizonal(ItiTextAlignment.none);
                }
                #endregion

                IsLoading = true;
                #region nlinespacve
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].LineSpace != m_itiListRect[i - 1].LineSpace)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    // Line spacing goes through the vertical resolution helper and character
                    // spacing through the horizontal one, with true passed to both, before being
                    // shown in the numeric boxes.
                    numericUpDownLineSpace.Value = Convert.ToDecimal(convertVResolution(m_itiListRect[0].LineSpace, true));
                }
                else if (m_itiListRect.Count > 1)
                {
                    // Clearing Text blanks the numeric box on screen without giving it a new
                    // Value.
                    numericUpDownLineSpace.Text = "";
                }
                #endregion

                IsLoading = true;
                #region TextCharDistance
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].CharDistance != m_itiListRect[i - 1].CharDistance)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    numericUpDownLetterDistance.Value = Convert.ToDecimal(convertHResolution(m_itiListRect[0].CharDistance, true));
                }
                else if (m_itiListRect.Count > 1)
                {
                    numericUpDownLetterDistance.Text = "";
                }
                #endregion

                IsLoading = true;
                //field from table with setup to combobox
                LoadTableData();
                #region field
                same = true;
                //table field index, 0 means the rect is not linked
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    // TableFieldIndex 0 means the rect is not linked. Higher values map to combo
                    // item TableFieldIndex - 1.
                    if (m_itiListRect[i].TableFieldIndex != m_itiListRect[i - 1].TableFieldIndex)
                    {
                        same = false; break;
                    }
                }

                // Taken when all rects share an index and the combo already has that many items
                // (Count > index - 1). Example: index 3 selects item 2. Index 0 is clamped to item
                // 0, but the link box is left unchecked and the combo disabled.
                if (same && comboBoxField.Items.Count > 0 && comboBoxField.Items.Count > m_itiListRect[0].TableFieldIndex - 1)
                {
                    comboBoxField.SelectedIndex = Math.Max(0, m_itiListRect[0].TableFieldIndex - 1);

                    IsLoading = true;
                    checkBoxLinkTable.CheckState = m_itiListRect[0].TableFieldIndex > 0 ? CheckState.Checked : CheckState.Unchecked;

                    IsLoading = true;
                    comboBoxField.Enabled = checkBoxLinkTable.CheckState == CheckState.Checked;
                }
                else if (same && comboBoxField.Items.Count > 0 && comboBoxField.Items.Count < m_itiListRect[0].TableFieldIndex)
                {
                    // When the shared index is past the end of the list, a letter is appended for
                    // it. 65 is 'A', so index 1 maps to 'A'. Example: index 5 with 3 items appends
                    // 'E', which becomes item 3 and is selected.
                    comboBoxField.Items.Insert(comboBoxField.Items.Count, (char)(65 + m_itiListRect[0].TableFieldIndex - 1));

                    comboBoxField.SelectedIndex = comboBoxField.Items.Count - 1;

                    IsLoading = true;
                    checkBoxLinkTable.CheckState = m_itiListRect[0].TableFieldIndex > 0 ? CheckState.Checked : CheckState.Unchecked;

                    IsLoading = true;
                    comboBoxField.Enabled = checkBoxLinkTable.CheckState == CheckState.Checked;
                }
                else if (m_itiListRect.Count > 1 && comboBoxField.Items.Count > 0)
                {
                    IsLoading = true;
                    // A mixed selection with available fields keeps both controls usable but
                    // selects nothing and shows the link box as Indeterminate.
                    checkBoxLinkTable.Enabled = comboBoxField.Enabled = true;

                    IsLoading = true;
                    //not same, do not check combox
                    comboBoxField.SelectedIndex = -1;

                    IsLoading = true;
                    checkBoxLinkTable.CheckState = CheckState.Indeterminate;
                }
                else
                {
                    // Reached when there are no fields, including a single rect or a matching
                    // group with an empty combo. Linking is disabled and shown as off.
                    checkBoxLinkTable.Enabled = comboBoxField.Enabled = false;

                    IsLoading = true;
                    checkBoxLinkTable.CheckState = CheckState.Unchecked;
                }
                #endregion

                IsLoading = true;
                #region TextTrim
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].Trim != m_itiListRect[i - 1].Trim)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    // Trim, no-wrap, print, lock and no-background each map their flag to a
                    // checkbox in the same way: Checked or Unchecked when shared, Indeterminate
                    // when mixed.
                    chk_trim.CheckState = m_itiListRect[0].Trim ? CheckState.Checked : CheckState.Unchecked;
                }
                else if (m_itiListRect.Count > 1)
                {
                    chk_trim.CheckState = CheckState.Indeterminate;
                }
                #endregion

                IsLoading = true;
                //type
                same = true;
                #region itistate
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].NumericConvertState != m_itiListRect[i - 1].NumericConvertState)
                    {
                        same = false; break;
                    }
                }



                if (same)
                {
                    // The main checkbox is on for any state other than NO. The two radio buttons
                    // pick FULL or HALF, and both stay off for NO.
                    chk_Half_Fulll_Num.CheckState = m_itiListRect[0].NumericConvertState == CONVERT_HALF2FULL.NO ? CheckState.Unchecked : CheckState.Checked;

                    rd_num_full.Checked = m_itiListRect[0].NumericConvertState == CONVERT_HALF2FULL.FULL;
                    rd_num_half.Checked = m_itiListRect[0].NumericConvertState == CONVERT_HALF2FULL.HALF;
                }
                else if (m_itiListRect.Count > 1)
                {
                    chk_Half_Fulll_Num.CheckState = CheckState.Indeterminate;
                    // Mixed conversion states clear both radio buttons, so neither width is shown.
                    rd_num_full.Checked = rd_num_half.Checked = false;
                }
                #endregion

                IsLoading = true;
                #region TextNoWrap
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].NoWrap != m_itiListRect[i - 1].NoWrap)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    checkBoxNoWrap.CheckState = m_itiListRect[0].NoWrap ? CheckState.Checked : CheckState.Unchecked;
                }
                else if (m_itiListRect.Count > 1)
                {
                    checkBoxNoWrap.CheckState = CheckState.Indeterminate;
                }
                #endregion

                IsLoading = true;
                #region print
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].IsPrinted != m_itiListRect[i - 1].IsPrinted)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    chk_print.CheckState = m_itiListRect[0].IsPrinted ? CheckState.Checked : CheckState.Unchecked;
                }
                else if (m_itiListRect.Count > 1)
                {
                    chk_print.CheckState = CheckState.Indeterminate;
                }
                #endregion

                #region lock
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].SetLockRegion != m_itiListRect[i - 1].SetLockRegion)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    // chk_fix shows the shared SetLockRegion flag.
                    chk_fix.CheckState = m_itiListRect[0].SetLockRegion ? CheckState.Checked : CheckState.Unchecked;
                }
                else if (m_itiListRect.Count > 1)
                {
                    chk_fix.CheckState = CheckState.Indeterminate;
                }
                #endregion


                IsLoading = true;
                #region printNoBackgroud
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].m_bNoBackInPrint != m_itiListRect[i - 1].m_bNoBackInPrint)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    checkBoxNoBackground.CheckState = m_itiListRect[0].m_bNoBackInPrint ? CheckState.Checked : CheckState.Unchecked;
                }
                else if (m_itiListRect.Count > 1)
                {
                    checkBoxNoBackground.CheckState = CheckState.Indeterminate;
                }
                #endregion

                IsLoading = true;
                #region clarity
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].m_nTransparent != m_itiListRect[i - 1].m_nTransparent)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    // Text is set again from Value so the box shows the number. A NumericUpDown
                    // Value outside its Minimum and Maximum throws, and loading then stops at the
                    // outer catch.
                    num_clarity.Value = Convert.ToDecimal(m_itiListRect[0].m_nTransparent);
                    IsLoading = true;
                    num_clarity.Text = num_clarity.Value.ToString();
                }
                else if (m_itiListRect.Count > 1)
                {
                    IsLoading = true;
                    // A mixed selection still loads the first rect's value into Value and only
                    // blanks the displayed Text.
                    num_clarity.Value = Convert.ToDecimal(m_itiListRect[0].m_nTransparent);
                    IsLoading = true;
                    num_clarity.Text = "";
                }

                IsLoading = true;
                // The track bar always takes the first rect's transparency, mixed or not.
                // Convert.ToInt32 rounds, and a value outside the bar's range throws to the outer
                // catch.
                track_clarity.Value = Convert.ToInt32(m_itiListRect[0].m_nTransparent);
                #endregion

                IsLoading = true;
                #region curl
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].Curl != m_itiListRect[i - 1].Curl)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    num_curl.Value = Convert.ToDecimal(m_itiListRect[0].Curl);
                    IsLoading = true;
                    num_curl.Text = num_curl.Value.ToString();
                }
                else if (m_itiListRect.Count > 1)
                {
                    IsLoading = true;
                    num_curl.Value = Convert.ToDecimal(m_itiListRect[0].Curl);
                    IsLoading = true;
                    num_curl.Text = "";
                }
                #endregion

                // The transparency controls are disabled while the text editor is editing. Count >
                // 0 always holds at this point, since earlier code has already read index 0.
                if (m_itiListRect.Count > 0 && ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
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
                #region datetimeformat
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].DateTimeFormat != m_itiListRect[i - 1].DateTimeFormat)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    // A non-empty DateTimeFormat counts as using a date format. The empty string
                    // means none.
                    checkBoxUseDateFormat.CheckState = m_itiListRect[0].DateTimeFormat != "" ? CheckState.Checked : CheckState.Unchecked;
                    try
                    {
                        IsLoading = true;
                        if (checkBoxUseDateFormat.CheckState == CheckState.Checked)
                        {


                            comboBoxUseDateFormat.Enabled = true;
                            if (comboBoxUseDateFormat.SelectedText != m_itiListRect[0].DateTimeFormat)
                            {
                                // IndexOf returns -1 for a format not in
                                // ItiRect.ListDateTimeFormat, which clears the selection. Any
                                // exception here is swallowed by the empty catch so the remaining
                                // regions still load.
                                comboBoxUseDateFormat.SelectedIndex = ItiRect.ListDateTimeFormat.IndexOf(m_itiListRect[0].DateTimeFormat);
                            }
                        }
                        else
                        {
                            comboBoxUseDateFormat.Enabled = false;
                        }
                    }
                    catch { }
                }
                else
                {
                    // When the rects' DateTimeFormat strings differ, the checkbox is decided from
                    // TextMode instead.
                    same = true;
                    for (int i = 1; i < m_itiListRect.Count; i++)
                    {
                        if (m_itiListRect[i].TextMode != m_itiListRect[i - 1].TextMode)
                        {
                            same = false; break;
                        }
                    }

                    if (same)
                    {
                        // Unchecked only when the first rect is not in Date mode, has no default
                        // date format state, has an empty format style and no shift. Any one of
                        // these makes it Checked.
                        checkBoxUseDateFormat.CheckState = m_itiListRect[0].TextMode != ItiRectTextMode.Date && !m_itiListRect[0].DefaultDateFormatState && m_itiListRect[0].DateTimeFormatStyle == "" && !m_itiListRect[0].DefaultShiftDateTimeState
                            ? CheckState.Unchecked : CheckState.Checked;
                    }
                    else
                    {
                        // With mixed text modes, the box is Indeterminate if any rect is in Date
                        // mode, otherwise Unchecked.
                        bool bDate = false;
                        for (int i = 0; i < m_itiListRect.Count; i++)
                        {
                            if (m_itiListRect[i].TextMode == ItiRectTextMode.Date)
                            {
                                bDate = true;
                                break;
                            }
                        }
                        checkBoxUseDateFormat.CheckState = bDate ? CheckState.Indeterminate : CheckState.Unchecked;
                    }

                    if (checkBoxUseDateFormat.CheckState == CheckState.Unchecked)
                    {
                        comboBoxUseDateFormat.Enabled = false;
                    }
                    else
                    {
                        comboBoxUseDateFormat.Enabled = true;
                    }

                    // A mixed set has no single format string, so nothing is selected in the
                    // combo.
                    comboBoxUseDateFormat.SelectedIndex = -1;
                }
                #endregion

                IsLoading = true;
                #region currency
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].m_enumCurrencyIdx != m_itiListRect[i - 1].m_enumCurrencyIdx)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    // ItiCurrencySign.None shows as unchecked. The combo index is the enum's
                    // integer value, so the combo items must follow the ItiCurrencySign numbering.
                    // An out-of-range index throws and is swallowed by the empty catch.
                    chkCurrency.CheckState = m_itiListRect[0].m_enumCurrencyIdx == ItiCurrencySign.None ? CheckState.Unchecked : CheckState.Checked;
                    try
                    {
                        IsLoading = true;
                        cmbCurrency.SelectedIndex = (int)m_itiListRect[0].m_enumCurrencyIdx;

                        IsLoading = true;
                        if (chkCurrency.CheckState != CheckState.Checked)
                        {
                            cmbCurrency.Enabled = false;
                        }
                        else
                        {
                            cmbCurrency.Enabled = true;
                        }
                    }
                    catch { }
                }
                else
                {
                    // Mixed currencies leave the combo enabled but with nothing selected.
                    chkCurrency.CheckState = CheckState.Indeterminate;

                    IsLoading = true;
                    cmbCurrency.Enabled = true;

                    IsLoading = true;
                    cmbCurrency.SelectedIndex = -1;
                }
                #endregion

                IsLoading = true;
                #region TextMargin
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    Padding margin = m_itiListRect[i].GetMargin();
                    Padding margin2 = m_itiListRect[i - 1].GetMargin();

                    // The margins count as equal only if all four sides match.
                    if (margin.Left != margin2.Left || margin.Right != margin2.Right || margin.Top != margin2.Top || margin.Bottom != margin2.Bottom)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    Padding margin = m_itiListRect[0].GetMargin();
                    // Left and right go through the horizontal helper, and top and bottom through
                    // the vertical one, matching the spacing conversions above.
                    numLeft.Value = Convert.ToDecimal(convertHResolution(margin.Left, true));

                    IsLoading = true;
                    numRight.Value = Convert.ToDecimal(convertHResolution(margin.Right, true));

                    IsLoading = true;
                    numTop.Value = Convert.ToDecimal(convertVResolution(margin.Top, true));

                    IsLoading = true;
                    numBottom.Value = Convert.ToDecimal(convertVResolution(margin.Bottom, true));

                    IsLoading = true;
                }
                else if (m_itiListRect.Count > 1)
                {
                    // Mixed margins blank all four boxes.
                    numLeft.Text = "";

                    IsLoading = true;
                    numRight.Text = "";

                    IsLoading = true;
                    numTop.Text = "";

                    IsLoading = true;
                    numBottom.Text = "";
                }
                #endregion

                IsLoading = true;
                #region DefaultFontSizeAutoLimit
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].DefaultFontSizeAutoLimit != m_itiListRect[i - 1].DefaultFontSizeAutoLimit)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    checkBoxFontSizeAutoLimit.CheckState = m_itiListRect[0].DefaultFontSizeAutoLimit ? CheckState.Checked : CheckState.Unchecked;
                }
                else if (m_itiListRect.Count > 1)
                {
                    checkBoxFontSizeAutoLimit.CheckState = CheckState.Indeterminate;
                }

                // The min and max boxes are enabled only when the limit box is exactly Checked, so
                // Indeterminate disables them too.
                numericUpDownLimitMax.Enabled = numericUpDownLimitMin.Enabled = label23.Enabled = label24.Enabled = checkBoxFontSizeAutoLimit.CheckState == CheckState.Checked;
                #endregion

                IsLoading = true;
                #region DefaultFontSizeMin
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].DefaultFontSizeMin != m_itiListRect[i - 1].DefaultFontSizeMin)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    // These assignments throw to the outer catch if the stored value is outside
                    // the box's Minimum and Maximum.
                    numericUpDownLimitMin.Value = m_itiListRect[0].DefaultFontSizeMin;
                }
                else if (m_itiListRect.Count > 1)
                {
                    // A mixed minimum or maximum is shown as 0.
                    numericUpDownLimitMin.Value = 0;
                }
                #endregion

                IsLoading = true;
                #region DefaultFontSizeMax
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].DefaultFontSizeMax != m_itiListRect[i - 1].DefaultFontSizeMax)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    numericUpDownLimitMax.Value = m_itiListRect[0].DefaultFontSizeMax;
                }
                else if (m_itiListRect.Count > 1)
                {
                    numericUpDownLimitMax.Value = 0;
                }
                #endregion
                IsLoading = true;
                #region DefaultShiftDateTimeState
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].DefaultShiftDateTimeState != m_itiListRect[i - 1].DefaultShiftDateTimeState)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    checkBoxShiftDate.CheckState = m_itiListRect[0].DefaultShiftDateTimeState ? CheckState.Checked : CheckState.Unchecked;
                }
                else if (m_itiListRect.Count > 1)
                {
                    checkBoxShiftDate.CheckState = CheckState.Indeterminate;
                }

                // The shift-days box and its label are usable only when shifting is exactly
                // Checked.
                numericUpDownShiftDate.Enabled = label7.Enabled = checkBoxShiftDate.CheckState == CheckState.Checked;
                #endregion

                IsLoading = true;
                #region DefaultShiftDateTime
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].DefaultShiftDateTime != m_itiListRect[i - 1].DefaultShiftDateTime)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    numericUpDownShiftDate.Value = m_itiListRect[0].DefaultShiftDateTime;
                }
                else if (m_itiListRect.Count > 1)
                {
                    numericUpDownShiftDate.Value = 0;
                }
                #endregion

                IsLoading = true;
                #region DefaultDateFormatState
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].DefaultDateFormatState != m_itiListRect[i - 1].DefaultDateFormatState)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    checkBoxUseDateFormatStyle.CheckState = m_itiListRect[0].DefaultDateFormatState ? CheckState.Checked : CheckState.Unchecked;
                }
                else if (m_itiListRect.Count > 1)
                {
                    checkBoxUseDateFormatStyle.CheckState = CheckState.Indeterminate;
                }
                // The format-style text box can be edited only when its checkbox is exactly
                // Checked.
                txtUseDateFormatStyle.Enabled = checkBoxUseDateFormatStyle.CheckState == CheckState.Checked;
                #endregion

                IsLoading = true;
                #region DefaultDateFormat
                same = true;
                for (int i = 1; i < m_itiListRect.Count; i++)
                {
                    if (m_itiListRect[i].DefaultDateFormat != m_itiListRect[i - 1].DefaultDateFormat)
                    {
                        same = false; break;
                    }
                }

                if (same)
                {
                    // Shows the shared default date format string. Mixed strings blank the box.
                    txtUseDateFormatStyle.Text = m_itiListRect[0].DefaultDateFormat != "" ? m_itiListRect[0].DefaultDateFormat : "";
                }
                else if (m_itiListRect.Count > 1)
                {
                    txtUseDateFormatStyle.Text = "";
                }
                #endregion

                // Called last, after every region above has set its controls.
                LoadFontInfo();


            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown. Controls already written keep their values,
                // and the rest stay as they were before the call.
                ItiApp.WriteLogFile(ex.ToString());
            }
        }



        /// <summary>
        /// Applies an auto-size toggle either to the text being edited or to every rect in
        /// m_itiListRect, then updates the controls that depend on it.
        /// </summary>
        private void checkBoxFontSizeAuto_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores the event while LoadMainInfo or this handler is writing controls.
            if (IsLoading) return;

            // While editing, only the editor's auto-size is changed. No undo step is added, the
            // document is not marked modified, and the registry default is not updated on this
            // path.
            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
            {
                ItiApp.MainFrame.TextEditor.FontAutoSize = checkBoxFontSizeAuto.Checked;
                ItiApp.MainFrame.TextEditor.Focus();
                ItiApp.MainFrame.TextEditor.Invalidate();

                if (!checkBoxFontSizeAuto.Checked)
                {
                    // When auto size is turned off, the size box shows the size of the editor's
                    // current selection.
                    comboBoxFontSize.Text = Convert.ToString(ItiApp.MainFrame.TextEditor.GetSelectionFontSize());
                }
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                {
                    // Adds an undo record for the document before any rect changes, except while
                    // IsIsPreviewObjectPanel is set.
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, Int32.MaxValue);
                }
                // The clip regions of all rects are joined so a single Workspace.Invalidate
                // repaints every changed rect.
                Region clip = new Region();
                foreach (ItiRect rect in m_itiListRect)
                {
                    rect.FontAutoSize = checkBoxFontSizeAuto.Checked;
                    clip.Union(rect.ClipRegion());
                }
                ItiApp.MainFrame.Workspace.Invalidate(clip);
                // The Region holds a GDI handle, so it is disposed once the invalidate call has
                // used it.
                clip.Dispose();
                // The choice is also stored in ItiRegistry.AutoValue.FontAutoSize.
                ItiRegistry.AutoValue.FontAutoSize = checkBoxFontSizeAuto.Checked;

                // IsLoading wraps the size text update so a change event from comboBoxFontSize is
                // ignored. The box then shows the first rect's size after the toggle.
                IsLoading = true;
                comboBoxFontSize.Text = m_itiListRect[0].fontSize.ToString();
                IsLoading = false;

                // Marks the document modified and refreshes the tool strip so it reflects the
                // change.
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }

            //not auto, will allow to edit
            checkBoxNoWrap.Enabled = !checkBoxFontSizeAuto.Checked;

            btnFontSizeIncrease.Enabled = !checkBoxFontSizeAuto.Checked;
            btnFontSizeDecrease.Enabled = !checkBoxFontSizeAuto.Checked;

            // Runs on both paths, after the dependent controls have been enabled or disabled.
            UpdateControls();
        }


        #region check bold
        /// <summary>
        /// Toggles bold on one of three targets: the selection when editing non-empty text, the
        /// typing style when editing empty text, or every stored rect when not editing.
        /// </summary>
        private void checkBoxFontBold_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while controls are being loaded.
            if (IsLoading) return;

            if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING && ItiApp.MainFrame.TextEditor.Text != "")
            {
                // Applies bold to the editor's selection only.
                ItiApp.MainFrame.TextEditor.SetSelectionFontStyle(FontStyle.Bold, checkBoxFontBold.Checked);

                if (ItiApp.MainFrame.TextEditor.m_itiRect != null)
                {
                    var textedit = ItiApp.MainFrame.TextEditor;
                    // Updates the edited rect's user text using the first font size, style, name
                    // and colour that the editor now reports, so the rect matches the editor.
                    ItiApp.MainFrame.TextEditor.m_itiRect.UpdateUserText(textedit.GetFirstFontSize(), textedit.GetFirstFontStyle(), textedit.GetFirstFontName(), textedit.GetFirstFontColor());
                }

                ItiApp.MainFrame.TextEditor.Invalidate();
                // Returns early, so this path does not update the ItiRegistry.AutoValue font
                // style.
                return;
            }
            else if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING && ItiApp.MainFrame.TextEditor.Text == "")
            {
                // With no text yet, the bold setting goes to the editor's style for text about to
                // be typed, and focus goes back to the editor.
                ItiApp.MainFrame.TextEditor.SetFontBoldStyle(checkBoxFontBold.Checked);
                ItiApp.MainFrame.TextEditor.Focus();
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                {

                    // Adds an undo record before the rects change, except while
                    // IsPreviewObjectPanel is set.
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, Int32.MaxValue);
                }
                Region clip = new Region();
                foreach (ItiRect rect in m_itiListRect)
                {
                    // Sets the style on each rect, then updates its user text from that rect's own
                    // first font attributes.
                    rect.SetFontStyle(FontStyle.Bold, checkBoxFontBold.Checked);

                   rect.UpdateUserText(rect.GetFirstFontSize(), rect.GetFirstFontStyle(), rect.GetFirstFontName(), rect.GetFirstFontColor());
                    clip.Union(rect.ClipRegion());
                }
                // One invalidate over the joined clip regions repaints all changed rects, and the
                // Region is then disposed.
                ItiApp.MainFrame.Workspace.Invalidate(clip);
                clip.Dispose();

                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }

            // Sets or clears only the Bold bit, leaving other default style bits as they are.
            if (checkBoxFontBold.Checked)
            {
                ItiRegistry.AutoValue.FontStyle |= FontStyle.Bold;
            }
            else
            {
                // Example: a default of Bold|Italic masked with ~Bold leaves Italic.
                ItiRegistry.AutoValue.FontStyle &= ~FontStyle.Bold;
            }
        }
        #endregion
    }
}

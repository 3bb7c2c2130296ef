/*
 * Shows and edits the position, size and aspect-ratio lock of the objects selected in the main
 * view. LoadSizeInfo fills four text fields and the lock check box from the selection, leaving a
 * field blank when the selected objects differ. It keeps IsLoading raised meanwhile so the change
 * handlers ignore its own writes. The GotFocus, KeyDown and LostFocus handlers, shared by all four
 * fields, remember a field's value on entry and restore it if the field is emptied; on Enter or a
 * focus loss with changed text they call SetChangedToObject. That method converts the fields with
 * GetValueInPixel, records an undo step, resizes and then moves every selected object, and
 * recomputes parent group regions.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Seltelix.Objects;

#endregion

namespace Seltelix.PropSheet.Commons
{
    /// <summary>
    /// This class is used for display Size and Position controlls
    /// </summary>
    public partial class ItiFixSubTab : Form, InterfaceObjectProperty
    {
        /// <summary>
        /// Size and Position control controller private value width X & Y
        /// </summary>
        private Single fPrevWidth = 0, fPrevHeight = 0, fPrevX = 0, fPrevY = 0;

        /// <summary>
        /// Size and Position control controller private old size
        /// </summary>
        private SizeF szOldSize = new SizeF();

        /// <summary>
        /// Max length of textbox position and size
        /// </summary>
        public const float MaxLength = 100000f;

        /// <summary>
        /// Init Controller
        /// </summary>
        public ItiFixSubTab()
        {
            // Starts with IsLoading cleared; the change handlers act only while it is false.
            IsLoading = false;
            InitializeComponent();
        }

        /// <summary>
        /// Call UpdateControls after group draw event
        /// </summary>
        public void UpdateControls()
        {
            //// Mantis ID 0004571,  Fix the special size for line object is disable change settings
            List<ItiDrawObject> listTemp = ItiApp.MainFrame.View.SelctedObjectAll;
            // Only the first selected object is inspected, and the check box is disabled when it
            // is a line shape that is the sole selection. Nothing here sets Enabled back to true;
            // LoadSizeInfo sets it before calling this.
            if (listTemp[0] is ItiShape)
            {
                if ((listTemp[0] as ItiShape).m_shape == ItiKindShape.line && listTemp.Count == 1)
                {
                    checkMatainRate.Enabled = false;
                }
            }
        }

        #region Member function

        /// <summary>
        /// Load size and position of selected object and change unit according to document unit
        /// </summary>
        public void LoadSizeInfo()
        {
            // Change unit
            lblUnitX.Text
                = lblUnitY.Text
                = lblUnitWidth.Text
                = lblUnitHeight.Text = ItiDocument.UNIT_TEXT_JAPAN[(int)ItiApp.MainFrame._iti6document.m_enumUnit];
            List<ItiDrawObject> listObj = ItiApp.MainFrame.View.SelctedObjectAll;
            // The unit labels are updated even when nothing is selected; an empty selection then
            // returns with the fields and the check box left as they were.
            if (listObj.Count < 1)
            {
                return;
            }

            // GetValueInCurrentUnit takes a point, so the conversion goes in steps: the size is
            // passed as a point and parked in Location, then copied into Size, then Location is
            // overwritten with the converted position. rfObj ends holding the first object's
            // position and size in document units.
            RectangleF rfObj = listObj[0].Region;
            rfObj.Location = ItiDocument.GetValueInCurrentUnit(rfObj.Size.ToPointF(), true);
            rfObj.Size = new SizeF(rfObj.X, rfObj.Y);
            rfObj.Location = ItiDocument.GetValueInCurrentUnit(listObj[0].Region.Location, true);
            // This converted size is replaced near the end by the raw region size, which is what
            // the ratio handler divides by.
            szOldSize = rfObj.Size;

            // IsLoading stays true until the end of the method so the TextChanged and
            // CheckedChanged handlers ignore the Text and CheckState writes below; it is set again
            // before each block but cleared only once.
            this.IsLoading = true;

            // check all selected object is equal
            bool bIsEqual = true;

            // Check selected were member of group in object
            bool bIsMemberOfGroup = false;

            // Check selected object lock region
            bool bIsLockSet = false;

            // Check item change
            if (listObj.Count > 0)
            {
                // Group membership is read from the first object only, while the lock test below
                // checks every object; either one disables all four text fields.
                bIsMemberOfGroup = listObj[0].m_bIsGroupMember;
            }

            foreach (ItiDrawObject m in listObj)
            {
                if (m.SetLockRegion == true)
                {
                    bIsLockSet = true;
                    break;
                }
            }

            // Each object is compared with its predecessor on the raw region X, so one differing
            // pair blanks the field; with a single selection the loop does not run and the value
            // is shown. Example: X values 10, 10, 12 stop at the third object.
            for (int i = 1; i < listObj.Count; i++)
            {
                // Compare with last object
                if (listObj[i - 1].Region.X != listObj[i].Region.X)
                {
                    bIsEqual = false;
                    break;
                }
            }

            // adjust UI
            if (bIsEqual)
            {
                // The shown value is the first object's X in document units, not the raw value
                // compared above.
                this.numericX.Text = rfObj.X.ToString();
            }
            else
            {
                // A blank field is also what SetChangedToObject reads as keeping each object's own
                // coordinate.
                this.numericX.Text = "";
            }

            this.numericX.Enabled = !(bIsMemberOfGroup || bIsLockSet);

            this.IsLoading = true;
            bIsEqual = true;

            for (int i = 1; i < listObj.Count; i++)
            {
                // Compare with last object
                if (listObj[i - 1].Region.Y != listObj[i].Region.Y)
                {
                    bIsEqual = false;
                    break;
                }
            }

            if (bIsEqual)
            {
                this.numericY.Text = rfObj.Y.ToString();
            }
            else
            {
                this.numericY.Text = "";
            }

            this.numericY.Enabled = !(bIsMemberOfGroup || bIsLockSet);

            // Check same fix rate
            this.IsLoading = true;
            bIsEqual = true;
            // Unlike the other loops this one does not break, but the result is the same: any
            // mismatch leaves bIsEqual false.
            for (int i = 1; i < listObj.Count; i++)
            {
                if (listObj[i - 1].SetLockRate != listObj[i].SetLockRate)
                {
                    bIsEqual = false;
                }
            }

            if (bIsEqual)
            {
                this.checkMatainRate.CheckState = listObj[0].SetLockRate ? CheckState.Checked : CheckState.Unchecked;
            }
            else
            {
                // Indeterminate marks a mixed lock state; SetChangedToObject then leaves each
                // object's lock as it is.
                this.checkMatainRate.CheckState = CheckState.Indeterminate;
            }

            // The box is editable only for a single selection, since a count of one implies equal;
            // two objects that are both locked show Checked but disabled.
            this.checkMatainRate.Enabled = (bIsEqual && listObj.Count == 1);

            this.IsLoading = true;
            bIsEqual = true;
            for (int i = 1; i < listObj.Count; i++)
            {
                float fWidth, fWidth2;
                // Rotatable objects are compared on Size and others on Region, the same property
                // that SetChangedToObject later writes for that kind of object.
                if (listObj[i - 1].CanRotate == false)
                {
                    fWidth = listObj[i - 1].Region.Width;
                }
                else
                {
                    fWidth = (listObj[i - 1]).Size.Width;
                }

                if (listObj[i].CanRotate == false)
                {
                    fWidth2 = listObj[i].Region.Width;
                }
                else
                {
                    fWidth2 = (listObj[i]).Size.Width;
                }

                if (fWidth != fWidth2)
                {
                    bIsEqual = false;
                    break;
                }
            }

            if (bIsEqual)
            {
                // The first object supplies the width: its Size converted to document units when
                // it can rotate, otherwise the width of rfObj converted above.
                this.numericWidth.Text = Convert.ToString(listObj[0].CanRotate ? ItiDocument.GetValueInCurrentUnit(listObj[0].Size.ToPointF(), true).X : rfObj.Width);
            }
            else
            {
                this.numericWidth.Text = "";
            }

            this.numericWidth.Enabled = !(bIsMemberOfGroup || bIsLockSet);

            this.IsLoading = true;
            bIsEqual = true;
            for (int i = 1; i < listObj.Count; i++)
            {
                float fHeight, fHeight2;
                if (listObj[i - 1].CanRotate == false)
                {
                    fHeight = listObj[i - 1].Region.Height;
                }
                else
                {
                    fHeight = (listObj[i - 1]).Size.Height;
                }

                if (listObj[i].CanRotate == false)
                {
                    fHeight2 = listObj[i].Region.Height;
                }
                else
                {
                    fHeight2 = (listObj[i]).Size.Height;
                }

                if (fHeight != fHeight2)
                {
                    bIsEqual = false;
                    break;
                }
            }

            if (bIsEqual)
            {
                // Height follows the width logic, taking the Y of the converted point.
                this.numericHeight.Text = Convert.ToString(listObj[0].CanRotate ? ItiDocument.GetValueInCurrentUnit(listObj[0].Size.ToPointF(), true).Y : rfObj.Height);
            }
            else
            {
                this.numericHeight.Text = "";
            }

            this.numericHeight.Enabled = !(bIsMemberOfGroup || bIsLockSet);
            // szOldSize ends as the first object's region size, unconverted;
            // numericWidth_TextChanged scales by its height-to-width ratio.
            szOldSize = listObj[0].Region.Size;
            // Only here does IsLoading return to false, so edits made from now on reach the
            // handlers.
            this.IsLoading = false;

            //// Mantis ID 0004571,  Fix the special size for line object is disable change settings
            //// because the UpdateControls only be updated after group draw event 
            //// and all of control must be fill until this moment
            //// so we need to update state of 'checkMatainRate'
            this.UpdateControls();
        }

        /// <summary>
        /// Event CheckedChanged
        /// </summary>
        /// <param name="sender">is the CheckedChanged</param>
        /// <param name="e">e</param>
        private void checkMatainRate_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores the CheckState writes made while loading; a user click applies all four
            // fields and the lock state to the selection at once.
            if (this.IsLoading)
                return;
            SetChangedToObject();
            ItiApp.MainFrame._iti6document.IsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
            ItiApp.MainFrame.RefreshProperty();
        }

        /// <summary>
        /// Event KeyDown on TextBox control
        /// </summary>
        /// <param name="sender">is the TextBox</param>
        /// <param name="e">e</param>
        private void numericX_KeyDown(object sender, KeyEventArgs e)
        {
            // Don't allow alphabel keys at all....
            if ((e.KeyData < Keys.D0 || e.KeyData > Keys.D9) &&
                (e.KeyData < Keys.NumPad0 || e.KeyData > Keys.NumPad9) &&
                e.KeyData != Keys.Back &&
                e.KeyData != Keys.Delete &&
                e.KeyData != Keys.OemPeriod &&
                e.KeyData != Keys.Left &&
                e.KeyData != Keys.Right &&
                e.KeyData != Keys.Decimal &&
                e.KeyData != Keys.End &&
                e.KeyData != Keys.Home &&
                e.Modifiers != Keys.Shift)
            {
                // The filter lets through digits from either row, Backspace, Delete, the period
                // keys, Left, Right, Home and End, and any key pressed with Shift alone. KeyData
                // includes modifier bits, so Shift+5 lies outside the D0-D9 range and passes only
                // through the Modifiers test. Everything else is marked handled.
                e.Handled = true;
                // Ctrl+A, Ctrl+X, Ctrl+C and Ctrl+V are not suppressed, so their key press still
                // occurs; other blocked keys produce no character. Enter is among the suppressed
                // keys, yet it is still handled by the check below, which reads KeyCode.
                if (e.KeyData != (Keys.Control | Keys.A) &&
                    e.KeyData != (Keys.Control | Keys.X) &&
                    e.KeyData != (Keys.Control | Keys.C) &&
                    e.KeyData != (Keys.Control | Keys.V))
                {
                    e.SuppressKeyPress = true;
                }
            }

            if (e.KeyCode == Keys.Return)
            {
                // If the text editor is in the editing state it is hidden first.
                if (ItiApp.MainFrame.TextEditor.State == EDITOR_STATE.EDITING)
                {
                    ItiApp.MainFrame.TextEditor.Visible = false;
                }

                // An emptied field is refilled with the value remembered on focus instead of being
                // applied; the marker -MaxLength means the field was blank or unparseable then, so
                // it stays blank. The final else serves numericWidth.
                if (((Control)sender).Text == "")
                {
                    if (((Control)sender).Name == "numericX")
                    {
                        ((Control)sender).Text = fPrevX == -MaxLength ? "" : Convert.ToString(fPrevX);
                    }
                    else if (((Control)sender).Name == "numericY")
                    {
                        ((Control)sender).Text = fPrevY == -MaxLength ? "" : Convert.ToString(fPrevY);
                    }
                    else if (((Control)sender).Name == "numericHeight")
                    {
                        ((Control)sender).Text = fPrevHeight == -MaxLength ? "" : Convert.ToString(fPrevHeight);
                    }
                    else
                    {
                        ((Control)sender).Text = fPrevWidth == -MaxLength ? "" : Convert.ToString(fPrevWidth);
                    }
                    return;
                }

                // Re-reading the field makes its current text the remembered value, so the
                // LostFocus that follows finds no change and does not apply it a second time.
                numericX_GotFocus(sender, new EventArgs());
                SetChangedToObject();
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        /// <summary>
        /// Event GotFocus on TextBox control
        /// </summary>
        /// <param name="sender">is the GotFocus</param>
        /// <param name="e">e</param>
        private void numericX_GotFocus(object sender, EventArgs e)
        {
            // Stores the field's current text as its remembered value, chosen by control name; the
            // final else serves numericHeight, whereas in KeyDown and LostFocus it serves
            // numericWidth.
            try
            {
                if (((Control)sender).Name == "numericX")
                {
                    fPrevX = Convert.ToSingle(((Control)sender).Text);
                }
                else if (((Control)sender).Name == "numericY")
                {
                    fPrevY = Convert.ToSingle(((Control)sender).Text);
                }
                else if (((Control)sender).Name == "numericWidth")
                {
                    fPrevWidth = Convert.ToSingle(((Control)sender).Text);
                }
                else
                {
                    fPrevHeight = Convert.ToSingle(((Control)sender).Text);
                }
            }
            catch
            {
                // Text that Convert.ToSingle rejects, including an empty string, is stored as
                // -MaxLength, the marker the restore code turns back into a blank field.
                if (((Control)sender).Name == "numericX")
                {
                    fPrevX = -MaxLength;
                }
                else if (((Control)sender).Name == "numericY")
                {
                    fPrevY = -MaxLength;
                }
                else if (((Control)sender).Name == "numericWidth")
                {
                    fPrevWidth = -MaxLength;
                }
                else
                {
                    fPrevHeight = -MaxLength;
                }
            }
        }

        /// <summary>
        /// Event LostFocus on TextBox control
        /// </summary>
        /// <param name="sender">is the LostFocus</param>
        /// <param name="e">e</param>
        private void numericX_LostFocus(object sender, EventArgs e)
        {
            // As with Enter, an emptied field gets back its remembered value and nothing is
            // applied.
            if (((Control)sender).Text == "")
            {
                if (((Control)sender).Name == "numericX")
                {
                    ((Control)sender).Text = fPrevX == -MaxLength ? "" : Convert.ToString(fPrevX);
                }
                else if (((Control)sender).Name == "numericY")
                {
                    ((Control)sender).Text = fPrevY == -MaxLength ? "" : Convert.ToString(fPrevY);
                }
                else if (((Control)sender).Name == "numericHeight")
                {
                    ((Control)sender).Text = fPrevHeight == -MaxLength ? "" : Convert.ToString(fPrevHeight);
                }
                else
                {
                    ((Control)sender).Text = fPrevWidth == -MaxLength ? "" : Convert.ToString(fPrevWidth);
                }
                return;
            }
            // A focus loss applies the values and records an undo step only when the text differs
            // from the value the field held when it got the focus.
            string strName = ((Control)sender).Name;
            float fPrev = strName == "numericX" ? fPrevX : strName == "numericY" ? fPrevY : strName == "numericWidth" ? fPrevWidth : fPrevHeight;
            // The comparison is on strings, so typing 10.0 over a remembered 10 counts as a
            // change.
            if (((Control)sender).Text == Convert.ToString(fPrev))
            {
                return;
            }
            // The new text becomes the remembered value before applying, as on the Enter path.
            numericX_GotFocus(sender, new EventArgs());

            try
            {
                // Failures while applying are discarded here; SetChangedToObject also logs the
                // exceptions it catches itself.
                SetChangedToObject();
                ItiApp.MainFrame._iti6document.IsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Event ValueChanged on numericWidth control
        /// </summary>
        /// <param name="sender">is the ValueChanged</param>
        /// <param name="e">e</param>
        private void numericWidth_TextChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }

            try
            {
                // Runs on every change of the width text, not only on Enter. With the ratio box
                // checked the height is scaled from szOldSize: old 200 by 100 and a new width of
                // 50 give 50*100/200 = 25. IsLoading is raised around the write so handlers gated
                // on it ignore the height change. szOldSize is not updated in this branch, so each
                // keystroke scales from the same base.
                Single newValue = Convert.ToSingle(numericWidth.Text);
                if (checkMatainRate.Checked)
                {
                    IsLoading = true;
                    this.numericHeight.Text = Convert.ToString((newValue * szOldSize.Height) / (szOldSize.Width));
                    IsLoading = false;
                }
                else
                {
                    // Without the ratio lock the current pair of field values becomes the base for
                    // the next locked edit. A partial or blank entry fails to parse and is dropped
                    // by the catch.
                    szOldSize = new SizeF(Convert.ToSingle(numericWidth.Text), Convert.ToSingle(numericHeight.Text));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Event ValueChanged on numericHeight control
        /// </summary>
        /// <param name="sender">is the ValueChanged</param>
        /// <param name="e">e</param>
        private void numericHeight_TextChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }

            try
            {
                Single newValue = Convert.ToSingle(numericHeight.Text);
                if (checkMatainRate.Checked)
                {
                    IsLoading = true;
                    numericWidth.Text = Convert.ToString((newValue * szOldSize.Width) / (szOldSize.Height));
                    IsLoading = false;
                }
                else
                {
                    szOldSize = new SizeF(Convert.ToSingle(numericWidth.Text), Convert.ToSingle(numericHeight.Text));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Event enter to this tab
        /// </summary>
        /// <param name="sender">is this object</param>
        /// <param name="e">e</param>
        private void tabPage_Size_Enter(object sender, EventArgs e)
        {
            // Flags on the main frame report that the property panel, not the table panel, holds
            // focus while this tab is active.
            ItiApp.MainFrame.bIsPropertyPanelFocused = true;
            ItiApp.MainFrame.bIsTablePanelFocused = false;
        }

        /// <summary>
        /// Event leave from this tab
        /// </summary>
        /// <param name="sender">is this object</param>
        /// <param name="e">e</param>
        private void tabPage_Size_Leave(object sender, EventArgs e)
        {
            // Leaving the tab clears both flags.
            ItiApp.MainFrame.bIsPropertyPanelFocused = false;
            ItiApp.MainFrame.bIsTablePanelFocused = false;
        }

        #endregion Member function

        #region InterfaceObjectProperty Members

        /// <summary>
        /// Check loading to UI
        /// </summary>
        public bool IsLoading
        {
            get;
            set;
        }

        /// <summary>
        /// Get container of user controler
        /// </summary>
        public TabControl PropertyContainer
        {
            get
            {
                // The designer's tab control, which holds the position and size page.
                return tabControl;
            }
        }

        /// <summary>
        /// Restore put to ItiApp.PropertyObject.ItiObjectForm
        /// </summary>
        public void RestoreProperties()
        {
            // Load value to UI control
            LoadSizeInfo();
        }

        /// <summary>
        /// GetOwnerItiDrawObjectType
        /// </summary>
        /// <returns>Type base object</returns>
        public Type GetOwnerItiDrawObjectType()
        {
            return typeof(ItiDrawObject);
        }

        #endregion InterfaceObjectProperty Members

        /// <summary>
        /// Get value in control an convert to ItiDrawObject Size and Postision
        /// </summary>
        private void SetChangedToObject()
        {
            try
            {
                /* Position Value*/
                // Value PointF && Float value:
                PointF ptObjPos = new Point();

                // Mantis ID 0004571
                Single fValue;
                // The changed flags record which fields parsed; a blank field, as shown for a
                // mixed selection, leaves its flag false so each object keeps its own value for
                // that coordinate.
                bool bXChanged = false;
                bool bYChanged = false;
                if (float.TryParse(numericX.Text, out fValue))
                {
                    // Values are clamped only from above: 250000 becomes 100000, the MaxLength.
                    if (fValue > MaxLength)
                    {
                        fValue = MaxLength;
                    }

                    bXChanged = true;
                    ptObjPos.X = fValue;
                }

                if (float.TryParse(numericY.Text, out fValue))
                {
                    if (fValue > MaxLength)
                    {
                        fValue = MaxLength;
                    }
                    bYChanged = true;
                    ptObjPos.Y = fValue;
                }
                // X and Y are converted together; an unparsed coordinate goes in as 0 but is
                // ignored later through its flag.
                ptObjPos = ItiDocument.GetValueInPixel(ptObjPos);

                // New size
                PointF ptObjSize = new Point();

                // Mantis ID 0004571
                bool bWidthChanged = float.TryParse(numericWidth.Text, out fValue);
                // A blank width leaves ptObjSize.X at 0, which the resize loop treats as keeping
                // each object's width through its 0.01 test.
                if (bWidthChanged)
                {
                    if (fValue > MaxLength)
                    {
                        fValue = MaxLength;
                    }

                    ptObjSize.X = fValue;
                }

                bool bHeightChanged = float.TryParse(numericHeight.Text, out fValue);
                if (bHeightChanged)
                {
                    if (fValue > MaxLength)
                    {
                        fValue = MaxLength;
                    }

                    ptObjSize.Y = fValue;
                }
                ptObjSize = ItiDocument.GetValueInPixel(ptObjSize);
                SizeF szObjSize = new SizeF(ptObjSize.X, ptObjSize.Y);

                // Entered sizes below one pixel after conversion are raised to 1, so 0.4 becomes 1.
                // A blank field (mixed values) stays 0, which keeps each object's own size below.
                if (bWidthChanged && szObjSize.Width < 1)
                {
                    szObjSize.Width = 1.0f;
                }

                if (bHeightChanged && szObjSize.Height < 1)
                {
                    szObjSize.Height = 1.0f;
                }

                // Bug Fix.
                ptObjSize = ItiDocument.GetValueInCurrentUnit(new PointF(szObjSize.Width, szObjSize.Height), true);
                // Writing the width can fire numericWidth_TextChanged, which with the lock checked
                // rewrites the height; the height is written afterwards, so the converted height
                // entered by the user wins.
                numericWidth.Text = bWidthChanged ? Convert.ToString(ptObjSize.X) : "";
                numericHeight.Text = bHeightChanged ? Convert.ToString(ptObjSize.Y) : "";

                // Save undo redo.
                MainClasses.ItiUndoRedoAction.Add(ItiApp.MainFrame.Document, 0, int.MaxValue);

                // Sizes are applied to all selected objects in a first pass, before any position
                // changes, and the undo step is added before either pass. Rotatable objects are
                // resized through Size, others through Region with their location kept.
                foreach (ItiDrawObject theItiObj in ItiApp.MainFrame.View.SelctedObjectAll)
                {
                    // An Indeterminate box (mixed selection) leaves each object's lock as it is.
                    if (checkMatainRate.CheckState != CheckState.Indeterminate)
                    {
                        // The lock is copied from the check box unless it is Indeterminate.
                        theItiObj.SetLockRate = checkMatainRate.Checked;
                    }

                    if (theItiObj.CanRotate == true)
                    {
                        // The 0.01 test stands for a missing value: width 0 from a blank field and
                        // height 30 change only the height.
                        theItiObj.Size = new SizeF(
                            szObjSize.Width > 0.01 ? szObjSize.Width : theItiObj.Size.Width,
                            szObjSize.Height > 0.01 ? szObjSize.Height : theItiObj.Size.Height);
                    }
                    else
                    {
                        theItiObj.Region = new RectangleF(new PointF(
                            theItiObj.Region.Location.X, theItiObj.Region.Location.Y),
                            new SizeF(
                                szObjSize.Width > 0.01 ? szObjSize.Width : theItiObj.Region.Width,
                                szObjSize.Height > 0.01 ? szObjSize.Height : theItiObj.Region.Height));
                    }

                    // A resized group member has its parent group's region recomputed from all its
                    // children; m_bChildResize is set only around that assignment.
                    if (theItiObj.m_bIsGroupMember && theItiObj.m_itiGroupParent != null)
                    {
                        ItiGroup parentGroup = theItiObj.m_itiGroupParent as ItiGroup;
                        parentGroup.m_bChildResize = true;
                        parentGroup.Region = ItiApp.MainFrame.View.CalcGroupRegion(parentGroup.m_listGroupObject);
                        parentGroup.m_bChildResize = false;
                    }
                }

                // Positions are set in a second pass, after the sizes, because lines use their new
                // height: for a line the entered Y is taken as its bottom, so Y 300 with height 40
                // puts the region top at 260.
                foreach (ItiDrawObject theItiObj in ItiApp.MainFrame.View.SelctedObjectAll)
                {
                    if (theItiObj is ItiShape && ((ItiShape)theItiObj).m_shape == ItiKindShape.line)
                    {
                        theItiObj.Region = new RectangleF(new PointF(bXChanged ? ptObjPos.X : theItiObj.Region.X,
                            bYChanged ? ptObjPos.Y - theItiObj.Region.Height : theItiObj.Region.Y),
                            theItiObj.Region.Size);
                    }
                    else
                    {
                        // Other objects take the entered X and Y as the region's top-left; an
                        // unparsed coordinate keeps the object's own.
                        theItiObj.Region = new RectangleF(new PointF(bXChanged ? ptObjPos.X : theItiObj.Region.X,
                            bYChanged ? ptObjPos.Y : theItiObj.Region.Y),
                            theItiObj.Region.Size);
                    }

                    // The parent group is recomputed again because the move changes its bounds as
                    // well.
                    if (theItiObj.m_bIsGroupMember && theItiObj.m_itiGroupParent != null)
                    {
                        ItiGroup parentGroup = theItiObj.m_itiGroupParent as ItiGroup;
                        parentGroup.m_bChildResize = true;
                        parentGroup.Region = ItiApp.MainFrame.View.CalcGroupRegion(parentGroup.m_listGroupObject);
                        parentGroup.m_bChildResize = false;
                    }
                }
                // One workspace repaint after all objects are updated.
                ItiApp.MainFrame.Workspace.Invalidate();
            }
            catch (Exception ex)
            {
                // Exceptions are written to the log file and not rethrown, so callers go on to
                // mark the document modified.
                ItiApp.WriteLogFile(ex.ToString());
            }
        }
    }
}

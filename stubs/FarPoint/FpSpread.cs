// Stand-in for FarPoint Spread for Windows Forms, written from this program's calls: the grid
// control, its sheets, and the actions that keys pressed in it run.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// Something a key pressed in the grid does; the sender is the grid's SpreadView.
    /// </summary>
    public abstract class Action
    {
        public abstract void PerformAction(object sender);
    }

    /// <summary>
    /// The sheets of a grid.
    /// </summary>
    public class SheetViewCollection
    {
        private readonly List<SheetView> m_list = new List<SheetView>();
        private readonly FpSpread m_owner;

        internal SheetViewCollection(FpSpread owner)
        {
            m_owner = owner;
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public SheetView this[int nIndex]
        {
            get { return m_list[nIndex]; }
        }

        public void Add(SheetView sheet)
        {
            m_list.Add(sheet);
            m_owner.Invalidate();
        }

        public void Clear()
        {
            m_list.Clear();
            m_owner.Invalidate();
        }
    }

    /// <summary>
    /// The view of a grid that actions work on.
    /// </summary>
    public class SpreadView
    {
        private readonly FpSpread m_spread;

        internal SpreadView(FpSpread spread)
        {
            m_spread = spread;
        }

        public SheetViewCollection Sheets
        {
            get { return m_spread.Sheets; }
        }

        public bool StopCellEditing()
        {
            return m_spread.StopCellEditing();
        }
    }

    /// <summary>
    /// A grid that shows its active sheet: column headers, row numbers and cells. A click makes
    /// a cell active, a double-click or typing edits it through its cell type's editor.
    /// </summary>
    public class FpSpread : Control
    {
        /// <summary>
        /// Every row is 20 pixels high and every column 90 pixels wide here, unlike FarPoint
        /// Spread, where each row and column keeps its own size.
        /// </summary>
        private const int m_nRowHeight = 20;
        private const int m_nColumnWidth = 90;
        private const int m_nRowHeaderWidth = 40;

        private readonly Dictionary<Keys, Action> m_inputMap = new Dictionary<Keys, Action>();
        private Control m_editor;
        private int m_nEditRow;
        private int m_nEditColumn;
        private int m_nTopRow;

        public FpSpread()
        {
            Sheets = new SheetViewCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = Color.White;
        }

        public SheetViewCollection Sheets { get; private set; }

        /// <summary>
        /// This stub always uses the first sheet. In FarPoint Spread, ActiveSheet is the sheet at
        /// ActiveSheetIndex and can be switched.
        /// </summary>
        public SheetView ActiveSheet
        {
            get { return Sheets.Count > 0 ? Sheets[0] : null; }
        }

        public bool IsEditing
        {
            get { return m_editor != null; }
        }

        public Control EditingControl
        {
            get { return m_editor; }
        }

        /// <summary>
        /// Binds a key to an action, which runs when the key is pressed in the grid or its editor.
        /// </summary>
        public void SetInputAction(Keys key, Action action)
        {
            m_inputMap[key] = action;
        }

        /// <summary>
        /// Runs the action bound to the key; false when none is.
        /// </summary>
        public bool ProcessInputKey(Keys key)
        {
            Action action;
            if (!m_inputMap.TryGetValue(key, out action))
            {
                return false;
            }
            action.PerformAction(new SpreadView(this));
            Invalidate();
            return true;
        }

        /// <summary>
        /// Starts editing the active cell with the editor its cell type gives; false when it has
        /// none.
        /// </summary>
        public bool StartCellEditing()
        {
            SheetView sheet = ActiveSheet;
            if (sheet == null || m_editor != null)
            {
                return false;
            }
            m_nEditRow = sheet.ActiveRowIndex;
            m_nEditColumn = sheet.ActiveColumnIndex;
            ICellType type = sheet.GetCellType(m_nEditRow, m_nEditColumn) ?? new TextCellType();
            Control editor = type.GetEditorControl(this, sheet.GetValue(m_nEditRow, m_nEditColumn));
            if (editor == null)
            {
                return false;
            }
            m_editor = editor;
            m_editor.Bounds = CellBounds(m_nEditRow, m_nEditColumn);
            m_editor.KeyDown += Editor_KeyDown;
            Controls.Add(m_editor);
            m_editor.Focus();
            return true;
        }

        /// <summary>
        /// Ends the edit, keeping what was typed in the cell.
        /// </summary>
        public bool StopCellEditing()
        {
            if (m_editor == null)
            {
                return false;
            }
            Control editor = m_editor;
            m_editor = null;
            SheetView sheet = ActiveSheet;
            ICellType type = sheet.GetCellType(m_nEditRow, m_nEditColumn) ?? new TextCellType();
            sheet.SetValue(m_nEditRow, m_nEditColumn, type.GetEditorValue(editor));
            editor.KeyDown -= Editor_KeyDown;
            Controls.Remove(editor);
            Invalidate();
            return true;
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (ProcessInputKey(e.KeyData))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (m_editor == null && ProcessInputKey(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private Rectangle CellBounds(int nRow, int nColumn)
        {
            return new Rectangle(m_nRowHeaderWidth + nColumn * m_nColumnWidth, (nRow - m_nTopRow + 1) * m_nRowHeight, m_nColumnWidth, m_nRowHeight);
        }

        /// <summary>
        /// The cell under a point of the control, or false when the point is on no cell.
        /// </summary>
        public bool HitTest(Point pt, out int nRow, out int nColumn)
        {
            nRow = pt.Y / m_nRowHeight - 1 + m_nTopRow;
            nColumn = (pt.X - m_nRowHeaderWidth) / m_nColumnWidth;
            SheetView sheet = ActiveSheet;
            return sheet != null && pt.X >= m_nRowHeaderWidth && pt.Y >= m_nRowHeight && nRow < sheet.RowCount && nColumn < sheet.ColumnCount;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            int nRow, nColumn;
            if (!HitTest(e.Location, out nRow, out nColumn))
            {
                return;
            }
            StopCellEditing();
            ActiveSheet.SetActiveCell(nRow, nColumn, true);
            if (ActiveSheet.GetCellType(nRow, nColumn) is CheckBoxCellType)
            {
                object value = ActiveSheet.GetValue(nRow, nColumn);
                ActiveSheet.SetValue(nRow, nColumn, !(value is bool && (bool)value));
            }
            Invalidate();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            StartCellEditing();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!char.IsControl(e.KeyChar) && StartCellEditing())
            {
                m_editor.Text = e.KeyChar.ToString();
                (m_editor as TextBox)?.Select(1, 0);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (ActiveSheet == null)
            {
                return;
            }
            // Scrolling here is only vertical, three rows per wheel event whatever the delta, with
            // no scroll bars and no horizontal scrolling, unlike FarPoint Spread, which shows
            // scroll bars for both directions.
            m_nTopRow = Math.Max(0, Math.Min(ActiveSheet.RowCount - 1, m_nTopRow - Math.Sign(e.Delta) * 3));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            SheetView sheet = ActiveSheet;
            if (sheet == null)
            {
                return;
            }
            Graphics g = e.Graphics;
            Font font = Font;
            int nColumns = Math.Min(sheet.ColumnCount, (Width - m_nRowHeaderWidth) / m_nColumnWidth + 1);
            int nRows = Math.Min(sheet.RowCount - m_nTopRow, Height / m_nRowHeight);
            using (var brushHeader = new SolidBrush(SystemColors.Control))
            using (var brushActive = new SolidBrush(Color.FromArgb(220, 235, 255)))
            {
                g.FillRectangle(brushHeader, 0, 0, Width, m_nRowHeight);
                g.FillRectangle(brushHeader, 0, 0, m_nRowHeaderWidth, Height);
                for (int c = 0; c < nColumns; c++)
                {
                    var rc = new Rectangle(m_nRowHeaderWidth + c * m_nColumnWidth, 0, m_nColumnWidth, m_nRowHeight);
                    string strLabel = sheet.Columns.Get(c).Label;
                    if (strLabel.Length < 1)
                    {
                        strLabel = Convert.ToString(sheet.ColumnHeader.Cells.Get(0, c).Value);
                    }
                    TextRenderer.DrawText(g, strLabel, font, rc, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    g.DrawRectangle(SystemPens.ControlDark, rc);
                }
                for (int r = 0; r < nRows; r++)
                {
                    int nRow = r + m_nTopRow;
                    var rcHead = new Rectangle(0, (r + 1) * m_nRowHeight, m_nRowHeaderWidth, m_nRowHeight);
                    TextRenderer.DrawText(g, (nRow + 1).ToString(), font, rcHead, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    g.DrawRectangle(SystemPens.ControlDark, rcHead);
                    if (nRow == sheet.ActiveRowIndex)
                    {
                        g.FillRectangle(brushActive, m_nRowHeaderWidth, rcHead.Y, nColumns * m_nColumnWidth, m_nRowHeight);
                    }
                    for (int c = 0; c < nColumns; c++)
                    {
                        Rectangle rc = CellBounds(nRow, c);
                        ICellType type = sheet.GetCellType(nRow, c) ?? new TextCellType();
                        type.PaintCell(g, rc, sheet.GetValue(nRow, c));
                        g.DrawRectangle(SystemPens.ControlLight, rc);
                    }
                }
            }
        }
    }
}

// Stand-in for FarPoint Spread for Windows Forms, written from this program's calls: the sheet,
// its cells, names and formulas. Cells are kept sparsely, so a large formula sheet stays cheap.
using System;
using System.Collections.Generic;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// Handler of SheetView.CellChanged.
    /// </summary>
    public delegate void SheetViewEventHandler(object sender, SheetViewEventArgs e);

    /// <summary>
    /// The changed range of a sheet.
    /// </summary>
    public class SheetViewEventArgs : EventArgs
    {
        public SheetViewEventArgs(SheetView sheet, int nRow, int nColumn, int nRowCount, int nColumnCount)
        {
            Sheet = sheet;
            Row = nRow;
            Column = nColumn;
            RowCount = nRowCount;
            ColumnCount = nColumnCount;
        }

        public SheetView Sheet { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public int RowCount { get; private set; }
        public int ColumnCount { get; private set; }
    }

    /// <summary>
    /// What one cell holds.
    /// </summary>
    [Serializable]
    internal class CellData
    {
        public object Value;
        public string Formula;
        [NonSerialized] public FormulaNode Parsed;
        public ICellType CellType;
    }

    /// <summary>
    /// A sheet of cells: values, formulas, cell types, names and column labels.
    /// </summary>
    [Serializable]
    public class SheetView : IDisposable
    {
        private Dictionary<long, CellData> m_cells = new Dictionary<long, CellData>();
        private Dictionary<string, int[]> m_names = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<int, string> m_labels = new Dictionary<int, string>();
        private List<long> m_formulaCells = new List<long>();
        private int m_nRowCount = 500;
        private int m_nColumnCount = 20;

        [NonSerialized] private Queue<long> m_pending;
        [NonSerialized] private bool m_bBusy;
        [NonSerialized] private Cells m_cellsView;
        private SheetView m_header;

        /// <summary>
        /// Raised whenever a cell's value changes: by SetValue, by an edit in the grid, or by a
        /// formula whose result changed.
        /// </summary>
        [field: NonSerialized]
        public event SheetViewEventHandler CellChanged;

        public SheetView()
        {
            ActiveRowIndex = 0;
        }

        public int RowCount
        {
            get { return m_nRowCount; }
            set { m_nRowCount = Math.Max(0, value); }
        }

        public int ColumnCount
        {
            get { return m_nColumnCount; }
            set { m_nColumnCount = Math.Max(0, value); }
        }

        public int ActiveRowIndex { get; set; }

        public int ActiveColumnIndex { get; set; }

        /// <summary>
        /// The rows chosen by AddSelection: first row and count.
        /// </summary>
        public int SelectionRow { get; private set; }

        public int SelectionRowCount { get; private set; }

        public Cell ActiveCell
        {
            get { return Cells[ActiveRowIndex, ActiveColumnIndex]; }
        }

        public Cells Cells
        {
            get { return m_cellsView ?? (m_cellsView = new Cells(this)); }
        }

        public Rows Rows
        {
            get { return new Rows(this); }
        }

        public Columns Columns
        {
            get { return new Columns(this); }
        }

        public ColumnHeader ColumnHeader
        {
            get
            {
                if (m_header == null)
                {
                    m_header = new SheetView();
                    m_header.RowCount = 1;
                }
                m_header.ColumnCount = ColumnCount;
                return new ColumnHeader(m_header);
            }
        }

        private static long Key(int nRow, int nColumn)
        {
            return ((long)nRow << 32) | (uint)nColumn;
        }

        internal bool Contains(int nRow, int nColumn)
        {
            return nRow >= 0 && nColumn >= 0 && nRow < RowCount && nColumn < ColumnCount;
        }

        internal CellData Data(int nRow, int nColumn, bool bCreate)
        {
            CellData data;
            if (!m_cells.TryGetValue(Key(nRow, nColumn), out data) && bCreate)
            {
                data = new CellData();
                m_cells[Key(nRow, nColumn)] = data;
            }
            return data;
        }

        public object GetValue(int nRow, int nColumn)
        {
            CellData data = Data(nRow, nColumn, false);
            return data == null ? null : data.Value;
        }

        public void SetValue(int nRow, int nColumn, object value)
        {
            CellData data = Data(nRow, nColumn, true);
            if (data.Formula != null)
            {
                data.Formula = null;
                data.Parsed = null;
                m_formulaCells.Remove(Key(nRow, nColumn));
            }
            bool bChanged = !Equals(data.Value, value);
            data.Value = value;
            if (bChanged)
            {
                OnChanged(Key(nRow, nColumn));
            }
        }

        internal string GetFormula(int nRow, int nColumn)
        {
            CellData data = Data(nRow, nColumn, false);
            return data == null || data.Formula == null ? "" : data.Formula;
        }

        /// <summary>
        /// Sets the formula of a cell and computes it. Text that is no formula throws
        /// ArgumentException; an empty text clears the formula and the value.
        /// </summary>
        internal void SetFormula(int nRow, int nColumn, string strFormula)
        {
            if (string.IsNullOrEmpty(strFormula))
            {
                SetValue(nRow, nColumn, null);
                return;
            }
            if (strFormula.StartsWith("="))
            {
                strFormula = strFormula.Substring(1);
            }
            FormulaNode parsed = FormulaParser.Parse(strFormula);
            CellData data = Data(nRow, nColumn, true);
            long key = Key(nRow, nColumn);
            data.Formula = strFormula;
            data.Parsed = parsed;
            if (!m_formulaCells.Contains(key))
            {
                m_formulaCells.Add(key);
            }
            object value = parsed.Evaluate(this);
            bool bChanged = !Equals(data.Value, value);
            data.Value = value;
            if (bChanged)
            {
                OnChanged(key);
            }
        }

        public ICellType GetCellType(int nRow, int nColumn)
        {
            CellData data = Data(nRow, nColumn, false);
            return data == null ? null : data.CellType;
        }

        internal void SetCellType(int nRow, int nColumn, ICellType cellType)
        {
            Data(nRow, nColumn, true).CellType = cellType;
        }

        /// <summary>
        /// Binds a name to a cell, so that formulas can use it; formulas that use the name are
        /// computed again.
        /// </summary>
        public void SetCustomName(string strName, int nRow, int nColumn)
        {
            int[] cell = GetCustomName(strName);
            if (cell != null && cell[0] == nRow && cell[1] == nColumn)
            {
                return;
            }
            m_names[strName] = new int[] { nRow, nColumn };
            Recalculate();
        }

        internal int[] GetCustomName(string strName)
        {
            int[] cell;
            return m_names.TryGetValue(strName, out cell) ? cell : null;
        }

        internal string GetColumnLabel(int nColumn)
        {
            string strLabel;
            return m_labels.TryGetValue(nColumn, out strLabel) ? strLabel : "";
        }

        internal void SetColumnLabel(int nColumn, string strLabel)
        {
            m_labels[nColumn] = strLabel;
        }

        public void AddSelection(int nRow, int nColumn, int nRowCount, int nColumnCount)
        {
            SelectionRow = nRow;
            SelectionRowCount = nRowCount;
        }

        public void SetActiveCell(int nRow, int nColumn, bool bClearSelection)
        {
            ActiveRowIndex = nRow;
            ActiveColumnIndex = nColumn;
        }

        /// <summary>
        /// Removes the rows from nRow on, nCount of them, moving the rows below up.
        /// </summary>
        public void RemoveRows(int nRow, int nCount)
        {
            var moved = new Dictionary<long, CellData>();
            foreach (KeyValuePair<long, CellData> pair in m_cells)
            {
                int r = (int)(pair.Key >> 32);
                int c = (int)(uint)pair.Key;
                if (r < nRow)
                {
                    moved[pair.Key] = pair.Value;
                }
                else if (r >= nRow + nCount)
                {
                    moved[Key(r - nCount, c)] = pair.Value;
                }
            }
            m_cells = moved;
            m_formulaCells.Clear();
            foreach (KeyValuePair<long, CellData> pair in m_cells)
            {
                if (pair.Value.Formula != null)
                {
                    m_formulaCells.Add(pair.Key);
                }
            }
            RowCount = Math.Max(0, RowCount - nCount);
        }

        public void Dispose()
        {
            m_cells.Clear();
            m_names.Clear();
            m_formulaCells.Clear();
        }

        /// <summary>
        /// Raises CellChanged for a cell, then computes the formulas again and raises it for each
        /// result that changed. A change made by a handler is queued, not nested.
        /// </summary>
        private void OnChanged(long key)
        {
            if (m_pending == null)
            {
                m_pending = new Queue<long>();
            }
            m_pending.Enqueue(key);
            if (m_bBusy)
            {
                return;
            }
            m_bBusy = true;
            try
            {
                // A circular formula could change for ever; the loop stops after this many events.
                int nLimit = 10000;
                while (m_pending.Count > 0 && nLimit-- > 0)
                {
                    long changed = m_pending.Dequeue();
                    CellChanged?.Invoke(this, new SheetViewEventArgs(this, (int)(changed >> 32), (int)(uint)changed, 1, 1));
                    Recalculate();
                }
                m_pending.Clear();
            }
            finally
            {
                m_bBusy = false;
            }
        }

        private void Recalculate()
        {
            foreach (long key in m_formulaCells.ToArray())
            {
                CellData data;
                if (!m_cells.TryGetValue(key, out data) || data.Formula == null)
                {
                    continue;
                }
                if (data.Parsed == null)
                {
                    data.Parsed = FormulaParser.Parse(data.Formula);
                }
                object value = data.Parsed.Evaluate(this);
                if (!Equals(data.Value, value))
                {
                    data.Value = value;
                    OnChanged(key);
                }
            }
        }

        /// <summary>
        /// Reads an A1 address ("B3": column B, row 3) into 0-based indexes; false when the text
        /// is no address inside the sheet.
        /// </summary>
        internal bool ParseAddress(string strAddress, out int nRow, out int nColumn)
        {
            nRow = -1;
            nColumn = -1;
            if (string.IsNullOrEmpty(strAddress))
            {
                return false;
            }
            int i = 0;
            long col = 0;
            while (i < strAddress.Length && char.ToUpperInvariant(strAddress[i]) >= 'A' && char.ToUpperInvariant(strAddress[i]) <= 'Z')
            {
                col = col * 26 + (char.ToUpperInvariant(strAddress[i]) - 'A' + 1);
                if (col > int.MaxValue / 26)
                {
                    return false;
                }
                i++;
            }
            if (i == 0 || i == strAddress.Length)
            {
                return false;
            }
            long row = 0;
            for (int j = i; j < strAddress.Length; j++)
            {
                if (strAddress[j] < '0' || strAddress[j] > '9' || row > int.MaxValue / 10)
                {
                    return false;
                }
                row = row * 10 + (strAddress[j] - '0');
            }
            nRow = (int)row - 1;
            nColumn = (int)col - 1;
            return Contains(nRow, nColumn);
        }
    }

    /// <summary>
    /// The cells of a sheet, by index or by A1 address.
    /// </summary>
    public class Cells
    {
        private readonly SheetView m_sheet;

        internal Cells(SheetView sheet)
        {
            m_sheet = sheet;
        }

        public Cell this[int nRow, int nColumn]
        {
            get { return Get(nRow, nColumn); }
        }

        /// <summary>
        /// The cell at an A1 address, or null when the text is no address inside the sheet.
        /// </summary>
        public Cell this[string strAddress]
        {
            get
            {
                int nRow, nColumn;
                return m_sheet.ParseAddress(strAddress, out nRow, out nColumn) ? new Cell(m_sheet, nRow, nColumn) : null;
            }
        }

        public Cell Get(int nRow, int nColumn)
        {
            return m_sheet.Contains(nRow, nColumn) ? new Cell(m_sheet, nRow, nColumn) : null;
        }
    }

    /// <summary>
    /// One cell of a sheet.
    /// </summary>
    public class Cell
    {
        private readonly SheetView m_sheet;

        internal Cell(SheetView sheet, int nRow, int nColumn)
        {
            m_sheet = sheet;
            Row = nRow;
            Column = nColumn;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public object Value
        {
            get { return m_sheet.GetValue(Row, Column); }
            set { m_sheet.SetValue(Row, Column, value); }
        }

        /// <summary>
        /// The cell's formula; setting text that is no formula throws ArgumentException.
        /// </summary>
        public string Formula
        {
            get { return m_sheet.GetFormula(Row, Column); }
            set { m_sheet.SetFormula(Row, Column, value); }
        }

        public ICellType CellType
        {
            get { return m_sheet.GetCellType(Row, Column); }
            set { m_sheet.SetCellType(Row, Column, value); }
        }
    }

    public class Rows
    {
        private readonly SheetView m_sheet;

        internal Rows(SheetView sheet)
        {
            m_sheet = sheet;
        }

        public int Count
        {
            get { return m_sheet.RowCount; }
        }
    }

    public class Columns
    {
        private readonly SheetView m_sheet;

        internal Columns(SheetView sheet)
        {
            m_sheet = sheet;
        }

        public Column Get(int nColumn)
        {
            return new Column(m_sheet, nColumn);
        }
    }

    public class Column
    {
        private readonly SheetView m_sheet;
        private readonly int m_nColumn;

        internal Column(SheetView sheet, int nColumn)
        {
            m_sheet = sheet;
            m_nColumn = nColumn;
        }

        public string Label
        {
            get { return m_sheet.GetColumnLabel(m_nColumn); }
            set { m_sheet.SetColumnLabel(m_nColumn, value); }
        }
    }

    /// <summary>
    /// The header row above the columns; its cells hold the header texts.
    /// </summary>
    public class ColumnHeader
    {
        private readonly SheetView m_header;

        internal ColumnHeader(SheetView header)
        {
            m_header = header;
        }

        public Cells Cells
        {
            get { return m_header.Cells; }
        }
    }
}

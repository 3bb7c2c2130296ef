/*
 * A grid of cells that shows consecutive data rows, with m_listLinkRect holding nRows × nColumns
 * ItiRect cells in row-major order, so index i is grid row i / m_nColumns and column i %
 * m_nColumns. Setting Region recomputes each cell's rectangle with CellRegion. ShowRows points
 * every cell of a grid row at the data row RowOfSlot gives for that row, and AssignCellLabel names
 * each cell by its column and row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Seltelix.Objects
{
    /// <summary>
    /// テーブルリンク: 行ごとに次のデータ行を表示するセルの表
    /// </summary>
    [Serializable]
    public class ItiTableLink : ItiRectSet
    {
        /// <summary>
        /// セルの矩形 (行順)
        /// </summary>
        public List<ItiRect> m_listLinkRect = new List<ItiRect>();

        public ItiTableLink()
        {
        }

        /// <summary>
        /// nRows 行 nColumns 列のセルを作る。列 c のセルはフィールド c + 1 を表示する。
        /// </summary>
        public ItiTableLink(int nRows, int nColumns, RectangleF rcRegion)
        {
            m_nRows = nRows;
            m_nColumns = nColumns;
            m_rcRegion = rcRegion;
            for (int r = 0; r < nRows; r++)
            {
                for (int c = 0; c < nColumns; c++)
                {
                    var rect = new ItiRect();
                    rect.Region = CellRegion(r, c);
                    // Field indices start at 1, skipping the data sheet's check column 0.
                    rect.TableFieldIndex = c + 1;
                    m_listLinkRect.Add(rect);
                }
            }
        }

        public override int RowsPerPage
        {
            get { return m_nRows; }
        }

        public override List<ItiRect> CellRects
        {
            get { return m_listLinkRect; }
        }

        public override RectangleF Region
        {
            get { return m_rcRegion; }
            set
            {
                m_rcRegion = value;
                for (int i = 0; i < m_listLinkRect.Count; i++)
                {
                    // For example, with 3 columns, index 4 is grid row 1, column 1. An empty list
                    // skips the loop, so m_nColumns is never divided by when it is 0.
                    m_listLinkRect[i].Region = CellRegion(i / m_nColumns, i % m_nColumns);
                }
            }
        }

        protected override void ShowRows()
        {
            for (int i = 0; i < m_listLinkRect.Count; i++)
            {
                m_listLinkRect[i].TableRowIndex = RowOfSlot(i / m_nColumns);
            }
        }

        public override void AssignCellLabel()
        {
            for (int i = 0; i < m_listLinkRect.Count; i++)
            {
                // For example, with 3 columns, index 4 gets "t" + ColumnName(1) + "2", because the
                // row number is 1-based.
                m_listLinkRect[i].m_TableCellLabel = "t" + ColumnName(i % m_nColumns) + (i / m_nColumns + 1);
                m_listLinkRect[i].Index = m_listLinkRect[i].Index;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Seltelix.Objects
{
    /// <summary>
    /// 表オブジェクト (テーブルリンク・ラベル表) の基底: セルに並べた矩形の集まり
    /// </summary>
    [Serializable]
    public abstract class ItiRectSet : ItiDrawObject
    {
        /// <summary>
        /// セルの行数
        /// </summary>
        public int m_nRows = 1;

        /// <summary>
        /// セルの列数
        /// </summary>
        public int m_nColumns = 1;

        private int m_nBeginRow;

        /// <summary>
        /// 1 ページに表示するデータ行の数
        /// </summary>
        public abstract int RowsPerPage { get; }

        /// <summary>
        /// セルの矩形
        /// </summary>
        public abstract List<ItiRect> CellRects { get; }

        /// <summary>
        /// 表示を始めるデータ行。設定すると各セルが次の行から順に表示する。
        /// </summary>
        public int BeginRow
        {
            get { return m_nBeginRow; }
            set
            {
                m_nBeginRow = Math.Max(0, value);
                ShowRows();
                Refresh();
            }
        }

        /// <summary>
        /// セルに BeginRow から順にデータ行を割り当てる
        /// </summary>
        protected abstract void ShowRows();

        /// <summary>
        /// BeginRow から数えて nSlot 番目 (0 から) の印刷する行 (なければ -1)。ページ数と同じ行を数える。
        /// </summary>
        protected int RowOfSlot(int nSlot)
        {
            return m_pDocument == null ? -1 : m_pDocument.PrintableRows().Where(n => n >= BeginRow).Skip(nSlot).DefaultIfEmpty(-1).First();
        }

        /// <summary>
        /// セルの矩形にラベル t&lt;アドレス&gt; と数式シートでの名前を与える
        /// </summary>
        public abstract void AssignCellLabel();

        /// <summary>
        /// セルを再表示する
        /// </summary>
        public void Refresh()
        {
            foreach (ItiRect rect in CellRects)
            {
                rect.Refresh();
            }
        }

        /// <summary>
        /// 列番号 (0 から) の A1 形式の列名
        /// </summary>
        protected static string ColumnName(int nColumn)
        {
            string s = "";
            for (nColumn++; nColumn > 0; nColumn = (nColumn - 1) / 26)
            {
                s = (char)('A' + (nColumn - 1) % 26) + s;
            }
            return s;
        }

        /// <summary>
        /// 領域を nRows × nColumns に分けたセルの領域
        /// </summary>
        protected RectangleF CellRegion(int nRow, int nColumn)
        {
            float w = m_rcRegion.Width / m_nColumns;
            float h = m_rcRegion.Height / m_nRows;
            return new RectangleF(m_rcRegion.X + nColumn * w, m_rcRegion.Y + nRow * h, w, h);
        }

        public override IEnumerable<ItiDrawObject> Children()
        {
            return CellRects;
        }
    }
}

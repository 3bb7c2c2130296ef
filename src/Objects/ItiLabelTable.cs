/*
 * Lays out a grid of m_nRows by m_nColumns cells whose rectangles, checks, images and shapes live
 * in four lists, and Children yields all of them together. Setting Region rescales every child.
 * CellOf maps an object to a cell by its centre. ShowRows and AssignCellLabel use that cell number
 * to bind rectangles and checks to a data row and to label each rectangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Seltelix.Objects
{
    /// <summary>
    /// ラベル表: 同じ並びのラベルをセルに並べ、セルごとに次のデータ行を表示する
    /// </summary>
    [Serializable]
    public class ItiLabelTable : ItiRectSet
    {
        /// <summary>
        /// ラベル表の状態
        /// </summary>
        public enum ItiLabelTableState
        {
            NONE = 0,
            EDITING = 1
        }

        /// <summary>
        /// 状態
        /// </summary>
        public ItiLabelTableState _state = ItiLabelTableState.NONE;

        /// <summary>
        /// セルの矩形
        /// </summary>
        public List<ItiRect> m_listRects = new List<ItiRect>();

        /// <summary>
        /// セルのチェック
        /// </summary>
        public List<ItiCheck> m_listChecks = new List<ItiCheck>();

        /// <summary>
        /// セルの画像
        /// </summary>
        public List<ItiImage> m_listImages = new List<ItiImage>();

        /// <summary>
        /// セルの図形
        /// </summary>
        public List<ItiShape> m_listShapes = new List<ItiShape>();

        /// <summary>
        /// These are kept apart from the m_list* cell lists, so Children, Region scaling and
        /// labeling never touch these objects.
        /// </summary>
        private List<ItiRect> m_listNewCellRects = new List<ItiRect>();
        private List<ItiShape> m_listNewCellShapes = new List<ItiShape>();
        private List<ItiCheck> m_listNewCellChecks = new List<ItiCheck>();
        private List<ItiImage> m_listNewCellImages = new List<ItiImage>();

        public ItiLabelTable()
        {
        }

        /// <summary>
        /// nRows 行 nColumns 列のラベルの表
        /// </summary>
        public ItiLabelTable(int nRows, int nColumns, RectangleF rcRegion)
        {
            // Only the grid shape and bounds are set here; cells are added later through AddRect
            // or the public lists.
            m_nRows = nRows;
            m_nColumns = nColumns;
            m_rcRegion = rcRegion;
        }

        /// <summary>
        /// 編集中にドキュメントへ出したセルの矩形
        /// </summary>
        public List<ItiRect> NewCellRects
        {
            get { return m_listNewCellRects; }
        }

        public List<ItiShape> NewCellShapes
        {
            get { return m_listNewCellShapes; }
        }

        public List<ItiCheck> NewCellChecks
        {
            get { return m_listNewCellChecks; }
        }

        public List<ItiImage> NewCellImages
        {
            get { return m_listNewCellImages; }
        }

        public override int RowsPerPage
        {
            // Example: 3 rows by 2 columns give 6 cells per page.
            get { return m_nRows * m_nColumns; }
        }

        public override List<ItiRect> CellRects
        {
            get { return m_listRects; }
        }

        /// <summary>
        /// 領域を設定するとセルのオブジェクトを移動・拡大縮小する
        /// </summary>
        public override RectangleF Region
        {
            get { return m_rcRegion; }
            set
            {
                // The old bounds are captured first so that MoveAndScale can map every child from
                // rcOld into value; unlike ItiGroup, there is no flag to skip this.
                RectangleF rcOld = m_rcRegion;
                m_rcRegion = value;
                MoveAndScale(Children(), rcOld, value);
            }
        }

        public override IEnumerable<ItiDrawObject> Children()
        {
            // Rects come first and shapes last, and drawing through Children paints in this order,
            // so shapes cover rectangles.
            foreach (ItiRect rect in m_listRects) yield return rect;
            foreach (ItiCheck check in m_listChecks) yield return check;
            foreach (ItiImage image in m_listImages) yield return image;
            foreach (ItiShape shape in m_listShapes) yield return shape;
        }

        /// <summary>
        /// 矩形をセルに加える
        /// </summary>
        public void AddRect(ItiRect rect)
        {
            // This back reference is what makes the rectangle report IsInLabelTable.
            rect.m_itiLabelTable = this;
            m_listRects.Add(rect);
        }

        /// <summary>
        /// オブジェクトがあるセルの番号 (行順、0 から)
        /// </summary>
        public int CellOf(ItiDrawObject obj)
        {
            // The region is divided evenly into cells, and the object's centre picks one; the
            // clamps send centres outside the grid to the nearest edge cell. Example: a 200x100
            // region at the origin with 2 rows and 4 columns has 50x50 cells, so a centre at (120,
            // 70) gives c = 2, r = 1 and cell 1*4+2 = 6.
            float w = m_rcRegion.Width / m_nColumns;
            float h = m_rcRegion.Height / m_nRows;
            PointF pt = new PointF(obj.Region.X + obj.Region.Width / 2, obj.Region.Y + obj.Region.Height / 2);
            int c = Math.Max(0, Math.Min(m_nColumns - 1, (int)((pt.X - m_rcRegion.X) / w)));
            int r = Math.Max(0, Math.Min(m_nRows - 1, (int)((pt.Y - m_rcRegion.Y) / h)));
            return r * m_nColumns + c;
        }

        protected override void ShowRows()
        {
            foreach (ItiRect rect in m_listRects)
            {
                // For a rectangle, setting TableRowIndex refreshes its linked text at once. Images
                // and shapes get no row.
                rect.TableRowIndex = RowOfSlot(CellOf(rect));
            }
            foreach (ItiCheck check in m_listChecks)
            {
                check.TableRowIndex = RowOfSlot(CellOf(check));
            }
        }

        /// <summary>
        /// 矩形のラベルは t + (セル内の順の列名) + (セル番号 + 1)
        /// </summary>
        public override void AssignCellLabel()
        {
            var counts = new Dictionary<int, int>();
            foreach (ItiRect rect in m_listRects)
            {
                int nCell = CellOf(rect);
                int n;
                // TryGetValue leaves n at 0 for a cell seen for the first time, so the first
                // rectangle found in a cell gets ColumnName(0).
                counts.TryGetValue(nCell, out n);
                counts[nCell] = n + 1;
                rect.m_itiLabelTable = this;
                // Example: the second rectangle found in cell 6 gets "t" + ColumnName(1) + "7".
                rect.m_TableCellLabel = "t" + ColumnName(n) + (nCell + 1);
                // Assigning Index to itself runs its setter, which writes the new label into the
                // formula sheet as a name, so this assignment must come after the label is set.
                rect.Index = rect.Index;
            }
        }
    }
}

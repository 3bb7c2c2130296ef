/*
 * Text cell type for the table panel's data cells. Each time the grid starts editing,
 * GetEditorControl builds a new CustomCellEditControl holding the cell value and keeps it in
 * editControl, which is left out of serialization.
 */
using System;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace Seltelix
{
    /// <summary>
    /// 表パネルのデータセル: editControl で文字を編集する
    /// </summary>
    [Serializable]
    public class CustomCellType : TextCellType
    {
        /// <summary>
        /// 編集中のエディタ
        /// </summary>
        [NonSerialized]
        public CustomCellEditControl editControl;

        /// <summary>
        /// 表パネルの表 spread のセル (エディタは初めから持つ)
        /// </summary>
        public CustomCellType(FpSpread spread)
        {
            editControl = new CustomCellEditControl(spread);
        }

        public override Control GetEditorControl(FpSpread spread, object value)
        {
            // Convert.ToString turns a null cell value into an empty string.
            editControl = new CustomCellEditControl(spread) { Text = Convert.ToString(value) };
            return editControl;
        }
    }
}

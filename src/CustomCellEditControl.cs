/*
 * Borderless TextBox used as the in-cell editor for the table panel grid. It claims Enter and Tab
 * as input keys, so they are not spent on dialog focus moves, and EditKeyDown ends grid editing on
 * Enter through the spread passed to the constructor.
 */
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace Seltelix
{
    /// <summary>
    /// CustomCellType のエディタ
    /// </summary>
    public class CustomCellEditControl : TextBox
    {
        private readonly FpSpread m_spread;

        public CustomCellEditControl(FpSpread spread)
        {
            m_spread = spread;
            BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Enter と Tab は表の操作に渡すため、フォーカスの移動に使わない
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Enter || keyData == Keys.Tab || base.IsInputKey(keyData);
        }

        /// <summary>
        /// Enter で文字をセルに保存して編集を終える
        /// </summary>
        public void EditKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                m_spread.StopCellEditing();
            }
        }
    }
}

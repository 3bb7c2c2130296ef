// Stand-in for FarPoint Spread for Windows Forms, written from this program's calls: cell types,
// which draw a cell and give the control that edits it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FarPoint.Win.Spread.CellType
{
    /// <summary>
    /// How a cell is drawn and edited.
    /// </summary>
    public interface ICellType
    {
        void PaintCell(Graphics g, Rectangle rc, object value);

        Control GetEditorControl(FpSpread spread, object value);

        object GetEditorValue(Control editor);
    }

    /// <summary>
    /// A cell type that draws its value as text and has no editor.
    /// </summary>
    [Serializable]
    public abstract class BaseCellType : ICellType
    {
        public virtual void PaintCell(Graphics g, Rectangle rc, object value)
        {
            TextRenderer.DrawText(g, Convert.ToString(value), SystemFonts.DefaultFont, rc, Color.Black,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        public virtual Control GetEditorControl(FpSpread spread, object value)
        {
            return null;
        }

        public virtual object GetEditorValue(Control editor)
        {
            return editor == null ? null : editor.Text;
        }
    }

    /// <summary>
    /// A text cell, edited in a text box.
    /// </summary>
    [Serializable]
    public class TextCellType : BaseCellType
    {
        public override Control GetEditorControl(FpSpread spread, object value)
        {
            return new TextBox { BorderStyle = BorderStyle.None, Text = Convert.ToString(value) };
        }
    }

    /// <summary>
    /// A check box cell holding a bool; a click toggles it.
    /// </summary>
    [Serializable]
    public class CheckBoxCellType : BaseCellType
    {
        public override void PaintCell(Graphics g, Rectangle rc, object value)
        {
            bool bChecked = value is bool && (bool)value;
            int nSize = Math.Min(13, Math.Min(rc.Width, rc.Height) - 2);
            var rcBox = new Rectangle(rc.X + (rc.Width - nSize) / 2, rc.Y + (rc.Height - nSize) / 2, nSize, nSize);
            ControlPaint.DrawCheckBox(g, rcBox, bChecked ? ButtonState.Checked : ButtonState.Normal);
        }
    }
}

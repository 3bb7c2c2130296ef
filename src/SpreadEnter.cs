/*
 * Two Spread actions: one passes an Enter key to the edit control of the first sheet's active cell
 * when its type is CustomCellType, the other stops cell editing on the sending view.
 */
using System;
using FarPoint.Win.Spread;

namespace Seltelix
{
    public class ItiSpreadCellAction : FarPoint.Win.Spread.Action
    {
        public override void PerformAction(object sender)
        {
            SpreadView spread = (SpreadView)sender;

            if (spread.Sheets[0].ActiveCell.CellType is CustomCellType)
            {
                CustomCellType cell = spread.Sheets[0].ActiveCell.CellType as CustomCellType;

                System.Windows.Forms.KeyEventArgs mode = new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Enter);
                // The sender passed on is null; only the built Enter key data is given.
                cell.editControl.EditKeyDown(null, mode);
            }
            
        }
    }

    public class ItiSpreadCellEditingStopAction : FarPoint.Win.Spread.Action
    {
        public override void PerformAction(object sender)
        {
            SpreadView spread = (SpreadView)sender;
            
            spread.StopCellEditing();
        }
    }
}

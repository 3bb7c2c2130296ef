using System;
using FarPoint.Win.Spread.CellType;

namespace Seltelix
{
    /// <summary>
    /// データ行の印刷チェック (列 0)
    /// </summary>
    [Serializable]
    public class CustomCheckCellType : CheckBoxCellType
    {
    }
}

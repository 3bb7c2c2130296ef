using System;

namespace Seltelix.Objects
{
    /// <summary>
    /// チェックボックス
    /// </summary>
    [Serializable]
    public class ItiCheck : ItiDrawObject
    {
        /// <summary>
        /// チェックされているか
        /// </summary>
        public bool m_bChecked;

        /// <summary>
        /// 印刷で与えられたデータ行
        /// </summary>
        public int TableRowIndex { get; set; }
    }
}

using System;
using System.Drawing;

namespace Seltelix.Objects
{
    /// <summary>
    /// 図形 (線・矩形・楕円)
    /// </summary>
    [Serializable]
    public class ItiShape : ItiDrawObject
    {
        /// <summary>
        /// 図形の種類
        /// </summary>
        public ItiKindShape m_shape = ItiKindShape.rectangle;

        /// <summary>
        /// 線の色
        /// </summary>
        public Color m_colorLine = Color.Black;

        /// <summary>
        /// 線の太さ
        /// </summary>
        public float m_fLineWidth = 1f;

        /// <summary>
        /// 塗りつぶしの色 (Empty は塗らない)
        /// </summary>
        public Color m_colorFill = Color.Empty;
    }
}

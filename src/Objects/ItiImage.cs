using System;
using System.Drawing;

namespace Seltelix.Objects
{
    /// <summary>
    /// 画像
    /// </summary>
    [Serializable]
    public class ItiImage : ItiDrawObject
    {
        /// <summary>
        /// 画像
        /// </summary>
        public Image m_image;
    }
}

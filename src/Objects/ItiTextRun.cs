/*
 * Holds one stretch of text with its size, style, font name and colour. SameFont compares those
 * four and ignores the text. Colours compare by ARGB value, so a named colour matches an unnamed
 * colour with the same ARGB.
 */
using System;
using System.Drawing;

namespace Seltelix.Objects
{
    /// <summary>
    /// 同じフォントの文字の並び
    /// </summary>
    [Serializable]
    public class ItiTextRun
    {
        public string m_strText = "";
        public float m_fSize = 12f;
        public FontStyle m_style = FontStyle.Regular;
        public string m_strFontName = "";
        public Color m_color = Color.Black;

        public ItiTextRun()
        {
        }

        public ItiTextRun(string strText, float fSize, FontStyle style, string strFontName, Color color)
        {
            m_strText = strText;
            m_fSize = fSize;
            m_style = style;
            m_strFontName = strFontName;
            m_color = color;
        }

        /// <summary>
        /// 同じフォントか
        /// </summary>
        public bool SameFont(ItiTextRun other)
        {
            // Sizes compare as exact floats and font names as case-sensitive strings.
            return m_fSize == other.m_fSize && m_style == other.m_style && m_strFontName == other.m_strFontName && m_color.ToArgb() == other.m_color.ToArgb();
        }
    }
}

/*
 * Returns an ItiFont holding the family name that System.Drawing resolves for a requested font
 * name, size and style.
 */
using System;
using System.Drawing;

namespace Seltelix.Objects
{
    /// <summary>
    /// LOGFONT 形式のフォント情報
    /// </summary>
    public class ItiFont
    {
        /// <summary>
        /// フォントの書体名
        /// </summary>
        public string lfFaceName = "";

        /// <summary>
        /// フォントを作り、実際に使われる書体名を取る
        /// </summary>
        public static ItiFont CreateItiFont(string strFontName, float fSize, FontStyle style)
        {
            // Font.Name can differ from strFontName when that family isn't installed, and the Font
            // is disposed as soon as the name is read.
            using (var font = new Font(strFontName, fSize, style))
            {
                return new ItiFont { lfFaceName = font.Name };
            }
        }
    }
}

/*
 * Defines the four kinds of content a rectangle's text can hold, numbered 0 to 3.
 */
namespace Seltelix.Objects
{
    /// <summary>
    /// 矩形の文字の種類
    /// </summary>
    public enum ItiRectTextMode
    {
        Text = 0,
        Date = 1,
        Formula = 2,
        Table = 3
    }
}

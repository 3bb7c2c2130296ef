/*
 * Shape kinds; drawing treats any value other than line or ellipse as a rectangle.
 */
namespace Seltelix.Objects
{
    /// <summary>
    /// 図形の種類
    /// </summary>
    public enum ItiKindShape
    {
        line = 0,
        rectangle = 1,
        ellipse = 2
    }
}

namespace Seltelix.Objects
{
    /// <summary>
    /// 長さの単位 (ItiDocument.UNIT_TEXT_JAPAN と同じ順)
    /// </summary>
    public enum ItiUnit
    {
        Centimeter = 0,
        Inch = 1,
        Milimeter = 2,
        Pixel = 3,
        Point = 4
    }
}

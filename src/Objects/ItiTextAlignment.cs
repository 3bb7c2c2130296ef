namespace Seltelix.Objects
{
    /// <summary>
    /// 文字の揃え (縦揃えでは left = 上, centre = 中央, right = 下)
    /// </summary>
    public enum ItiTextAlignment
    {
        none = -1,
        left = 0,
        centre = 1,
        right = 2,
        justify = 3
    }
}

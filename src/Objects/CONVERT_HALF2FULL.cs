/*
 * Digit width conversion choices, where NO, FULL and HALF reuse values 0, 1 and 2.
 */
namespace Seltelix.Objects
{
    /// <summary>
    /// 数字の全角・半角変換 (NO/FULL/HALF は同じ値の別名)
    /// </summary>
    public enum CONVERT_HALF2FULL
    {
        NONE = 0,
        HALF2FULL = 1,
        FULL2HALF = 2,
        NO = NONE,
        FULL = HALF2FULL,
        HALF = FULL2HALF
    }
}

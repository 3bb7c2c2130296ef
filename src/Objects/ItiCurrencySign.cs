/*
 * Currency signs numbered 0 to 3 in combo order, with None as -1.
 */
namespace Seltelix.Objects
{
    /// <summary>
    /// 通貨記号 (コンボの順: ¥ $ £ €)
    /// </summary>
    public enum ItiCurrencySign
    {
        None = -1,
        Yen = 0,
        Dollar = 1,
        Pound = 2,
        Euro = 3
    }
}

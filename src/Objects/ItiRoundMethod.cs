namespace Seltelix.Objects
{
    /// <summary>
    /// 端数処理 (コンボの順: 四捨五入, 切り捨て, 切り上げ)
    /// </summary>
    public enum ItiRoundMethod
    {
        HalfUp = 0,
        Down = 1,
        Up = 2
    }
}

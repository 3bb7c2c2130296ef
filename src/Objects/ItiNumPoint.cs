namespace Seltelix.Objects
{
    /// <summary>
    /// 小数点以下の桁数 (コンボの順: 0桁, 1桁, 2桁, 3桁, 自動)
    /// </summary>
    public enum ItiNumPoint
    {
        Zero = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Auto = 4
    }
}

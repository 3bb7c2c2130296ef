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

    /// <summary>
    /// 端数処理 (コンボの順: 四捨五入, 切り捨て, 切り上げ)
    /// </summary>
    public enum ItiRoundMethod
    {
        HalfUp = 0,
        Down = 1,
        Up = 2
    }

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

    /// <summary>
    /// 図形の種類
    /// </summary>
    public enum ItiKindShape
    {
        line = 0,
        rectangle = 1,
        ellipse = 2
    }

    /// <summary>
    /// テキストエディタの状態
    /// </summary>
    public enum EDITOR_STATE
    {
        HIDE = 0,
        EDITING = 1
    }
}

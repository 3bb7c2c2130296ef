using System;

namespace Seltelix.Extension.Itipro5Linker
{
    /// <summary>
    /// .tp5 形式の変換。
    /// 代替: .tp5 の仕様はここにないため変換せず、NotSupportedException を投げる。
    /// </summary>
    public static class Itipro5Linker
    {
        public static string Convert(string strFileName)
        {
            throw new NotSupportedException(".tp5 形式は読み込めません: " + strFileName);
        }
    }
}

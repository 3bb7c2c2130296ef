using System;

namespace Seltelix.Extension.Itipro4Linker
{
    /// <summary>
    /// .tp4 形式の変換。
    /// 代替: .tp4 の仕様はここにないため変換せず、NotSupportedException を投げる。
    /// </summary>
    public static class Itipro4Linker
    {
        public static string Convert(string strFileName)
        {
            throw new NotSupportedException(".tp4 形式は読み込めません: " + strFileName);
        }
    }
}

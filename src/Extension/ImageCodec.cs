namespace Seltelix.Extension
{
    /// <summary>
    /// 画像フィルタのプラグイン。
    /// 代替: この環境には画像フィルタのプラグインがないため、何も読み込まない。
    /// </summary>
    public static class ImageCodec
    {
        /// <summary>
        /// strPath にある画像フィルタをすべて読み込む (プラグインはないので何もしない)
        /// </summary>
        public static void LoadAllExtensionFilters(string strPath)
        {
        }
    }
}

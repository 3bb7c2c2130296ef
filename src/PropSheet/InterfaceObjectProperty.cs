using System;
using System.Windows.Forms;

namespace Seltelix.PropSheet
{
    /// <summary>
    /// プロパティシートの共通インターフェイス
    /// </summary>
    public interface InterfaceObjectProperty
    {
        /// <summary>
        /// コントロールを読み込み中か (変更ハンドラは何もしない)
        /// </summary>
        bool IsLoading { get; set; }

        /// <summary>
        /// プロパティパネルに置くタブ
        /// </summary>
        TabControl PropertyContainer { get; }

        /// <summary>
        /// 選択されたオブジェクトからコントロールを読み込む
        /// </summary>
        void RestoreProperties();

        /// <summary>
        /// シートが編集するオブジェクトの型
        /// </summary>
        Type GetOwnerItiDrawObjectType();

        /// <summary>
        /// コントロールの有効・無効を更新する
        /// </summary>
        void UpdateControls();
    }
}

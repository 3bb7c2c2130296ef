/*
 * Text editor states; while EDITING, font changes apply only to the selected text.
 */
namespace Seltelix.Objects
{
    /// <summary>
    /// テキストエディタの状態
    /// </summary>
    public enum EDITOR_STATE
    {
        /// <summary>
        /// Handlers switch EDITING to this before changing whole rects.
        /// </summary>
        HIDE = 0,
        EDITING = 1
    }
}

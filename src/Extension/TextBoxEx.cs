using System.Windows.Forms;

namespace Seltelix.Extension
{
    /// <summary>
    /// プロパティシートのテキストボックス
    /// </summary>
    public class TextBoxEx : TextBox
    {
    }
}

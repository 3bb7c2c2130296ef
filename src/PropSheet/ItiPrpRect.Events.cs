using System.Windows.Forms;

using Seltelix.Extension;
using Seltelix.Objects;
using Seltelix.PropSheet;

namespace Seltelix.PropSheet
{
    partial class ItiPrpRect : Form
    {
    }
}

using System.Windows.Forms;

using Seltelix.Script;
using Seltelix.Design;
using Seltelix.Extension;
using Seltelix.Objects;
using Seltelix.PropSheet;
using Seltelix.Basic;

namespace Seltelix.PropSheet
{
    partial class ItiPrpRect : Form
    {
    }
}

using Seltelix.Extension;
using Seltelix.Objects;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Seltelix.PropSheet
{
    partial class ItiPrpRect : Form, InterfaceObjectProperty
    {

        private bool bIsUserMouseClick;
        private float fIncrement;
        private string strTxtName;
        private string strFontName;

    }
}

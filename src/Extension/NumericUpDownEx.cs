/*
 * NumericUpDown that shows a unit after its number. UpdateEditText appends the unit once the base
 * has formatted the value, and ValidateEditText strips it before the base parses the text, so the
 * unit never reaches number parsing.
 */
using System.Windows.Forms;

namespace Seltelix.Extension
{
    /// <summary>
    /// 値の後に単位を表示する NumericUpDown
    /// </summary>
    public class NumericUpDownEx : NumericUpDown
    {
        private string m_strUnit = "";

        /// <summary>
        /// 値の後に表示する単位
        /// </summary>
        public string UnitString
        {
            get { return m_strUnit; }
            set
            {
                m_strUnit = value ?? "";
                UpdateEditText();
            }
        }

        protected override void UpdateEditText()
        {
            base.UpdateEditText();
            // The suffix check keeps repeated updates from stacking units; value 5 with unit "mm"
            // displays "5 mm".
            if (m_strUnit != "" && !Text.EndsWith(" " + m_strUnit))
            {
                ChangingText = true;
                Text = Text + " " + m_strUnit;
            }
        }

        protected override void ValidateEditText()
        {
            if (m_strUnit != "" && Text.EndsWith(m_strUnit))
            {
                ChangingText = true;
                // Stripping "mm" from "5 mm" leaves "5 ", which is trimmed to "5" before the base
                // validates it.
                Text = Text.Substring(0, Text.Length - m_strUnit.Length).Trim();
            }
            base.ValidateEditText();
        }
    }
}

// Stand-in for FarPoint Spread for Windows Forms, written from this program's calls: the formula
// evaluator of a sheet (numbers, quoted text, A1 references, names, + - * /, unary minus,
// brackets and & joining text, with the error texts #DIV/0!, #VALUE! and #NAME?).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// A parsed formula.
    /// </summary>
    internal abstract class FormulaNode
    {
        public abstract object Evaluate(SheetView sheet);

        /// <summary>
        /// The number a value stands for: empty is 0, text is read as a number once commas and
        /// currency signs are removed. Null when it is no number.
        /// </summary>
        protected static double? ToNumber(object value)
        {
            if (value == null)
            {
                return 0;
            }
            if (value is bool)
            {
                return (bool)value ? 1 : 0;
            }
            if (value is string)
            {
                string s = ((string)value).Trim();
                if (s == "")
                {
                    return 0;
                }
                foreach (char sign in ",¥$£€")
                {
                    s = s.Replace(sign.ToString(), "");
                }
                double d;
                if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return d;
                }
                return null;
            }
            try
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch
            {
                return null;
            }
        }

        protected static string ToText(object value)
        {
            if (value == null)
            {
                return "";
            }
            if (value is double || value is float || value is decimal || value is int || value is long || value is short)
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("G15", CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return (bool)value ? "TRUE" : "FALSE";
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal static bool IsError(object value)
        {
            string s = value as string;
            return s != null && s.Length > 1 && s[0] == '#' && (s[s.Length - 1] == '!' || s[s.Length - 1] == '?');
        }
    }

    internal class ConstantNode : FormulaNode
    {
        private readonly object m_value;

        public ConstantNode(object value)
        {
            m_value = value;
        }

        public override object Evaluate(SheetView sheet)
        {
            return m_value;
        }
    }

    /// <summary>
    /// A name bound to a cell, or an A1 address; a name is looked up first, so n1 is the name.
    /// </summary>
    internal class ReferenceNode : FormulaNode
    {
        private readonly string m_strName;

        public ReferenceNode(string strName)
        {
            m_strName = strName;
        }

        public override object Evaluate(SheetView sheet)
        {
            int[] cell = sheet.GetCustomName(m_strName);
            if (cell != null)
            {
                return sheet.GetValue(cell[0], cell[1]);
            }
            int nRow, nColumn;
            if (sheet.ParseAddress(m_strName, out nRow, out nColumn))
            {
                return sheet.GetValue(nRow, nColumn);
            }
            return "#NAME?";
        }
    }

    internal class NegateNode : FormulaNode
    {
        private readonly FormulaNode m_operand;

        public NegateNode(FormulaNode operand)
        {
            m_operand = operand;
        }

        public override object Evaluate(SheetView sheet)
        {
            object value = m_operand.Evaluate(sheet);
            if (IsError(value))
            {
                return value;
            }
            double? d = ToNumber(value);
            return d.HasValue ? (object)(-d.Value) : "#VALUE!";
        }
    }

    internal class BinaryNode : FormulaNode
    {
        private readonly char m_op;
        private readonly FormulaNode m_left;
        private readonly FormulaNode m_right;

        public BinaryNode(char op, FormulaNode left, FormulaNode right)
        {
            m_op = op;
            m_left = left;
            m_right = right;
        }

        public override object Evaluate(SheetView sheet)
        {
            object left = m_left.Evaluate(sheet);
            if (IsError(left))
            {
                return left;
            }
            object right = m_right.Evaluate(sheet);
            if (IsError(right))
            {
                return right;
            }
            if (m_op == '&')
            {
                return ToText(left) + ToText(right);
            }
            double? a = ToNumber(left);
            double? b = ToNumber(right);
            if (!a.HasValue || !b.HasValue)
            {
                return "#VALUE!";
            }
            switch (m_op)
            {
                case '+': return a.Value + b.Value;
                case '-': return a.Value - b.Value;
                case '*': return a.Value * b.Value;
                default:
                    if (b.Value == 0)
                    {
                        return "#DIV/0!";
                    }
                    return a.Value / b.Value;
            }
        }
    }

    /// <summary>
    /// Reads a formula by recursive descent: join (&amp;) binds loosest, then + -, then * /,
    /// then unary minus.
    /// </summary>
    internal class FormulaParser
    {
        private readonly string m_strText;
        private int m_nPos;

        private FormulaParser(string strText)
        {
            m_strText = strText;
        }

        /// <summary>
        /// Only numbers, quoted text, single names or A1 addresses, brackets, unary signs, + - * /
        /// and &amp; are read here. A function call such as SUM(A1:A3), a range, ^, % or a
        /// comparison leaves text unread and throws ArgumentException, unlike FarPoint Spread,
        /// which evaluates them.
        /// </summary>
        public static FormulaNode Parse(string strFormula)
        {
            var parser = new FormulaParser(strFormula);
            FormulaNode node = parser.ParseJoin();
            parser.SkipSpace();
            if (parser.m_nPos != strFormula.Length)
            {
                throw new ArgumentException("Invalid formula: " + strFormula);
            }
            return node;
        }

        private void SkipSpace()
        {
            while (m_nPos < m_strText.Length && char.IsWhiteSpace(m_strText[m_nPos]))
            {
                m_nPos++;
            }
        }

        private bool Take(char c)
        {
            SkipSpace();
            if (m_nPos < m_strText.Length && m_strText[m_nPos] == c)
            {
                m_nPos++;
                return true;
            }
            return false;
        }

        private FormulaNode ParseJoin()
        {
            FormulaNode node = ParseSum();
            while (Take('&'))
            {
                node = new BinaryNode('&', node, ParseSum());
            }
            return node;
        }

        private FormulaNode ParseSum()
        {
            FormulaNode node = ParseProduct();
            while (true)
            {
                if (Take('+'))
                {
                    node = new BinaryNode('+', node, ParseProduct());
                }
                else if (Take('-'))
                {
                    node = new BinaryNode('-', node, ParseProduct());
                }
                else
                {
                    return node;
                }
            }
        }

        private FormulaNode ParseProduct()
        {
            FormulaNode node = ParseUnary();
            while (true)
            {
                if (Take('*'))
                {
                    node = new BinaryNode('*', node, ParseUnary());
                }
                else if (Take('/'))
                {
                    node = new BinaryNode('/', node, ParseUnary());
                }
                else
                {
                    return node;
                }
            }
        }

        private FormulaNode ParseUnary()
        {
            if (Take('-'))
            {
                return new NegateNode(ParseUnary());
            }
            if (Take('+'))
            {
                return ParseUnary();
            }
            return ParsePrimary();
        }

        private FormulaNode ParsePrimary()
        {
            SkipSpace();
            if (m_nPos >= m_strText.Length)
            {
                throw new ArgumentException("Invalid formula: " + m_strText);
            }
            char c = m_strText[m_nPos];
            if (Take('('))
            {
                FormulaNode inner = ParseJoin();
                if (!Take(')'))
                {
                    throw new ArgumentException("Invalid formula: " + m_strText);
                }
                return inner;
            }
            // This stub accepts ' as well as " around text and has no escape for a quote inside
            // text, so "a""b" throws. In FarPoint Spread, as in Excel, double quotes delimit text
            // and "" inside it stands for one quote.
            if (c == '"' || c == '\'')
            {
                int nEnd = m_strText.IndexOf(c, m_nPos + 1);
                if (nEnd < 0)
                {
                    throw new ArgumentException("Invalid formula: " + m_strText);
                }
                string s = m_strText.Substring(m_nPos + 1, nEnd - m_nPos - 1);
                m_nPos = nEnd + 1;
                return new ConstantNode(s);
            }
            if (char.IsDigit(c) || c == '.')
            {
                int nStart = m_nPos;
                while (m_nPos < m_strText.Length && (char.IsDigit(m_strText[m_nPos]) || m_strText[m_nPos] == '.'))
                {
                    m_nPos++;
                }
                double d;
                if (!double.TryParse(m_strText.Substring(nStart, m_nPos - nStart), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    throw new ArgumentException("Invalid formula: " + m_strText);
                }
                return new ConstantNode(d);
            }
            if (char.IsLetter(c) || c == '_')
            {
                int nStart = m_nPos;
                while (m_nPos < m_strText.Length && (char.IsLetterOrDigit(m_strText[m_nPos]) || m_strText[m_nPos] == '_'))
                {
                    m_nPos++;
                }
                return new ReferenceNode(m_strText.Substring(nStart, m_nPos - nStart));
            }
            throw new ArgumentException("Invalid formula: " + m_strText);
        }
    }
}

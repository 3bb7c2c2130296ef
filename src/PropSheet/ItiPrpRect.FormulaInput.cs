/*
 * Decides how a typed token may join a formula string being built: CanInput classifies the token
 * with IsOperator and checks the string's tail with IsLastOperator. It then answers add, replace
 * the last entry, or reject. Operator and bracket character sets are shared static strings used
 * for the tail and balance checks.
 */
using System; 
using System.Windows.Forms; 
using FarPoint.Win.Spread; 

namespace Seltelix.PropSheet
{
    internal partial class ItiPrpRect : System.Windows.Forms.Form, InterfaceObjectProperty
    {
        /// <summary>
        /// Verdict returned by CanInput; Replace means the token overwrites the formula's last
        /// entry instead of following it.
        /// </summary>
        private enum ActionAdd
	    {
	        Not = -1 , Replace = 0  , Add = 1
	    }
	    //输入类型：错误，运算，开括号，闭括号，数字[取前一个字符和本身比较]
	    private enum InputSign
	    {
	        Error = -1 , Operator = 0 , OpenBracket = 1 , CloseBracket = 2 , Number = 3
	    }
        private ActionAdd CanInput(string strParsing, string p)
        {
            // An empty formula accepts any first token except one classified as an operator.
            if (strParsing.Length < 1)
            {
                if (InputSign.Operator != IsOperator(p))
                {
                    return ActionAdd.Add;
                }
                else { return ActionAdd.Not; }
            }
            if (p.Length < 1) { return ActionAdd.Not; }
            try
            {
                bool bLastOp = IsLastOperator(strParsing);
                switch (IsOperator(p))
                {
                    // Unclassified tokens leave the switch and reach the final Add.
                    case InputSign.Error: { break; }
                    case InputSign.Operator:
                        {
                            if (bLastOp) { return ActionAdd.Replace; }
                            return ActionAdd.Add;
                        }
                    case InputSign.OpenBracket:
                        {
                            if (bLastOp)
                            {
                                // An open bracket may follow another open bracket, e.g. "(" then
                                // "[", but never a close bracket.
                                if (strBracketOpen.IndexOf(strParsing.Substring(strParsing.Length - 1, 1)) != -1) { return ActionAdd.Add; }
                                else if (strBracketClose.IndexOf(strParsing.Substring(strParsing.Length - 1, 1)) != -1) { return ActionAdd.Not; }
                                else { return ActionAdd.Add; }
                            }
                            return ActionAdd.Not;
                        }
                    case InputSign.CloseBracket:
                        {
                            if (!bLastOp)
                            {
                                // Counts are pooled over all bracket kinds: "(1+2" gives 1 open
                                // and 0 close, so Add, while "(1)" gives 1 and 1, so Not.
                                int bo = 0 , bc = 0;
                                foreach (char ch in strParsing.ToCharArray())
                                {
                                    if (strBracketOpen.IndexOf(System.Convert.ToString(ch)) != -1) { bo++; }
                                    if (strBracketClose.IndexOf(System.Convert.ToString(ch)) != -1) { bc++; }
                                }
                                if (bo > bc) { return ActionAdd.Add; }
                                else { return ActionAdd.Not; }
                            }
                            else { return ActionAdd.Not; }
                        }
                    case InputSign.Number:
                        {
                            if (bLastOp) { return ActionAdd.Add; }
                            // A number after a non-operator tail replaces that tail instead of
                            // appending.
                            return ActionAdd.Replace;
                        }
                }
            }
            catch (Exception ce) { ItiApp.WriteLogFile(ce.ToString()); }
            // Reached after an Error token or a logged exception, so both default to Add.
            return ActionAdd.Add;
        }
        public static bool m_bInputSettle = true;
        public static string strOperator = "+-*/";
        /// <summary>
        /// CanInput looks up each formula character in these sets with IndexOf and counts opens and
        /// closes separately.
        /// </summary>
        public static string strBracketOpen = "([{";
        public static string strBracketClose = ")]}";
    }
}

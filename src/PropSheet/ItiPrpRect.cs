/*
 * Fills the property sheet's combo boxes when the form is built: font sizes, font names, currency
 * samples, and date-format samples rendered with the current date and culture. Font names come
 * from the name and charset lists cached in ItiApp when both are non-empty; otherwise they come
 * from parsing the font enumeration text, which also fills that cache for later forms. The
 * constructor then appends button captions to the operator and bracket strings and gives the
 * formula box the form's font. Errors are written to the log file and caught, so the form still
 * opens with whatever was filled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Seltelix;
using Seltelix.Objects;

namespace Seltelix.PropSheet
{
	internal partial class ItiPrpRect : System.Windows.Forms.Form, InterfaceObjectProperty
	{
		float fPrevFontSize = 1;		// PropertySheet が開いた時点でのフォントサイズ
		string str_old_formula = "";
		/// <summary>
		/// Holds the half-width and full-width forms of the parentheses and the asterisk.
		/// </summary>
		string strHalfFullSymbols = "(（*＊）)";
        Keys[] nonShiftKeys = {Keys.Oemcomma, Keys.OemQuotes, Keys.Oemtilde, Keys.OemPipe};
        Keys[] ShiftKeys = {Keys.OemMinus, Keys.OemPeriod, Keys.OemQuestion};

		public ItiPrpRect()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Each size in the shared size list becomes one text item, in list order.
			foreach(int nSize in ItiObjectView.m_nlistFontSize)
			{
				this.comboBoxFontSize.Items.Add(Convert.ToString(nSize));
			}

            #region フォント名
            //フォント
            bool bFont = false;
            try
            {
                // If either cached list is null, reading Count throws; the catch logs it and
                // replaces both with empty lists, so bFont stays false and the enumeration branch
                // refills them.
                bFont = ItiApp.m_listFontNames.Count > 0 && ItiApp.m_listCharset.Count > 0;
            }
            catch (Exception e) 
            {
                ItiApp.WriteLogFile(e.ToString());
                ItiApp.m_listFontNames = new System.Collections.Generic.List<string>();
                ItiApp.m_listCharset = new System.Collections.Generic.List<byte>();
            }
            if (bFont)
            {
                try
                {
                    foreach (string s in ItiApp.m_listFontNames)
                    {
                        this.comboBoxFontName.Items.Add(s);
                    }
                }
                catch (Exception e)
                {
                    ItiApp.WriteLogFile(e.ToString());
                }
            }
            else
            {
                try
                {
                    // The enumeration text is CRLF-separated lines of name:charset; for example
                    // "Arial:0\r\nFoo:128" gives nLength 7 and the line "Arial:0", then s becomes
                    // "Foo:128", which has no CRLF and is read to its end.
                    String s = ItiApp.GetEnumFontFamilies();
                    int nLength = 0;

                    while (s.Length > 0)
                    {
                        nLength = s.IndexOf("\r\n");
                        if (nLength < 0)
                        {
                            nLength = s.Length;
                        }

                        string strLine = s.Substring(0, nLength);
                        if (strLine.Length > 0)
                        {
                            // The last colon is used, so a colon inside a font name stays part of
                            // the name and only the text after it is read as the charset.
                            int nColon = strLine.LastIndexOf(":");
                            if (nColon >= 0)
                            {
                                try
                                {
                                    string strFontName = strLine.Substring(0, nColon);
                                    String strCharset = strLine.Substring(nColon + 1);
                                    // nColon is reused here as the font's index in the cached name
                                    // list, or -1 when the name is new.
                                    nColon = ItiApp.m_listFontNames.IndexOf(strFontName);
                                    if (nColon == -1)
                                    {
                                        try
                                        {
                                            // The charset is converted before anything is added,
                                            // so a charset that will not convert adds neither the
                                            // name nor the charset, and the two lists stay aligned
                                            // by index.
                                            Byte b = Convert.ToByte(strCharset);
                                            ItiApp.m_listFontNames.Add(strFontName);
                                            ItiApp.m_listCharset.Add(b);

                                            //通常
                                            ItiFont itiFontRegular = ItiFont.CreateItiFont(strFontName, 8, FontStyle.Regular);
                                            //太字,斜体,下線,取り消し線
                                            ItiFont itiFontStyled = ItiFont.CreateItiFont(strFontName, 8, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout);
                                            // The combo shows the face name held by the created
                                            // font object, not the raw enumerated name.
                                            this.comboBoxFontName.Items.Add(itiFontStyled.lfFaceName);
                                        }
                                        catch (Exception e)
                                        {
                                        	ItiApp.WriteLogFile(e.ToString());
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // For a repeated name, a stored charset of 0 or 1 is
                                            // replaced by the new one; for example "Arial:0" then
                                            // "Arial:128" leaves 128, while a stored value above 1
                                            // is kept.
                                            if (ItiApp.m_listCharset[nColon] <= 1)
                                            {
                                                ItiApp.m_listCharset[nColon] = Convert.ToByte(strCharset);
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                        	ItiApp.WriteLogFile(e.ToString());
                                        }
                                    }
                                }
                                catch(Exception e)
                                {
                                    ItiApp.WriteLogFile(e.ToString());
                                }
                            }
                        }

                        // nLength equals s.Length only when no CRLF was found; otherwise the line
                        // and its two CRLF characters are dropped.
                        if (nLength != s.Length)
                        {
                            s = s.Substring(nLength + 2, s.Length - (nLength + 2));
                        }
                        else
                        {
                            s = "";
                        }
                    }
                }
                catch (Exception e)
                {
                    Seltelix.ItiApp.WriteLogFile(e.ToString());
                }
            }


            // Sorting is turned on after filling, so the items are shown in sorted order whichever
            // branch supplied them.
            this.comboBoxFontName.Sorted = true;
			#endregion

            #region cmbCurrency
            // Gives one sample item per currency symbol, for example "$1234", in the order of the
            // symbol string.
            for (int nCurrency = 0; nCurrency < "¥$£€".Length;++nCurrency)
            {
                this.cmbCurrency.Items.Add("¥$£€"[nCurrency] + "1234");
            }
            #endregion

            #region comboBoxUseDateFormat
            try
            {
                System.DateTime stCurrentDateTime = System.DateTime.Now;
                System.Globalization.DateTimeFormatInfo stFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
                comboBoxUseDateFormat.Items.Clear();
                // Each entry in the shared format list gives exactly one item in the same order,
                // so an item's index matches its format's index.
                for (int nDayFormat = 0; nDayFormat < ItiRect.ListDateTimeFormat.Count; nDayFormat++)
                {
                    // Single-part formats get a label naming the part shown, followed by the
                    // current date in that format in brackets; the comparison ignores case, but
                    // the format is used as stored.
                    if (ItiRect.ListDateTimeFormat[nDayFormat].ToLower() == "yyyy" || ItiRect.ListDateTimeFormat[nDayFormat].ToLower() == "yy" || ItiRect.ListDateTimeFormat[nDayFormat].ToLower() == "y")
                    {
                        comboBoxUseDateFormat.Items.Add("年のみ(" + stCurrentDateTime.ToString(ItiRect.ListDateTimeFormat[nDayFormat], stFormat) + ")");
                    }
                    else if (ItiRect.ListDateTimeFormat[nDayFormat].ToLower() == "ee")
                    {
                        // "ee" is rendered with SpecialYear minus its first two characters as the
                        // format string.
                        comboBoxUseDateFormat.Items.Add("年のみ(" + stCurrentDateTime.ToString(ItiRect.SpecialYear.Substring(2, ItiRect.SpecialYear.Length - 2), stFormat) + ")");
                    }
                    else if (ItiRect.ListDateTimeFormat[nDayFormat].ToLower() == "mm")
                    {
                        comboBoxUseDateFormat.Items.Add("月のみ(" + stCurrentDateTime.ToString(ItiRect.ListDateTimeFormat[nDayFormat], stFormat) + ")");
                    }
                    else if (ItiRect.ListDateTimeFormat[nDayFormat].ToLower() == "dd")
                    {
                        comboBoxUseDateFormat.Items.Add("日のみ(" + stCurrentDateTime.ToString(ItiRect.ListDateTimeFormat[nDayFormat], stFormat) + ")");
                    }
                    else if (ItiRect.ListDateTimeFormat[nDayFormat].ToLower() == "ddd")
                    {
                        comboBoxUseDateFormat.Items.Add("曜日のみ(" + stCurrentDateTime.ToString(ItiRect.ListDateTimeFormat[nDayFormat], stFormat) + ")");
                    }
                    else
                    {
                        // Other formats drop "gg", replace "eeee" with SpecialYear, and replace
                        // "ee" with the current date already formatted with SpecialYear's tail,
                        // before the whole string formats the current date.
                        string sNewFormat = ItiRect.ListDateTimeFormat[nDayFormat].Replace("gg", "");
                        sNewFormat = sNewFormat.Replace("eeee", ItiRect.SpecialYear);
                        sNewFormat = sNewFormat.Replace("ee", stCurrentDateTime.ToString(ItiRect.SpecialYear.Substring(2, ItiRect.SpecialYear.Length - 2), stFormat));
                        comboBoxUseDateFormat.Items.Add(stCurrentDateTime.ToString(sNewFormat, stFormat));
                    }
                }
                // The operator and bracket strings take the button captions, so they follow
                // whatever text the buttons show; because this runs inside the same try, an
                // exception in the date loop skips it.
                strOperator = strOperator + btnMultiply.Text + btnStrSum.Text + btnPlus.Text + btnMinus.Text;
                strBracketOpen += btnLeftBraket.Text;
                strBracketClose += btnRightBraket.Text;
                this.txtFormula.Font = this.Font;
            }
            catch (Exception eSetComboBox)
            {
                // The date combo may be left partly filled when this catch runs.
                ItiApp.WriteLogFile(eSetComboBox.ToString());
            }
            #endregion
        }
	}
}

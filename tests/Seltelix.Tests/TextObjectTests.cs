/*
 * Checks ItiRect's text rules one at a time: number formatting and unformatting, dates with shifts
 * and era years, and table-linked fields with trimming and digit width. It also covers mixed font
 * runs, automatic font fitting and formulas between objects. Most tests build a bare ItiRect and
 * read Text, which applies whatever mode the settings chose. The last test sets the static ItiApp
 * state that formulas use and clears it in finally, so later tests in the collection start without
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using FarPoint.Win.Spread;
using Seltelix.Objects;
using Xunit;

namespace Seltelix.Tests
{
    /// <summary>
    /// The rules of the text object: number formats, dates, linked fields, fonts and formulas.
    /// </summary>
    [Collection("UI")]
    public class TextObjectTests
    {
        /// <summary>
        /// Each row traces one rule. 1234.5 rounds half up to 1,235 with commas, while Down drops
        /// the .5. Up turns 1234.01 into 1234.1, and -2.345 rounds to -2.35. Three places pad 1.5
        /// to 1.500, and a hidden zero formats as 0 but shows empty.
        /// </summary>
        [Theory]
        [InlineData("1234.5", ItiNumPoint.Zero, ItiRoundMethod.HalfUp, true, ItiCurrencySign.None, false, "1,235", "1,235")]
        [InlineData("1234.5", ItiNumPoint.Zero, ItiRoundMethod.Down, false, ItiCurrencySign.None, false, "1234", "1234")]
        [InlineData("1234.01", ItiNumPoint.One, ItiRoundMethod.Up, false, ItiCurrencySign.None, false, "1234.1", "1234.1")]
        [InlineData("-2.345", ItiNumPoint.Two, ItiRoundMethod.HalfUp, false, ItiCurrencySign.None, false, "-2.35", "-2.35")]
        [InlineData("1.5", ItiNumPoint.Three, ItiRoundMethod.HalfUp, false, ItiCurrencySign.None, false, "1.500", "1.500")]
        [InlineData("3", ItiNumPoint.Auto, ItiRoundMethod.HalfUp, false, ItiCurrencySign.Dollar, false, "$3", "$3")]
        [InlineData("1200000", ItiNumPoint.Auto, ItiRoundMethod.HalfUp, true, ItiCurrencySign.Yen, false, "¥1,200,000", "¥1,200,000")]
        [InlineData("0", ItiNumPoint.Auto, ItiRoundMethod.HalfUp, false, ItiCurrencySign.None, true, "0", "")]
        public void NumberFormats(string strNumber, ItiNumPoint point, ItiRoundMethod round, bool bComma, ItiCurrencySign currency, bool bHideZero, string strResult, string strShown)
        {
            // The rect is given a formula before the number fields are set. MakeFormatNumber and
            // Text both format m_strNumerical with those settings.
            var rect = new ItiRect { Formula = "1&''" };
            rect.m_strNumerical = strNumber;
            rect.m_enumNumPoint = point;
            rect.m_enumRound = round;
            rect.m_bUseComma = bComma;
            rect.m_enumCurrencyIdx = currency;
            rect.m_bHideZero = bHideZero;

            Assert.Equal(strResult, rect.MakeFormatNumber());
            // In these rows, Text differs from the formatted number only through m_bHideZero.
            Assert.Equal(strShown, rect.Text);
        }

        /// <summary>
        /// Currency signs and commas are stripped from number text. Text that is not a number
        /// returns false when bIsNumber is set and true when it is not; both times the text is left
        /// unchanged.
        /// </summary>
        [Theory]
        [InlineData("¥1,234", true, true, "1234")]
        [InlineData("$-5.5", true, true, "-5.5")]
        [InlineData("abc", true, false, "abc")]
        [InlineData("abc", false, true, "abc")]
        public void RemoveFormatNumberOnFormattedText(string strText, bool bIsNumber, bool bResult, string strAfter)
        {
            Assert.Equal(bResult, ItiRect.RemoveFormatNumber(ref strText, bIsNumber));
            Assert.Equal(strAfter, strText);
        }

        [Fact]
        public void DatesShiftUseTheEraYearAndAFreeStyle()
        {
            // Loads the format list that the ee check below reads.
            ItiRect.LoadDateTimeFormatList(0, "");
            DateTime tomorrow = DateTime.Now.AddDays(1);
            // A shift of 1 with its state on makes the date tomorrow's. Setting a DateTimeFormat
            // alone is enough to put the rect in Date mode.
            var rect = new ItiRect { DateTimeFormat = "yyyy/MM/dd", DefaultShiftDateTime = 1, DefaultShiftDateTimeState = true };
            Assert.Equal(ItiRectTextMode.Date, rect.TextMode);
            Assert.Equal(tomorrow.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture), rect.Text);

            var era = new ItiRect { DateTimeFormat = "eeee年" };
            int nEraYear = new JapaneseCalendar().GetYear(DateTime.Now);
            // The ee pattern is replaced by the first two characters of SpecialYear followed by
            // the Japanese calendar's year.
            Assert.Equal(ItiRect.SpecialYear.Substring(0, 2) + nEraYear + "年", era.Text);
            Assert.Contains("ee", ItiRect.ListDateTimeFormat);

            // With DefaultDateFormatState on, the free style dd.MM.yyyy is used in place of
            // DateTimeFormat. Clearing DateTimeFormat returns the rect to Text mode.
            var free = new ItiRect { DateTimeFormat = "yyyy", DateTimeFormatStyle = "dd.MM.yyyy", DefaultDateFormatState = true };
            Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture), free.Text);
            free.DateTimeFormat = "";
            Assert.Equal(ItiRectTextMode.Text, free.TextMode);
        }

        [Fact]
        public void ALinkedFieldIsTrimmedAndItsDigitsConverted()
        {
            var page = new ItiDocument();
            // Each array is a row. Field index 2 selects the second value, and TableRowIndex 1
            // selects the second row.
            page.m_itiTable.m_sheet = LabelBuilder.Table(new[] { "x", "  12ab3 " }, new[] { "y", "１２" });
            var rect = new ItiRect { m_pDocument = page, TableFieldIndex = 2 };
            // Without Trim, the field's spaces are kept.
            Assert.Equal("  12ab3 ", rect.Text);

            rect.Trim = true;
            rect.NumericConvertState = CONVERT_HALF2FULL.HALF2FULL;
            // Trim removes the spaces, and HALF2FULL widens only the digits, leaving ab as it is.
            Assert.Equal("１２ab３", rect.Text);

            rect.NumericConvertState = CONVERT_HALF2FULL.FULL2HALF;
            rect.TableRowIndex = 1;
            // FULL2HALF turns the second row's full-width digits back into 12.
            Assert.Equal("12", rect.Text);

            // A field index of -1 unlinks the rect and puts it in Text mode.
            rect.TableFieldIndex = -1;
            Assert.Equal(ItiRectTextMode.Text, rect.TextMode);
        }

        [Fact]
        public void IsSameFontFormatTellsMixedRuns()
        {
            var rect = new ItiRect();
            rect.m_listRuns = new List<ItiTextRun>
            {
                new ItiTextRun("a", 10, FontStyle.Bold, "Sans", Color.Black),
                new ItiTextRun("b", 12, FontStyle.Bold | FontStyle.Italic, "Sans", Color.Black),
            };
            // The two runs share face and colour but differ in size and in italic.
            Assert.Equal(new[] { 1, -1, 1, 1, -1, 0, 0, 1 }, rect.IsSameFontFormat());

            // UpdateUserText leaves the mixed-run answer unchanged. fontSize becomes 14, and Text
            // still joins the runs as ab.
            rect.UpdateUserText(14, FontStyle.Underline, "Serif", Color.Red);
            Assert.Equal(new[] { 1, -1, 1, 1, -1, 0, 0, 1 }, rect.IsSameFontFormat());
            Assert.Equal("ab", rect.Text);
            Assert.Equal(14f, rect.fontSize);
        }

        [Fact]
        public void FontFittingIsHeldAtTheLimit()
        {
            // In a 300 by 120 box a single letter fits above size 30. GetRangeState stays false
            // while no limit applies.
            var rect = new ItiRect { Region = new RectangleF(0, 0, 300, 120) };
            rect.UserText = "A";
            rect.FontAutoSize = true;
            Assert.True(rect.AutoFontSize > 30);
            Assert.False(rect.GetRangeState);

            // A maximum of 20 with the limit on holds the fitted size at 20 and sets
            // GetRangeState.
            rect.DefaultFontSizeMax = 20;
            rect.DefaultFontSizeAutoLimit = true;
            Assert.Equal(20f, rect.AutoFontSize);
            Assert.True(rect.GetRangeState);

            rect.UserText = "A very long text that only fits in a small font size";
            // A maximum of 0 with a long text leaves GetRangeState false.
            rect.DefaultFontSizeMax = 0;
            Assert.False(rect.GetRangeState);

            rect.NoWrap = true;
            rect.UserText = "ABCDEF";
            float fPlain = rect.AutoFontSize;
            // Extra space between characters on one unwrapped line forces a smaller fit. Extra
            // line spacing does the same for two lines.
            rect.CharDistance = 30;
            Assert.True(rect.AutoFontSize < fPlain);

            rect.CharDistance = 0;
            rect.UserText = "AB\r\nCD";
            fPlain = rect.AutoFontSize;
            rect.LineSpace = 40;
            Assert.True(rect.AutoFontSize < fPlain);
        }

        [Fact]
        public void AFormulaSumsTwoObjectsCaptions()
        {
            var doc = new Iti6Document();
            // Formulas read the document and sheet through static ItiApp fields, so these are set
            // here and cleared in finally.
            ItiApp.itiDoc = doc;
            ItiApp.fpSheetForFormula = new SheetView { RowCount = 2001, ColumnCount = 501 };
            ItiApp.fpSheetForFormula.CellChanged += ItiApp.SheetFormula_CellChanged;
            ItiApp.IsProcessCommandLine = true;
            try
            {
                ItiRect a = LabelBuilder.Rect("A", "1,200", new RectangleF(0, 0, 50, 20), 1);
                ItiRect b = LabelBuilder.Rect("B", "30", new RectangleF(0, 0, 50, 20), 2);
                ItiRect sum = LabelBuilder.Rect("Sum", "", new RectangleF(0, 0, 50, 20), 3);
                sum.m_bUseComma = true;
                doc.TabDocument.m_listObjects.AddRange(new[] { a, b, sum });
                foreach (ItiRect rect in new[] { a, b, sum })
                {
                    rect.m_pDocument = doc.TabDocument;
                    // Index is set from m_nIndex, so n1 and n2 resolve to A and B.
                    rect.Index = rect.m_nIndex;
                }
                sum.Formula = "n1+n2&''";
                // A's 1,200 is read as 1200, and adding 30 gives 1230. It is shown as 1,230
                // because Sum uses commas.
                Assert.Equal("1,230", sum.Text);

                // Changing B recomputes Sum: 1200 - 200 = 1000.
                b.UserText = "-200";
                Assert.Equal("1,000", sum.Text);
            }
            finally
            {
                ItiApp.IsProcessCommandLine = false;
                ItiApp.fpSheetForFormula = null;
                ItiApp.itiDoc = null;
            }
        }
    }
}

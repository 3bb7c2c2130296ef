/*
 * Checks three static helpers of ItiApp against fixed inputs, one xUnit theory row per case, each
 * row carrying its expected result: number text with and without forcing, byte sequences read back
 * through a file stream, and cell tags split into row and column.
 */
using System.IO;
using System.Text;
using Xunit;

namespace Seltelix.Tests
{
    /// <summary>
    /// The rules of ItiApp's helpers, on inputs that reach each branch.
    /// </summary>
    public class AppRulesTests
    {
        /// <summary>
        /// The rows show that a lone "0", a sign and a thousands separator pass, while a leading
        /// zero as in "0123" passes only when bForce is true, and a second point or any letter
        /// fails.
        /// </summary>
        [Theory]
        [InlineData("", false, false)]
        [InlineData("0", false, true)]
        [InlineData("0123", false, false)]
        [InlineData("0123", true, true)]
        [InlineData("-5", false, true)]
        [InlineData("1,234.5", false, true)]
        [InlineData("12.5.3", false, false)]
        [InlineData("12a", false, false)]
        [InlineData("a1", true, false)]
        public void IsNumeric(string strValue, bool bForce, bool bExpected)
        {
            Assert.Equal(bExpected, ItiApp.IsNumeric(strValue, bForce));
        }

        [Theory]
        [InlineData(new byte[] { 0x41, 0x42 }, false)]
        [InlineData(new byte[] { 0x41, 0xE6, 0x97, 0xA5 }, true)]
        [InlineData(new byte[] { 0x93, 0xFA, 0x96, 0x7B }, false)]
        [InlineData(new byte[] { 0x41, 0xE6, 0x97 }, false)]
        [InlineData(new byte[] { 0x80, 0x41 }, false)]
        public void IsUTF8(byte[] bytes, bool bExpected)
        {
            // IsUTF8 reads a stream, so each byte row is written to a temporary file and opened
            // again as a FileStream.
            string strPath = Path.GetTempFileName();
            File.WriteAllBytes(strPath, bytes);
            using (var stream = new FileStream(strPath, FileMode.Open))
            {
                Assert.Equal(bExpected, ItiApp.IsUTF8(stream));
            }
        }

        [Theory]
        [InlineData("", -1, 0, 0)]
        [InlineData("B3", 0, 3, 1)]
        [InlineData("AA10", 0, 10, 26)]
        [InlineData("C", 0, 0, 2)]
        public void GetCellFromTag(string strTag, int nResult, int nRow, int nColumn)
        {
            // Both start at -9 so the asserts show they are written even on failure: "" returns -1
            // with row and column 0, "B3" gives row 3 but column 1, and "C" gives row 0, column 2.
            int row = -9, col = -9;
            Assert.Equal(nResult, ItiApp.GetCellFromTag(strTag, ref row, ref col));
            Assert.Equal(nRow, row);
            Assert.Equal(nColumn, col);
        }
    }
}

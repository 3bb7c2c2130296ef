/*
 * Checks how ItiTable loads CSV and Excel files into its m_sheet grid, how SetHeader turns the
 * first row into column labels, and how ItiDocument.GetRowIdxOfPage picks the data row each
 * printed page starts at. Each load writes its input into a fresh temporary folder, so no two
 * tests share a file. Every loaded row gains a check value in column 0, so data fields start at
 * column 1. The page tests rely on that check to skip unchecked rows, and on tables placed on the
 * page, which make each page take several rows.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Text;
using Seltelix.Objects;
using Xunit;

namespace Seltelix.Tests
{
    /// <summary>
    /// The data table's rules: CSV and Excel files, the header, and which row a page prints.
    /// </summary>
    [Collection("UI")]
    public class DataTableTests
    {
        /// <summary>
        /// Writes the text in the given encoding to data.csv in a new folder and loads it; the
        /// assertion stops the calling test here if loading fails, instead of at a later value
        /// check.
        /// </summary>
        private static ItiTable Read(string strText, Encoding encoding)
        {
            string strPath = Path.Combine(LabelBuilder.TempDir(), "data.csv");
            File.WriteAllText(strPath, strText, encoding);
            var table = new ItiTable();
            Assert.True(table.MakeDataTable(strPath, 0, true));
            return table;
        }

        /// <summary>
        /// The input parses into two rows of three fields. The quoted comma and the doubled quotes
        /// stay inside their fields, the quoted line break stays in its cell instead of starting a
        /// row, and the trailing CRLF adds no third row. Four columns are the three fields plus the
        /// check column.
        /// </summary>
        [Fact]
        public void CsvQuotesKeepCommasLineBreaksAndDoubledQuotes()
        {
            ItiTable table = Read("a,\"b, c\",\"say \"\"hi\"\"\"\r\n\"two\nlines\",,x\r\n", new UTF8Encoding(false));
            Assert.Equal(2, table.m_sheet.RowCount);
            Assert.Equal(4, table.m_sheet.ColumnCount);
            Assert.Equal(true, table.m_sheet.GetValue(1, 0));
            Assert.Equal("b, c", table.m_sheet.GetValue(0, 2));
            Assert.Equal("say \"hi\"", table.m_sheet.GetValue(0, 3));
            Assert.Equal("two\nlines", table.m_sheet.GetValue(1, 1));
            // An empty field between two commas comes back as an empty string, not null.
            Assert.Equal("", table.m_sheet.GetValue(1, 2));
        }

        /// <summary>
        /// A UTF-8 file with a byte order mark and a Shift-JIS file must give the same text; column
        /// 1 holds the first field.
        /// </summary>
        [Fact]
        public void CsvIsReadAsUtf8OrShiftJis()
        {
            Assert.Equal("日本語", Read("日本語,1\r\n", new UTF8Encoding(true)).m_sheet.GetValue(0, 1));
            Assert.Equal("日本語", Read("日本語,1\r\n", Encoding.GetEncoding("shift_jis")).m_sheet.GetValue(0, 1));
            // A path in a fresh, empty folder cannot exist, so the load reports false instead of
            // throwing.
            Assert.False(new ItiTable().MakeDataTable(Path.Combine(LabelBuilder.TempDir(), "none.csv"), 0, true));
        }

        [Fact]
        public void TheHeaderRowBecomesTheColumnLabels()
        {
            // Before SetHeader the column headers are spreadsheet letters, and column 1, the first
            // data column, shows A.
            ItiTable table = Read("Name,Price\r\napple,120\r\n", new UTF8Encoding(false));
            Assert.Equal("A", table.m_sheet.ColumnHeader.Cells.Get(0, 1).Value);
            // SetHeader(true) takes the first row out and turns its fields into labels: two rows
            // become one, Price labels column 2, and apple moves up to row 0.
            table.SetHeader(true);
            Assert.True(table.m_bSetHeader);
            Assert.Equal(1, table.m_sheet.RowCount);
            Assert.Equal("Price", table.m_sheet.Columns.Get(2).Label);
            Assert.Equal("apple", table.m_sheet.GetValue(0, 1));
        }

        [Fact]
        public void AnExcelFileIsReadFromItsFirstSheet()
        {
            // Builds the smallest xlsx package by hand: content types, the root relationship to
            // the workbook, a workbook with one sheet named Data, that sheet's relationship, and a
            // worksheet of two rows, each holding an inline string and a number.
            string strPath = Path.Combine(LabelBuilder.TempDir(), "data.xlsx");
            using (ZipArchive zip = ZipFile.Open(strPath, ZipArchiveMode.Create))
            {
                // Disposing the writer flushes and closes the entry stream, which matters because
                // a ZipArchive in Create mode lets only one entry be open for writing at a time.
                void Add(string strName, string strXml)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(strName).Open()))
                    {
                        writer.Write(strXml);
                    }
                }
                Add("[Content_Types].xml", "<?xml version=\"1.0\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                Add("_rels/.rels", "<?xml version=\"1.0\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Add("xl/workbook.xml", "<?xml version=\"1.0\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Data\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                Add("xl/_rels/workbook.xml.rels", "<?xml version=\"1.0\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                Add("xl/worksheets/sheet1.xml", "<?xml version=\"1.0\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData><row r=\"1\"><c r=\"A1\" t=\"inlineStr\"><is><t>pear</t></is></c><c r=\"B1\"><v>42</v></c></row><row r=\"2\"><c r=\"A2\" t=\"inlineStr\"><is><t>plum</t></is></c><c r=\"B2\"><v>7</v></c></row></sheetData></worksheet>");
            }
            // The archive was disposed at the end of its using block, which writes the central
            // directory, so the file is complete before it is read.
            var table = new ItiTable();
            Assert.True(table.MakeExcelTable(strPath));
            Assert.Equal(2, table.m_sheet.RowCount);
            Assert.Equal("plum", table.m_sheet.GetValue(1, 1));
            // The number cell 42 comes back as the string "42" in column 2, after the check
            // column, and imported Excel rows are checked just as CSV rows are.
            Assert.Equal("42", table.m_sheet.GetValue(0, 2));
            Assert.Equal(true, table.m_sheet.GetValue(1, 0));
        }

        [Fact]
        public void EachPagePrintsTheNextCheckedRowOrTheFirstOfItsTablesRows()
        {
            // Five rows with row 1 unchecked leave checked rows 0, 2, 3 and 4. With no table on
            // the page, each page takes one: page 1 starts at row 2, page 3 at row 4, and page 4
            // has none left and gets -1.
            var page = new ItiDocument();
            page.m_itiTable.m_sheet = LabelBuilder.Table(new[] { "r0" }, new[] { "r1" }, new[] { "r2" }, new[] { "r3" }, new[] { "r4" });
            page.m_itiTable.m_sheet.SetValue(1, 0, false);
            Assert.Equal(0, page.GetRowIdxOfPage(0));
            Assert.Equal(2, page.GetRowIdxOfPage(1));
            Assert.Equal(4, page.GetRowIdxOfPage(3));
            Assert.Equal(-1, page.GetRowIdxOfPage(4));

            // A table link of two rows and one column makes each page take two checked rows. Page
            // 0 takes rows 0 and 2, page 1 starts at row 3 and takes 3 and 4, and page 2 has
            // nothing left.
            page.m_listObjects.Add(new ItiTableLink(2, 1, new RectangleF(0, 0, 100, 40)));
            Assert.Equal(0, page.GetRowIdxOfPage(0));
            Assert.Equal(3, page.GetRowIdxOfPage(1));
            Assert.Equal(-1, page.GetRowIdxOfPage(2));

            // With four checked rows and two per page, GetPrintInfo is expected to report 2 in
            // nRows and to set the printer's page range to 1 through 2.
            var printDocument = new PrintDocument();
            int nRows = 0, nColumns = 0;
            page.GetPrintInfo(ref printDocument, ref nRows, ref nColumns);
            Assert.Equal(2, nRows);
            Assert.Equal(1, printDocument.PrinterSettings.FromPage);
            Assert.Equal(2, printDocument.PrinterSettings.ToPage);
        }

        [Fact]
        public void ATableLinkShowsOneDataRowPerRowOfCells()
        {
            var page = new ItiDocument();
            page.m_itiTable.m_sheet = LabelBuilder.Table(new[] { "r0", "a" }, new[] { "r1", "b" }, new[] { "r2", "c" });
            // The link and each of its cells need the page in m_pDocument to reach the page's
            // table.
            var table = new ItiTableLink(2, 2, new RectangleF(0, 0, 100, 40)) { m_pDocument = page };
            foreach (ItiRect cell in table.m_listLinkRect)
            {
                cell.m_pDocument = page;
            }
            // Cells fill row by row from BeginRow: the first row of cells shows data row 1 (r1, b)
            // and the second shows data row 2 (r2, c). The check column is not shown.
            table.BeginRow = 1;
            Assert.Equal(new[] { "r1", "b", "r2", "c" }, table.m_listLinkRect.ConvertAll(r => r.Text));
            // After AssignCellLabel, the fourth cell, which is in the second row and the second
            // column, carries tB2.
            table.AssignCellLabel();
            Assert.Equal("tB2", table.m_listLinkRect[3].m_TableCellLabel);
        }
            /// <summary>
            /// A label table of one row and two cells, each showing field 1, takes one checked row
            /// per cell.
            /// </summary>
            [Fact]
        public void ALabelTablesCellsShowThePrintableRowsThatThePagesCount()
        {
            var page = new ItiDocument();
            page.m_itiTable.m_sheet = LabelBuilder.Table(new[] { "r0" }, new[] { "r1" }, new[] { "r2" }, new[] { "r3" }, new[] { "r4" });
            page.m_itiTable.m_sheet.SetValue(1, 0, false);
            var table = new ItiLabelTable(1, 2, new RectangleF(0, 0, 200, 50)) { m_pDocument = page };
            foreach (float x in new[] { 10f, 110f })
            {
                ItiRect cell = LabelBuilder.Rect("", "", new RectangleF(x, 10, 80, 30), 0);
                cell.m_pDocument = page;
                cell.TableFieldIndex = 1;
                table.AddRect(cell);
            }
            // Adding the table to the page's objects is what makes GetRowIdxOfPage count two rows
            // per page.
            page.m_listObjects.Add(table);

            // Page 0 starts at row 0, and its cells show r0 and r2, skipping unchecked row 1. Page
            // 1 starts at row 3 and shows r3 and r4, and no row is left for page 2.
            table.BeginRow = page.GetRowIdxOfPage(0);
            Assert.Equal(new[] { "r0", "r2" }, table.m_listRects.ConvertAll(r => r.Text));
            table.BeginRow = page.GetRowIdxOfPage(1);
            Assert.Equal(new[] { "r3", "r4" }, table.m_listRects.ConvertAll(r => r.Text));
            Assert.Equal(-1, page.GetRowIdxOfPage(2));
        }
    }
}

/*
 * Runs Seltelix.exe under mono as a separate process with the same options its users type,
 * printing to a PDF printer whose files land in the PDF folder of the user's home. Each test
 * builds a label with LabelBuilder in a fresh temp folder, often with a CSV beside it, and notes
 * the time before the run. After the run, WaitForPdfs polls for the PDFs written since then until
 * the print queue is empty, and pdftotext turns them into text for the asserts. The tests share
 * the "UI" collection, so xUnit runs them one after another rather than in parallel.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Seltelix.Objects;
using Xunit;

namespace Seltelix.Tests
{
    /// <summary>
    /// Runs the program as its users run it, on the PDF printer of CUPS-PDF.
    /// </summary>
    [Collection("UI")]
    public class CommandLineTests
    {
        /// <summary>
        /// The program is expected in the test assembly's own output folder.
        /// </summary>
        private static readonly string s_strExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Seltelix.exe");

        /// <summary>
        /// Output folder of the PDF printer; WaitForPdfs treats a missing folder as no PDFs yet.
        /// </summary>
        private static string PdfDir
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"); }
        }

        private static int Run(string strWorkDir, params string[] args)
        {
            // Every argument is put in quotes, so a path or a row list such as "1,3-4" reaches the
            // program as one argument.
            var info = new ProcessStartInfo("mono", "\"" + s_strExe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                WorkingDirectory = strWorkDir,
                RedirectStandardError = true,
            };
            // Makes mono match file paths regardless of case and separator, as the program would
            // see them on Windows.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(info))
            {
                // Standard error is drained in the background before waiting, so a full pipe
                // cannot stall the program while WaitForExit blocks.
                var error = process.StandardError.ReadToEndAsync();
                // Two minutes; a run still going then is killed and the test fails.
                bool bEnded = process.WaitForExit(120000);
                if (!bEnded)
                {
                    process.Kill();
                }
                Assert.True(bEnded, "the program did not end");
                // Any exception text on standard error fails the test, even when the exit code is
                // 0.
                Assert.DoesNotContain("Exception", error.Result);
                // Some tests assert this code is 0; others judge only by the PDFs.
                return process.ExitCode;
            }
        }

        /// <summary>
        /// A one-page label: a background, a text object linked to field 1, one linked to field 2,
        /// a formula object and an object that is not printed.
        /// </summary>
        private static string MakeLabel(string strDir)
        {
            // The saved table row "old","0" is what prints when no CSV is given; a CSV row
            // replaces it, which the first test checks by asserting "old" is absent.
            var doc = new Iti6Document();
            ItiDocument page = doc.TabDocument;
            page.BackgroundImage = LabelBuilder.Background(Color.White, 600, 400);
            var name = LabelBuilder.Rect("Name", "", new RectangleF(20, 20, 500, 60), 1);
            name.TableFieldIndex = 1;
            var price = LabelBuilder.Rect("Price", "", new RectangleF(20, 100, 300, 60), 2);
            price.TableFieldIndex = 2;
            var total = LabelBuilder.Rect("Total", "", new RectangleF(20, 180, 300, 60), 3);
            // With the CSV row "Cherry,300" the total prints 600, the number the first test looks
            // for.
            total.FormulaText = "\"Price\"*2";
            total.Formula = "n2*2&''";
            var hidden = LabelBuilder.Rect("Hidden", "NOTPRINTED", new RectangleF(20, 260, 300, 60), 4);
            hidden.IsPrinted = false;
            page.m_listObjects.AddRange(new ItiDrawObject[] { name, price, total, hidden });
            page.m_itiTable.m_sheet = LabelBuilder.Table(new[] { "old", "0" });
            string strLabel = Path.Combine(strDir, "label.tp6");
            LabelBuilder.Save(doc, strLabel);
            return strLabel;
        }

        /// <summary>
        /// Adds a second page that shows "PageTwo" to a one-page label, and saves it.
        /// </summary>
        private static string SaveWithASecondPage(string strDir, Iti6Document doc)
        {
            // The second page gets its own white background and one fixed text, so "PageTwo" in a
            // PDF proves that page was printed.
            var page2 = new ItiDocument { BackgroundImage = LabelBuilder.Background(Color.White, 600, 400) };
            page2.m_listObjects.Add(LabelBuilder.Rect("Text", "PageTwo", new RectangleF(20, 20, 300, 40), 1));
            // CurrentPage is moved to 1 before page2 is assigned as TabDocument.
            doc.CurrentPage = 1;
            doc.TabDocument = page2;
            string strLabel = Path.Combine(strDir, "label.tp6");
            LabelBuilder.Save(doc, strLabel);
            return strLabel;
        }

        /// <summary>
        /// Waits until the printer's queue is empty and at least nCount PDFs were written since
        /// the given time, and returns them in the order they were written.
        /// </summary>
        private static string[] WaitForPdfs(DateTime since, int nCount)
        {
            // Polls every half second up to 240 times, about two minutes; when that runs out it
            // returns whatever PDFs it found, so a short result fails in the caller's asserts.
            string[] pdfs = new string[0];
            for (int i = 0; i < 240; i++)
            {
                Thread.Sleep(500);
                // Only files written at or after the time taken before the run count, so PDFs from
                // earlier tests are ignored.
                pdfs = Directory.Exists(PdfDir)
                    ? Directory.GetFiles(PdfDir, "*.pdf").Where(f => File.GetLastWriteTimeUtc(f) >= since).OrderBy(f => File.GetLastWriteTimeUtc(f)).ToArray()
                    : new string[0];
                // Both conditions are needed: enough files may exist while a job is still in the
                // queue and still being written.
                if (pdfs.Length >= nCount && QueueIsEmpty())
                {
                    break;
                }
            }
            return pdfs;
        }

        private static bool QueueIsEmpty()
        {
            // lpstat -o lists the jobs still queued; no output means every job is done.
            return Output("lpstat", "-o").Trim() == "";
        }

        private static string PdfText(string strPdf)
        {
            // The "-" argument makes pdftotext write the text to standard output instead of a
            // file.
            return Output("pdftotext", "\"" + strPdf + "\" -");
        }

        /// <summary>
        /// What a command prints on its standard output.
        /// </summary>
        private static string Output(string strCommand, string strArguments)
        {
            // Standard output is read to its end before WaitForExit, so a large output cannot
            // block the child.
            var info = new ProcessStartInfo(strCommand, strArguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                string s = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return s;
            }
        }

        [Fact]
        public void PrintsOnePagePerRowWithTheRowsFields()
        {
            string strDir = LabelBuilder.TempDir();
            string strLabel = MakeLabel(strDir);
            string strCsv = Path.Combine(strDir, "data.csv");
            // CRLF line ends, no BOM, and a quoted field with a comma that must stay one field,
            // "Banana, ripe".
            File.WriteAllText(strCsv, "Apple,120\r\n\"Banana, ripe\",80\r\nCherry,300\r\n", new UTF8Encoding(false));
            DateTime since = DateTime.UtcNow;

            Run(strDir, "-i", strLabel, "-d", strCsv, "-r", "1-3", "-p", "PDF");

            string[] pdfs = WaitForPdfs(since, 1);
            Assert.NotEmpty(pdfs);
            // A run may yield one PDF or several; form feeds join their texts so one Contains
            // covers them all.
            string strText = string.Join("\f", pdfs.Select(PdfText));
            Assert.Contains("Apple", strText);
            Assert.Contains("Banana, ripe", strText);
            Assert.Contains("Cherry", strText);
            // 600 is the formula object's result for Cherry's price of 300.
            Assert.Contains("600", strText);
            Assert.DoesNotContain("NOTPRINTED", strText);
            Assert.DoesNotContain("old", strText);
        }

        /// <summary>
        /// One row mixes a single row with a range; the other uses the keyword "all".
        /// </summary>
        [Theory]
        [InlineData("1,3-4", new[] { "Row1", "Row3", "Row4" }, new[] { "Row2" })]
        [InlineData("all", new[] { "Row1", "Row2", "Row3", "Row4" }, new string[0])]
        public void RowRangesChooseTheRowsPrinted(string strRows, string[] printed, string[] leftOut)
        {
            string strDir = LabelBuilder.TempDir();
            string strLabel = MakeLabel(strDir);
            string strCsv = Path.Combine(strDir, "data.csv");
            File.WriteAllText(strCsv, "Row1,1\r\nRow2,2\r\nRow3,3\r\nRow4,4\r\n", new UTF8Encoding(false));
            DateTime since = DateTime.UtcNow;

            Run(strDir, "-i", strLabel, "-d", strCsv, "-r", strRows, "-p", "PDF");

            string strText = string.Join("\f", WaitForPdfs(since, 1).Select(PdfText));
            Assert.All(printed, strRow => Assert.Contains(strRow, strText));
            Assert.All(leftOut, strRow => Assert.DoesNotContain(strRow, strText));
        }

        [Fact]
        public void PartOfAPrinterNamePrintsOnThatPrinter()
        {
            string strDir = LabelBuilder.TempDir();
            string strLabel = MakeLabel(strDir);
            DateTime since = DateTime.UtcNow;

            // "DF" is only part of the printer name "PDF"; without a CSV the saved row "old" is
            // printed.
            Assert.Equal(0, Run(strDir, "-i", strLabel, "-p", "DF"));

            Assert.Contains("old", string.Join("\f", WaitForPdfs(since, 1).Select(PdfText)));
        }

        [Fact]
        public void OptionsAfterTheDefaultPrinterOptionKeepTheirValues()
        {
            string strDir = LabelBuilder.TempDir();
            string strLabel = MakeLabel(strDir);
            string strCsv = Path.Combine(strDir, "data.csv");
            File.WriteAllText(strCsv, "Apple,120\r\nBanana,80\r\n", new UTF8Encoding(false));
            DateTime since = DateTime.UtcNow;

            // "-dp" comes before "-d" and "-r"; only Apple printing shows both still took effect.
            Assert.Equal(0, Run(strDir, "-i", strLabel, "-dp", "-d", strCsv, "-r", "1"));

            string strText = string.Join("\f", WaitForPdfs(since, 1).Select(PdfText));
            Assert.Contains("Apple", strText);
            Assert.DoesNotContain("Banana", strText);
        }

        [Fact]
        public void AnExistingFileNamedWithoutExtensionIsReadUnderItsOwnName()
        {
            string strDir = LabelBuilder.TempDir();
            string strLabel = Path.Combine(strDir, "label");
            // The copy has no extension, and it exists on disk under exactly that name.
            File.Copy(MakeLabel(strDir), strLabel);
            DateTime since = DateTime.UtcNow;

            Assert.Equal(0, Run(strDir, "-i", strLabel, "-p", "PDF"));

            WaitForPdfs(since, 1);
            string strLog = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TWAIN_LOG.log"));
            // The log's last line must end with the path as given, with no extension added.
            Assert.EndsWith(": " + strLabel, strLog.TrimEnd());
        }

        [Fact]
        public void PagesAfterACheckBoxWithNoDataTableArePrintedToo()
        {
            string strDir = LabelBuilder.TempDir();
            var doc = new Iti6Document();
            doc.TabDocument.BackgroundImage = LabelBuilder.Background(Color.White, 600, 400);
            // Page one holds only a check box and no data table; the run still has to reach page
            // two.
            doc.TabDocument.m_listObjects.Add(new ItiCheck { Region = new RectangleF(20, 20, 30, 30) });
            string strLabel = SaveWithASecondPage(strDir, doc);
            DateTime since = DateTime.UtcNow;

            // "-a" with no data file; two PDFs are awaited, one for each page.
            Run(strDir, "-i", strLabel, "-a", "-p", "PDF");

            Assert.Contains("PageTwo", string.Join("\f", WaitForPdfs(since, 2).Select(PdfText)));
        }

        [Fact]
        public void PagesAfterALabelTableArePrintedToo()
        {
            string strDir = LabelBuilder.TempDir();
            var doc = new Iti6Document();
            doc.TabDocument.BackgroundImage = LabelBuilder.Background(Color.White, 600, 400);
            // A label table holding one cell linked to field 1, fed by two rows, "First" and
            // "Second".
            var table = new ItiLabelTable(1, 2, new RectangleF(10, 10, 400, 60));
            ItiRect cell = LabelBuilder.Rect("Cell", "", new RectangleF(20, 20, 150, 40), 1);
            cell.TableFieldIndex = 1;
            table.AddRect(cell);
            doc.TabDocument.m_listObjects.Add(table);
            doc.TabDocument.m_itiTable.m_sheet = LabelBuilder.Table(new[] { "First" }, new[] { "Second" });
            string strLabel = SaveWithASecondPage(strDir, doc);
            DateTime since = DateTime.UtcNow;

            // "-t 1,2" is passed; the asserts need the first row's text and the second page both
            // printed.
            Run(strDir, "-i", strLabel, "-t", "1,2", "-p", "PDF");

            string strText = string.Join("\f", WaitForPdfs(since, 2).Select(PdfText));
            Assert.Contains("First", strText);
            Assert.Contains("PageTwo", strText);
        }
    }
}

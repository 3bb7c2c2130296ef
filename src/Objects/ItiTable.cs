/*
 * Loads tabular data from a CSV text file or an Excel workbook into a FarPoint SheetView whose
 * column 0 holds a per-row print check and whose columns from 1 hold the fields. MakeDataTable
 * picks UTF-8 or Shift_JIS with ItiApp.IsUTF8, splits the text with ParseCsv and drops the skipped
 * leading rows before MakeSheet builds the sheet. MakeExcelTable reads rows with ExcelDataReader
 * and hands them to the same MakeSheet. Both loaders replace m_sheet and clear m_bSetHeader, so
 * SetHeader has to be called after a load, and it promotes the first row at most once per load. A
 * failed load is logged, returns false and keeps the previous sheet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FarPoint.Win.Spread;

namespace Seltelix.Objects
{
    /// <summary>
    /// ページにリンクしたデータ表。列 0 は行の印刷チェック、列 1 からがフィールド。
    /// </summary>
    [Serializable]
    public class ItiTable
    {
        /// <summary>
        /// データのシート
        /// </summary>
        public SheetView m_sheet;

        /// <summary>
        /// 最初の行を見出しにしたか
        /// </summary>
        public bool m_bSetHeader;

        /// <summary>
        /// CSV を読む (UTF-8 と判別できれば UTF-8、それ以外は Shift_JIS)。
        /// nSkipRows 行を飛ばし、bCheckAll のときすべての行を印刷対象にする。
        /// </summary>
        public bool MakeDataTable(string strFile, int nSkipRows, bool bCheckAll)
        {
            try
            {
                Encoding encoding;
                // The stream is opened only to sniff the encoding and is closed by the using block
                // before File.ReadAllText opens the file again.
                using (var stream = new FileStream(strFile, FileMode.Open, FileAccess.Read))
                {
                    encoding = ItiApp.IsUTF8(stream) ? Encoding.UTF8 : Encoding.GetEncoding("shift_jis");
                }
                List<List<string>> rows = ParseCsv(File.ReadAllText(strFile, encoding));
                // The skip count is clamped to the row count so GetRange stays in range. With 5
                // parsed rows and nSkipRows 2, rows 2..4 are kept (count 3). With nSkipRows 9,
                // start and count become 5 and 0, giving an empty sheet. A negative nSkipRows
                // makes GetRange throw, which lands in the catch below.
                MakeSheet(rows.GetRange(Math.Min(nSkipRows, rows.Count), rows.Count - Math.Min(nSkipRows, rows.Count)), bCheckAll);
                return true;
            }
            catch (Exception ex)
            {
                // Missing files, decoding errors and range errors all end here as a logged false.
                // m_sheet is untouched because MakeSheet assigns it only after building the whole
                // sheet.
                ItiApp.WriteLogFile(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// .xls / .xlsx の最初のワークシートを読む
        /// </summary>
        public bool MakeExcelTable(string strFile)
        {
            try
            {
                var rows = new List<List<string>>();
                using (var stream = new FileStream(strFile, FileMode.Open, FileAccess.Read))
                using (var reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
                {
                    while (reader.Read())
                    {
                        var row = new List<string>();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // Convert.ToString gives "" for an empty cell and formats numbers and
                            // dates with the current culture.
                            row.Add(Convert.ToString(reader.GetValue(i)));
                        }
                        rows.Add(row);
                    }
                }
                // Excel rows always start checked, and none are skipped, unlike the CSV path.
                MakeSheet(rows, true);
                return true;
            }
            catch (Exception ex)
            {
                ItiApp.WriteLogFile(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// bSet のとき最初の行を列の見出しにし、行から外す
        /// </summary>
        public void SetHeader(bool bSet)
        {
            // A false bSet never restores a removed header row. The m_bSetHeader check keeps
            // repeated calls from eating one data row each time.
            if (!bSet || m_bSetHeader || m_sheet == null || m_sheet.RowCount < 1)
            {
                return;
            }
            // Column 0 is the check column and keeps its label. Each field column c takes the text
            // of row 0, cell c, and a null cell gives an empty label.
            for (int c = 1; c < m_sheet.ColumnCount; c++)
            {
                m_sheet.Columns.Get(c).Label = Convert.ToString(m_sheet.GetValue(0, c));
            }
            // Removing row 0 shifts every data row up by one, so row indices taken before
            // SetHeader are one too high afterwards.
            m_sheet.RemoveRows(0, 1);
            m_bSetHeader = true;
        }

        /// <summary>
        /// 行からシートを作る。列の見出しのセルは列名 (A, B, ...)。
        /// </summary>
        private void MakeSheet(List<List<string>> rows, bool bCheckAll)
        {
            // The width is that of the longest row, so ragged CSV rows fit, and shorter rows leave
            // their trailing cells unset.
            int nFields = 0;
            foreach (List<string> row in rows)
            {
                nFields = Math.Max(nFields, row.Count);
            }
            var sheet = new SheetView();
            sheet.RowCount = rows.Count;
            sheet.ColumnCount = nFields + 1;
            var header = sheet.ColumnHeader;
            for (int c = 1; c <= nFields; c++)
            {
                // The label is a letter plus a cycle number. For example, c = 1 gives "A", c = 26
                // gives "Z", c = 27 gives "A1", c = 52 gives "Z1" and c = 53 gives "A2".
                header.Cells.Get(0, c).Value = ((char)('A' + (c - 1) % 26)).ToString() + (c > 26 ? ((c - 1) / 26).ToString() : "");
            }
            // A single CustomCheckCellType instance is shared by column 0 of every row.
            var check = new CustomCheckCellType();
            for (int r = 0; r < rows.Count; r++)
            {
                sheet.Cells[r, 0].CellType = check;
                sheet.SetValue(r, 0, bCheckAll);
                for (int c = 0; c < rows[r].Count; c++)
                {
                    sheet.SetValue(r, c + 1, rows[r][c]);
                }
            }
            m_sheet = sheet;
            // A freshly built sheet still has its first row as data, so SetHeader may apply again.
            m_bSetHeader = false;
        }

        /// <summary>
        /// CSV の行とフィールド (引用符の中のカンマと改行、"" は引用符 1 つ)
        /// </summary>
        public static List<List<string>> ParseCsv(string strText)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            // While bQuoted is set, every character except a quote, including commas, CR and LF,
            // is field text.
            bool bQuoted = false;
            // bAny records that the current line has content. This keeps a last line that has no
            // trailing newline, and stops a final newline from adding an empty row.
            bool bAny = false;
            for (int i = 0; i < strText.Length; i++)
            {
                char c = strText[i];
                if (bQuoted)
                {
                    if (c == '"')
                    {
                        // A doubled quote yields one literal quote and skips its partner. A lone
                        // quote closes the quoted part, and later unquoted characters join the
                        // same field, so "ab"c reads as abc.
                        if (i + 1 < strText.Length && strText[i + 1] == '"')
                        {
                            field.Append('"');
                            i++;
                        }
                        else
                        {
                            bQuoted = false;
                        }
                    }
                    else
                    {
                        field.Append(c);
                    }
                    continue;
                }
                switch (c)
                {
                    // A quote also opens quoting mid-field, so a"b,c"d is one field, ab,cd.
                    case '"':
                        bQuoted = true;
                        bAny = true;
                        break;
                    case ',':
                        row.Add(field.ToString());
                        field.Clear();
                        bAny = true;
                        break;
                    // CR outside quotes is dropped so that CRLF and LF both end a row. Inside
                    // quotes it is kept as text.
                    case '\r':
                        break;
                    // An empty line still yields a row holding one empty field.
                    case '\n':
                        row.Add(field.ToString());
                        field.Clear();
                        rows.Add(row);
                        row = new List<string>();
                        bAny = false;
                        break;
                    default:
                        field.Append(c);
                        bAny = true;
                        break;
                }
            }
            // For example, "a,b\n" and "a,b" both give one row [a, b]. "a," gives [a, ""] because
            // the comma set bAny. Empty text gives no rows.
            if (bAny || field.Length > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}

/*
 * Represents one label page: its draw objects in drawing order, its print settings and its linked
 * data table. Each page takes an ID from a static counter. After deserialization the counter is
 * pushed past the loaded ID, and every object, nested ones included, is pointed back at the page.
 * Lookups walk AllObjects, which flattens groups and tables through Descendants. For printing, the
 * table object with the most rows per page sets how many printable rows share a page, which drives
 * both the page-to-row mapping and the printer's page range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace Seltelix.Objects
{
    /// <summary>
    /// ドキュメントの 1 ページ
    /// </summary>
    [Serializable]
    public class ItiDocument
    {
        /// <summary>
        /// 次に割り当てる ID
        /// </summary>
        private static int s_nNextID = 1;

        /// <summary>
        /// 単位の表示名 (ItiUnit の順)
        /// </summary>
        public static string[] UNIT_TEXT_JAPAN = { "cm", "インチ", "mm", "ピクセル", "ポイント" };

        /// <summary>
        /// オブジェクト (描く順)
        /// </summary>
        public List<ItiDrawObject> m_listObjects = new List<ItiDrawObject>();

        /// <summary>
        /// ファイル名
        /// </summary>
        public string m_strFileName = "";

        /// <summary>
        /// 背景画像を印刷するか
        /// </summary>
        public bool m_bPrintBackImage = true;

        /// <summary>
        /// 縦向きに印刷するか
        /// </summary>
        public bool m_bPrintPortrait = true;

        /// <summary>
        /// 用紙
        /// </summary>
        public PaperSize m_PaperSize = new PaperSize("A4", 827, 1169);

        /// <summary>
        /// プリンター名
        /// </summary>
        public string m_strPrinterName = "";

        /// <summary>
        /// ブック印刷モード
        /// </summary>
        public bool m_bIsBookPrintMode;

        /// <summary>
        /// 描画の原点
        /// </summary>
        public PointF m_ptCoordinate;

        /// <summary>
        /// リンクしたデータ表
        /// </summary>
        public ItiTable m_itiTable = new ItiTable();

        /// <summary>
        /// Both selection strings are kept non-null, because the setters below store null as an
        /// empty string.
        /// </summary>
        private string m_strSelectedObjectIdx = "";
        private string m_strSelectedObjectName = "";

        public ItiDocument()
        {
            ID = s_nNextID++;
        }

        /// <summary>
        /// ページの ID (元に戻すの保存データがタブを探すのに使う)
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 背景画像
        /// </summary>
        public Image BackgroundImage { get; set; }

        /// <summary>
        /// 数式タブがオブジェクトの選択を待っているか
        /// </summary>
        public bool IsSelectObjectModeForFormulaEdit { get; set; }

        /// <summary>
        /// 数式の編集で選ばれたオブジェクトの番号 ("" はなし)
        /// </summary>
        public string SelectedObjectIdx
        {
            get { return m_strSelectedObjectIdx; }
            set { m_strSelectedObjectIdx = value ?? ""; }
        }

        /// <summary>
        /// 数式の編集で選ばれたオブジェクトの名前
        /// </summary>
        public string SelectedObjectName
        {
            get { return m_strSelectedObjectName; }
            set { m_strSelectedObjectName = value ?? ""; }
        }

        /// <summary>
        /// グループと表の中も含めたすべてのオブジェクト
        /// </summary>
        public IEnumerable<ItiDrawObject> AllObjects()
        {
            // Each top-level object contributes itself and then its nested children depth first,
            // so a group comes before its members.
            return m_listObjects.SelectMany(obj => obj.Descendants());
        }

        /// <summary>
        /// 名前を持つオブジェクトがあれば true と、その Index を返す
        /// </summary>
        public bool IsUsedName(string strName, ref int nIndex)
        {
            foreach (ItiDrawObject obj in AllObjects())
            {
                // An empty name never matches, so unnamed objects are not reported as using it;
                // the first match in AllObjects order wins.
                if (obj.Name == strName && strName != "")
                {
                    nIndex = obj.Index;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 名前が空でなく、ほかのオブジェクトが使っていなければ true。そのときオブジェクトに
        /// その名前を与え、ウインドウの一覧に出す。
        /// </summary>
        public bool IsNameChangable(ItiDrawObject obj, string strName)
        {
            // The object itself is excluded, so giving an object its current name returns true
            // without changing anything.
            if (string.IsNullOrEmpty(strName) || AllObjects().Any(other => other != obj && other.Name == strName))
            {
                return false;
            }
            if (obj.Name != strName)
            {
                obj.Name = strName;
                // The file is marked modified and the toolbar and object list are refreshed only
                // when this page is the main frame's current document.
                if (ItiApp.MainFrame != null && ItiApp.MainFrame.Document == this)
                {
                    ItiApp.MainFrame._iti6document.IsModified = true;
                    ItiApp.MainFrame.UpdateToolStrip();
                    ItiApp.MainFrame.RefreshObjectRectList();
                }
            }
            return true;
        }

        /// <summary>
        /// 数式シートのセルに数式を持つ矩形 (列 0、行 Index - 1)
        /// </summary>
        public ItiRect GetCellRect(int nRow, int nColumn)
        {
            if (nColumn != ItiRect.FORMULA_COLUMN)
            {
                return null;
            }
            // Row r maps to Index r + 1, so row 0 is the rectangle with Index 1; if indexes
            // repeat, the first match wins.
            return AllObjects().OfType<ItiRect>().FirstOrDefault(rect => rect.Index == nRow + 1);
        }

        /// <summary>
        /// 1 ページに表示するデータ行の数 (表オブジェクトがなければ 1)
        /// </summary>
        private ItiRectSet PageTable()
        {
            // Returns the table object with the largest RowsPerPage, or null when the page has
            // none; callers treat null as one row per page.
            return AllObjects().OfType<ItiRectSet>().OrderByDescending(set => set.RowsPerPage).FirstOrDefault();
        }

        /// <summary>
        /// 印刷する行: 印刷チェックのある行 (ItiApp.IsAllRows のときはすべての行)
        /// </summary>
        internal List<int> PrintableRows()
        {
            var list = new List<int>();
            // Without a linked sheet nothing is printable: GetRowIdxOfPage then returns -1 and the
            // print range is a single page.
            var sheet = m_itiTable.m_sheet;
            if (sheet == null)
            {
                return list;
            }
            for (int i = 0; i < sheet.RowCount; i++)
            {
                // Column 0 holds the print check, and only a boolean true counts, so empty or
                // non-boolean cells are skipped unless all rows are forced.
                object value = sheet.GetValue(i, 0);
                if (ItiApp.IsAllRows || (value is bool && (bool)value))
                {
                    list.Add(i);
                }
            }
            return list;
        }

        /// <summary>
        /// ページ nPage (0 から) が印刷するデータ行。表が k 行表示するなら k 行の最初の行。
        /// 最後のページより後は -1。
        /// </summary>
        public int GetRowIdxOfPage(int nPage)
        {
            ItiRectSet table = PageTable();
            // Max keeps k at least 1, so a table that reports 0 rows per page still maps one row
            // per page.
            int k = table == null ? 1 : Math.Max(1, table.RowsPerPage);
            List<int> rows = PrintableRows();
            int n = nPage * k;
            // Example: k = 3 and printable rows [0, 2, 5, 7] give row 0 for page 0, row 7 (the
            // fourth printable row) for page 1, and -1 for page 2.
            return nPage >= 0 && n < rows.Count ? rows[n] : -1;
        }

        /// <summary>
        /// 印刷の範囲 (1 からページ数まで)、用紙と向きを設定し、表の行数と列数を返す
        /// </summary>
        public void GetPrintInfo(ref PrintDocument printDocument, ref int row, ref int col)
        {
            ItiRectSet table = PageTable();
            row = table == null ? 1 : Math.Max(1, table.RowsPerPage);
            col = table == null ? 1 : table.m_nColumns;
            // Ceiling division: 7 printable rows at 3 per page gives (7 + 2) / 3 = 3 pages.
            int nPages = (PrintableRows().Count + row - 1) / row;
            printDocument.PrinterSettings.PrintRange = PrintRange.SomePages;
            printDocument.PrinterSettings.FromPage = 1;
            printDocument.PrinterSettings.ToPage = Math.Max(1, nPages);
            printDocument.DefaultPageSettings.PaperSize = m_PaperSize;
            printDocument.DefaultPageSettings.Landscape = !m_bPrintPortrait;
        }

        /// <summary>
        /// 旧形式 (.tp2/.tp3 のラベル、.sid のデータ) を開く。
        /// 代替: 旧形式の仕様はここにないため読まず、記録して false を返す。
        /// </summary>
        public bool OpenItipro3File(string strFileName)
        {
            ItiApp.WriteLogFile("旧形式のファイルは読み込めません: " + strFileName);
            return false;
        }

        /// <summary>
        /// インストールされたフォントファミリを "名前:文字セット" の行でファイルに書く
        /// (GDI+ は文字セットを持たないので 1 = DEFAULT_CHARSET)
        /// </summary>
        public static void EnumeriateFontFamilies(string strPath)
        {
            // Each family becomes one line; the file is UTF-8 with a byte order mark, with lines
            // joined by CRLF and no trailing newline.
            var lines = FontFamily.Families.Select(family => family.Name + ":1");
            File.WriteAllText(strPath, string.Join("\r\n", lines), new UTF8Encoding(true));
        }

        /// <summary>
        /// 長さの単位 (メインドキュメントの m_enumUnit)
        /// </summary>
        private static ItiUnit CurrentUnit
        {
            get
            {
                // Takes the unit from the main frame's document when a frame exists, otherwise
                // from ItiApp.itiDoc; with neither, values stay in pixels.
                Iti6Document doc = ItiApp.MainFrame != null ? ItiApp.MainFrame._iti6document : ItiApp.itiDoc;
                return doc == null ? ItiUnit.Pixel : doc.m_enumUnit;
            }
        }

        /// <summary>
        /// 単位 1 あたりのピクセル数
        /// </summary>
        private static PointF PixelsPerUnit(ItiUnit unit)
        {
            // dpi is pixels per inch, so each unit divides it by how many of that unit fit in an
            // inch: 2.54 cm, 25.4 mm or 72 points.
            PointF dpi = ItiApp.ScreenResolution;
            switch (unit)
            {
                case ItiUnit.Centimeter: return new PointF(dpi.X / 2.54f, dpi.Y / 2.54f);
                case ItiUnit.Inch: return dpi;
                case ItiUnit.Milimeter: return new PointF(dpi.X / 25.4f, dpi.Y / 25.4f);
                case ItiUnit.Point: return new PointF(dpi.X / 72f, dpi.Y / 72f);
                default: return new PointF(1f, 1f);
            }
        }

        /// <summary>
        /// ピクセルを現在の単位にする (bRound のとき小数 2 桁に丸める)
        /// </summary>
        public static PointF GetValueInCurrentUnit(PointF pt, bool bRound)
        {
            PointF f = PixelsPerUnit(CurrentUnit);
            var result = new PointF(pt.X / f.X, pt.Y / f.Y);
            // Example at 96 dpi in millimetres: 100 px / (96 / 25.4) is about 26.458, which rounds
            // to 26.46.
            return bRound ? new PointF((float)Math.Round(result.X, 2), (float)Math.Round(result.Y, 2)) : result;
        }

        /// <summary>
        /// 現在の単位の値をピクセルにする
        /// </summary>
        public static PointF GetValueInPixel(PointF pt)
        {
            PointF f = PixelsPerUnit(CurrentUnit);
            // This is the inverse of GetValueInCurrentUnit without rounding, so a rounded value
            // converted back can differ slightly from the original pixels.
            return new PointF(pt.X * f.X, pt.Y * f.Y);
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (ID >= s_nNextID)
            {
                s_nNextID = ID + 1;
            }
            // m_pDocument is not serialized, so every loaded object, nested ones included, is
            // linked back to this page here.
            if (m_listObjects != null)
            {
                foreach (ItiDrawObject obj in AllObjects())
                {
                    obj.m_pDocument = this;
                }
            }
        }
    }
}

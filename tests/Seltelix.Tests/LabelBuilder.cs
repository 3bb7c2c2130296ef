/*
 * Builds the tests' fixtures in the form the program stores them: unique temporary folders,
 * solid-colour background bitmaps, text objects with a fixed font size, data sheets with a check
 * column, and BinaryFormatter saving and round trips.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using FarPoint.Win.Spread;
using Seltelix.Objects;

namespace Seltelix.Tests
{
    /// <summary>
    /// Builds labels for the tests, as the program stores them.
    /// </summary>
    internal static class LabelBuilder
    {
        public static string TempDir()
        {
            // Each call returns a new folder, named by a GUID under the system temp path, that
            // already exists; nothing here deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "seltelix-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Points the program's work folder at a fresh temporary folder.
        /// </summary>
        public static void UseTempWorkPath()
        {
            // The work path ends in a directory separator, and logs go to the same folder.
            ItiApp.WorkPath = TempDir() + Path.DirectorySeparatorChar;
            ItiApp.LogPath = ItiApp.WorkPath;
        }

        public static Bitmap Background(Color color, int nWidth = 400, int nHeight = 300)
        {
            var bitmap = new Bitmap(nWidth, nHeight);
            // The Graphics is disposed before the bitmap is returned; the caller owns the bitmap.
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
            }
            return bitmap;
        }

        public static ItiRect Rect(string strName, string strText, RectangleF region, int nIndex)
        {
            // Later tests expect 20 as the size of plain runs.
            var rect = new ItiRect { Name = strName, Region = region, fontSize = 20f };
            rect.m_nIndex = nIndex;
            rect.UserText = strText;
            return rect;
        }

        /// <summary>
        /// A data table of rows, each checked for printing; column 0 is the check.
        /// </summary>
        public static SheetView Table(params string[][] rows)
        {
            // The column count is the first row's length plus one for the check, so at least one
            // row is needed, and data field c lands in column c + 1.
            var sheet = new SheetView { RowCount = rows.Length, ColumnCount = rows[0].Length + 1 };
            for (int r = 0; r < rows.Length; r++)
            {
                // Column 0 of each row gets the custom check cell type and starts checked, which
                // makes every row printable.
                sheet.Cells[r, 0].CellType = new CustomCheckCellType();
                sheet.SetValue(r, 0, true);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    sheet.SetValue(r, c + 1, rows[r][c]);
                }
            }
            return sheet;
        }

        public static void Save(Iti6Document doc, string strPath)
        {
            // FileMode.Create overwrites an existing file.
            using (var stream = new FileStream(strPath, FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, doc);
            }
        }

        public static T RoundTrip<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, value);
                // The stream is rewound after writing; otherwise Deserialize would start reading
                // at the end.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}

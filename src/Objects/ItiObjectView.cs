/*
 * Renders a document page to the screen or a printer and keeps the current selection. Paint sets
 * the units and transforms, draws the background, then draws each object through DrawObject.
 * DrawObject recurses into groups and cell sets and hands rectangles to DrawRect, which rotates
 * about the rectangle's centre and passes the box inside the margins to DrawText. LayoutLines
 * measures and wraps text glyph by glyph, and both DrawText and MeasureText use its lines, so a
 * size ItiRect fits by measuring also fits when drawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Seltelix.Objects
{
    /// <summary>
    /// ページを画面と用紙に描き、選択を持つ
    /// </summary>
    public class ItiObjectView
    {
        /// <summary>
        /// 文字のサイズの候補
        /// </summary>
        public static List<int> m_nlistFontSize = new List<int> { 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };

        /// <summary>
        /// May be null, in which case Paint draws nothing and ObjectAt finds nothing.
        /// </summary>
        private ItiDocument m_document;

        /// <summary>
        /// Holds the selected objects in selection order without duplicates, which select_object
        /// enforces.
        /// </summary>
        private readonly List<ItiDrawObject> m_listSelected = new List<ItiDrawObject>();

        public ItiObjectView(ItiDocument doc)
        {
            m_document = doc;
        }

        /// <summary>
        /// 描くページ (変えると選択は解除する)
        /// </summary>
        public ItiDocument Document
        {
            get { return m_document; }
            set
            {
                // The selection is cleared only when the page actually changes, so assigning the
                // same document keeps it.
                if (m_document != value)
                {
                    m_listSelected.Clear();
                }
                m_document = value;
            }
        }

        /// <summary>
        /// 選択されたオブジェクト
        /// </summary>
        public List<ItiDrawObject> SelctedObjectAll
        {
            // The live list is returned, so changing it changes the selection.
            get { return m_listSelected; }
        }

        /// <summary>
        /// オブジェクトを選択する (bAdd のとき選択に加える、それ以外はそれだけを選択する)
        /// </summary>
        public void select_object(ItiDrawObject obj, bool bAdd)
        {
            // With bAdd false and obj null, this just clears the selection.
            if (!bAdd)
            {
                m_listSelected.Clear();
            }
            if (obj != null && !m_listSelected.Contains(obj))
            {
                m_listSelected.Add(obj);
            }
        }

        public void ClearSelection()
        {
            m_listSelected.Clear();
        }

        /// <summary>
        /// 点にある一番上のオブジェクト、なければ null
        /// </summary>
        public ItiDrawObject ObjectAt(PointF pt)
        {
            if (m_document == null)
            {
                return null;
            }
            // Searching from the end finds the topmost object, since later objects are painted
            // over earlier ones. The test uses Region, so a rotated rectangle is hit anywhere
            // inside its bounding box.
            for (int i = m_document.m_listObjects.Count - 1; i >= 0; i--)
            {
                if (m_document.m_listObjects[i].Region.Contains(pt))
                {
                    return m_document.m_listObjects[i];
                }
            }
            return null;
        }

        /// <summary>
        /// オブジェクトの領域の和
        /// </summary>
        public RectangleF CalcGroupRegion(List<ItiDrawObject> list)
        {
            if (list == null || list.Count == 0)
            {
                return RectangleF.Empty;
            }
            RectangleF rc = list[0].Region;
            foreach (ItiDrawObject obj in list)
            {
                rc = RectangleF.Union(rc, obj.Region);
            }
            return rc;
        }

        /// <summary>
        /// ページを描く。bPrint は用紙へ (印刷しないオブジェクトと選択の印を除く)、bAll は
        /// 背景画像も描く (用紙では m_bPrintBackImage のとき)。ptOffset と ptCoordinate だけ
        /// ずらして描く。
        /// </summary>
        public void Paint(object sender, Graphics g, bool bPrint, bool bAll, PointF ptOffset, PointF ptCoordinate)
        {
            if (m_document == null)
            {
                return;
            }
            // Saving the state lets Restore undo the unit, transforms and smoothing, so the
            // caller's Graphics is left as it was.
            GraphicsState state = g.Save();
            if (bPrint)
            {
                // 用紙はポイント単位 (ずらしは 1/100 インチ)、オブジェクトは画面のピクセル
                g.PageUnit = GraphicsUnit.Point;
                // The factor 0.72 turns hundredths of an inch into points: an offset of 100
                // becomes 72 points, one inch.
                g.TranslateTransform(ptOffset.X * 0.72f, ptOffset.Y * 0.72f);
                // At a screen resolution of 96, the factor is 0.75, so an object 96 pixels wide
                // prints one inch wide.
                g.ScaleTransform(72f / ItiApp.ScreenResolution.X, 72f / ItiApp.ScreenResolution.Y);
            }
            else
            {
                g.TranslateTransform(ptOffset.X, ptOffset.Y);
            }
            // This translation is applied after the scale, so on paper ptCoordinate is in screen
            // pixels like the objects.
            g.TranslateTransform(ptCoordinate.X, ptCoordinate.Y);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            Image background = m_document.BackgroundImage;
            // The background is drawn at its own pixel size at the origin and before the objects,
            // so the objects cover it.
            if (bAll && background != null && (!bPrint || m_document.m_bPrintBackImage))
            {
                g.DrawImage(background, 0, 0, background.Width, background.Height);
            }
            // List order is paint order, with the first object at the bottom.
            foreach (ItiDrawObject obj in m_document.m_listObjects)
            {
                DrawObject(g, obj, bPrint);
            }
            // Selection marks are drawn last so nothing covers them, and they are drawn only on
            // screen.
            if (!bPrint)
            {
                foreach (ItiDrawObject obj in m_listSelected)
                {
                    DrawSelection(g, obj.Region);
                }
            }
            g.Restore(state);
        }

        private void DrawObject(Graphics g, ItiDrawObject obj, bool bPrint)
        {
            // Groups and cell sets recurse through this method, so their members and cells with
            // IsPrinted false are skipped too.
            if (bPrint && !obj.IsPrinted)
            {
                return;
            }
            // An object matching none of the types below draws nothing.
            if (obj is ItiRect)
            {
                DrawRect(g, (ItiRect)obj, bPrint);
            }
            else if (obj is ItiShape)
            {
                DrawShape(g, (ItiShape)obj);
            }
            else if (obj is ItiCheck)
            {
                DrawCheck(g, (ItiCheck)obj);
            }
            else if (obj is ItiImage)
            {
                var image = (ItiImage)obj;
                if (image.m_image != null)
                {
                    g.DrawImage(image.m_image, image.Region);
                }
            }
            else if (obj is ItiGroup)
            {
                var group = (ItiGroup)obj;
                foreach (ItiDrawObject member in group.m_listGroupObject)
                {
                    DrawObject(g, member, bPrint);
                }
                if (group.m_bDrawOutLine && !bPrint)
                {
                    using (var pen = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
                    {
                        RectangleF rc = group.Region;
                        g.DrawRectangle(pen, rc.X, rc.Y, rc.Width, rc.Height);
                    }
                }
            }
            else if (obj is ItiRectSet)
            {
                // Cells are drawn through this same method, so each one gets the print filter; the
                // dotted grid drawn after them appears only on screen.
                foreach (ItiDrawObject cell in obj.Children())
                {
                    DrawObject(g, cell, bPrint);
                }
                if (!bPrint)
                {
                    using (var pen = new Pen(Color.LightGray) { DashStyle = DashStyle.Dot })
                    {
                        var set = (ItiRectSet)obj;
                        RectangleF rc = set.Region;
                        for (int r = 0; r <= set.m_nRows; r++)
                        {
                            // The loop runs to m_nRows inclusive so that both borders are drawn; a
                            // region 100 high with 4 rows gets lines at 0, 25, 50, 75 and 100
                            // below its top.
                            float y = rc.Y + rc.Height * r / set.m_nRows;
                            g.DrawLine(pen, rc.X, y, rc.Right, y);
                        }
                        for (int c = 0; c <= set.m_nColumns; c++)
                        {
                            float x = rc.X + rc.Width * c / set.m_nColumns;
                            g.DrawLine(pen, x, rc.Y, x, rc.Bottom);
                        }
                    }
                }
            }
        }

        private static void DrawShape(Graphics g, ItiShape shape)
        {
            RectangleF rc = shape.Region;
            using (var pen = new Pen(shape.m_colorLine, shape.m_fLineWidth))
            {
                switch (shape.m_shape)
                {
                    case ItiKindShape.line:
                        // A line is drawn from the region's Left, Top corner to its Right, Bottom
                        // corner.
                        g.DrawLine(pen, rc.Left, rc.Top, rc.Right, rc.Bottom);
                        break;
                    case ItiKindShape.ellipse:
                        // An empty fill colour means no fill, and filling before outlining keeps
                        // the outline visible.
                        if (!shape.m_colorFill.IsEmpty)
                        {
                            using (var brush = new SolidBrush(shape.m_colorFill)) g.FillEllipse(brush, rc);
                        }
                        g.DrawEllipse(pen, rc);
                        break;
                    // Rectangle, and any value not matched above, is drawn as a box.
                    default:
                        if (!shape.m_colorFill.IsEmpty)
                        {
                            using (var brush = new SolidBrush(shape.m_colorFill)) g.FillRectangle(brush, rc);
                        }
                        g.DrawRectangle(pen, rc.X, rc.Y, rc.Width, rc.Height);
                        break;
                }
            }
        }

        private static void DrawCheck(Graphics g, ItiCheck check)
        {
            RectangleF rc = check.Region;
            // The box is a square with the shorter side, placed at the left and centred
            // vertically: a 40x60 region gets a 40x40 box 10 down, drawn with a pen 40/12 = 3.3
            // wide and never thinner than 1.
            float fSize = Math.Min(rc.Width, rc.Height);
            var box = new RectangleF(rc.X, rc.Y + (rc.Height - fSize) / 2, fSize, fSize);
            using (var pen = new Pen(Color.Black, Math.Max(1f, fSize / 12)))
            {
                g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                if (check.m_bChecked)
                {
                    g.DrawLines(pen, new[]
                    {
                        new PointF(box.X + fSize * 0.2f, box.Y + fSize * 0.5f),
                        new PointF(box.X + fSize * 0.42f, box.Y + fSize * 0.75f),
                        new PointF(box.X + fSize * 0.8f, box.Y + fSize * 0.25f)
                    });
                }
            }
        }

        private static void DrawSelection(Graphics g, RectangleF rc)
        {
            using (var pen = new Pen(Color.Blue) { DashStyle = DashStyle.Dash })
            {
                g.DrawRectangle(pen, rc.X, rc.Y, rc.Width, rc.Height);
            }
            foreach (PointF pt in new[] { rc.Location, new PointF(rc.Right, rc.Top), new PointF(rc.Left, rc.Bottom), new PointF(rc.Right, rc.Bottom) })
            {
                g.FillRectangle(Brushes.Blue, pt.X - 3, pt.Y - 3, 6, 6);
            }
        }

        /// <summary>
        /// 文字の 1 文字
        /// </summary>
        private class Glyph
        {
            public string Text;
            public Font Font;
            public Color Color;
            /// <summary>
            /// Width and Height serve as the glyph's advance or its line thickness, depending on
            /// whether the text is vertical.
            /// </summary>
            public SizeF Size;
        }

        /// <summary>
        /// 矩形を描く: 背景 (透明度、用紙では m_bNoBackInPrint のとき除く)、回転、余白、
        /// 揃え、縦書き、行間と文字間、折り返し
        /// </summary>
        private static void DrawRect(Graphics g, ItiRect rect, bool bPrint)
        {
            // Size is the unrotated size and Region the rotated bounding box. Moving to the centre
            // of Region, rotating, and drawing a Size-sized rectangle centred on the origin
            // therefore puts the box back in place.
            SizeF size = rect.Size;
            RectangleF rcBounds = rect.Region;
            GraphicsState state = g.Save();
            g.TranslateTransform(rcBounds.X + rcBounds.Width / 2, rcBounds.Y + rcBounds.Height / 2);
            g.RotateTransform(rect.Curl);
            var rcLocal = new RectangleF(-size.Width / 2, -size.Height / 2, size.Width, size.Height);

            // m_nTransparent is a percentage: 100 or more skips the fill, and 25 gives alpha
            // 255*75/100 = 191. Negative values count as 0, which is fully opaque.
            if (!(bPrint && rect.m_bNoBackInPrint) && rect.m_nTransparent < 100)
            {
                int nAlpha = 255 * (100 - Math.Max((short)0, rect.m_nTransparent)) / 100;
                using (var brush = new SolidBrush(Color.FromArgb(nAlpha, rect.m_colorBack)))
                {
                    g.FillRectangle(brush, rcLocal);
                }
            }

            System.Windows.Forms.Padding margin = rect.GetMargin();
            // The text area is the box less its margins, but at least 1 in each direction, so
            // layout always gets a positive limit.
            var rcText = new RectangleF(rcLocal.X + margin.Left, rcLocal.Y + margin.Top,
                Math.Max(1, rcLocal.Width - margin.Horizontal), Math.Max(1, rcLocal.Height - margin.Vertical));
            // Clipping to the local box while rotated keeps overflowing text inside the rectangle.
            g.SetClip(rcLocal, CombineMode.Intersect);
            DrawText(g, rect, rcText);
            g.Restore(state);
        }

        /// <summary>
        /// 並びを 1 文字ずつ測り、行 (縦書きでは列) に分ける。長さ fLimit を超えると折り返す。
        /// 作ったフォントは fonts に入れる (呼び出し側が破棄する)。
        /// </summary>
        private static List<List<Glyph>> LayoutLines(Graphics g, ItiRect rect, List<ItiTextRun> runs, float fLimit, List<Font> fonts)
        {
            bool bVertical = rect.Vertical;
            // GenericTypographic measures without the padding GDI+ normally adds, so glyph widths
            // add up to the drawn line length.
            var format = StringFormat.GenericTypographic;
            var glyphs = new List<Glyph>();
            foreach (ItiTextRun run in runs)
            {
                // Each run gets a new Font with a size of at least 1. It goes into fonts because
                // the glyphs keep using it until drawing ends.
                var font = new Font(run.m_strFontName, Math.Max(1f, run.m_fSize), run.m_style);
                fonts.Add(font);
                // Carriage returns are dropped, so "\r\n" counts as a single break.
                foreach (char c in run.m_strText.Replace("\r", ""))
                {
                    string s = c.ToString();
                    // A newline measures zero along the line but a full line height, so an empty
                    // line still has thickness. A space is measured as "i", since typographic
                    // measuring of a lone space gives no width.
                    SizeF sz = c == '\n' ? new SizeF(0, font.GetHeight(g)) : g.MeasureString(s == " " ? "i" : s, font, PointF.Empty, format);
                    // Height is at least the font's line height, so each line is as thick as its
                    // tallest font.
                    sz.Height = Math.Max(sz.Height, font.GetHeight(g));
                    glyphs.Add(new Glyph { Text = s, Font = font, Color = run.m_color, Size = sz });
                }
            }

            // 進む向きの長さは advance
            var lines = new List<List<Glyph>>();
            var line = new List<Glyph>();
            float fUsed = 0;
            foreach (Glyph glyph in glyphs)
            {
                // A newline closes the current line. On an empty line the newline glyph itself is
                // kept so the line has a thickness, which means no returned line is ever empty.
                if (glyph.Text == "\n")
                {
                    if (line.Count == 0)
                    {
                        line.Add(glyph);
                    }
                    lines.Add(line);
                    line = new List<Glyph>();
                    fUsed = 0;
                    continue;
                }
                float fAdvance = (bVertical ? glyph.Size.Height : glyph.Size.Width) + rect.CharDistance;
                // One spacing is subtracted because the last glyph on a line needs no gap after
                // it. Example: with limit 100 and CharDistance 2, two glyphs 38 wide make fUsed
                // 80, and a next glyph 20 wide gives 80+22-2 = 100, which is not over, so it
                // stays. The line.Count > 0 check lets a glyph wider than the limit take a line of
                // its own.
                if (!rect.NoWrap && line.Count > 0 && fUsed + fAdvance - rect.CharDistance > fLimit)
                {
                    lines.Add(line);
                    line = new List<Glyph>();
                    fUsed = 0;
                }
                line.Add(glyph);
                fUsed += fAdvance;
            }
            // Only a non-empty remainder is added, so text ending in a newline gets no extra blank
            // line and empty text gives no lines.
            if (line.Count > 0)
            {
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// 行の長さ (文字間を含む)
        /// </summary>
        private static float LineLength(List<Glyph> glyphsOfLine, ItiRect rect)
        {
            // Example: widths 10, 12 and 8 with CharDistance 2 give 36-2 = 34, and an empty line
            // gives 0.
            return glyphsOfLine.Sum(gl => (rect.Vertical ? gl.Size.Height : gl.Size.Width) + rect.CharDistance) - (glyphsOfLine.Count > 0 ? rect.CharDistance : 0);
        }

        /// <summary>
        /// 描くときと同じに並べた文字の大きさ: Width は最も長い行、Height は行間を含む行全体の太さ
        /// (縦書きでも進む向きが Width)
        /// </summary>
        internal static SizeF MeasureText(Graphics g, ItiRect rect, List<ItiTextRun> runs, float fLimit)
        {
            var fonts = new List<Font>();
            try
            {
                List<List<Glyph>> lines = LayoutLines(g, rect, runs, fLimit, fonts);
                float fThick = lines.Sum(l => l.Max(gl => rect.Vertical ? gl.Size.Width : gl.Size.Height)) + rect.LineSpace * Math.Max(0, lines.Count - 1);
                // Newline glyphs are removed before measuring length, and DefaultIfEmpty gives a
                // width of 0 when there are no lines.
                return new SizeF(lines.Select(l => LineLength(l.Where(gl => gl.Text != "\n").ToList(), rect)).DefaultIfEmpty(0).Max(), fThick);
            }
            finally
            {
                // The fonts are disposed even if layout throws.
                fonts.ForEach(font => font.Dispose());
            }
        }

        private static void DrawText(Graphics g, ItiRect rect, RectangleF rc)
        {
            bool bVertical = rect.Vertical;
            var format = StringFormat.GenericTypographic;
            var fonts = new List<Font>();
            try
            {
                // 行 (縦書きでは列) に分ける。行の太さは thick。
                float fLimit = bVertical ? rc.Height : rc.Width;
                // This is the same layout as MeasureText, over DrawRuns, which carry the fitted
                // automatic size, so text that ItiRect fitted wraps the same way here.
                List<List<Glyph>> lines = LayoutLines(g, rect, rect.DrawRuns(), fLimit, fonts);
                var thick = lines.Select(l => l.Max(gl => bVertical ? gl.Size.Width : gl.Size.Height)).ToList();
                float fTotal = thick.Sum() + rect.LineSpace * Math.Max(0, lines.Count - 1);
                float fCross = bVertical ? rc.Width : rc.Height;
                float fGap = rect.LineSpace;
                // 行の並びの揃え: 横書きは AlignTextVertical、縦書きは AlignTextHorizon (右から左)
                ItiTextAlignment crossAlign = bVertical ? rect.AlignTextHorizon : rect.AlignTextVertical;
                float fStart = 0;
                if (crossAlign == ItiTextAlignment.centre)
                {
                    fStart = (fCross - fTotal) / 2;
                }
                else if (crossAlign == ItiTextAlignment.right)
                {
                    fStart = fCross - fTotal;
                }
                else if (crossAlign == ItiTextAlignment.justify && lines.Count > 1)
                {
                    // With a single line, justify leaves fStart at 0 and the gap at LineSpace.
                    fGap = (fCross - thick.Sum()) / (lines.Count - 1);
                }

                float fPos = fStart;
                ItiTextAlignment lineAlign = bVertical ? rect.AlignTextVertical : rect.AlignTextHorizon;
                for (int i = 0; i < lines.Count; i++)
                {
                    // Newline glyphs are left out so they neither draw nor take length.
                    List<Glyph> glyphsOfLine = lines[i].Where(gl => gl.Text != "\n").ToList();
                    float fLength = LineLength(glyphsOfLine, rect);
                    float fAlong = 0, fExtra = 0;
                    // Along the line the same scheme applies, and justify spreads the spare length
                    // over the gaps between glyphs: a limit of 100, a length of 70 and 4 glyphs
                    // give 10 extra per gap.
                    if (lineAlign == ItiTextAlignment.centre)
                    {
                        fAlong = (fLimit - fLength) / 2;
                    }
                    else if (lineAlign == ItiTextAlignment.right)
                    {
                        fAlong = fLimit - fLength;
                    }
                    else if (lineAlign == ItiTextAlignment.justify && glyphsOfLine.Count > 1)
                    {
                        fExtra = (fLimit - fLength) / (glyphsOfLine.Count - 1);
                    }
                    foreach (Glyph glyph in glyphsOfLine)
                    {
                        // In horizontal text, each glyph sits on the bottom of its line's
                        // thickness, so mixed sizes align at the foot. In vertical text, columns
                        // run leftward from rc.Right, and each glyph is centred in its column.
                        PointF pt = bVertical
                            ? new PointF(rc.Right - fPos - thick[i] + (thick[i] - glyph.Size.Width) / 2, rc.Y + fAlong)
                            : new PointF(rc.X + fAlong, rc.Y + fPos + thick[i] - glyph.Size.Height);
                        using (var brush = new SolidBrush(glyph.Color))
                        {
                            g.DrawString(glyph.Text, glyph.Font, brush, pt, format);
                        }
                        fAlong += (bVertical ? glyph.Size.Height : glyph.Size.Width) + rect.CharDistance + fExtra;
                    }
                    // The next line starts after this line's thickness plus the gap.
                    fPos += thick[i] + fGap;
                }
            }
            finally
            {
                foreach (Font font in fonts)
                {
                    font.Dispose();
                }
            }
        }
    }
}

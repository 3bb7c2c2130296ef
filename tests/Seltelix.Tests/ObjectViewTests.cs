/*
 * Paints ItiObjectView pages into a 400 by 300 bitmap and checks pixels, comparing the screen path
 * with the paper path. It also checks the view's rotation bounds, group union and selection
 * helpers. Each test builds its page from scratch, so the tests share no page or view.
 */
using System.Collections.Generic;
using System.Drawing;
using Seltelix.Objects;
using Xunit;

namespace Seltelix.Tests
{
    /// <summary>
    /// Drawing a page on screen and on paper, and the selection.
    /// </summary>
    [Collection("UI")]
    public class ObjectViewTests
    {
        /// <summary>
        /// Starts from white, so any non-white pixel comes from Paint. bPrint chooses the paper
        /// path over the screen path.
        /// </summary>
        private static Bitmap Draw(ItiObjectView view, bool bPrint)
        {
            var bitmap = new Bitmap(400, 300);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                view.Paint(null, g, bPrint, true, PointF.Empty, PointF.Empty);
            }
            return bitmap;
        }

        [Fact]
        public void APageDrawsItsBackgroundLinkedTextAndShape()
        {
            var page = new ItiDocument { BackgroundImage = LabelBuilder.Background(Color.Yellow) };
            // The linked rect holds no text of its own and reads it from field 1 of this
            // one-column table.
            page.m_itiTable.m_sheet = LabelBuilder.Table(new[] { "WWWW" });
            var linked = new ItiRect { m_pDocument = page, Region = new RectangleF(10, 10, 150, 40), fontSize = 24f, TableFieldIndex = 1 };
            var shape = new ItiShape { Region = new RectangleF(200, 150, 100, 60), m_colorFill = Color.Blue };
            page.m_listObjects.AddRange(new ItiDrawObject[] { linked, shape });

            Bitmap bitmap = Draw(new ItiObjectView(page), true);

            // Ink is expected inside the linked text's box but not in the strip below it.
            // (100,120) shows the yellow background, and (250,180), inside the shape's (200..300,
            // 150..210), shows its blue fill.
            Assert.True(WindowHelper.HasDarkPixel(bitmap, new Rectangle(10, 10, 150, 40)));
            Assert.False(WindowHelper.HasDarkPixel(bitmap, new Rectangle(10, 60, 150, 40)));
            Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(100, 120).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(250, 180).ToArgb());
        }

        [Fact]
        public void AnObjectNotPrintedAndAGroupsOutlineAreLeftOutOnPaperButDrawnOnScreen()
        {
            var page = new ItiDocument();
            ItiRect rect = LabelBuilder.Rect("Rect1", "HIDDEN", new RectangleF(10, 10, 200, 40), 1);
            rect.IsPrinted = false;
            page.m_listObjects.Add(rect);
            var group = new ItiGroup { m_bDrawOutLine = true };
            // The member has no text, so on paper nothing on this page leaves ink.
            group.AddMember(LabelBuilder.Rect("Member", "", new RectangleF(250, 150, 100, 100), 2));
            page.m_listObjects.Add(group);
            var view = new ItiObjectView(page);

            Assert.True(WindowHelper.HasDarkPixel(Draw(view, false), new Rectangle(10, 10, 200, 40)));
            // (251,150) lies on the top edge of the group's box, so a non-white pixel there on
            // screen is the outline.
            Assert.NotEqual(Color.White.ToArgb(), Draw(view, false).GetPixel(251, 150).ToArgb());
            // On paper, both the rect marked not printed and the group outline are left out.
            Assert.False(WindowHelper.HasDarkPixel(Draw(view, true), new Rectangle(0, 0, 400, 300)));
            Assert.Equal(Color.White.ToArgb(), Draw(view, true).GetPixel(251, 150).ToArgb());
        }

        [Fact]
        public void ARotatedTextObjectKeepsItsSizeAndBoundsItsRotation()
        {
            var rect = new ItiRect { Region = new RectangleF(100, 100, 100, 40) };
            // Curl 90 turns the 100 by 40 box about its centre (150,120).
            rect.Curl = 90;

            Assert.Equal(new SizeF(100, 40), rect.Size);
            // Region is the bounds of the rotated box: 40 wide and 100 high around (150,120). So X
            // = 150 - 20 = 130 and Y = 120 - 50 = 70.
            RectangleF bounds = rect.Region;
            Assert.Equal(130, bounds.X, 3);
            Assert.Equal(70, bounds.Y, 3);
            Assert.Equal(40, bounds.Width, 3);
            Assert.Equal(100, bounds.Height, 3);
            // The clip region's bounds reach 2 units beyond Region on each side.
            Assert.Equal(new RectangleF(128, 68, 44, 104), rect.ClipRegion().GetBounds(Graphics.FromImage(new Bitmap(1, 1))));
        }

        [Fact]
        public void CalcGroupRegionIsTheUnionOfTheRegions()
        {
            var view = new ItiObjectView(new ItiDocument());
            var list = new List<ItiDrawObject>
            {
                new ItiShape { Region = new RectangleF(10, 20, 30, 40) },
                new ItiShape { Region = new RectangleF(50, 5, 10, 10) },
            };
            // Left is min(10,50)=10, top min(20,5)=5, right max(40,60)=60 and bottom
            // max(60,15)=60.
            Assert.Equal(RectangleF.FromLTRB(10, 5, 60, 60), view.CalcGroupRegion(list));
        }

        [Fact]
        public void TheSelectionAddsOrReplacesAndPicksTheTopObject()
        {
            var page = new ItiDocument();
            var lower = new ItiShape { Region = new RectangleF(0, 0, 100, 100) };
            var upper = new ItiShape { Region = new RectangleF(50, 50, 100, 100) };
            page.m_listObjects.AddRange(new ItiDrawObject[] { lower, upper });
            var view = new ItiObjectView(page);

            // At (60,60) both shapes overlap, and the later one in the list, upper, is returned.
            // (200,10) misses both shapes.
            Assert.Same(upper, view.ObjectAt(new PointF(60, 60)));
            Assert.Same(lower, view.ObjectAt(new PointF(10, 10)));
            Assert.Null(view.ObjectAt(new PointF(200, 10)));

            // false replaces the selection and true adds to it. Giving the view a new document
            // empties the selection.
            view.select_object(lower, false);
            view.select_object(upper, true);
            Assert.Equal(new ItiDrawObject[] { lower, upper }, view.SelctedObjectAll);
            view.select_object(upper, false);
            Assert.Equal(new ItiDrawObject[] { upper }, view.SelctedObjectAll);
            view.Document = new ItiDocument();
            Assert.Empty(view.SelctedObjectAll);
        }
    }
}

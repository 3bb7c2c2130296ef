/*
 * Checks rules of the page model ItiDocument and its holder Iti6Document: name lookup through
 * groups and table links, finding a page by ID, unit conversion, deep cloning of groups, and a
 * full BinaryFormatter round trip. The unit test sets the global ItiApp.itiDoc to choose the unit
 * and resets it afterwards. The round trip checks that identity, layout, images, text styling,
 * shapes and table data all come back, and that restored objects point at the restored page.
 */
using System.Drawing;
using Seltelix.Objects;
using Xunit;

namespace Seltelix.Tests
{
    /// <summary>
    /// The document model's rules: names, pages, units, clones and files.
    /// </summary>
    [Collection("UI")]
    public class DocumentModelTests
    {
        [Fact]
        public void NamesAreFoundInsideGroupsAndTablesAndMustStayUnique()
        {
            // The named objects sit at three levels: Free directly on the page, Member inside a
            // group, and Cell inside a table link.
            var page = new ItiDocument();
            ItiRect free = LabelBuilder.Rect("Free", "", new RectangleF(0, 0, 10, 10), 1);
            ItiRect member = LabelBuilder.Rect("Member", "", new RectangleF(0, 0, 10, 10), 2);
            var group = new ItiGroup();
            group.AddMember(member);
            var table = new ItiTableLink(1, 1, new RectangleF(0, 0, 10, 10));
            table.m_listLinkRect[0].Name = "Cell";
            table.m_listLinkRect[0].m_nIndex = 3;
            page.m_listObjects.AddRange(new ItiDrawObject[] { free, group, table });

            // IsUsedName also reports, through nIndex, the m_nIndex of the object holding the
            // name: 2 for Member and 3 for Cell.
            int nIndex = 0;
            Assert.True(page.IsUsedName("Member", ref nIndex));
            Assert.Equal(2, nIndex);
            Assert.True(page.IsUsedName("Cell", ref nIndex));
            Assert.Equal(3, nIndex);
            Assert.False(page.IsUsedName("None", ref nIndex));

            // A rename is allowed to the object's own name or to an unused name. It is refused for
            // a name used elsewhere, even inside a group, and for an empty name.
            Assert.True(page.IsNameChangable(free, "Free"));
            Assert.True(page.IsNameChangable(free, "Other"));
            Assert.False(page.IsNameChangable(free, "Member"));
            Assert.False(page.IsNameChangable(free, ""));
        }

        [Fact]
        public void GetIndexOfDocumentFindsAnOpenPageByItsID()
        {
            var doc = new Iti6Document();
            var page2 = new ItiDocument();
            // Setting CurrentPage to 1 before assigning TabDocument puts page2 at index 1, giving
            // two pages.
            doc.CurrentPage = 1;
            doc.TabDocument = page2;
            // The snapshot is a different object carrying page2's ID. A match at index 1 shows
            // that the lookup goes by ID, while a new page with its own ID gives -1.
            var snapshot = new ItiDocument { ID = page2.ID };

            Assert.Equal(2, doc.DocumentCount);
            Assert.Equal(1, doc.GetIndexOfDocument(snapshot));
            Assert.Equal(-1, doc.GetIndexOfDocument(new ItiDocument()));
        }

        /// <summary>
        /// Each case gives one length in pixels and in a unit, at 96 pixels per inch: 96 px is 25.4
        /// mm, 2.54 cm or 72 pt, 192 px is 2 in, and pixels map to themselves.
        /// </summary>
        [Theory]
        [InlineData(ItiUnit.Milimeter, 96f, 25.4f)]
        [InlineData(ItiUnit.Centimeter, 96f, 2.54f)]
        [InlineData(ItiUnit.Inch, 192f, 2f)]
        [InlineData(ItiUnit.Point, 96f, 72f)]
        [InlineData(ItiUnit.Pixel, 50f, 50f)]
        public void UnitsConvertBothWays(ItiUnit unit, float fPixels, float fValue)
        {
            // The global document is reset in finally so that later tests in the collection do not
            // inherit this unit.
            ItiApp.itiDoc = new Iti6Document { m_enumUnit = unit };
            try
            {
                // X goes from pixels to the unit and Y goes back, so both axes and both directions
                // are covered, to two decimal places.
                Assert.Equal(fValue, ItiDocument.GetValueInCurrentUnit(new PointF(fPixels, 0), true).X, 2);
                Assert.Equal(fPixels, ItiDocument.GetValueInPixel(new PointF(0, fValue)).Y, 2);
            }
            finally
            {
                ItiApp.itiDoc = null;
            }
        }

        [Fact]
        public void CloneCopiesDeeplyAndKeepsTheIDOnlyWhenAsked()
        {
            var page = new ItiDocument();
            var snapshot = new ItiDocument();
            var group = new ItiGroup();
            group.AddMember(LabelBuilder.Rect("Inner", "text", new RectangleF(1, 2, 3, 4), 1));
            group.m_pDocument = page;

            // m_pCloneDocument makes the clones point at snapshot rather than page, and
            // m_bPreserveID decides whether IDs are copied. Both clones are taken from the same
            // group.
            group.m_pCloneDocument = snapshot;
            group.m_bPreserveID = true;
            var kept = (ItiGroup)group.Clone();
            group.m_bPreserveID = false;
            var renewed = (ItiGroup)group.Clone();

            // With IDs kept, the group and its member keep theirs. The member is still a new
            // object, its document is snapshot, and its parent is the cloned group.
            Assert.Equal(group.ID, kept.ID);
            Assert.Equal(group.m_listGroupObject[0].ID, kept.m_listGroupObject[0].ID);
            Assert.NotSame(group.m_listGroupObject[0], kept.m_listGroupObject[0]);
            Assert.Same(snapshot, kept.m_pDocument);
            Assert.Same(snapshot, kept.m_listGroupObject[0].m_pDocument);
            Assert.Same(kept, kept.m_listGroupObject[0].m_itiGroupParent);
            // Without preserved IDs, both the group and the member get new IDs, while content such
            // as the text is still copied.
            Assert.NotEqual(group.ID, renewed.ID);
            Assert.NotEqual(group.m_listGroupObject[0].ID, renewed.m_listGroupObject[0].ID);
            Assert.Equal("text", ((ItiRect)renewed.m_listGroupObject[0]).Text);
        }

        [Fact]
        public void APageGoesThroughBinaryFormatterAndBack()
        {
            // The page carries a non-default unit, a landscape setting, a bitmap background, an
            // italic text object, an ellipse and a one-row table, and each of these has to survive
            // serialization.
            var doc = new Iti6Document { m_enumUnit = ItiUnit.Inch };
            ItiDocument page = doc.TabDocument;
            page.BackgroundImage = LabelBuilder.Background(Color.Red, 20, 10);
            page.m_bPrintPortrait = false;
            ItiRect rect = LabelBuilder.Rect("Rect1", "hello", new RectangleF(5, 6, 70, 20), 1);
            rect.SetFontStyle(FontStyle.Italic, true);
            page.m_listObjects.Add(rect);
            page.m_listObjects.Add(new ItiShape { m_shape = ItiKindShape.ellipse, Region = new RectangleF(1, 1, 5, 5) });
            page.m_itiTable.m_sheet = LabelBuilder.Table(new[] { "a", "b" });

            Iti6Document copy = LabelBuilder.RoundTrip(doc);
            ItiDocument copyPage = copy.TabDocument;
            var copyRect = (ItiRect)copyPage.m_listObjects[0];

            Assert.Equal(ItiUnit.Inch, copy.m_enumUnit);
            Assert.Equal(page.ID, copyPage.ID);
            Assert.False(copyPage.m_bPrintPortrait);
            // The pixel at (3, 3) lies inside the 20 by 10 background, so the image data itself
            // came back red.
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)copyPage.BackgroundImage).GetPixel(3, 3).ToArgb());
            Assert.Equal(rect.ID, copyRect.ID);
            Assert.Equal("hello", copyRect.Text);
            Assert.Equal(FontStyle.Italic, copyRect.GetFirstFontStyle());
            Assert.Equal(rect.Region, copyRect.Region);
            // After deserializing, the object points at the copied page, not the original.
            Assert.Same(copyPage, copyRect.m_pDocument);
            Assert.Equal(ItiKindShape.ellipse, ((ItiShape)copyPage.m_listObjects[1]).m_shape);
            Assert.Equal("b", copyPage.m_itiTable.m_sheet.GetValue(0, 2));
            // A rect created after the round trip is expected to get a larger ID than the restored
            // rect.
            Assert.True(new ItiRect().ID > copyRect.ID);
        }
    }
}

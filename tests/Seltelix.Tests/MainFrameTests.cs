/*
 * Drives a real MainFrame through WindowHelper: each test builds a label in memory, opens it, acts
 * through clicks, the sheet controls or the Edit menu handlers, then checks the objects, drawn
 * pixels, tab strip and undo and redo counts. TwoPageLabel gives every test the same two-page
 * label. Each test closes its window in finally, so a failed assertion does not leave it open for
 * the next test. Tests in one xUnit collection run one after another, which keeps two windows and
 * the static ItiUndoRedoAction counters from being used at once. Tests either read those counters
 * before acting or expect them at zero on a freshly opened window.
 */
using System.Drawing;
using System.Windows.Forms;
using Seltelix.MainClasses;
using Seltelix.Objects;
using Xunit;

namespace Seltelix.Tests
{
    /// <summary>
    /// The main window as the program joins it: open, select, the property sheets, undo and redo.
    /// </summary>
    [Collection("UI")]
    public class MainFrameTests
    {
        /// <summary>
        /// Page one holds Rect1 at (10,10,120,40) with index 1 and Rect2 at (10,100,120,40) with
        /// index 2. Page two holds Rect3 at (200,200,120,40), which overlaps neither, so a click or
        /// pixel check in one area never touches another object.
        /// </summary>
        private static Iti6Document TwoPageLabel()
        {
            var doc = new Iti6Document { m_enumUnit = ItiUnit.Pixel };
            doc.TabDocument.BackgroundImage = LabelBuilder.Background(Color.White);
            doc.TabDocument.m_listObjects.Add(LabelBuilder.Rect("Rect1", "ONE", new RectangleF(10, 10, 120, 40), 1));
            doc.TabDocument.m_listObjects.Add(LabelBuilder.Rect("Rect2", "TWO", new RectangleF(10, 100, 120, 40), 2));
            var page2 = new ItiDocument { BackgroundImage = LabelBuilder.Background(Color.White) };
            page2.m_listObjects.Add(LabelBuilder.Rect("Rect3", "THREE", new RectangleF(200, 200, 120, 40), 1));
            // TabDocument is assigned while CurrentPage is 1, which puts page2 in as the second
            // page. Going back to 0 makes the first page current when the window opens, as the tab
            // and pixel checks expect.
            doc.CurrentPage = 1;
            doc.TabDocument = page2;
            doc.CurrentPage = 0;
            return doc;
        }

        /// <summary>
        /// Reads the nth object of the page currently shown, so after a tab change the same n names
        /// an object on the other page.
        /// </summary>
        private static ItiRect RectAt(MainFrame frame, int n)
        {
            return (ItiRect)frame.Document.m_listObjects[n];
        }

        [Fact]
        public void OpeningATwoPageLabelShowsBothTabsAndDrawsItsObjects()
        {
            MainFrame frame = WindowHelper.Open(TwoPageLabel());
            try
            {
                Assert.Equal(2, frame.tabControl.TabPages.Count);
                Assert.Contains("label.tp6", frame.Text);
                // With tab 0 shown, only Rect1's area (10,10)-(130,50) has ink. Rect3's area stays
                // empty because page two is not drawn.
                Assert.True(WindowHelper.HasDarkPixel(WindowHelper.Snapshot(frame), new Rectangle(10, 10, 120, 40)));
                Assert.False(WindowHelper.HasDarkPixel(WindowHelper.Snapshot(frame), new Rectangle(200, 200, 120, 40)));
                // The object list window is opened before the tab change, so the check below shows
                // that it follows the switch to page two.
                frame.form_view_objects = new FormViewObjects();
                frame.form_view_objects.Show();

                frame.tabControl.SelectedIndex = 1;
                // DoEvents runs the pending window messages, so the tab change is handled before
                // the document and pixels are read.
                Application.DoEvents();
                Assert.Equal("Rect3", frame.Document.m_listObjects[0].Name);
                Assert.Equal("Rect3", frame.form_view_objects.List.Items[0].Text);
                Assert.True(WindowHelper.HasDarkPixel(WindowHelper.Snapshot(frame), new Rectangle(200, 200, 120, 40)));
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void ALabelHoldingAValueOfAnotherTypeIsNotOpened()
        {
            Iti6Document doc = TwoPageLabel();
            // Gives a one-column table a System.Version in cell (0, 1), a value of a type other
            // than the table's own. Opening must report this in a dialog and leave the window with
            // no objects.
            doc.TabDocument.m_itiTable.m_sheet = LabelBuilder.Table(new[] { "a" });
            doc.TabDocument.m_itiTable.m_sheet.SetValue(0, 1, new System.Version(1, 2));
            MainFrame frame = null;
            // CloseDialogOf runs the open and returns the text of the dialog it closes. frame is
            // set inside the lambda so finally can still close it.
            string strDialog = WindowHelper.CloseDialogOf(() => frame = WindowHelper.Open(doc));
            try
            {
                Assert.NotNull(strDialog);
                Assert.Empty(frame.Document.m_listObjects);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void BoldInTheTextSheetAppliesToEverySelectedObjectAsOneUndoStep()
        {
            MainFrame frame = WindowHelper.Open(TwoPageLabel());
            try
            {
                // (20,20) lies inside Rect1 only, so the click selects Rect1 alone. The next call
                // adds Rect2, and ShowProperty refreshes the sheets for both.
                WindowHelper.Click(frame, new PointF(20, 20));
                frame.View.select_object(RectAt(frame, 1), true);
                frame.ShowProperty();
                // The count is read after selecting, so only steps made by the bold change are
                // counted against it.
                int nUndo = ItiUndoRedoAction.UndoCount;

                WindowHelper.Find<CheckBox>(frame, "checkBoxFontBold").Checked = true;

                Assert.True((RectAt(frame, 0).GetFirstFontStyle() & FontStyle.Bold) != 0);
                Assert.True((RectAt(frame, 1).GetFirstFontStyle() & FontStyle.Bold) != 0);
                Assert.Equal(nUndo + 1, ItiUndoRedoAction.UndoCount);
                Assert.True(frame._iti6document.IsModified);
                // Once the document is modified, the first word of the title must end with *.
                Assert.EndsWith("*", frame.Text.Split(' ')[0]);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void ANewXAndWidthInTheSizeSheetMoveAndResizeTheObjectAndABlankWidthKeepsEachWidth()
        {
            MainFrame frame = WindowHelper.Open(TwoPageLabel());
            try
            {
                WindowHelper.Click(frame, new PointF(20, 20));
                var x = WindowHelper.Find<TextBox>(frame, "numericX");
                var width = WindowHelper.Find<TextBox>(frame, "numericWidth");
                // Both X and width are typed before a single Enter. The result (30,10,200,40)
                // shows both were applied while Y and height were kept.
                x.Text = "30";
                width.Text = "200";
                WindowHelper.PressEnter(x);

                Assert.Equal(new RectangleF(30, 10, 200, 40), RectAt(frame, 0).Region);

                frame.View.select_object(RectAt(frame, 1), true);
                frame.ShowProperty();
                // Rect1 is now 200 wide and Rect2 is 120, so the width box shows blank for the
                // mixed selection.
                Assert.Equal("", width.Text);
                x.Text = "50";
                // Enter with a blank width moves both objects to x 50 and leaves each width as it
                // was: Rect1 at 200, Rect2 at 120.
                WindowHelper.PressEnter(x);

                Assert.Equal(new RectangleF(50, 10, 200, 40), RectAt(frame, 0).Region);
                Assert.Equal(new RectangleF(50, 100, 120, 40), RectAt(frame, 1).Region);
                Assert.Equal("", width.Text);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void UndoThenRedoRestoresAndReappliesAChange()
        {
            MainFrame frame = WindowHelper.Open(TwoPageLabel());
            try
            {
                WindowHelper.Click(frame, new PointF(20, 20));
                WindowHelper.Find<CheckBox>(frame, "checkBoxFontBold").Checked = true;

                // Undo must both restore Regular on the object and bring the checkbox back to
                // unchecked.
                frame.menuEditUndo_Click(null, System.EventArgs.Empty);
                Assert.Equal(FontStyle.Regular, RectAt(frame, 0).GetFirstFontStyle());
                Assert.False(WindowHelper.Find<CheckBox>(frame, "checkBoxFontBold").Checked);

                frame.menuEditRedo_Click(null, System.EventArgs.Empty);
                Assert.Equal(FontStyle.Bold, RectAt(frame, 0).GetFirstFontStyle());
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void RedoOfAPageNoLongerOpenKeepsTheUndoSteps()
        {
            MainFrame frame = WindowHelper.Open(TwoPageLabel());
            try
            {
                WindowHelper.Click(frame, new PointF(20, 20));
                WindowHelper.Find<CheckBox>(frame, "checkBoxFontBold").Checked = true;
                // Two steps are made and one is undone, so a redo step exists. A fresh label is
                // then opened over the page that step belonged to.
                WindowHelper.Find<CheckBox>(frame, "checkBoxFontBold").Checked = false;
                frame.menuEditUndo_Click(null, System.EventArgs.Empty);
                frame.OpenDocument(TwoPageLabel());
                int nUndo = ItiUndoRedoAction.UndoCount;

                frame.menuEditRedo_Click(null, System.EventArgs.Empty);

                // Redo of that step is dropped: the undo count stays as it was and the redo list
                // is emptied.
                Assert.Equal(nUndo, ItiUndoRedoAction.UndoCount);
                Assert.Equal(0, ItiUndoRedoAction.RedoCount);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void UndoOfAChangeOnAnotherTabSelectsThatTab()
        {
            MainFrame frame = WindowHelper.Open(TwoPageLabel());
            try
            {
                frame.tabControl.SelectedIndex = 1;
                Application.DoEvents();
                // (210,210) falls inside Rect3 on page two.
                WindowHelper.Click(frame, new PointF(210, 210));
                WindowHelper.Find<CheckBox>(frame, "checkBoxFontBold").Checked = true;
                frame.tabControl.SelectedIndex = 0;
                Application.DoEvents();

                frame.menuEditUndo_Click(null, System.EventArgs.Empty);

                // Undo switches back to tab 1, where the change was made, before reverting it. The
                // one undo step becomes one redo step.
                Assert.Equal(1, frame.tabControl.SelectedIndex);
                Assert.Equal("Rect3", RectAt(frame, 0).Name);
                Assert.Equal(FontStyle.Regular, RectAt(frame, 0).GetFirstFontStyle());
                Assert.Equal(0, ItiUndoRedoAction.UndoCount);
                Assert.Equal(1, ItiUndoRedoAction.RedoCount);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void SheetsShowMixedValuesBlankAndLockedObjectsFixed()
        {
            Iti6Document doc = TwoPageLabel();
            ((ItiRect)doc.TabDocument.m_listObjects[0]).SetFontStyle(FontStyle.Bold, true);
            // Rect1 is made bold and Rect2's region is locked before opening, so the sheets meet a
            // mixed font style and a locked object.
            doc.TabDocument.m_listObjects[1].SetLockRegion = true;
            MainFrame frame = WindowHelper.Open(doc);
            try
            {
                WindowHelper.Click(frame, new PointF(20, 20));
                Assert.True(WindowHelper.Find<TextBox>(frame, "numericX").Enabled);

                frame.View.select_object(RectAt(frame, 1), true);
                frame.ShowProperty();
                // Y differs (10 and 100), so it shows blank. X is 10 for both, so it shows 10.
                // Bold is set on only one object, so its box is Indeterminate.
                Assert.Equal("", WindowHelper.Find<TextBox>(frame, "numericY").Text);
                Assert.Equal("10", WindowHelper.Find<TextBox>(frame, "numericX").Text);
                Assert.Equal(CheckState.Indeterminate, WindowHelper.Find<CheckBox>(frame, "checkBoxFontBold").CheckState);
                // Adding the locked Rect2 disables X for the whole selection.
                Assert.False(WindowHelper.Find<TextBox>(frame, "numericX").Enabled);

                // (390,290) lies outside every object, so the click clears the selection.
                WindowHelper.Click(frame, new PointF(390, 290));
                Assert.Empty(frame.View.SelctedObjectAll);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void UndoWithNothingToUndoChangesNothing()
        {
            MainFrame frame = WindowHelper.Open(TwoPageLabel());
            try
            {
                // Undo with nothing recorded must not touch the text or mark the document
                // modified.
                frame.menuEditUndo_Click(null, System.EventArgs.Empty);
                Assert.Equal("ONE", RectAt(frame, 0).Text);
                Assert.False(frame._iti6document.IsModified);
                Assert.Equal(0, ItiUndoRedoAction.UndoCount);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }
    }
}

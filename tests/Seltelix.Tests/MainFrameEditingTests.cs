/*
 * Drives the main window, MainFrame, through WindowHelper to check in-place text editing and run
 * styling, the formula tab and its keypad, the data table panel, the property sheets for names,
 * fonts and position, and label table editing. Most tests build the same pixel-unit label with
 * Label(), open a window on it, and act through controls found by name or through raised events.
 * They then read objects back by name with Rect(frame, name). Each window is closed in finally, so
 * a failed assertion does not leave it open for the next test in the collection.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Seltelix.Objects;
using Xunit;

namespace Seltelix.Tests
{
    /// <summary>
    /// The second part of the main window: in-place editing, formulas, the table panel.
    /// </summary>
    [Collection("UI")]
    public class MainFrameEditingTests
    {
        private static Iti6Document Label()
        {
            // Rect1 shows 5, Rect2 shows 7, Sum is empty at y 110, and Linked at x 200 shows field
            // 1 of a three-row table. Clicks in the tests aim inside these regions, such as (20,
            // 120) for Sum.
            var doc = new Iti6Document { m_enumUnit = ItiUnit.Pixel };
            ItiDocument page = doc.TabDocument;
            page.BackgroundImage = LabelBuilder.Background(Color.White);
            page.m_listObjects.Add(LabelBuilder.Rect("Rect1", "5", new RectangleF(10, 10, 120, 40), 1));
            page.m_listObjects.Add(LabelBuilder.Rect("Rect2", "7", new RectangleF(10, 60, 120, 40), 2));
            page.m_listObjects.Add(LabelBuilder.Rect("Sum", "", new RectangleF(10, 110, 120, 40), 3));
            ItiRect linked = LabelBuilder.Rect("Linked", "", new RectangleF(200, 10, 120, 40), 4);
            linked.TableFieldIndex = 1;
            page.m_listObjects.Add(linked);
            page.m_itiTable.m_sheet = LabelBuilder.Table(new[] { "alpha" }, new[] { "beta" }, new[] { "gamma" });
            return doc;
        }

        private static ItiRect Rect(MainFrame frame, string strName)
        {
            // Looks in the window's document, so the result reflects changes made through the UI;
            // First throws if no object has the name.
            return frame.Document.m_listObjects.OfType<ItiRect>().First(r => r.Name == strName);
        }

        [Fact]
        public void EditingInPlaceAndBoldingASelectedWordKeepsTheRun()
        {
            MainFrame frame = WindowHelper.Open(Label());
            try
            {
                // A double click at (20, 20) falls inside Rect1 and opens the editor on it.
                frame.workspace_MouseDoubleClick(frame.Workspace, new MouseEventArgs(MouseButtons.Left, 2, 20, 20, 0));
                ItiEditBox editor = frame.TextEditor;
                Assert.Equal(EDITOR_STATE.EDITING, editor.State);
                // Typing at the caret, after the existing 5, gives "5 apples". Characters 2 to 7
                // are then selected, so bold applies to apples only.
                editor.SelectedText = " apples";
                editor.Select(2, 6);
                WindowHelper.Find<CheckBox>(frame, "checkBoxFontBold").Checked = true;
                // Hiding the editor writes its text and runs back into Rect1, splitting the text
                // into a regular run and a bold run.
                editor.State = EDITOR_STATE.HIDE;

                ItiRect rect = Rect(frame, "Rect1");
                Assert.Equal("5 apples", rect.Text);
                Assert.Equal(new[] { "5 ", "apples" }, rect.m_listRuns.Select(run => run.m_strText));
                Assert.Equal(FontStyle.Regular, rect.m_listRuns[0].m_style);
                Assert.Equal(FontStyle.Bold, rect.m_listRuns[1].m_style);
                Assert.Equal(-1, rect.IsSameFontFormat()[3]);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        /// <summary>
        /// Builds a formula on the formula tab from the object list and the keypad, and settles it.
        /// </summary>
        private static void EnterFormula(MainFrame frame, string strFirst, string strKey, string strSecond)
        {
            // (20, 120) selects Sum. Object list items read "Name = value", so each operand is
            // found by its name followed by " =". Double-clicking an item inserts it, the key adds
            // the operator, and btnSettle stores the formula.
            WindowHelper.Click(frame, new PointF(20, 120));
            WindowHelper.Find<CheckBox>(frame, "chk_edit_formula").Checked = true;
            var list = WindowHelper.Find<ListBox>(frame, "lstRectObject");
            list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(item => item.StartsWith(strFirst + " ="));
            WindowHelper.Raise(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0));
            WindowHelper.Raise(WindowHelper.Find<Button>(frame, strKey), "OnClick", System.EventArgs.Empty);
            list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(item => item.StartsWith(strSecond + " ="));
            WindowHelper.Raise(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0));
            WindowHelper.Raise(WindowHelper.Find<Button>(frame, "btnSettle"), "OnClick", System.EventArgs.Empty);
        }

        [Fact]
        public void AFormulaSummingTwoObjectsShowsTheirSum()
        {
            MainFrame frame = WindowHelper.Open(Label());
            try
            {
                // Settling gives formula text with quoted object names, and 5 + 7 shows 12.
                EnterFormula(frame, "Rect1", "btnPlus", "Rect2");

                ItiRect sum = Rect(frame, "Sum");
                Assert.Equal("\"Rect1\"+\"Rect2\"", sum.FormulaText);
                Assert.Equal("12", sum.Text);

                // Changing an operand afterwards updates the sum at once, 10 + 7 = 17, without
                // settling again.
                Rect(frame, "Rect1").UserText = "10";
                Assert.Equal("17", sum.Text);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void ADivisionByZeroShowsNothing()
        {
            // Rect2 is set to 0 before the window opens, so the formula divides 5 by 0, and Sum is
            // expected to show an empty string.
            Iti6Document doc = Label();
            ((ItiRect)doc.TabDocument.m_listObjects[1]).UserText = "0";
            MainFrame frame = WindowHelper.Open(doc);
            try
            {
                EnterFormula(frame, "Rect1", "btnDivide", "Rect2");
                Assert.Equal("", Rect(frame, "Sum").Text);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        /// <summary>
        /// AddStringInEquation is private, so it is called by reflection on the rect sheet. An
        /// operator after an operator replaces it. A closing bracket is added only while a bracket
        /// is open and the formula does not end in an operator. An operator cannot start an empty
        /// formula.
        /// </summary>
        [Theory]
        [InlineData("12+", "*", "12*")]
        [InlineData("\"Rect1\"/", "-", "\"Rect1\"-")]
        [InlineData("(12", ")", "(12)")]
        [InlineData("12", ")", "12")]
        [InlineData("12+", ")", "12+")]
        [InlineData("", "+", "")]
        public void FormulaInputRulesReplaceAnOperatorAndCloseOnlyAnOpenBracket(string strFormula, string strInput, string strExpected)
        {
            MainFrame frame = WindowHelper.Open(Label());
            try
            {
                MethodInfo add = typeof(Seltelix.PropSheet.ItiPrpRect).GetMethod("AddStringInEquation", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.Equal(strExpected, add.Invoke(frame.RectSheet, new object[] { strFormula, strInput }));
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void ClickingADataRowShowsItsFieldInALinkedObject()
        {
            MainFrame frame = WindowHelper.Open(Label());
            try
            {
                FpSpread spread = frame.GetSpread();
                // Linked starts on data row 0, so it shows alpha.
                Assert.Equal("alpha", Rect(frame, "Linked").Text);
                frame.form_view_objects = new FormViewObjects();
                frame.form_view_objects.Show();
                frame.form_view_objects.Restore();
                // The test takes rows as 20 pixels high below a 20-pixel header, so y = 3 * 20 + 5
                // = 65 lies in data row 2, as the ActiveRowIndex assertion confirms.
                var pt = new Point(160, 3 * 20 + 5);
                // Both the mouse down and the click are raised, as a real click delivers both.
                WindowHelper.Raise(spread, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
                WindowHelper.Raise(spread, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
                Assert.Equal(2, spread.ActiveSheet.ActiveRowIndex);
                // Picking row 2 shows gamma in Linked and in the open object list, where Linked is
                // item 3 and subitem 2 holds its text.
                Assert.Equal("gamma", Rect(frame, "Linked").Text);
                Assert.Equal("gamma", frame.form_view_objects.List.Items[3].SubItems[2].Text);
                // Enter is still reported as handled by the spread after the row pick.
                Assert.True(spread.ProcessInputKey(Keys.Enter));
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void EnterInAnEditedDataCellStoresTheText()
        {
            MainFrame frame = WindowHelper.Open(Label());
            try
            {
                // An object is selected first. Cell (0, 1) is the first data field of row 0, which
                // is what Linked shows.
                WindowHelper.Click(frame, new PointF(20, 20));
                FpSpread spread = frame.GetSpread();
                spread.ActiveSheet.SetActiveCell(0, 1, true);
                Assert.True(spread.StartCellEditing());
                Assert.IsType<CustomCellEditControl>(spread.EditingControl);
                spread.EditingControl.Text = "omega";
                // Enter ends editing and stores omega in the sheet, and the change reaches Linked
                // and its entry in the formula tab's object list.
                Assert.True(spread.ProcessInputKey(Keys.Enter));

                Assert.False(spread.IsEditing);
                Assert.Equal("omega", spread.ActiveSheet.GetValue(0, 1));
                Assert.Equal("omega", Rect(frame, "Linked").Text);
                Assert.Contains("Linked = omega", WindowHelper.Find<ListBox>(frame, "lstRectObject").Items.Cast<string>());

            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void EnterInTheFormulaBoxTurnsTheMarksBackAndIsUndoneInOneStep()
        {
            MainFrame frame = WindowHelper.Open(Label());
            try
            {
                WindowHelper.Click(frame, new PointF(20, 120));
                WindowHelper.Find<CheckBox>(frame, "chk_edit_formula").Checked = true;
                var formula = WindowHelper.Find<TextBox>(frame, "txtFormula");
                // The typed text contains the editor's marks. After Enter, the stored formula text
                // is expected to hold the escaped sequences shown in the assertion instead.
                formula.Text = "'a^ý^b^þ^c'";
                WindowHelper.PressEnter(formula);
                Assert.Equal("'a\\\\b\\nc'", Rect(frame, "Sum").FormulaText);

                // One undo clears both the formula text and the formula, so setting them counts as
                // a single step.
                frame.menuEditUndo_Click(null, System.EventArgs.Empty);

                Assert.Equal("", Rect(frame, "Sum").FormulaText);
                Assert.Equal("", Rect(frame, "Sum").Formula);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void BackAfterAClosingBracketRemovesOnlyTheBracket()
        {
            MainFrame frame = WindowHelper.Open(Label());
            try
            {
                WindowHelper.Click(frame, new PointF(20, 120));
                WindowHelper.Find<CheckBox>(frame, "chk_edit_formula").Checked = true;
                // Back on a formula that ends in a closing bracket takes off just that bracket,
                // not the whole bracketed term.
                WindowHelper.Find<TextBox>(frame, "txtFormula").Text = "(1+3)";
                WindowHelper.Raise(WindowHelper.Find<Button>(frame, "btnBack"), "OnClick", System.EventArgs.Empty);

                Assert.Equal("(1+3", WindowHelper.Find<TextBox>(frame, "txtFormula").Text);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void ALinkedObjectsSheetListsTheFieldsOfATableWithNoColumnNamesAndAPickedFieldIsShown()
        {
            Iti6Document doc = Label();
            // The table has two data fields and no column names. Clicking Linked at (210, 20)
            // lists one entry per field, and the link box is checked because Linked has a field
            // index.
            doc.TabDocument.m_itiTable.m_sheet = LabelBuilder.Table(new[] { "alpha", "one" }, new[] { "beta", "two" });
            MainFrame frame = WindowHelper.Open(doc);
            try
            {
                WindowHelper.Click(frame, new PointF(210, 20));
                var field = WindowHelper.Find<ComboBox>(frame, "comboBoxField");
                Assert.Equal(2, field.Items.Count);
                Assert.Equal(CheckState.Checked, WindowHelper.Find<CheckBox>(frame, "checkBoxLinkTable").CheckState);

                // Picking entry 1, the second field, shows one, the value of row 0 in sheet column
                // 2.
                WindowHelper.Pick(field, 1);

                Assert.Equal("one", Rect(frame, "Linked").Text);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void AFontNameAndSizePickedFromTheirListsReachTheObject()
        {
            MainFrame frame = WindowHelper.Open(Label());
            try
            {
                WindowHelper.Click(frame, new PointF(20, 20));
                var name = WindowHelper.Find<ComboBox>(frame, "comboBoxFontName");
                // A font other than Rect1's current one is chosen, so the assertion passes only if
                // the pick took effect.
                string strFont = name.Items.Cast<string>().First(font => font != Rect(frame, "Rect1").fontName);
                WindowHelper.Pick(name, name.Items.IndexOf(strFont));
                var size = WindowHelper.Find<ComboBox>(frame, "comboBoxFontSize");
                WindowHelper.Pick(size, size.Items.IndexOf("36"));

                Assert.Equal(strFont, Rect(frame, "Rect1").fontName);
                Assert.Equal(36f, Rect(frame, "Rect1").fontSize);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void ClickingAnObjectWhileTheFormulaTabWaitsPutsItsNameInTheFormula()
        {
            MainFrame frame = WindowHelper.Open(Label());
            try
            {
                WindowHelper.Click(frame, new PointF(20, 120));
                WindowHelper.Find<CheckBox>(frame, "chk_edit_formula").Checked = true;
                // With formula editing on for Sum, clicking Rect2 at (20, 70) inserts its quoted
                // name instead of selecting it, and Sum stays the only selected object.
                WindowHelper.Click(frame, new PointF(20, 70));

                Assert.Equal("\"Rect2\"", WindowHelper.Find<TextBox>(frame, "txtFormula").Text);
                Assert.Equal(new ItiDrawObject[] { Rect(frame, "Sum") }, frame.View.SelctedObjectAll);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void DoubleClickingALabelTableEditsItsCellsUntilAClickOutside()
        {
            Iti6Document doc = Label();
            // The table spans (200, 150) to (350, 250) and its cell spans (210, 160) to (310,
            // 190). The double click at (340, 240) hits the table outside the cell and starts
            // forced editing.
            var table = new ItiLabelTable(1, 1, new RectangleF(200, 150, 150, 100));
            table.AddRect(LabelBuilder.Rect("Cell", "cell", new RectangleF(210, 160, 100, 30), 5));
            doc.TabDocument.m_listObjects.Add(table);
            MainFrame frame = WindowHelper.Open(doc);
            try
            {
                frame.workspace_MouseDoubleClick(frame.Workspace, new MouseEventArgs(MouseButtons.Left, 2, 340, 240, 0));
                Assert.NotNull(frame.ForcedEdit_LabelTable);
                Assert.Equal(ItiLabelTable.ItiLabelTableState.EDITING, frame.ForcedEdit_LabelTable._state);

                // While the table is being edited, a click in the cell selects the cell itself;
                // its name box is disabled and the formula object list is empty.
                WindowHelper.Click(frame, new PointF(220, 170));
                Assert.Equal("Cell", frame.View.SelctedObjectAll[0].Name);
                Assert.False(WindowHelper.Find<TextBox>(frame, "txt_name").Enabled);
                Assert.Empty(WindowHelper.Find<ListBox>(frame, "lstRectObject").Items);

                // A click at (390, 290) is outside the table, which ends the editing, and the cell
                // stays inside the table instead of joining the page's objects.
                WindowHelper.Click(frame, new PointF(390, 290));
                Assert.Null(frame.ForcedEdit_LabelTable);
                Assert.DoesNotContain(frame.Document.m_listObjects, obj => obj.Name == "Cell");
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void AFormulaTheSheetCannotComputeIsRefusedWithAMessage()
        {
            MainFrame frame = WindowHelper.Open(Label());
            try
            {
                WindowHelper.Click(frame, new PointF(20, 120));
                WindowHelper.Find<CheckBox>(frame, "chk_edit_formula").Checked = true;
                // A formula that ends in two operators cannot be computed.
                WindowHelper.Find<TextBox>(frame, "txtFormula").Text = "\"Rect1\"+*";
                // CloseDialogOf returns the dialog's text, so a non-null result means a message
                // was shown. The formula, its text and the text mode are left as they were.
                string strDialog = WindowHelper.CloseDialogOf(() =>
                    WindowHelper.Raise(WindowHelper.Find<Button>(frame, "btnSettle"), "OnClick", System.EventArgs.Empty));

                Assert.NotNull(strDialog);
                Assert.Equal("", Rect(frame, "Sum").Formula);
                Assert.Equal("", Rect(frame, "Sum").FormulaText);
                Assert.Equal(ItiRectTextMode.Text, Rect(frame, "Sum").TextMode);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void SizeAndFontNameFromTheSheetReachEnteredAndLinkedTextAndBoldKeepsEachRunsSize()
        {
            // Rect1 gets a second run of size 30 beside its run of size 20, so it is visible
            // whether each run keeps its size.
            Iti6Document doc = Label();
            ((ItiRect)doc.TabDocument.m_listObjects[0]).m_listRuns.Add(new ItiTextRun("x", 30, FontStyle.Regular, "", Color.Black));
            MainFrame frame = WindowHelper.Open(doc);
            try
            {
                WindowHelper.Click(frame, new PointF(20, 20));
                // Linked is added to the selection after Rect1, and ShowProperty refreshes the
                // sheet; the assertions below show that the changes reach both objects.
                frame.View.select_object(Rect(frame, "Linked"), true);
                frame.ShowProperty();
                WindowHelper.Find<CheckBox>(frame, "checkBoxFontBold").Checked = true;
                // Bold leaves the sizes 20 and 30 untouched.
                Assert.Equal(new[] { 20f, 30f }, Rect(frame, "Rect1").m_listRuns.Select(run => run.m_fSize));

                var size = WindowHelper.Find<ComboBox>(frame, "comboBoxFontSize");
                // A size and a font name, each typed and confirmed with Enter, then set every
                // drawn run of both objects, entered text and linked text alike, to 28, Serif and
                // bold.
                size.Text = "28";
                WindowHelper.PressEnter(size);
                var name = WindowHelper.Find<ComboBox>(frame, "comboBoxFontName");
                name.Text = "Serif";
                WindowHelper.PressEnter(name);

                foreach (ItiRect rect in new[] { Rect(frame, "Rect1"), Rect(frame, "Linked") })
                {
                    Assert.All(rect.DrawRuns(), run => Assert.Equal(28f, run.m_fSize));
                    Assert.All(rect.DrawRuns(), run => Assert.Equal("Serif", run.m_strFontName));
                    Assert.All(rect.DrawRuns(), run => Assert.Equal(FontStyle.Bold, run.m_style));
                }
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void AFreeNameTypedInTheNameBoxIsGivenToTheObjectAndListed()
        {
            MainFrame frame = WindowHelper.Open(Label());
            try
            {
                // The object list window is shown so the rename can be checked there too.
                frame.form_view_objects = new FormViewObjects();
                frame.form_view_objects.Show();
                WindowHelper.Click(frame, new PointF(20, 120));
                var name = WindowHelper.Find<TextBox>(frame, "txt_name");
                // Rect2 is already taken, so losing focus puts Sum's own name back. Total is free
                // and reaches the object, the list window and the formula tab's object list.
                WindowHelper.Raise(name, "OnGotFocus", System.EventArgs.Empty);
                name.Text = "Rect2";
                WindowHelper.Raise(name, "OnLostFocus", System.EventArgs.Empty);
                Assert.Equal("Sum", name.Text);

                name.Text = "Total";
                WindowHelper.Raise(name, "OnLostFocus", System.EventArgs.Empty);
                Assert.Equal("Total", frame.Document.m_listObjects[2].Name);
                Assert.Equal("Total", frame.form_view_objects.List.Items[2].Text);
                // Rect1 is selected so the formula tab's object list shows the renamed object as
                // an operand.
                WindowHelper.Click(frame, new PointF(20, 20));
                Assert.Contains(WindowHelper.Find<ListBox>(frame, "lstRectObject").Items.Cast<string>(), item => item.StartsWith("Total ="));
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void TheThousandsSeparatorShowsAtOnceOnAFormula()
        {
            Iti6Document doc = Label();
            ((ItiRect)doc.TabDocument.m_listObjects[0]).UserText = "1234";
            MainFrame frame = WindowHelper.Open(doc);
            try
            {
                // 1234 + 7 = 1241 shows without separators until chk1000 is checked, and then at
                // once as 1,241.
                EnterFormula(frame, "Rect1", "btnPlus", "Rect2");
                Assert.Equal("1241", Rect(frame, "Sum").Text);
                WindowHelper.Find<CheckBox>(frame, "chk1000").Checked = true;
                Assert.Equal("1,241", Rect(frame, "Sum").Text);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void AFontNameChosenWhileEditingKeepsTheSelectionsSizesAndColour()
        {
            Iti6Document doc = Label();
            ((ItiRect)doc.TabDocument.m_listObjects[0]).fontColor = Color.Red;
            MainFrame frame = WindowHelper.Open(doc);
            try
            {
                frame.workspace_MouseDoubleClick(frame.Workspace, new MouseEventArgs(MouseButtons.Left, 2, 20, 20, 0));
                ItiEditBox editor = frame.TextEditor;
                // Typing 67 after the 5 gives 567. Size 30 is set on 67 only, which gives runs of
                // size 20 and 30.
                editor.SelectedText = "67";
                editor.Select(1, 2);
                editor.SetSelectionFontSize(30);
                // With all text selected, a font name confirmed by Enter changes the name of every
                // run but keeps their sizes and Rect1's red.
                editor.SelectAll();
                var name = WindowHelper.Find<ComboBox>(frame, "comboBoxFontName");
                name.Text = "Serif";
                WindowHelper.PressEnter(name);
                editor.State = EDITOR_STATE.HIDE;

                Assert.Equal(new[] { 20f, 30f }, Rect(frame, "Rect1").m_listRuns.Select(run => run.m_fSize));
                // The run's font name is compared with the name GDI+ resolves for Serif, because
                // the Font constructor falls back to another family when that name is not
                // installed.
                Assert.All(Rect(frame, "Rect1").m_listRuns, run => Assert.Equal(new Font("Serif", 10).Name, run.m_strFontName));
                Assert.Equal(Color.Red.ToArgb(), Rect(frame, "Rect1").m_listRuns[0].m_color.ToArgb());
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }
        [Fact]
        public void HidingTheEditorFromTheSheetsCommitsTheTextAndTheNextDoubleClickEditsAgain()
        {
            MainFrame frame = WindowHelper.Open(Label());
            try
            {
                // The same double click at (20, 20) is reused to reopen the editor on Rect1.
                var doubleClick = new MouseEventArgs(MouseButtons.Left, 2, 20, 20, 0);
                frame.workspace_MouseDoubleClick(frame.Workspace, doubleClick);
                frame.TextEditor.SelectedText = "0";
                // Enter in the X box of the size sheet hides the editor and commits its text: 5
                // followed by the typed 0.
                WindowHelper.PressEnter(WindowHelper.Find<TextBox>(frame, "numericX"));
                Assert.Equal(EDITOR_STATE.HIDE, frame.TextEditor.State);
                Assert.Equal("50", Rect(frame, "Rect1").Text);

                frame.workspace_MouseDoubleClick(frame.Workspace, doubleClick);
                frame.TextEditor.SelectedText = "00";
                // Checking chk1000 during editing commits the typed text, giving 5000, and sets
                // m_bUseComma on Rect1.
                WindowHelper.Find<CheckBox>(frame, "chk1000").Checked = true;
                Assert.Equal("5000", Rect(frame, "Rect1").Text);
                Assert.True(Rect(frame, "Rect1").m_bUseComma);

                // After these commits from the sheets, a third double click still opens an enabled
                // editor.
                frame.workspace_MouseDoubleClick(frame.Workspace, doubleClick);
                Assert.Equal(EDITOR_STATE.EDITING, frame.TextEditor.State);
                Assert.True(frame.TextEditor.Enabled);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }

        [Fact]
        public void MovingALabelTableInTheSizeSheetMovesItsCells()
        {
            Iti6Document doc = Label();
            var table = new ItiLabelTable(1, 2, new RectangleF(200, 150, 200, 100));
            table.AddRect(LabelBuilder.Rect("Cell", "cell", new RectangleF(310, 160, 80, 30), 5));
            doc.TabDocument.m_listObjects.Add(table);
            MainFrame frame = WindowHelper.Open(doc);
            try
            {
                // (250, 240) lies inside the table, which starts at (200, 150) and is 200 by 100,
                // but outside its cell, so the table itself is selected.
                WindowHelper.Click(frame, new PointF(250, 240));
                var x = WindowHelper.Find<TextBox>(frame, "numericX");
                // Moving the table from x 200 to 100 shifts the cell by the same -100, from 310 to
                // 210, and the cell keeps column index 1.
                x.Text = "100";
                WindowHelper.PressEnter(x);

                ItiLabelTable moved = frame.Document.m_listObjects.OfType<ItiLabelTable>().First();
                Assert.Equal(new RectangleF(210, 160, 80, 30), moved.m_listRects[0].Region);
                Assert.Equal(1, moved.CellOf(moved.m_listRects[0]));
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }
        [Fact]
        public void TextFormulasShowAnEmptyResultAndTurnTheQuoteMarksBack()
        {
            Iti6Document doc = Label();
            ItiRect empty = LabelBuilder.Rect("Empty", "", new RectangleF(200, 60, 120, 40), 5);
            // The formulas are set before the window opens. The assertions show that Empty's
            // result is an empty string and that Echo's is Quote's text with its quote marks kept.
            empty.Formula = "n3&n3";
            ItiRect quote = LabelBuilder.Rect("Quote", "say \"hi\"", new RectangleF(200, 110, 120, 40), 6);
            ItiRect echo = LabelBuilder.Rect("Echo", "", new RectangleF(200, 160, 120, 40), 7);
            echo.Formula = "n6&n3";
            doc.TabDocument.m_listObjects.AddRange(new[] { empty, quote, echo });
            MainFrame frame = WindowHelper.Open(doc);
            try
            {
                Assert.Equal("", Rect(frame, "Empty").Text);
                Assert.Equal("say \"hi\"", Rect(frame, "Echo").Text);
            }
            finally
            {
                WindowHelper.Close(frame);
            }
        }
    }
}

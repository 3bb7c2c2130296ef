/*
 * Main editing window. On load it deserializes the file named by ItiApp.FileName, or starts an
 * empty document, then makes one tab per page and shows the first page. Showing a page rebuilds
 * the formula sheet, the data-table grid and the property panels from that page. Later actions
 * share m_view for painting, hit tests and selection, Document for the current page, and
 * m_sheetForFormula for formulas. Clicks select objects, double clicks start inline or label-table
 * editing, grid clicks push a data row into linked objects, and undo/redo reselects objects by ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Seltelix.MainClasses;
using Seltelix.Objects;
using Seltelix.PropSheet;
using Seltelix.PropSheet.Commons;

namespace Seltelix
{
    /// <summary>
    /// メインウインドウ: ページのタブ、作業領域、表パネル、プロパティパネル
    /// </summary>
    public class MainFrame : Form
    {
        #region Member Variables
        /// <summary>
        /// 元に戻す・やり直しで動く数
        /// </summary>
        public int m_nUndoRedoCounter;

        /// <summary>
        /// 開いているラベルファイル
        /// </summary>
        public Iti6Document _iti6document;

        /// <summary>
        /// ページのタブ
        /// </summary>
        public TabControl tabControl = new TabControl();

        /// <summary>
        /// オブジェクト一覧のウインドウ
        /// </summary>
        public FormViewObjects form_view_objects;

        public bool m_bItiRectIsRotatingByAngleNumeric;
        /// <summary>
        /// These flags are set while the property or table panel has focus, and ProcessCmdKey then
        /// leaves Ctrl+Z and Ctrl+Y to that panel. The table flag follows the grid's Enter and
        /// Leave events.
        /// </summary>
        public bool bIsPropertyPanelFocused;
        public bool bIsTablePanelFocused;

        private readonly MenuStrip m_menu = new MenuStrip();
        private readonly ToolStripMenuItem menuEditUndo = new ToolStripMenuItem("元に戻す(&U)");
        private readonly ToolStripMenuItem menuEditRedo = new ToolStripMenuItem("やり直し(&R)");
        /// <summary>
        /// Scrolling host for the workspace; ShowPage sets the workspace to the page size.
        /// </summary>
        private readonly Panel m_panelScroll = new Panel();
        private readonly WorkspacePanel m_workspace = new WorkspacePanel();
        private readonly Panel m_panelProperty = new Panel();
        private readonly FpSpread m_spread = new FpSpread();
        /// <summary>
        /// Inline text editor placed inside the workspace. Page switches, workspace clicks and
        /// undo/redo all hide it first if it is editing.
        /// </summary>
        private readonly ItiEditBox m_textEditor = new ItiEditBox();
        /// <summary>
        /// Both property sheets stay null until OnLoad, and ShowProperty and RefreshProperty do
        /// nothing until then.
        /// </summary>
        private ItiPrpRect m_prpRect;
        private ItiFixSubTab m_fixSubTab;
        /// <summary>
        /// Starts without a document; ShowPage gives it the current page.
        /// </summary>
        private ItiObjectView m_view = new ItiObjectView(null);
        /// <summary>
        /// Recreated for each page by BuildFormulaSheet. FormulaRefresh addresses a rect's formula
        /// at row Index - 1 of column ItiRect.FORMULA_COLUMN.
        /// </summary>
        private SheetView m_sheetForFormula;
        /// <summary>
        /// The current page's own data sheet shown in the grid, or null when the page has none.
        /// </summary>
        private SheetView m_sheetTable;
        /// <summary>
        /// Backing field for ForcedEdit_LabelTable. Change it only through that property, so the
        /// table's cell objects are added to and removed from the page in pairs.
        /// </summary>
        private ItiLabelTable m_forcedEditLabelTable;
        /// <summary>
        /// True while OpenDocument rebuilds the tabs, so tab selection events raised by Clear and
        /// Add do not show a page from a half-built tab set.
        /// </summary>
        private bool m_bLoadingPage;
        #endregion

        public MainFrame()
        {
            Text = Application.ProductName;
            ClientSize = new Size(1100, 760);
            KeyPreview = true;

            var menuFile = new ToolStripMenuItem("ファイル(&F)");
            menuFile.DropDownItems.Add(new ToolStripMenuItem("終了(&X)", null, (s, e) => Close()));
            var menuEdit = new ToolStripMenuItem("編集(&E)");
            // ProcessCmdKey skips these menu shortcuts while the property or table panel has
            // focus.
            menuEditUndo.ShortcutKeys = Keys.Control | Keys.Z;
            menuEditRedo.ShortcutKeys = Keys.Control | Keys.Y;
            menuEditUndo.Click += menuEditUndo_Click;
            menuEditRedo.Click += menuEditRedo_Click;
            menuEdit.DropDownItems.Add(menuEditUndo);
            menuEdit.DropDownItems.Add(menuEditRedo);
            var menuView = new ToolStripMenuItem("表示(&V)");
            menuView.DropDownItems.Add(new ToolStripMenuItem("オブジェクト一覧(&O)", null, menuViewObjects_Click));
            m_menu.Items.AddRange(new ToolStripItem[] { menuFile, menuEdit, menuView });

            m_panelProperty.Dock = DockStyle.Right;
            m_panelProperty.Width = 320;

            tabControl.Dock = DockStyle.Top;
            tabControl.Height = 24;
            tabControl.SelectedIndexChanged += tabControl_SelectedIndexChanged;

            m_spread.Dock = DockStyle.Bottom;
            m_spread.Height = 170;
            m_spread.MouseClick += spread_MouseClick;
            // Enter and Tab in the grid are bound to the custom actions; CustomCellEditControl
            // also treats both keys as input keys rather than focus moves.
            m_spread.SetInputAction(Keys.Enter, new ItiSpreadCellAction());
            m_spread.SetInputAction(Keys.Tab, new ItiSpreadCellEditingStopAction());
            m_spread.Enter += (s, e) => bIsTablePanelFocused = true;
            m_spread.Leave += (s, e) => bIsTablePanelFocused = false;

            m_panelScroll.Dock = DockStyle.Fill;
            m_panelScroll.AutoScroll = true;
            m_panelScroll.BackColor = SystemColors.AppWorkspace;
            m_workspace.BackColor = Color.White;
            m_workspace.Paint += workspace_Paint;
            m_workspace.MouseDown += workspace_MouseDown;
            m_workspace.MouseDoubleClick += workspace_MouseDoubleClick;
            // The text editor is a child of the workspace, so it scrolls with the page.
            m_workspace.Controls.Add(m_textEditor);
            m_panelScroll.Controls.Add(m_workspace);
            // Clicks on the grey margin are forwarded as workspace clicks at (-1, -1), a point
            // above and to the left of the page, instead of passing the scroll panel's own
            // coordinates.
            m_panelScroll.MouseDown += (s, e) => workspace_MouseDown(s, new MouseEventArgs(e.Button, e.Clicks, -1, -1, e.Delta));

            // Docking is laid out from the last-added control backward. The menu takes the top
            // edge first, then the property panel takes the right, the tabs the top, and the grid
            // the bottom; the scroll panel fills what is left.
            Controls.Add(m_panelScroll);
            Controls.Add(m_spread);
            Controls.Add(tabControl);
            Controls.Add(m_panelProperty);
            Controls.Add(m_menu);
            MainMenuStrip = m_menu;
        }

        #region Properties
        /// <summary>
        /// 数式シート (開いているページのもの)
        /// </summary>
        public SheetView SheetForFormula
        {
            get { return m_sheetForFormula; }
        }

        /// <summary>
        /// 選択されたタブのページ
        /// </summary>
        public ItiDocument Document
        {
            get { return _iti6document == null ? null : _iti6document.TabDocument; }
        }

        /// <summary>
        /// 編集中のラベル表 (null は編集していない)。設定するとそのセルをページに出して編集する。
        /// </summary>
        public ItiLabelTable ForcedEdit_LabelTable
        {
            get { return m_forcedEditLabelTable; }
            set
            {
                // Reassigning the same table returns here, so its cell objects are not added to
                // the page a second time. A different table first ends the old edit, so only one
                // table's cells are on the page at a time.
                if (m_forcedEditLabelTable == value)
                {
                    return;
                }
                if (m_forcedEditLabelTable != null)
                {
                    EndLabelTableEdit(m_forcedEditLabelTable);
                }
                m_forcedEditLabelTable = value;
                if (value != null)
                {
                    BeginLabelTableEdit(value);
                }
                m_workspace.Invalidate();
            }
        }

        public ItiEditBox TextEditor
        {
            get { return m_textEditor; }
        }

        public Control Workspace
        {
            get { return m_workspace; }
        }

        public ItiObjectView View
        {
            get { return m_view; }
        }

        /// <summary>
        /// 文字のプロパティシート
        /// </summary>
        internal ItiPrpRect RectSheet
        {
            get { return m_prpRect; }
        }
        #endregion

        #region Open
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_fixSubTab = new ItiFixSubTab();
            m_prpRect = new ItiPrpRect();
            TabControl fix = m_fixSubTab.PropertyContainer;
            fix.Dock = DockStyle.Top;
            fix.Height = 215;
            TabControl rect = m_prpRect.PropertyContainer;
            rect.Dock = DockStyle.Fill;
            // The text sheet's container is added before the size-and-position container, so the
            // latter docks to the top first and the text sheet fills the rest. Both stay hidden
            // until something is selected.
            m_panelProperty.Controls.Add(rect);
            m_panelProperty.Controls.Add(fix);
            fix.Visible = rect.Visible = false;

            Iti6Document doc = null;
            // With no file name, the window opens a new empty document.
            if (ItiApp.FileName != "")
            {
                try
                {
                    using (var stream = new FileStream(ItiApp.FileName, FileMode.Open, FileAccess.Read))
                    {
                        // ItiDocumentBinder maps the stored type names to types while the document
                        // is deserialized.
                        doc = (Iti6Document)new BinaryFormatter { Binder = new ItiDocumentBinder() }.Deserialize(stream);
                    }
                    // The opened path is kept on the document, and UpdateToolStrip builds the
                    // window title from it.
                    doc.m_strFileName = ItiApp.FileName;
                }
                catch (Exception ex)
                {
                    // On failure the error is logged and shown, doc stays null, and the window
                    // falls back to a new document below.
                    ItiApp.WriteLogFile(ex.ToString());
                    MessageBox.Show(Properties.Resources.FileOpenError0 + "\n" + ex.Message, Application.ProductName);
                }
            }
            OpenDocument(doc ?? new Iti6Document());
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The splash closes once the main window is on screen.
            LogoDlg.CloseSplash();
        }

        /// <summary>
        /// ラベルファイルを開く: ページごとにタブを作り、最初のページを表示する
        /// </summary>
        public void OpenDocument(Iti6Document doc)
        {
            _iti6document = doc;
            m_bLoadingPage = true;
            tabControl.TabPages.Clear();
            for (int i = 0; i < doc.DocumentCount; i++)
            {
                // Tabs are numbered from 1 (ページ1, ページ2, ...), while pages are indexed from 0.
                tabControl.TabPages.Add("ページ" + (i + 1));
            }
            m_bLoadingPage = false;
            // ShowPage is called directly because setting SelectedIndex to a value it already
            // holds raises no SelectedIndexChanged event.
            tabControl.SelectedIndex = 0;
            ShowPage(0);
            // Cleared after the page is built, so a freshly opened file starts without the
            // modified mark.
            doc.IsModified = false;
            UpdateToolStrip();
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when there are no tabs.
            if (!m_bLoadingPage && tabControl.SelectedIndex >= 0)
            {
                ShowPage(tabControl.SelectedIndex);
            }
        }

        /// <summary>
        /// ページを表示する: 数式シートと表パネルをそのページから作る
        /// </summary>
        private void ShowPage(int nPage)
        {
            if (m_textEditor.State == EDITOR_STATE.EDITING)
            {
                m_textEditor.State = EDITOR_STATE.HIDE;
            }
            // Label-table editing ends before CurrentPage changes, because EndLabelTableEdit
            // removes cell objects from whatever page Document returns at that moment.
            ForcedEdit_LabelTable = null;
            _iti6document.CurrentPage = nPage;
            ItiDocument doc = Document;
            m_view.Document = doc;
            // Without a background image, the workspace takes the paper size scaled by 96/100 with
            // integer division; for example, 827 x 1169 becomes 793 x 1122.
            Size size = doc.BackgroundImage != null
                ? doc.BackgroundImage.Size
                : new Size(doc.m_PaperSize.Width * 96 / 100, doc.m_PaperSize.Height * 96 / 100);
            m_workspace.Size = size;
            BuildFormulaSheet();
            LoadTablePanel();
            ShowProperty();
            m_workspace.Invalidate();
        }

        /// <summary>
        /// 開いているページの矩形を数式シートに置き直す
        /// </summary>
        private void BuildFormulaSheet()
        {
            // Unhooks the old sheet so it no longer feeds ItiApp.SheetFormula_CellChanged.
            if (m_sheetForFormula != null)
            {
                m_sheetForFormula.CellChanged -= ItiApp.SheetFormula_CellChanged;
            }
            m_sheetForFormula = new SheetView { RowCount = 2001, ColumnCount = 501 };
            m_sheetForFormula.CellChanged += ItiApp.SheetFormula_CellChanged;

            ItiDocument doc = Document;
            List<ItiRect> rects = doc.AllObjects().OfType<ItiRect>().ToList();
            // Rects without a positive m_nIndex get new numbers after the highest one. For
            // example, indexes 3, 0 and 5 give nNext = 6, so the 0 becomes 6; with no rects, nNext
            // starts at 1.
            int nNext = rects.Count == 0 ? 1 : rects.Max(r => r.m_nIndex) + 1;
            foreach (ItiDrawObject obj in doc.AllObjects())
            {
                // Back-references are reset for every object, so objects that were loaded or put
                // back by undo refer to the page now shown.
                obj.m_pDocument = doc;
            }
            foreach (ItiRect rect in rects)
            {
                rect.SetEmptyedDefaultFont();
                if (rect.m_nIndex < 1)
                {
                    rect.m_nIndex = nNext++;
                }
                // Passes m_nIndex through the Index setter; FormulaRefresh later uses only rects
                // whose Index is 1 or more.
                rect.Index = rect.m_nIndex;
            }
            foreach (ItiRectSet set in doc.AllObjects().OfType<ItiRectSet>())
            {
                set.AssignCellLabel();
                // Assigning BeginRow its own value runs its setter again after the cell labels are
                // assigned.
                set.BeginRow = set.BeginRow;
            }
            foreach (ItiRect rect in rects)
            {
                // Rects are refreshed only after every rect and rect set has been set up, and then
                // all formulas are recalculated.
                rect.Refresh();
            }
            FormulaRefresh();
        }

        /// <summary>
        /// 表パネルにページのデータ表を出す。データのセルは CustomCellType で編集する。
        /// </summary>
        private void LoadTablePanel()
        {
            if (m_sheetTable != null)
            {
                m_sheetTable.CellChanged -= sheetTable_CellChanged;
            }
            // Ends any open cell edit before the old sheet is removed from the grid.
            m_spread.StopCellEditing();
            m_spread.Sheets.Clear();
            m_sheetTable = Document.m_itiTable.m_sheet;
            if (m_sheetTable == null)
            {
                return;
            }
            // One CustomCellType instance is shared by every data cell. Column 0 is skipped and
            // keeps its own cell type.
            var cellType = new CustomCellType(m_spread);
            for (int r = 0; r < m_sheetTable.RowCount; r++)
            {
                for (int c = 1; c < m_sheetTable.ColumnCount; c++)
                {
                    m_sheetTable.Cells[r, c].CellType = cellType;
                }
            }
            // The grid shows the page's own sheet, so cell edits change
            // Document.m_itiTable.m_sheet directly.
            m_spread.Sheets.Add(m_sheetTable);
            m_sheetTable.CellChanged += sheetTable_CellChanged;
        }
        #endregion

        #region Table panel
        /// <summary>
        /// 表パネルの表 (ページにデータ表がなければ null)
        /// </summary>
        public FpSpread GetSpread()
        {
            return m_spread.Sheets.Count > 0 ? m_spread : null;
        }

        private void spread_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_spread.ActiveSheet != null)
            {
                // ActiveRowIndex can be -1, which ShowTableRow ignores.
                ShowTableRow(m_spread.ActiveSheet.ActiveRowIndex);
            }
        }

        /// <summary>
        /// フィールドにリンクした矩形と表オブジェクトにデータ行を表示する
        /// </summary>
        private void ShowTableRow(int nRow)
        {
            if (nRow < 0)
            {
                return;
            }
            // Groups are opened one level deep, so members of a top-level group are updated but
            // groups nested inside them are not.
            foreach (ItiDrawObject obj in Document.m_listObjects.SelectMany(o => o is ItiGroup ? (o as ItiGroup).m_listGroupObject : new List<ItiDrawObject> { o }))
            {
                // A TableFieldIndex of 1 or more marks a rect linked to a table field. Rect sets
                // instead get the row as their BeginRow.
                if (obj is ItiRect && (obj as ItiRect).TableFieldIndex >= 1)
                {
                    (obj as ItiRect).TableRowIndex = nRow;
                }
                else if (obj is ItiRectSet)
                {
                    (obj as ItiRectSet).BeginRow = nRow;
                }
            }
            FormulaRefresh();
            RefreshProperty();
            m_workspace.Invalidate();
        }

        private void sheetTable_CellChanged(object sender, SheetViewEventArgs e)
        {
            // Any data cell edit refreshes every linked rect and marks the file as modified.
            foreach (ItiRect rect in Document.AllObjects().OfType<ItiRect>().Where(r => r.TableFieldIndex >= 1))
            {
                rect.Refresh();
            }
            _iti6document.IsModified = true;
            UpdateToolStrip();
            RefreshProperty();
            m_workspace.Invalidate();
        }
        #endregion

        #region Workspace
        private void workspace_Paint(object sender, PaintEventArgs e)
        {
            m_view.Paint(sender, e.Graphics, false, true, PointF.Empty, PointF.Empty);
        }

        /// <summary>
        /// クリック: 選択 (Shift で追加、何もない所で解除)。数式タブが選択を待っていれば、
        /// オブジェクトの名前を数式に入れる。
        /// </summary>
        internal void workspace_MouseDown(object sender, MouseEventArgs e)
        {
            // Focus moves to the workspace, which WorkspacePanel makes selectable.
            m_workspace.Focus();
            if (m_textEditor.State == EDITOR_STATE.EDITING)
            {
                m_textEditor.State = EDITOR_STATE.HIDE;
            }
            ItiDrawObject obj = m_view.ObjectAt(e.Location);
            // While the formula tab waits for an object pick, the click only records the object's
            // index and name, ends pick mode and reloads the text sheet; the selection does not
            // change.
            if (obj != null && Document.IsSelectObjectModeForFormulaEdit && m_prpRect.PropertyContainer.Visible)
            {
                Document.SelectedObjectIdx = obj.Index.ToString();
                Document.SelectedObjectName = obj.Name;
                Document.IsSelectObjectModeForFormulaEdit = false;
                m_prpRect.RestoreProperties();
                return;
            }
            // A click on anything except the edited label table or one of its cell rects ends the
            // table edit. The hit test runs again because ending the edit removes the cell rects
            // from the page.
            if (m_forcedEditLabelTable != null && !(obj is ItiRect && (obj as ItiRect).m_itiLabelTable == m_forcedEditLabelTable) && obj != m_forcedEditLabelTable)
            {
                ForcedEdit_LabelTable = null;
                obj = m_view.ObjectAt(e.Location);
            }
            if (obj == null)
            {
                m_view.ClearSelection();
            }
            else
            {
                // Shift adds the object to the current selection; without Shift, the object
                // replaces the selection.
                m_view.select_object(obj, (ModifierKeys & Keys.Shift) == Keys.Shift);
            }
            ShowProperty();
            m_workspace.Invalidate();
        }

        /// <summary>
        /// ダブルクリック: 矩形はその場で編集、ラベル表はセルを編集する
        /// </summary>
        internal void workspace_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ItiDrawObject obj = m_view.ObjectAt(e.Location);
            if (obj is ItiLabelTable)
            {
                ForcedEdit_LabelTable = obj as ItiLabelTable;
                ShowProperty();
            }
            else if (obj is ItiRect && (obj as ItiRect).TextMode == ItiRectTextMode.Text && !obj.SetLockRegion)
            {
                m_view.select_object(obj, false);
                ShowProperty();
                // The undo snapshot is taken before editing starts, so undo returns to the text as
                // it was before the edit.
                ItiUndoRedoAction.Add(Document);
                m_textEditor.BeginEdit(obj as ItiRect);
                m_prpRect.UpdateControls();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // プロパティパネルや表パネルの入力中は、元に戻す・やり直しのキーをその入力欄に任せる
            if ((keyData == (Keys.Control | Keys.Z) || keyData == (Keys.Control | Keys.Y)) && (bIsPropertyPanelFocused || bIsTablePanelFocused))
            {
                return false;
            }
            // Escape first ends inline text editing, and only then label-table editing, ending
            // just one of them per press. Other keys go on to the base handling.
            if (keyData == Keys.Escape)
            {
                if (m_textEditor.State == EDITOR_STATE.EDITING)
                {
                    m_textEditor.State = EDITOR_STATE.HIDE;
                    RefreshProperty();
                    m_workspace.Invalidate();
                    return true;
                }
                if (m_forcedEditLabelTable != null)
                {
                    ForcedEdit_LabelTable = null;
                    ShowProperty();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// ラベル表の編集を始める: セルのオブジェクトをページに出す
        /// </summary>
        private void BeginLabelTableEdit(ItiLabelTable table)
        {
            // All four cell lists are copied into the New* lists, and the rect list is added to
            // the page objects so those rects can be clicked and drawn.
            table._state = ItiLabelTable.ItiLabelTableState.EDITING;
            table.NewCellRects.Clear();
            table.NewCellRects.AddRange(table.m_listRects);
            table.NewCellChecks.Clear();
            table.NewCellChecks.AddRange(table.m_listChecks);
            table.NewCellImages.Clear();
            table.NewCellImages.AddRange(table.m_listImages);
            table.NewCellShapes.Clear();
            table.NewCellShapes.AddRange(table.m_listShapes);
            Document.m_listObjects.AddRange(table.NewCellRects);
            m_view.ClearSelection();
        }

        /// <summary>
        /// ラベル表の編集を終える: 出したセルのオブジェクトをページから戻す
        /// </summary>
        private void EndLabelTableEdit(ItiLabelTable table)
        {
            // Removal uses NewCellRects, the list BeginLabelTableEdit filled, so it takes back
            // exactly the rects that were added.
            foreach (ItiRect rect in table.NewCellRects)
            {
                Document.m_listObjects.Remove(rect);
            }
            table.NewCellRects.Clear();
            table.NewCellChecks.Clear();
            table.NewCellImages.Clear();
            table.NewCellShapes.Clear();
            table._state = ItiLabelTable.ItiLabelTableState.NONE;
            m_view.ClearSelection();
        }
        #endregion

        #region Properties panel
        /// <summary>
        /// 選択に合わせてプロパティパネルを出す: サイズと位置のシート、矩形なら文字のシート
        /// </summary>
        public void ShowProperty()
        {
            if (m_fixSubTab == null)
            {
                return;
            }
            List<ItiDrawObject> selected = m_view.SelctedObjectAll;
            // The size-and-position sheet shows for any selection, and the text sheet only when at
            // least one selected object is an ItiRect.
            m_fixSubTab.PropertyContainer.Visible = selected.Count > 0;
            m_prpRect.PropertyContainer.Visible = selected.Any(obj => obj is ItiRect);
            RefreshProperty();
        }

        /// <summary>
        /// 表示しているシートとオブジェクト一覧を読み込み直す
        /// </summary>
        public void RefreshProperty()
        {
            if (m_fixSubTab == null)
            {
                return;
            }
            // The object list is refilled only if its window has a handle, that is, after it has
            // been shown.
            if (form_view_objects != null && form_view_objects.IsHandleCreated)
            {
                form_view_objects.Restore();
            }
            if (m_fixSubTab.PropertyContainer.Visible)
            {
                m_fixSubTab.RestoreProperties();
            }
            if (m_prpRect.PropertyContainer.Visible)
            {
                m_prpRect.RestoreProperties();
            }
        }

        /// <summary>
        /// 題名 (ファイル名と変更の印) と元に戻す・やり直しのメニューを更新する
        /// </summary>
        public void UpdateToolStrip()
        {
            string strTitle = Application.ProductName;
            if (_iti6document != null && _iti6document.m_strFileName != "")
            {
                // For example, a modified file named report1 gives "report1* - " followed by the
                // product name; an unsaved new document with changes shows "*" before the product
                // name.
                strTitle = Path.GetFileName(_iti6document.m_strFileName) + (_iti6document.IsModified ? "*" : "") + " - " + strTitle;
            }
            else if (_iti6document != null && _iti6document.IsModified)
            {
                strTitle = "*" + strTitle;
            }
            Text = strTitle;
            // The menu items follow what ItiUndoRedoAction reports can be undone or redone.
            menuEditUndo.Enabled = ItiUndoRedoAction.CanUndo();
            menuEditRedo.Enabled = ItiUndoRedoAction.CanRedo();
        }

        /// <summary>
        /// ページの数式をすべて計算し直して表示する
        /// </summary>
        public void FormulaRefresh()
        {
            if (m_sheetForFormula == null)
            {
                return;
            }
            // Each rect with a formula and an Index of 1 or more is recalculated by passing the
            // sheet's change handler a one-cell change at row Index - 1 of the formula column; for
            // example, Index 4 gives row 3.
            foreach (ItiRect rect in Document.AllObjects().OfType<ItiRect>().Where(r => r.Formula != "" && r.Index >= 1).ToList())
            {
                ItiApp.SheetFormula_CellChanged(m_sheetForFormula, new SheetViewEventArgs(m_sheetForFormula, rect.Index - 1, ItiRect.FORMULA_COLUMN, 1, 1));
            }
            m_workspace.Invalidate();
        }

        /// <summary>
        /// オブジェクト一覧と数式タブの一覧を更新する
        /// </summary>
        public void RefreshObjectRectList()
        {
            if (form_view_objects != null && form_view_objects.IsHandleCreated)
            {
                form_view_objects.Restore();
            }
            // The reload is skipped while the text sheet is itself loading, so a refresh raised
            // during that load does not restart it.
            if (m_prpRect != null && m_prpRect.PropertyContainer.Visible && !m_prpRect.IsLoading)
            {
                m_prpRect.RestoreProperties();
            }
        }

        private void menuViewObjects_Click(object sender, EventArgs e)
        {
            // The window is recreated after it has been closed and disposed. Owner keeps it above
            // the main window and closes it together with the main window.
            if (form_view_objects == null || form_view_objects.IsDisposed)
            {
                form_view_objects = new FormViewObjects();
                form_view_objects.Owner = this;
            }
            form_view_objects.Show();
            form_view_objects.Restore();
        }
        #endregion

        #region Undo / Redo
        /// <summary>
        /// 元に戻す
        /// </summary>
        public void menuEditUndo_Click(object sender, EventArgs e)
        {
            ApplyHistory(true);
        }

        /// <summary>
        /// やり直し
        /// </summary>
        public void menuEditRedo_Click(object sender, EventArgs e)
        {
            ApplyHistory(false);
        }

        private void ApplyHistory(bool bUndo)
        {
            if (m_textEditor.State == EDITOR_STATE.EDITING)
            {
                m_textEditor.State = EDITOR_STATE.HIDE;
            }
            // Selection is remembered by ID before the history step, because the selected
            // instances may not be the ones on the page afterwards; objects with matching IDs are
            // reselected.
            List<int> selectedIDs = m_view.SelctedObjectAll.Select(obj => obj.ID).ToList();
            ItiDocument doc = Document;
            bool bDone = bUndo ? ItiUndoRedoAction.Undo(ref doc) : ItiUndoRedoAction.Redo(ref doc);
            // With nothing to undo or redo, only the menu state is refreshed.
            if (!bDone)
            {
                UpdateToolStrip();
                return;
            }
            m_view.ClearSelection();
            foreach (ItiDrawObject obj in Document.m_listObjects.Where(o => selectedIDs.Contains(o.ID)))
            {
                m_view.select_object(obj, true);
            }
            // The formula sheet is rebuilt from the restored objects, and the file is marked
            // modified whichever way the history moved.
            BuildFormulaSheet();
            _iti6document.IsModified = true;
            ShowProperty();
            UpdateToolStrip();
            m_workspace.Invalidate();
        }
        #endregion

        /// <summary>
        /// ちらつかずに描く作業領域
        /// </summary>
        private class WorkspacePanel : Panel
        {
            public WorkspacePanel()
            {
                // Double buffering and redraw on resize keep painting from flickering. The
                // Selectable style lets workspace_MouseDown give the panel focus, which a plain
                // Panel cannot take.
                DoubleBuffered = true;
                ResizeRedraw = true;
                SetStyle(ControlStyles.Selectable, true);
            }
        }
    }
}

/*
 * Keeps an undo/redo history of drawing documents as binary snapshot files in ItiApp.WorkPath,
 * named "Undo" or "Redo", then ItiApp.AppKey, "_" and a stack index. nUndoCount and nRedoCount act
 * as stack tops: files 0 to count-1 of each kind are the live entries, and the highest index is
 * popped first. Add snapshots the current objects onto the undo stack and discards every redo
 * file. Undo and Redo pop a snapshot, push the current state onto the opposite stack, re-point the
 * loaded objects at MainFrame.Document and replace the caller's object list. Each step also shifts
 * MainFrame.m_nUndoRedoCounter, down for Add and Redo and up for Undo and UndoForce.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Seltelix.Objects;

namespace Seltelix.MainClasses
{
    class ItiUndoRedoAction
    {
        /// <summary>
        /// Shared by every caller. Each count is both the number of live snapshot files of its kind
        /// and the index the next pushed file will get.
        /// </summary>
        static int nUndoCount = 0;
        static int nRedoCount = 0;

        // Properties
        public static int UndoCount { get => nUndoCount; set => nUndoCount = value; }
        /// <summary>
        /// Both setters change the counts without creating or deleting any file, so setting a count
        /// larger than the files on disk makes a later pop fail to open its file.
        /// </summary>
        public static int RedoCount { get => nRedoCount; set => nRedoCount = value; }

        // Methods
        static public bool CanUndo()
        {
            // Only zero counts as empty here. A negative count reports true, while Undo and Redo
            // treat any value of zero or less as empty and reset it to 0.
            if (nUndoCount == 0)
                return false;
            return true;
        }

        static public bool CanRedo()
        {
            if (nRedoCount == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Deletes every snapshot file the two counts cover, then empties both stacks. A failed
        /// delete is logged and skipped, and both counts are still zeroed afterwards.
        /// </summary>
        static public void ClearHistory()
        {
            for (int i = 0; i < UndoCount; i++)
            {
                // Rebuilds the same name Add and Undo use for undo index i, so the count must
                // match the files that were written.
                string path = ItiApp.WorkPath + "Undo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(i);
                try
                {
                    File.Delete(path);
                }
                catch (Exception ex)
                {
                    ItiApp.WriteLogFile(ex.ToString());
                }
            }
            for (int i = 0; i < RedoCount; i++)
            {
                string path = ItiApp.WorkPath + "Redo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(i);
                try
                {
                    File.Delete(path);
                }
                catch (Exception ex)
                {
                    ItiApp.WriteLogFile(ex.ToString());
                }
            }
            // The counts are reset even if some deletes failed, so any file left behind is no
            // longer part of the history.
            nUndoCount = 0;
            nRedoCount = 0;
        }

        /// <summary>
        /// Pushes a snapshot of nListCount objects from doctosave's list, starting at nListStart,
        /// onto the undo stack. The defaults, 0 and int.MaxValue, take the whole list. Any
        /// exception is logged and swallowed, and in that case nothing is counted.
        /// </summary>
        static public void Add(ItiDocument doctosave, int nListStart = 0, int nListCount = int.MaxValue)
        {
            try
            {
                ItiDocument doc = new ItiDocument();
                // The snapshot keeps the source document's ID so that Undo can find, through
                // GetIndexOfDocument, which open document it belongs to.
                doc.ID = doctosave.ID;

                // Only the lower bound of the start and the upper bound of the count are clamped.
                // For a list of 5, the defaults give count 5 and the range 0 to 4. Start 2 with
                // the default count gives start 2 and count 5, so GetRange throws, the catch logs
                // it, and no snapshot is written.
                if (nListStart < 0)
                    nListStart = 0;
                if (nListCount > doctosave.m_listObjects.Count)
                    nListCount = doctosave.m_listObjects.Count;

                List<ItiDrawObject> listTemp = doctosave.m_listObjects.GetRange(nListStart, nListCount);
                foreach (ItiDrawObject obj in listTemp)
                {
                    // The flags are set on the source object, not on the copy, before Clone reads
                    // them, and they stay set on the source after the loop.
                    obj.m_pCloneDocument = doc;
                    obj.m_bPreserveID = true;
                    ItiDrawObject newobj = obj.Clone() as ItiDrawObject;
                    // The name is copied explicitly after Clone, so the copy carries the same Name
                    // as its source.
                    newobj.Name = obj.Name;
                    doc.m_listObjects.Add(newobj);
                }
                // Points each copy at the snapshot document rather than the live one before
                // serialization, which happens in a separate pass after all copies exist.
                foreach (ItiDrawObject obj in doc.m_listObjects)
                {
                    obj.m_pDocument = doc;
                }

                // The new file takes index nUndoCount, the free slot above the current top. With 3
                // entries (files _0 to _2) it writes _3, and the count then becomes 4.
                string path = ItiApp.WorkPath + "Undo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(nUndoCount);
                using (FileStream fs = File.Open(path, FileMode.Create, FileAccess.Write))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, doc);
                    // The count is only raised after Serialize returns, so a failed write leaves
                    // the undo stack unchanged.
                    fs.Close();

                    nUndoCount++;
                    // A new action makes the redo history unreachable, so every redo file is
                    // deleted and the redo count reset, as in ClearHistory.
                    for (int i = 0; i < RedoCount; i++)
                    {
                        path = ItiApp.WorkPath + "Redo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(i);
                        try
                        {
                            File.Delete(path);
                        }
                        catch (Exception ex)
                        {
                            ItiApp.WriteLogFile(ex.ToString());
                        }
                    }
                    nRedoCount = 0;
                    // Add and Redo lower this MainFrame counter by one, while Undo and UndoForce
                    // raise it by one.
                    ItiApp.MainFrame.m_nUndoRedoCounter--;
                }
            }
            catch(Exception ex)
            {
                ItiApp.WriteLogFile(ex.ToString());
            }
        }

        /// <summary>
        /// Pops the newest undo snapshot into itidoc and pushes itidoc's current state onto the
        /// redo stack. It returns false only when the undo stack is empty. Every other path returns
        /// true, even when no document is changed.
        /// </summary>
        static public bool Undo(ref ItiDocument itidoc)
        {
            if (nUndoCount <= 0)
            {
                nUndoCount = 0;
                return false;
            }

            // The count is lowered before the file is opened. A missing or unreadable file throws
            // out of this method with the count already lowered and no redo entry written.
            nUndoCount--;

            string path = ItiApp.WorkPath + "Undo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(nUndoCount);
            // Keeps the undo file's name, because path is reused below for the redo file, and this
            // file is deleted only after the redo snapshot is written.
            string path2 = path;
            FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read);
            BinaryFormatter bf = new BinaryFormatter();
            ItiDocument doctoload = bf.Deserialize(fs) as ItiDocument;
            fs.Close();

            int nDocIndex = ItiApp.MainFrame._iti6document.GetIndexOfDocument(doctoload);
            // The snapshot's document ID matches no open document. The undo count is set to 0
            // without deleting any files, which abandons the whole undo history, and itidoc is
            // left untouched.
            if (nDocIndex < 0)
            {
                nUndoCount = 0;
                doctoload.m_listObjects.Clear();
                doctoload.m_listObjects = null;
                return true;
            }
            // The snapshot belongs to another tab. The count is raised again so that the popped
            // file is the top entry once more. After the tab is switched, the work is handed to
            // menuEditUndo_Click and this call changes nothing itself.
            if (ItiApp.MainFrame.tabControl.SelectedIndex != nDocIndex)
            {
                ItiApp.MainFrame.tabControl.SelectedIndex = nDocIndex;
                nUndoCount++;
                ItiApp.MainFrame.menuEditUndo_Click(null, new EventArgs());
                return true;
            }

            // Builds the redo snapshot the same way Add does: same document ID, clones that keep
            // the source names, and each clone pointed at the snapshot document.
            ItiDocument doctosave = new ItiDocument();
            doctosave.ID = itidoc.ID;

            List<ItiDrawObject> listTemp = itidoc.m_listObjects.GetRange(0, itidoc.m_listObjects.Count);
            foreach (ItiDrawObject obj in listTemp)
            {
                obj.m_pCloneDocument = doctosave;
                obj.m_bPreserveID = true;
                ItiDrawObject newobj = obj.Clone() as ItiDrawObject;
                newobj.Name = obj.Name;
                doctosave.m_listObjects.Add(newobj);
            }
            foreach (ItiDrawObject obj in doctosave.m_listObjects)
            {
                obj.m_pDocument = doctosave;
            }

            // Writes the redo file at index nRedoCount. With an empty redo stack it writes _0 and
            // the count becomes 1.
            path = ItiApp.WorkPath + "Redo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(nRedoCount);
            fs = File.Open(path, FileMode.Create, FileAccess.Write);
            bf = new BinaryFormatter();
            bf.Serialize(fs, doctosave);
            fs.Close();

            nRedoCount++;
            try
            {
                // The undo file is deleted only after the redo file is safely written. A failed
                // delete is logged, and the stale file is overwritten by the next Add at that
                // index.
                File.Delete(path2);
            }
            catch (Exception ex)
            {
                ItiApp.WriteLogFile(ex.ToString());
            }
            ItiApp.MainFrame.m_nUndoRedoCounter++;

            // Deserialized objects still point at the snapshot document, so each object, and the
            // sub-objects kept by table links, label tables and groups, is re-pointed at the live
            // MainFrame.Document.
            foreach (ItiDrawObject obj in doctoload.m_listObjects)
            {
                obj.m_pDocument = ItiApp.MainFrame.Document;
                if (obj is ItiTableLink)
                {
                    // A table link's rectangles are set separately because they sit in its own
                    // m_listLinkRect and not only in the document's list.
                    foreach (ItiRect rect in (obj as ItiTableLink).m_listLinkRect)
                    {
                        rect.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    continue;
                }
                else if (obj is ItiLabelTable)
                {
                    ItiLabelTable table = obj as ItiLabelTable;
                    foreach (ItiRect rect in table.m_listRects)
                    {
                        rect.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    foreach (ItiCheck check in table.m_listChecks)
                    {
                        check.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    foreach (ItiImage image in table.m_listImages)
                    {
                        image.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    foreach (ItiShape shape in table.m_listShapes)
                    {
                        shape.m_pDocument = ItiApp.MainFrame.Document;
                    }

                    // A label table being edited has its six sub-object lists rebuilt from the
                    // loaded top-level list. Each entry is replaced by the first top-level object
                    // of the same type and ID. Entries without a match are dropped, and the order
                    // of the survivors is kept.
                    if (table._state == ItiLabelTable.ItiLabelTableState.EDITING)
                    {
                        // Copies the list first, because the loop refills table.NewCellRects while
                        // it reads the copy, and the original cannot be enumerated while it
                        // changes.
                        List<ItiRect> listRect = new List<ItiRect>();
                        listRect.AddRange(table.NewCellRects);
                        table.NewCellRects.Clear();
                        foreach (ItiRect i in listRect)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiRect && j.ID == i.ID)
                                {
                                    table.NewCellRects.Add(j as ItiRect);
                                    break;
                                }
                            }
                        }

                        // Same ID-based remapping for the table's own rectangles. After this,
                        // m_listRects holds the same instances as the document's list, so later
                        // edits reach both.
                        listRect = new List<ItiRect>();
                        listRect.AddRange(table.m_listRects);
                        table.m_listRects.Clear();
                        foreach (ItiRect i in listRect)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiRect && j.ID == i.ID)
                                {
                                    table.m_listRects.Add(j as ItiRect);
                                    break;
                                }
                            }
                        }

                        // Remaps the new-cell shapes, matching only top-level objects that are
                        // ItiShape and have the same ID.
                        List<ItiShape> listShape = new List<ItiShape>();
                        listShape.AddRange(table.NewCellShapes);
                        table.NewCellShapes.Clear();
                        foreach (ItiShape i in listShape)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiShape && j.ID == i.ID)
                                {
                                    table.NewCellShapes.Add(j as ItiShape);
                                    break;
                                }
                            }
                        }

                        // Remaps the table's own shapes, in the same way as its rectangles.
                        listShape = new List<ItiShape>();
                        listShape.AddRange(table.m_listShapes);
                        table.m_listShapes.Clear();
                        foreach (ItiShape i in listShape)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiShape && j.ID == i.ID)
                                {
                                    table.m_listShapes.Add(j as ItiShape);
                                    break;
                                }
                            }
                        }

                        // Remaps the new-cell checks. Checks without a top-level counterpart are
                        // dropped from the list.
                        List<ItiCheck> listCheck = new List<ItiCheck>();
                        listCheck.AddRange(table.NewCellChecks);
                        table.NewCellChecks.Clear();
                        foreach (ItiCheck i in listCheck)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiCheck && j.ID == i.ID)
                                {
                                    table.NewCellChecks.Add(j as ItiCheck);
                                    break;
                                }
                            }
                        }

                        // Remaps the table's own checks by type and ID.
                        listCheck = new List<ItiCheck>();
                        listCheck.AddRange(table.m_listChecks);
                        table.m_listChecks.Clear();
                        foreach (ItiCheck i in listCheck)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiCheck && j.ID == i.ID)
                                {
                                    table.m_listChecks.Add(j as ItiCheck);
                                    break;
                                }
                            }
                        }

                        // Remaps the new-cell images by type and ID.
                        List<ItiImage> listImage = new List<ItiImage>();
                        listImage.AddRange(table.NewCellImages);
                        table.NewCellImages.Clear();
                        foreach (ItiImage i in listImage)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiImage && j.ID == i.ID)
                                {
                                    table.NewCellImages.Add(j as ItiImage);
                                    break;
                                }
                            }
                        }

                        // Remaps the table's own images. This is the last of the six lists, so
                        // every list now refers to objects held in doctoload.m_listObjects.
                        listImage = new List<ItiImage>();
                        listImage.AddRange(table.m_listImages);
                        table.m_listImages.Clear();
                        foreach (ItiImage i in listImage)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiImage && j.ID == i.ID)
                                {
                                    table.m_listImages.Add(j as ItiImage);
                                    break;
                                }
                            }
                        }

                        // The edited table is handed to MainFrame after its lists are remapped, so
                        // it gets the restored instances. If several loaded tables are in editing
                        // state, the last one processed is the one kept.
                        ItiApp.MainFrame.ForcedEdit_LabelTable = table;
                    }
                }
                else if (obj is ItiGroup)
                {
                    // Only one level of group members is re-pointed. For a nested label table,
                    // only its rectangles are set, not its checks, images or shapes, and no list
                    // is remapped.
                    foreach (ItiDrawObject inner in (obj as ItiGroup).m_listGroupObject)
                    {
                        inner.m_pDocument = ItiApp.MainFrame.Document;
                        if (inner is ItiTableLink)
                        {
                            ItiTableLink innerlink = inner as ItiTableLink;
                            foreach (ItiRect rect in innerlink.m_listLinkRect)
                            {
                                rect.m_pDocument = ItiApp.MainFrame.Document;
                            }
                            continue;
                        }
                        else if (inner is ItiLabelTable)
                        {
                            ItiLabelTable innertable = inner as ItiLabelTable;
                            foreach (ItiRect rect in innertable.m_listRects)
                            {
                                rect.m_pDocument = ItiApp.MainFrame.Document;
                            }
                        }
                    }
                }
            }
            // Replaces the contents of the caller's list in place rather than assigning a new
            // list, so other holders of that list see the restored objects. itidoc itself is never
            // reassigned despite being passed by ref.
            itidoc.m_listObjects.Clear();
            itidoc.m_listObjects.AddRange(doctoload.m_listObjects);
            // The snapshot document's list is emptied and set to null so it no longer holds the
            // objects that now belong to itidoc.
            doctoload.m_listObjects.Clear();
            doctoload.m_listObjects = null;
            return true;
        }
     
        /// <summary>
        /// Restores the newest undo snapshot like Undo does, but does not save the current state,
        /// so nothing is added to the redo stack and what is replaced cannot be redone. The lookup,
        /// tab handling and rebinding match Undo.
        /// </summary>
        static public bool UndoForce(ref ItiDocument itidoc)
        {
            if (nUndoCount <= 0)
            {
                nUndoCount = 0;
                return false;
            }

            // As in Undo, the count is lowered before the file is read, so an open or deserialize
            // failure propagates with the count already lowered.
            nUndoCount--;

            string path = ItiApp.WorkPath + "Undo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(nUndoCount);
            string path2 = path;
            FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read);
            BinaryFormatter bf = new BinaryFormatter();
            ItiDocument doctoload = bf.Deserialize(fs) as ItiDocument;
            fs.Close();

            // An unknown document ID sets the undo count to 0 and returns true, leaving itidoc
            // unchanged and the files on disk.
            int nDocIndex = ItiApp.MainFrame._iti6document.GetIndexOfDocument(doctoload);
            if (nDocIndex < 0)
            {
                nUndoCount = 0;
                doctoload.m_listObjects.Clear();
                doctoload.m_listObjects = null;
                return true;
            }
            // A different tab is selected and the count restored, and then menuEditUndo_Click is
            // called, not UndoForce. Whatever that handler does decides how the entry is applied.
            if (ItiApp.MainFrame.tabControl.SelectedIndex != nDocIndex)
            {
                ItiApp.MainFrame.tabControl.SelectedIndex = nDocIndex;
                nUndoCount++;
                ItiApp.MainFrame.menuEditUndo_Click(null, new EventArgs());
                return true;
            }

            // With no redo snapshot to write first, the undo file is deleted right after a
            // successful load.
            try
            {
                File.Delete(path2);
            }
            catch (Exception ex)
            {
                ItiApp.WriteLogFile(ex.ToString());
            }
            // The counter is raised by one, as in Undo, although no redo entry was created.
            ItiApp.MainFrame.m_nUndoRedoCounter++;

            // Re-points the loaded objects and their tracked sub-objects at MainFrame.Document,
            // following the same rules as Undo.
            foreach (ItiDrawObject obj in doctoload.m_listObjects)
            {
                obj.m_pDocument = ItiApp.MainFrame.Document;
                if (obj is ItiTableLink)
                {
                    foreach (ItiRect rect in (obj as ItiTableLink).m_listLinkRect)
                    {
                        rect.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    continue;
                }
                else if (obj is ItiLabelTable)
                {
                    ItiLabelTable table = obj as ItiLabelTable;
                    foreach (ItiRect rect in table.m_listRects)
                    {
                        rect.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    foreach (ItiCheck check in table.m_listChecks)
                    {
                        check.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    foreach (ItiImage image in table.m_listImages)
                    {
                        image.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    foreach (ItiShape shape in table.m_listShapes)
                    {
                        shape.m_pDocument = ItiApp.MainFrame.Document;
                    }

                    // An editing label table has each of its six lists remapped to the top-level
                    // objects with the same type and ID, dropping entries with no match, exactly
                    // as in Undo.
                    if (table._state == ItiLabelTable.ItiLabelTableState.EDITING)
                    {
                        List<ItiRect> listRect = new List<ItiRect>();
                        listRect.AddRange(table.NewCellRects);
                        table.NewCellRects.Clear();
                        foreach (ItiRect i in listRect)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiRect && j.ID == i.ID)
                                {
                                    table.NewCellRects.Add(j as ItiRect);
                                    break;
                                }
                            }
                        }

                        listRect = new List<ItiRect>();
                        listRect.AddRange(table.m_listRects);
                        table.m_listRects.Clear();
                        foreach (ItiRect i in listRect)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiRect && j.ID == i.ID)
                                {
                                    table.m_listRects.Add(j as ItiRect);
                                    break;
                                }
                            }
                        }

                        List<ItiShape> listShape = new List<ItiShape>();
                        listShape.AddRange(table.NewCellShapes);
                        table.NewCellShapes.Clear();
                        foreach (ItiShape i in listShape)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiShape && j.ID == i.ID)
                                {
                                    table.NewCellShapes.Add(j as ItiShape);
                                    break;
                                }
                            }
                        }

                        listShape = new List<ItiShape>();
                        listShape.AddRange(table.m_listShapes);
                        table.m_listShapes.Clear();
                        foreach (ItiShape i in listShape)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiShape && j.ID == i.ID)
                                {
                                    table.m_listShapes.Add(j as ItiShape);
                                    break;
                                }
                            }
                        }

                        List<ItiCheck> listCheck = new List<ItiCheck>();
                        listCheck.AddRange(table.NewCellChecks);
                        table.NewCellChecks.Clear();
                        foreach (ItiCheck i in listCheck)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiCheck && j.ID == i.ID)
                                {
                                    table.NewCellChecks.Add(j as ItiCheck);
                                    break;
                                }
                            }
                        }

                        listCheck = new List<ItiCheck>();
                        listCheck.AddRange(table.m_listChecks);
                        table.m_listChecks.Clear();
                        foreach (ItiCheck i in listCheck)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiCheck && j.ID == i.ID)
                                {
                                    table.m_listChecks.Add(j as ItiCheck);
                                    break;
                                }
                            }
                        }

                        List<ItiImage> listImage = new List<ItiImage>();
                        listImage.AddRange(table.NewCellImages);
                        table.NewCellImages.Clear();
                        foreach (ItiImage i in listImage)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiImage && j.ID == i.ID)
                                {
                                    table.NewCellImages.Add(j as ItiImage);
                                    break;
                                }
                            }
                        }

                        listImage = new List<ItiImage>();
                        listImage.AddRange(table.m_listImages);
                        table.m_listImages.Clear();
                        foreach (ItiImage i in listImage)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiImage && j.ID == i.ID)
                                {
                                    table.m_listImages.Add(j as ItiImage);
                                    break;
                                }
                            }
                        }

                        // Only label tables in editing state are handed to MainFrame. The last one
                        // processed wins.
                        ItiApp.MainFrame.ForcedEdit_LabelTable = table;
                    }
                }
                else if (obj is ItiGroup)
                {
                    // Group members are re-pointed only one level deep, with only the rectangles
                    // of nested label tables set.
                    foreach (ItiDrawObject inner in (obj as ItiGroup).m_listGroupObject)
                    {
                        inner.m_pDocument = ItiApp.MainFrame.Document;
                        if (inner is ItiTableLink)
                        {
                            ItiTableLink innerlink = inner as ItiTableLink;
                            foreach (ItiRect rect in innerlink.m_listLinkRect)
                            {
                                rect.m_pDocument = ItiApp.MainFrame.Document;
                            }
                            continue;
                        }
                        else if (inner is ItiLabelTable)
                        {
                            ItiLabelTable innertable = inner as ItiLabelTable;
                            foreach (ItiRect rect in innertable.m_listRects)
                            {
                                rect.m_pDocument = ItiApp.MainFrame.Document;
                            }
                        }
                    }
                }
            }
            // Swaps the restored objects into the caller's existing list and detaches them from
            // the snapshot document.
            itidoc.m_listObjects.Clear();
            itidoc.m_listObjects.AddRange(doctoload.m_listObjects);
            doctoload.m_listObjects.Clear();
            doctoload.m_listObjects = null;
            return true;
        }
        
        /// <summary>
        /// Mirror of Undo: pops the newest redo snapshot into itidoc and pushes the current state
        /// back onto the undo stack. Unlike Add, it keeps the remaining redo files. It returns
        /// false only when the redo stack is empty.
        /// </summary>
        static public bool Redo(ref ItiDocument itidoc)
        {
            if (nRedoCount <= 0)
            {
                nRedoCount = 0;
                return false;
            }

            // With 2 redo entries (files _0 and _1), the count becomes 1 and file _1 is read. A
            // read failure propagates with the count already lowered.
            nRedoCount--;

            string path = ItiApp.WorkPath + "Redo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(nRedoCount);
            string path2 = path;
            FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read);
            BinaryFormatter bf = new BinaryFormatter();
            ItiDocument doctoload = bf.Deserialize(fs) as ItiDocument;
            fs.Close();

            // An unknown document ID sets the redo count to 0, leaving its files on disk and
            // itidoc untouched.
            int nDocIndex = ItiApp.MainFrame._iti6document.GetIndexOfDocument(doctoload);
            if (nDocIndex < 0)
            {
                nRedoCount = 0;
                doctoload.m_listObjects.Clear();
                doctoload.m_listObjects = null;
                return true;
            }
            // The snapshot belongs to another tab. The count is restored so the same file stays on
            // top, the tab is switched, and the work is handed to menuEditRedo_Click.
            if (ItiApp.MainFrame.tabControl.SelectedIndex != nDocIndex)
            {
                ItiApp.MainFrame.tabControl.SelectedIndex = nDocIndex;
                nRedoCount++;
                ItiApp.MainFrame.menuEditRedo_Click(null, new EventArgs());
                return true;
            }

            // The current state is cloned into a fresh document with the same ID, so a later Undo
            // can return to it.
            ItiDocument doctosave = new ItiDocument();
            doctosave.ID = itidoc.ID;

            List<ItiDrawObject> listTemp = itidoc.m_listObjects.GetRange(0, itidoc.m_listObjects.Count);
            foreach (ItiDrawObject obj in listTemp)
            {
                obj.m_pCloneDocument = doctosave;
                obj.m_bPreserveID = true;
                ItiDrawObject newobj = obj.Clone() as ItiDrawObject;
                newobj.Name = obj.Name;
                doctosave.m_listObjects.Add(newobj);
            }
            foreach (ItiDrawObject obj in doctosave.m_listObjects)
            {
                obj.m_pDocument = doctosave;
            }

            // Pushes at index nUndoCount. Unlike Add, the redo files are not cleared, so a chain
            // of redo steps stays available.
            path = ItiApp.WorkPath + "Undo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(nUndoCount);
            fs = File.Open(path, FileMode.Create, FileAccess.Write);
            bf = new BinaryFormatter();
            bf.Serialize(fs, doctosave);
            fs.Close();

            nUndoCount++;
            try
            {
                // Deleted only after the undo snapshot has been written. A failed delete is only
                // logged.
                File.Delete(path2);
            }
            catch (Exception ex)
            {
                ItiApp.WriteLogFile(ex.ToString());
            }
            // Lowers the MainFrame counter by one, the same direction as Add.
            ItiApp.MainFrame.m_nUndoRedoCounter = ItiApp.MainFrame.m_nUndoRedoCounter - 1;

            // Rebinds the loaded objects to MainFrame.Document, using the same rules as Undo.
            foreach (ItiDrawObject obj in doctoload.m_listObjects)
            {
                obj.m_pDocument = ItiApp.MainFrame.Document;
                if (obj is ItiTableLink)
                {
                    foreach (ItiRect rect in (obj as ItiTableLink).m_listLinkRect)
                    {
                        rect.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    continue;
                }
                else if (obj is ItiLabelTable)
                {
                    ItiLabelTable table = obj as ItiLabelTable;
                    foreach (ItiRect rect in table.m_listRects)
                    {
                        rect.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    foreach (ItiCheck check in table.m_listChecks)
                    {
                        check.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    foreach (ItiImage image in table.m_listImages)
                    {
                        image.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    foreach (ItiShape shape in table.m_listShapes)
                    {
                        shape.m_pDocument = ItiApp.MainFrame.Document;
                    }

                    // Remaps the six lists of an editing label table to the top-level instances
                    // with the same type and ID, dropping any entry without a match.
                    if (table._state == ItiLabelTable.ItiLabelTableState.EDITING)
                    {
                        List<ItiRect> listRect = new List<ItiRect>();
                        listRect.AddRange(table.NewCellRects);
                        table.NewCellRects.Clear();
                        foreach (ItiRect i in listRect)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiRect && j.ID == i.ID)
                                {
                                    table.NewCellRects.Add(j as ItiRect);
                                    break;
                                }
                            }
                        }

                        listRect = new List<ItiRect>();
                        listRect.AddRange(table.m_listRects);
                        table.m_listRects.Clear();
                        foreach (ItiRect i in listRect)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiRect && j.ID == i.ID)
                                {
                                    table.m_listRects.Add(j as ItiRect);
                                    break;
                                }
                            }
                        }

                        List<ItiShape> listShape = new List<ItiShape>();
                        listShape.AddRange(table.NewCellShapes);
                        table.NewCellShapes.Clear();
                        foreach (ItiShape i in listShape)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiShape && j.ID == i.ID)
                                {
                                    table.NewCellShapes.Add(j as ItiShape);
                                    break;
                                }
                            }
                        }

                        listShape = new List<ItiShape>();
                        listShape.AddRange(table.m_listShapes);
                        table.m_listShapes.Clear();
                        foreach (ItiShape i in listShape)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiShape && j.ID == i.ID)
                                {
                                    table.m_listShapes.Add(j as ItiShape);
                                    break;
                                }
                            }
                        }

                        List<ItiCheck> listCheck = new List<ItiCheck>();
                        listCheck.AddRange(table.NewCellChecks);
                        table.NewCellChecks.Clear();
                        foreach (ItiCheck i in listCheck)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiCheck && j.ID == i.ID)
                                {
                                    table.NewCellChecks.Add(j as ItiCheck);
                                    break;
                                }
                            }
                        }

                        listCheck = new List<ItiCheck>();
                        listCheck.AddRange(table.m_listChecks);
                        table.m_listChecks.Clear();
                        foreach (ItiCheck i in listCheck)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiCheck && j.ID == i.ID)
                                {
                                    table.m_listChecks.Add(j as ItiCheck);
                                    break;
                                }
                            }
                        }

                        List<ItiImage> listImage = new List<ItiImage>();
                        listImage.AddRange(table.NewCellImages);
                        table.NewCellImages.Clear();
                        foreach (ItiImage i in listImage)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiImage && j.ID == i.ID)
                                {
                                    table.NewCellImages.Add(j as ItiImage);
                                    break;
                                }
                            }
                        }

                        listImage = new List<ItiImage>();
                        listImage.AddRange(table.m_listImages);
                        table.m_listImages.Clear();
                        foreach (ItiImage i in listImage)
                        {
                            foreach (ItiDrawObject j in doctoload.m_listObjects)
                            {
                                if (j is ItiImage && j.ID == i.ID)
                                {
                                    table.m_listImages.Add(j as ItiImage);
                                    break;
                                }
                            }
                        }

                        // The last editing label table processed is handed to MainFrame.
                        ItiApp.MainFrame.ForcedEdit_LabelTable = table;
                    }
                }
                else if (obj is ItiGroup)
                {
                    // Only direct group members are re-pointed, plus the link rectangles of nested
                    // table links and the rectangles of nested label tables.
                    foreach (ItiDrawObject inner in (obj as ItiGroup).m_listGroupObject)
                    {
                        inner.m_pDocument = ItiApp.MainFrame.Document;
                        if (inner is ItiTableLink)
                        {
                            ItiTableLink innerlink = inner as ItiTableLink;
                            foreach (ItiRect rect in innerlink.m_listLinkRect)
                            {
                                rect.m_pDocument = ItiApp.MainFrame.Document;
                            }
                            continue;
                        }
                        else if (inner is ItiLabelTable)
                        {
                            ItiLabelTable innertable = inner as ItiLabelTable;
                            foreach (ItiRect rect in innertable.m_listRects)
                            {
                                rect.m_pDocument = ItiApp.MainFrame.Document;
                            }
                        }
                    }
                }
            }
            // Unlike Undo, each loaded table link is refreshed after the caller's list has been
            // emptied and before the restored objects are added to it.
            itidoc.m_listObjects.Clear();
            foreach (ItiDrawObject obj in doctoload.m_listObjects)
            {
                if (obj is ItiTableLink)
                {
                    (obj as ItiTableLink).Refresh();
                }
            }
            // The restored objects move into the caller's existing list, and the snapshot
            // document's list is emptied and set to null.
            itidoc.m_listObjects.AddRange(doctoload.m_listObjects);
            doctoload.m_listObjects.Clear();
            doctoload.m_listObjects = null;
            return true;
        }
    }
}

using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Seltelix.MainClasses;
using Seltelix.Objects;

namespace Seltelix.Tests
{
    /// <summary>
    /// Opens a label in the main window as the program does, and drives its controls.
    /// </summary>
    internal static class WindowHelper
    {
        public static MainFrame Open(Iti6Document doc)
        {
            LabelBuilder.UseTempWorkPath();
            ItiUndoRedoAction.ClearHistory();
            string strPath = Path.Combine(LabelBuilder.TempDir(), "label.tp6");
            LabelBuilder.Save(doc, strPath);
            ItiApp.FileName = strPath;
            var frame = new MainFrame();
            frame.Show();
            Application.DoEvents();
            ItiApp.FileName = "";
            return frame;
        }

        public static void Close(MainFrame frame)
        {
            frame.Close();
            frame.Dispose();
            Application.DoEvents();
        }

        public static T Find<T>(Control parent, string strName) where T : Control
        {
            return (T)parent.Controls.Find(strName, true)[0];
        }

        public static void Click(MainFrame frame, PointF pt)
        {
            frame.workspace_MouseDown(frame.Workspace, new MouseEventArgs(MouseButtons.Left, 1, (int)pt.X, (int)pt.Y, 0));
            Application.DoEvents();
        }

        /// <summary>
        /// Raises a protected event method of a control (OnKeyDown, OnClick, ...).
        /// </summary>
        public static void Raise(Control control, string strMethod, EventArgs e)
        {
            MethodInfo method = null;
            for (Type type = control.GetType(); method == null && type != null; type = type.BaseType)
            {
                method = type.GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null);
            }
            method.Invoke(control, new object[] { e });
            Application.DoEvents();
        }

        /// <summary>
        /// Picks an item of a list as a click does under Mono: the index changes, then the pick
        /// is committed.
        /// </summary>
        public static void Pick(ComboBox combo, int nIndex)
        {
            combo.SelectedIndex = nIndex;
            Raise(combo, "OnSelectionChangeCommitted", EventArgs.Empty);
        }

        public static void PressEnter(Control control)
        {
            Raise(control, "OnKeyDown", new KeyEventArgs(Keys.Return));
        }

        /// <summary>
        /// Runs the action and closes the dialog (a message box) it shows; returns its caption, or
        /// null when none showed.
        /// </summary>
        public static string CloseDialogOf(Action action)
        {
            string strDialog = null;
            var timer = new Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    timer.Stop();
                    strDialog = dialog.Text;
                    dialog.Close();
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            return strDialog;
        }

        public static Bitmap Snapshot(MainFrame frame)
        {
            var bitmap = new Bitmap(frame.Workspace.Width, frame.Workspace.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                frame.View.Paint(frame.Workspace, g, false, true, PointF.Empty, PointF.Empty);
            }
            return bitmap;
        }

        /// <summary>
        /// True when some pixel inside the rectangle is dark (text drawn there).
        /// </summary>
        public static bool HasDarkPixel(Bitmap bitmap, Rectangle rc)
        {
            for (int x = rc.Left; x < rc.Right; x++)
            {
                for (int y = rc.Top; y < rc.Bottom; y++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    if (c.R < 100 && c.G < 100 && c.B < 100)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

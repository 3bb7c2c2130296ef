/*
 * Tool window that lists the objects of the open page in four columns: name, kind, text and
 * whether the object prints. Restore clears and refills the list from ItiApp.MainFrame's current
 * document, and leaves it empty when there is no frame or page. MainFrame calls Restore after
 * showing the window and whenever it refreshes properties or the object list.
 */
using System;
using System.Windows.Forms;
using Seltelix.Objects;

namespace Seltelix
{
    /// <summary>
    /// オブジェクト一覧のウインドウ
    /// </summary>
    public class FormViewObjects : Form
    {
        private readonly ListView m_listView = new ListView();

        public FormViewObjects()
        {
            Text = "オブジェクト一覧";
            ClientSize = new System.Drawing.Size(460, 300);
            ShowInTaskbar = false;
            m_listView.Dock = DockStyle.Fill;
            m_listView.View = View.Details;
            m_listView.FullRowSelect = true;
            m_listView.Columns.Add("名前", 100);
            m_listView.Columns.Add("種類", 80);
            m_listView.Columns.Add("表示", 180);
            m_listView.Columns.Add("印刷", 60);
            Controls.Add(m_listView);
        }

        public ListView List
        {
            get { return m_listView; }
        }

        /// <summary>
        /// 開いているページのオブジェクトで一覧を作り直す
        /// </summary>
        public void Restore()
        {
            m_listView.Items.Clear();
            MainFrame frame = ItiApp.MainFrame;
            if (frame == null || frame.Document == null)
            {
                return;
            }
            // Only top-level entries of m_listObjects are listed. The text column is filled for
            // ItiRect only and left blank for every other kind.
            foreach (ItiDrawObject obj in frame.Document.m_listObjects)
            {
                string strText = obj is ItiRect ? (obj as ItiRect).Text : "";
                m_listView.Items.Add(new ListViewItem(new[] { obj.Name, KindName(obj), strText, obj.IsPrinted ? "する" : "しない" }));
            }
        }

        private static string KindName(ItiDrawObject obj)
        {
            // The checks run in order, so an object matching more than one type gets the first
            // label. Unknown types fall back to their class name.
            if (obj is ItiRect) return "文字";
            if (obj is ItiShape) return "図形";
            if (obj is ItiCheck) return "チェック";
            if (obj is ItiImage) return "画像";
            if (obj is ItiGroup) return "グループ";
            if (obj is ItiTableLink) return "テーブル";
            if (obj is ItiLabelTable) return "ラベル表";
            return obj.GetType().Name;
        }
    }
}

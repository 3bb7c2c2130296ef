/*
 * Holds a label file as an ordered list of pages, with its file name and the units used for
 * geometry and for font properties. A page index selects the current page, which TabDocument reads
 * and replaces. Assigning through TabDocument while the index lies outside the list appends the
 * page and moves the index to it. The modified flag is not serialized, so a freshly loaded
 * document reads as unmodified.
 */
using System;
using System.Collections.Generic;

namespace Seltelix.Objects
{
    /// <summary>
    /// ラベルファイル (.tp6): ページの集まり
    /// </summary>
    [Serializable]
    public class Iti6Document
    {
        /// <summary>
        /// ページ
        /// </summary>
        public List<ItiDocument> m_listDocuments = new List<ItiDocument> { new ItiDocument() };

        /// <summary>
        /// ファイル名
        /// </summary>
        public string m_strFileName = "";

        /// <summary>
        /// サイズと位置の単位
        /// </summary>
        public ItiUnit m_enumUnit = ItiUnit.Milimeter;

        /// <summary>
        /// 文字のプロパティの単位
        /// </summary>
        public ItiUnit m_enumPUnit = ItiUnit.Point;

        /// <summary>
        /// Not range-checked when set; TabDocument yields null for any index outside the page list.
        /// </summary>
        private int m_nCurrentPage;

        [NonSerialized]
        private bool m_bModified;

        /// <summary>
        /// 現在のページ (TabDocument を選ぶ)
        /// </summary>
        public int CurrentPage
        {
            get { return m_nCurrentPage; }
            set { m_nCurrentPage = value; }
        }

        /// <summary>
        /// 現在のページ。ページ数の位置に設定するとページを加える。
        /// </summary>
        public ItiDocument TabDocument
        {
            get { return m_nCurrentPage >= 0 && m_nCurrentPage < m_listDocuments.Count ? m_listDocuments[m_nCurrentPage] : null; }
            set
            {
                if (m_nCurrentPage >= 0 && m_nCurrentPage < m_listDocuments.Count)
                {
                    m_listDocuments[m_nCurrentPage] = value;
                }
                else
                {
                    // Example: with 2 pages and index -1 or 5, the assigned page becomes index 2.
                    m_listDocuments.Add(value);
                    m_nCurrentPage = m_listDocuments.Count - 1;
                }
            }
        }

        public int DocumentCount
        {
            get { return m_listDocuments.Count; }
        }

        /// <summary>
        /// 変更されたか
        /// </summary>
        public bool IsModified
        {
            get { return m_bModified; }
            set { m_bModified = value; }
        }

        /// <summary>
        /// doc と同じ ID の開いているページの位置、なければ -1
        /// </summary>
        public int GetIndexOfDocument(ItiDocument doc)
        {
            return m_listDocuments.FindIndex(page => page.ID == doc.ID);
        }
    }
}

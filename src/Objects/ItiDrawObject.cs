/*
 * Serves as the base for serializable drawing objects, carrying an ID, a name, a formula index, a
 * pixel region, and print and lock flags. Every object takes an ID from a static counter, which
 * deserialization raises past loaded IDs. Groups and tables expose nested objects through
 * Children, and Descendants walks the whole tree, which both cloning and the page's lookups use.
 * Clone copies by serializing and deserializing the object graph. It then links every copied
 * object to a page and, unless told to keep IDs, gives each a new ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Seltelix.Objects
{
    /// <summary>
    /// 描画オブジェクトの基底クラス
    /// </summary>
    [Serializable]
    public abstract class ItiDrawObject : ICloneable
    {
        /// <summary>
        /// 次に割り当てる ID (読み込んだファイルの ID より大きくなる)
        /// </summary>
        private static int s_nNextID = 1;

        /// <summary>
        /// There is no public setter; the value is assigned by the constructor, by Clone and by
        /// deserialization.
        /// </summary>
        private int m_nID;

        /// <summary>
        /// 所属ドキュメント (ファイルには保存せず、読み込み時にドキュメントが設定する)
        /// </summary>
        [NonSerialized]
        public ItiDocument m_pDocument;

        /// <summary>
        /// Clone() の複製先ドキュメント
        /// </summary>
        [NonSerialized]
        public ItiDocument m_pCloneDocument;

        /// <summary>
        /// Clone() で ID を保持するか
        /// </summary>
        [NonSerialized]
        public bool m_bPreserveID;

        /// <summary>
        /// グループのメンバーか
        /// </summary>
        public bool m_bIsGroupMember;

        /// <summary>
        /// 所属グループ
        /// </summary>
        public ItiDrawObject m_itiGroupParent;

        /// <summary>
        /// 領域 (ピクセル)
        /// </summary>
        protected RectangleF m_rcRegion;

        private string m_strName = "";

        private int m_nObjectIndex;

        protected ItiDrawObject()
        {
            m_nID = s_nNextID++;
            // New objects are printable by default.
            IsPrinted = true;
        }

        public int ID
        {
            get { return m_nID; }
        }

        public string Name
        {
            get { return m_strName; }
            // Null is stored as an empty string.
            set { m_strName = value ?? ""; }
        }

        /// <summary>
        /// 数式シートでの番号 (1 から、行は Index - 1)
        /// </summary>
        public virtual int Index
        {
            get { return m_nObjectIndex; }
            set { m_nObjectIndex = value; }
        }

        public virtual RectangleF Region
        {
            get { return m_rcRegion; }
            set { m_rcRegion = value; }
        }

        /// <summary>
        /// 領域 rcOld の中のオブジェクトを、領域 rcNew へ移動・拡大縮小する
        /// </summary>
        protected static void MoveAndScale(IEnumerable<ItiDrawObject> objects, RectangleF rcOld, RectangleF rcNew)
        {
            // A zero-width or zero-height source would divide by zero, so objects inside a
            // degenerate region are left untouched.
            if (rcOld.Width <= 0 || rcOld.Height <= 0)
            {
                return;
            }
            float fScaleX = rcNew.Width / rcOld.Width;
            float fScaleY = rcNew.Height / rcOld.Height;
            foreach (ItiDrawObject obj in objects)
            {
                RectangleF rc = obj.Region;
                // Example: mapping rcOld (10,10,100,50) onto rcNew (0,0,200,100) scales both axes
                // by 2, so a child at (60,20,10,10) becomes (100,20,20,20).
                obj.Region = new RectangleF(
                    rcNew.X + (rc.X - rcOld.X) * fScaleX,
                    rcNew.Y + (rc.Y - rcOld.Y) * fScaleY,
                    rc.Width * fScaleX,
                    rc.Height * fScaleY);
            }
        }

        /// <summary>
        /// 回転前のサイズ
        /// </summary>
        public virtual SizeF Size
        {
            get { return m_rcRegion.Size; }
            set { m_rcRegion.Size = value; }
        }

        public virtual bool CanRotate
        {
            get { return false; }
        }

        /// <summary>
        /// 位置・サイズの固定
        /// </summary>
        public bool SetLockRegion { get; set; }

        /// <summary>
        /// 縦横比の固定
        /// </summary>
        public bool SetLockRate { get; set; }

        /// <summary>
        /// 印刷するか
        /// </summary>
        public virtual bool IsPrinted { get; set; }

        /// <summary>
        /// 子オブジェクト (グループのメンバー、表のセル)
        /// </summary>
        public virtual IEnumerable<ItiDrawObject> Children()
        {
            yield break;
        }

        /// <summary>
        /// 子オブジェクトも含めたすべてのオブジェクト
        /// </summary>
        public IEnumerable<ItiDrawObject> Descendants()
        {
            // Pre-order: the object comes first, then each child's whole subtree in Children
            // order.
            yield return this;
            foreach (ItiDrawObject child in Children())
            {
                foreach (ItiDrawObject obj in child.Descendants())
                {
                    yield return obj;
                }
            }
        }

        /// <summary>
        /// 深いコピー。複製は m_pCloneDocument (未設定なら m_pDocument) に属し、m_bPreserveID
        /// のときは同じ ID を、それ以外は新しい ID を持つ。
        /// </summary>
        public virtual object Clone()
        {
            ItiDrawObject copy;
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                // Every object reachable through serialized fields is copied too, m_itiGroupParent
                // included. Non-serialized fields such as m_pDocument come back null or false,
                // which is why the loop below restores the page.
                formatter.Serialize(stream, this);
                stream.Position = 0;
                copy = (ItiDrawObject)formatter.Deserialize(stream);
            }
            ItiDocument doc = m_pCloneDocument ?? m_pDocument;
            foreach (ItiDrawObject obj in copy.Descendants())
            {
                obj.m_pDocument = doc;
                if (!m_bPreserveID)
                {
                    obj.m_nID = s_nNextID++;
                }
            }
            return copy;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Same rule as for pages: the counter ends above the largest loaded object ID.
            if (m_nID >= s_nNextID)
            {
                s_nNextID = m_nID + 1;
            }
        }
    }
}

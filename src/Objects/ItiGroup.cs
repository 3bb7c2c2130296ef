/*
 * Groups drawing objects under one region. AddMember links each member back to the group and grows
 * the group's region to the union of all member regions. Setting Region moves and scales the
 * members from the old rectangle to the new one, unless m_bChildResize is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Seltelix.Objects
{
    /// <summary>
    /// グループ
    /// </summary>
    [Serializable]
    public class ItiGroup : ItiDrawObject
    {
        /// <summary>
        /// メンバー
        /// </summary>
        public List<ItiDrawObject> m_listGroupObject = new List<ItiDrawObject>();

        /// <summary>
        /// 外枠を描くか
        /// </summary>
        public bool m_bDrawOutLine;

        /// <summary>
        /// メンバーの変更で領域を計算し直している (メンバーは動かさない)
        /// </summary>
        [NonSerialized]
        public bool m_bChildResize;

        /// <summary>
        /// 領域を設定するとメンバーを移動・拡大縮小する (m_bChildResize のときを除く)
        /// </summary>
        public override RectangleF Region
        {
            get { return m_rcRegion; }
            set
            {
                RectangleF rcOld = m_rcRegion;
                m_rcRegion = value;
                // With m_bChildResize set, only the group's rectangle changes, so its bounds can
                // be recomputed without moving any member.
                if (!m_bChildResize)
                {
                    MoveAndScale(m_listGroupObject, rcOld, value);
                }
            }
        }

        public override IEnumerable<ItiDrawObject> Children()
        {
            return m_listGroupObject;
        }

        /// <summary>
        /// メンバーを加え、領域をメンバー全体に合わせる
        /// </summary>
        public void AddMember(ItiDrawObject obj)
        {
            obj.m_bIsGroupMember = true;
            obj.m_itiGroupParent = this;
            m_listGroupObject.Add(obj);
            // Starting from the first member keeps the origin out of the union, and the list
            // cannot be empty right after Add.
            RectangleF rc = m_listGroupObject[0].Region;
            foreach (ItiDrawObject member in m_listGroupObject)
            {
                rc = RectangleF.Union(rc, member.Region);
            }
            // The field is assigned directly rather than through the Region setter, so the members
            // stay where they are.
            m_rcRegion = rc;
        }
    }
}

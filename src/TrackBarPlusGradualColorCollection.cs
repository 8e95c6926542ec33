/*
 * Defines a gradient stop, which is a Position clamped to 0..1 plus a Color, and a non-generic
 * IList of stops that belongs to one TrackBarPlus. Every member that changes the list edits the
 * backing ArrayList and then invalidates the owner, so the trackbar's filled part repaints.
 * Changing a stop's own Position or Color does not notify the owner, so that change shows only on
 * the owner's next repaint. Object-typed IList members check for null and for the stop type before
 * passing to the typed members.
 */
namespace QUASAREL
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using QUASAREL.Design;

    /// <summary>
    /// 渐变状态 项。
    /// </summary>
    [TypeConverter(typeof(PropertyOrderConverter))]
    public class TrackBarPlusGradualColor
    {
        /// <summary>
        /// 渐变范围值 0-1
        /// </summary>
        [Description("渐变范围值 0-1")]
        [PropertyOrder(-200f)]
        [DefaultValue(0F)]
        public float Position
        {
            get
            {
                return this.position;
            }
            set
            {
                // Out-of-range input is pinned rather than rejected: 1.4 is stored as 1 and -0.2
                // as 0.
                if (value < 0) value = 0;
                if (value > 1) value = 1;
                if (this.position == value) return;
                this.position = value;
            }
        }

        /// <summary>
        /// 渐变范围值对应颜色
        /// </summary>
        [Description("渐变范围值对应颜色")]
        [PropertyOrder(-198f)]
        [DefaultValue(typeof(Color), "")]
        public Color Color
        {
            get
            {
                return this.color;
            }
            set
            {
                // The owner is not invalidated from here; a stop does not know which collection
                // holds it.
                if (this.color == value) return;
                this.color = value;
            }
        }

        /// <summary>
        /// These defaults match the DefaultValue attributes above, so the designer treats unchanged
        /// stops as default.
        /// </summary>
        private float position = 0F;
        private Color color = Color.Empty;
    }

    /// <summary>
    /// 渐变状态 集合。
    /// </summary>
    [Editor(typeof(CollectionHelpEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class TrackBarPlusGradualColorCollection : IList
    {
        #region Utility methods.

        /// <summary>
        /// Set once by the internal constructor, so only code in this assembly can create a
        /// collection and choose its owner.
        /// </summary>
        private TrackBarPlus owner;

        internal TrackBarPlusGradualColorCollection(TrackBarPlus owner)
        {
            this.owner = owner;
        }

        #region IEnumerable members.

        /// <summary>
        /// 获得用于循环访问集合的枚举数。
        /// </summary>
        /// <returns>用于循环访问集合的枚举数。</returns>
        public IEnumerator GetEnumerator()
        {
            // Enumerates a snapshot array, so list changes made during a foreach neither throw nor
            // show up in that loop.
            TrackBarPlusGradualColor[] items = new TrackBarPlusGradualColor[this.Count];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = (TrackBarPlusGradualColor)this.trackBarPlusGradualColorList[i];
            }

            return items.GetEnumerator();
        }

        #endregion

        #region ICollection members.

        /// <summary>
        /// 从特定的 System.Array 索引开始，将 System.Collections.ICollection 的元素复制到
        /// 一个 System.Array 中。
        /// </summary>
        /// <param name="array">作为从 System.Collections.ICollection 复制的元素的目标位置的
        /// 一维 System.Array。System.Array 必须具有从零开始的索引。</param>
        /// <param name="index">array 中从零开始的索引，从该特定位置开始进行复制。</param>
        public void CopyTo(Array array, int index)
        {
            // Writes Count items starting at index. The target must have room and accept the stop
            // type, or Array.SetValue throws partway through the copy.
            for (int i = 0; i < this.Count; i++)
            {
                array.SetValue(this.trackBarPlusGradualColorList[i], i + index);
            }
        }

        /// <summary>
        /// 获取包含在 System.Collections.ICollection 中的元素数。
        /// </summary>
        /// <returns>包含在 System.Collections.ICollection 中的元素数。</returns>
        public int Count
        {
            get
            {
                return this.trackBarPlusGradualColorList.Count;
            }
        }

        /// <summary>
        /// 获取一个值，该值指示是否同步对 System.Collections.ICollection 的访问（线程安全）。
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 获取可用于同步对 System.Collections.ICollection 的访问的对象。
        /// </summary>
        public object SyncRoot
        {
            get
            {
                // The collection itself serves as the lock object.
                return this;
            }
        }

        #endregion

        #region IList members.

        #region 通用函数。

        /// <summary>
        /// 向 System.Collections.IList 添加一个项。
        /// </summary>
        /// <param name="value"></param>
        /// <returns>新添加的元素的位置，如果该项已插入，则为 -1。</returns>
        public int Add(object value)
        {
            // Null is rejected with ArgumentNullException, and any other type with
            // ArgumentException, before the typed Add runs.
            if (value == null)
            {
                throw (new ArgumentNullException("value"));
            }
            if (!(value is TrackBarPlusGradualColor))
            {
                throw (new ArgumentException("TrackBarPlusGradualColor"));
            }

            return this.Add((TrackBarPlusGradualColor)value);
        }

        /// <summary>
        /// 向集合中添加一个弹出项。
        /// </summary>
        /// <param name="value">要添加到集合中的弹出项。</param>
        /// <returns>新添加的元素的位置，如果该项已插入，则为 -1。</returns>
        public int Add(TrackBarPlusGradualColor value)
        {
            if (value == null)
            {
                throw (new ArgumentNullException("value"));
            }

            // Nothing checks for duplicates. The same stop added twice appears twice and adds two
            // entries to the blend.
            this.trackBarPlusGradualColorList.Add(value);
            this.owner.Invalidate();

            // The item always goes at the end, so the returned index is the new last index.
            return this.Count - 1;
        }

        /// <summary>
        /// 从 System.Collections.IList 移除所有项。
        /// </summary>
        public void Clear()
        {
            this.trackBarPlusGradualColorList.Clear();
            this.owner.Invalidate();
        }

        /// <summary>
        /// 确定 System.Collections.IList 是否包含特定值。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Contains(object value)
        {
            // This public overload throws on null. Through IList, null fails the type test and
            // returns false instead.
            if (value == null) throw new ArgumentNullException("value");

            return !(this.IndexOf(value) == -1);
        }
        bool IList.Contains(object value)
        {
            if (value is TrackBarPlusGradualColor)
            {
                return this.Contains((TrackBarPlusGradualColor)value);
            }
            return false;
        }

        /// <summary>
        /// 返回 System.Collections.IList 中特定项的从零开始的索引。 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int IndexOf(object value)
        {
            // ArrayList.IndexOf uses Equals, which this stop type does not override, so matching
            // is by reference. Two stops with equal values are still different items.
            if (value is TrackBarPlusGradualColor)
            {
                return this.trackBarPlusGradualColorList.IndexOf(value);
            }
            return -1;
        }

        /// <summary>
        /// 将一个项插入指定索引处的 System.Collections.IList。
        /// </summary>
        /// <param name="index">从零开始的索引，应在该位置插入 value。</param>
        /// <param name="value">要插入 System.Collections.IList 中的项。</param>
        public void Insert(int index, object value)
        {
            if (value == null)
            {
                throw (new ArgumentNullException("value"));
            }
            if (!(value is TrackBarPlusGradualColor))
            {
                throw (new ArgumentException("TrackBarPlusGradualColor"));
            }

            // An index above Count is pulled back to Count, so the item is appended.
            if (index > this.Count)
            {
                index = this.Count;
            }

            // The list is rebuilt into a new ArrayList and swapped in. For example, [A, B, C] with
            // Insert(1, X) gives [A, X, B, C].
            ArrayList tempList = new ArrayList();

            for (int i = 0; i < index; i++)
            {
                tempList.Add(this.trackBarPlusGradualColorList[i]);
            }
            tempList.Add(value);
            for (int i = index; i < this.Count; i++)
            {
                tempList.Add(this.trackBarPlusGradualColorList[i]);
            }
            this.trackBarPlusGradualColorList = tempList;
            this.owner.Invalidate();
        }

        /// <summary>
        /// 获取一个值，该值指示 System.Collections.IList 是否具有固定大小。
        /// </summary>
        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 获取一个值，该值指示 System.Collections.IList 是否为只读。
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 从 System.Collections.IList 中移除特定对象的第一个匹配项。
        /// </summary>
        /// <param name="value">要从 System.Collections.IList 中移除的对象。</param>
        public void Remove(object value)
        {
            if (value == null)
            {
                throw (new ArgumentNullException("value"));
            }
            if (!(value is TrackBarPlusGradualColor))
            {
                throw (new ArgumentException("TrackBarPlusGradualColor"));
            }

            this.Remove((TrackBarPlusGradualColor)value);
        }

        /// <summary>
        /// 移除弹出项。
        /// </summary>
        /// <param name="value"></param>
        public void Remove(TrackBarPlusGradualColor value)
        {
            if (value == null)
            {
                throw (new ArgumentNullException("value"));
            }

            // Removes the first reference match. An absent item is ignored, but the owner is still
            // invalidated.
            this.trackBarPlusGradualColorList.Remove(value);
            this.owner.Invalidate();
        }
        /// <summary>
        /// 移除指定索引处的项。
        /// </summary>
        /// <param name="index">要移除的项的从零开始的索引。</param>
        public void RemoveAt(int index)
        {
            // An out-of-range index throws from ArrayList before any repaint is requested.
            this.trackBarPlusGradualColorList.RemoveAt(index);
            this.owner.Invalidate();
        }

        /// <summary>
        /// 获取或设置指定索引处的项。
        /// </summary>
        /// <param name="index">从零开始的索引。</param>
        /// <returns>指定索引处的项。</returns>
        public TrackBarPlusGradualColor this[int index]
        {
            get
            {
                return (TrackBarPlusGradualColor)this.trackBarPlusGradualColorList[index];
            }
            set
            {
                if (value == null)
                {
                    throw (new ArgumentNullException("value"));
                }

                // This replaces the item at index; the index must already exist, or ArrayList
                // throws.
                this.trackBarPlusGradualColorList[index] = value;
                this.owner.Invalidate();
            }
        }

        /// <summary>
        /// The untyped indexer serves IList callers such as collection editors, with the same
        /// checks as the typed one.
        /// </summary>
        object IList.this[int index]
        {
            get
            {
                return this.trackBarPlusGradualColorList[index];
            }
            set
            {
                if (value == null)
                {
                    throw (new ArgumentNullException("value"));
                }
                if (!(value is TrackBarPlusGradualColor))
                {
                    throw (new ArgumentException("TrackBarPlusGradualColor"));
                }

                this.trackBarPlusGradualColorList[index] = (TrackBarPlusGradualColor)value;
                this.owner.Invalidate();
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Every path that adds items type-checks them first, so the list holds only stops. The
        /// field is not readonly because Insert replaces it.
        /// </summary>
        private ArrayList trackBarPlusGradualColorList = new ArrayList();

        #endregion
    }

}

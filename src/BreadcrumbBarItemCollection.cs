/*
 * Keeps the ordered items of a BreadcrumbBar in a private ArrayList, behind IList and typed
 * overloads. Every insertion path rejects null, rejects non-BreadcrumbBarItem values and rejects
 * items that already have an Owner. It then points the item's Owner at this collection's bar, and
 * every removal path sets the removed item's Owner back to null. After each change the bar gets
 * InitializeRectangle and then Invalidate. Clear, Remove, RemoveAt and the indexer setters also
 * reassign the bar's SelectedItem to itself, but Add and Insert do not.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace QUASAREL
{
    /// <summary>
    /// 面包屑导航条选项集合
    /// </summary>
    [Editor(typeof(QUASAREL.Design.CollectionTextHelpEditor),typeof(UITypeEditor))]
    public class BreadcrumbBarItemCollection : IList
    {
        /// <summary>
        /// This may be null. Every method that changes the list checks it before calling the bar,
        /// but Add and Insert still copy it into the item's Owner.
        /// </summary>
        private BreadcrumbBar owner;
        /// <summary>
        /// All entry points check the type, so this list holds only BreadcrumbBarItem objects,
        /// which the casts below rely on.
        /// </summary>
        private ArrayList breadcrumbBarItemList = new ArrayList();  //内部存储

        internal BreadcrumbBarItemCollection(BreadcrumbBar owner)
        {
            this.owner = owner;
        }

        #region IEnumerable接口的实现

        /// <summary>
        /// 返回一个循环访问集合的枚举器。
        /// </summary>
        /// <returns> System.Collections.IEnumerator，用于循环访问集合。</returns>
        public IEnumerator GetEnumerator()
        {
            // Enumeration runs over an array snapshot, so adding or removing items during a
            // foreach does not throw, and the loop sees the items as they were when it started.
            BreadcrumbBarItem[] items = new BreadcrumbBarItem[breadcrumbBarItemList.Count];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = (BreadcrumbBarItem)breadcrumbBarItemList[i];
            }
            return items.GetEnumerator();
        }

        #endregion

        #region ICollection接口的实现

        /// <summary>
        /// 从特定的 System.Array 索引开始，将 ICollection 的元素复制到数组中。
        /// </summary>
        /// <param name="array">作为从 ICollection 复制的元素的目标位置的一维数组。 该数组必须具有从零开始的索引。</param>
        /// <param name="index">index 参数中从零开始的索引，在该位置开始复制。</param>
        public void CopyTo(Array array, int index)
        {
            // Array.SetValue throws if i + index falls outside the target array; elements copied
            // before that point stay written.
            for (int i = 0; i < Count; i++)
            {
                array.SetValue(breadcrumbBarItemList[i], i + index);
            }
        }

        /// <summary>
        /// 获取集合中包含的元素数。
        /// </summary>
        public int Count
        {
            get { return breadcrumbBarItemList.Count; }
        }
        
        /// <summary>
        /// 获取一个值，该值指示是否同步对 System.Collections.ICollection 的访问（线程安全）。
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// 获取一个可用于同步对 System.Collections.ICollection 的访问的对象。
        /// </summary>
        public object SyncRoot
        {
            // IsSynchronized is false and SyncRoot is the collection itself, so callers that need
            // locking must lock on it themselves.
            get { return this; }
        }

        #endregion

        #region IList接口的实现

        /// <summary>
        /// 将对象添加到 System.Collections.IList 中。
        /// </summary>
        /// <param name="value">要添加到 System.Collections.IList 的 System.Object。</param>
        /// <returns>新元素所插入的位置。如果该项已存在于集合中，则为现有项的位置。</returns>
        public int Add(object value)
        {
            // The object overload only checks the argument, then hands off to the typed Add below.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (!(value is BreadcrumbBarItem))
            {
                throw new ArgumentException("BreadcrumbBarItem");
            }
            return Add((BreadcrumbBarItem)value);
        }

        /// <summary>
        /// 添加选项
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int Add(BreadcrumbBarItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Because an added item always has an Owner, this also stops the same item from being
            // added twice to this collection.
            if (item.Owner != null)
            {
                throw new ArgumentException("BreadcrumbBarItem选项不应该同时被添加到多个地方，请先从原有地方移除再添加");
            }

            // Owner is set before the item joins the list, so the layout pass below already sees a
            // fully attached item.
            item.Owner = owner;
            breadcrumbBarItemList.Add(item);

            if (owner != null)
            {
                owner.InitializeRectangle();
                owner.Invalidate();
            }
            // Items are only appended, so the new index is the last one. For example, with two
            // items already present, Add returns 2.
            return Count - 1;
        }

        /// <summary>
        /// 从 System.Collections.IList 中移除所有项。
        /// </summary>
        public void Clear()
        {
            // Each Owner is released before the list is emptied, so the items can later be added
            // to any bar.
            for (int i = 0; i < breadcrumbBarItemList.Count; i++)
            {
                ((BreadcrumbBarItem)breadcrumbBarItemList[i]).Owner = null;
            }
            breadcrumbBarItemList.Clear();
            // The layout is recomputed with zero items before the selection is reassigned.
            if(owner != null)
            {
                owner.InitializeRectangle();
                owner.Invalidate();
                owner.SelectedItem = owner.SelectedItem;//为了让一些逻辑生效
            }
        }

        /// <summary>
        /// 确定 System.Collections.IList 是否包含特定值。
        /// </summary>
        /// <param name="value">要在 System.Collections.IList 中定位的 System.Object。</param>
        /// <returns>如果在 System.Collections.IList 中找到 System.Object，则为 true；否则为 false。</returns>
        public bool Contains(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            // Called through this class, null throws, while the explicit IList version below
            // returns false for null or non-item values instead.
            return !(IndexOf(value) == -1);
        }

        bool IList.Contains(object item)
        {
            if (item is BreadcrumbBarItem)
            {
                // This resolves to the public Contains(object) above; no typed overload exists.
                return Contains((BreadcrumbBarItem)item);
            }
            else
                return false;
        }

        /// <summary>
        /// 确定 BreadcrumbBarItemCollection 中特定选项的索引。
        /// </summary>
        /// <param name="item">要在 BreadcrumbBarItemCollection 中定位的 BreadcrumbBarItem。</param>
        /// <returns>如果在列表中找到 item，则为 item 的索引；否则为 -1。</returns>
        public int IndexOf(object item)
        {
            if (item is BreadcrumbBarItem)
            {
                // BreadcrumbBarItem does not override Equals, so ArrayList.IndexOf matches by
                // reference: two items with the same text are still different.
                return breadcrumbBarItemList.IndexOf(item);
            }
            else
                return -1;
        }

        /// <summary>
        /// 找到指定位置的选项。
        /// </summary>
        /// <param name="index">从零开始的索引。</param>
        /// <returns>指定位置的选项；索引无效时为 null。</returns>
        public BreadcrumbBarItem Find(int index)
        {
            // Unlike the indexer, an out-of-range index gives null here instead of an exception.
            if (index < 0 || index >= Count)
            {
                return null;
            }
            else
                return (BreadcrumbBarItem)breadcrumbBarItemList[index];
        }

        /// <summary>
        /// 将位于指定位置的元素插入 System.Collections.IList 中。
        /// </summary>
        /// <param name="index">从零开始的 index，应在该位置插入 value。</param>
        /// <param name="value">要插入 System.Collections.IList 中的 System.Object。</param>
        public void Insert(int index, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (!(value is BreadcrumbBarItem))
            {
                throw new ArgumentException("类型应该为 BreadcrumbBarItem");
            }

            BreadcrumbBarItem item = (BreadcrumbBarItem)value;

            if(item.Owner != null)
            {
                throw new ArgumentException("BreadcrumbBarItem选项不应该同时被添加到多个地方，请先从原有地方移除再添加");
            }

            // An index past the end appends the item, and a negative one puts it first.
            if (index > Count)
            {
                // For example, with Count 3 an index of 7 becomes 3, which appends.
                index = Count;
            }
            if (index < 0)
            {
                index = 0;
            }

            // A new list is built from the front part, the new item, then the rest. For example,
            // [A,B,C] with index 1 gives [A,X,B,C].
            ArrayList list = new ArrayList();
            for (int i = 0; i < index; i++)
            {
                list.Add(breadcrumbBarItemList[i]);
            }

            item.Owner = owner;
            list.Add(value);

            // Count still reads the old list here, because the field is not replaced until after
            // the loop, so every old item after the index is copied.
            for (int i = index; i < Count; i++)
            {
                list.Add(breadcrumbBarItemList[i]);
            }

            // Insert does not reassign SelectedItem, unlike the removal paths.
            breadcrumbBarItemList = list;

            if (owner != null)
            {
                owner.InitializeRectangle();
                owner.Invalidate();
            }
        }

        /// <summary>
        /// 获取一个值，该值指示 System.Collections.IList 是否具有固定大小。
        /// </summary>
        public bool IsFixedSize
        {
            get { return false; }
        }

        /// <summary>
        /// 获取一个值，该值指示 System.Collections.IList 是否为只读。
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// 从 System.Collections.IList 中移除特定对象的第一个匹配项。
        /// </summary>
        /// <param name="value">要从 System.Collections.IList 移除的 System.Object。</param>
        public void Remove(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (!(value is BreadcrumbBarItem))
            {
                throw new ArgumentException("BreadcrumbBarItem");
            }
            Remove((BreadcrumbBarItem)value);
        }

        /// <summary>
        /// 从选项集中移除指定选项。
        /// </summary>
        /// <param name="item"></param>
        public void Remove(BreadcrumbBarItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // If the item is not in the list, the list and the item's Owner are left unchanged,
            // but the bar is still laid out again.
            if (breadcrumbBarItemList.Contains(item))
            {
                item.Owner = null;
            }
            // ArrayList.Remove drops only the first match and does nothing when the item is
            // absent.
            breadcrumbBarItemList.Remove(item);

            if (owner != null)
            {
                owner.InitializeRectangle();
                owner.Invalidate();
                owner.SelectedItem = owner.SelectedItem;//为了让一些逻辑生效
            }
        }

        /// <summary>
        /// 移除 System.Collections.IList 的指定索引处的项。
        /// </summary>
        /// <param name="index">要移除的从零开始的索引。</param>
        public void RemoveAt(int index)
        {
            ((BreadcrumbBarItem)breadcrumbBarItemList[index]).Owner = null;
            // The cast on the line above reads the list first, so an invalid index throws
            // ArgumentOutOfRangeException before anything changes.
            breadcrumbBarItemList.RemoveAt(index);

            if (owner != null)
            {
                owner.InitializeRectangle();
                owner.Invalidate();
                owner.SelectedItem = owner.SelectedItem;//为了让一些逻辑生效
            }
        }

        /// <summary>
        /// 获取或设置指定索引处的元素。
        /// </summary>
        /// <param name="index">要获得或设置的元素从零开始的索引。</param>
        /// <returns>指定索引处的元素。</returns>
        public BreadcrumbBarItem this[int index]
        {
            // The getter throws for an invalid index; Find is the version that returns null.
            get { return (BreadcrumbBarItem)breadcrumbBarItemList[index]; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // The item currently at an index already has an Owner, so assigning an item back
                // to its own slot throws here.
                if (value.Owner != null)
                {
                    throw new ArgumentException("BreadcrumbBarItem选项不应该同时被添加到多个地方，请先从原有地方移除再添加");
                }

                ((BreadcrumbBarItem)breadcrumbBarItemList[index]).Owner = null;
                // The old item is released on the line above before the new one takes its slot. An
                // invalid index throws there, before value's Owner is touched.
                value.Owner = owner;
                breadcrumbBarItemList[index] = value;

                if (owner != null)
                {
                    owner.InitializeRectangle();
                    owner.Invalidate();
                    owner.SelectedItem = owner.SelectedItem;//为了让一些逻辑生效
                }
            }
        }

        /// <summary>
        /// The untyped IList indexer returns the stored object uncast. Its setter adds a type check
        /// but otherwise follows the same steps as the typed setter.
        /// </summary>
        object IList.this[int index]
        {
            get
            {
                return breadcrumbBarItemList[index];
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if (!(value is BreadcrumbBarItem))
                {
                    throw new ArgumentException("类型应该为 BreadcrumbBarItem");
                }
                if (((BreadcrumbBarItem)value).Owner != null)
                {
                    throw new ArgumentException("BreadcrumbBarItem选项不应该同时被添加到多个地方，请先从原有地方移除再添加");
                }
                ((BreadcrumbBarItem)breadcrumbBarItemList[index]).Owner = null;
                ((BreadcrumbBarItem)value).Owner = owner;
                breadcrumbBarItemList[index] = value;
                if(owner != null)
                {
                    owner.InitializeRectangle();
                    owner.Invalidate();
                    // The selection is reassigned only after the new layout exists, in the same
                    // order as in the typed setter.
                    owner.SelectedItem = owner.SelectedItem;//为了让一些逻辑生效
                }
            }
        }
        #endregion
    }
}

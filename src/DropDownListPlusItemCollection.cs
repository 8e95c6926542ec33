/*
 * Keeps an ordered ArrayList of DropDownListPlusItem objects behind the non-generic IList
 * interface and records ownership on each item, so an item sits in one collection at a time. Add,
 * Insert and the typed indexer reject an item whose Owner is already set and then point it at this
 * collection, while Clear, RemoveAt, Remove and a replaced indexer slot clear it again. Once
 * SetOwner gives the collection a non-null DropDownListPlus, ValidBind makes each mutating call
 * throw, so a bound list can only be read. The object overloads of Add, Remove and the IList
 * indexer check the type and then pass to the typed versions.
 */
using System;
using System.Collections;

namespace QUASAREL
{
    /// <summary>
    /// 表示控件中包含的项目的集合。
    /// </summary>
    public sealed class DropDownListPlusItemCollection : IList
    {

        /// <summary>
        /// 初始化 DropDownListPlusItemCollection 类的新实例。
        /// </summary>
        public DropDownListPlusItemCollection()
        {
        }

        /// <summary>
        /// Passing null unlocks the collection again, because ValidBind checks only for a non-null
        /// owner.
        /// </summary>
        internal void SetOwner(DropDownListPlus owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Runs before the argument checks in Add(DropDownListPlusItem), Insert,
        /// Remove(DropDownListPlusItem), RemoveAt, Clear and the typed indexer setter, so on a
        /// bound collection those throw this exception even for a null or duplicate item.
        /// </summary>
        private void ValidBind()
        {
            if (owner != null)
            {
                throw new Exception("不允许修改绑定后的数据源,请用“BindItemsSource”方法更新数据源");
            }
        }

        /// <summary>
        /// Enumerates a snapshot array copied from the list, so adding or removing items inside a
        /// foreach over this collection does not disturb that loop.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            DropDownListPlusItem[] realItems = new DropDownListPlusItem[dropDownListPlusItemList.Count];
            for (int i = 0; i < realItems.Length; i++)
            {
                realItems[i] = (DropDownListPlusItem)dropDownListPlusItemList[i];
            }
            return realItems.GetEnumerator();
        }

        /// <summary>
        /// Writes Count elements into array starting at index, e.g. 3 items at index 2 fill slots
        /// 2, 3 and 4; SetValue throws once it runs past the end of array.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            for (int i = 0; i < Count; i++)
            {
                array.SetValue(dropDownListPlusItemList[i], i + index);
            }
        }

        /// <summary>
        /// 获取项目数。
        /// </summary>
        public int Count
        {
            get
            {
                return dropDownListPlusItemList.Count;
            }
        }

        /// <summary>
        /// 获取一个值，该值指示集合是否为了线程间的同步安全。
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }


        /// <summary>
        /// 获取 Object，此对象可用于同步 DropDownListPlusItemCollection 的访问。
        /// </summary>
        public object SyncRoot
        {
            get { return this; }
        }

        /// <summary>
        /// 将项目添加到集合中。
        /// </summary>
        public int Add(object value)
        {
            // A null value fails this type test, so Add(null) through this overload throws
            // ArgumentException rather than ArgumentNullException.
            if (!(value is DropDownListPlusItem))
            {
                throw new ArgumentException("DropDownListPlusItem");
            }
            return Add((DropDownListPlusItem)value);
        }

        /// <summary>
        /// 将项目添加到集合中。
        /// </summary>		
        public int Add(DropDownListPlusItem item)
        {
            ValidBind();
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (item.Owner != null)
            {
                if (item.Owner == this)
                {
                    throw new ArgumentException(" DropDownListPlusItem 不允许重复性添加到当前集合");
                }
                else
                {
                    throw new ArgumentException(" DropDownListPlusItem 已经被添加到其他集合中");
                }
            }
            // Owner is set before the item goes into the list, and the returned index is the last
            // slot, e.g. 2 after adding to a list that held 2 items.
            item.Owner = this;
            dropDownListPlusItemList.Add(item);
            return Count - 1;
        }

        /// <summary>
        /// 移除集合中的所有对象。
        /// </summary>
        public void Clear()
        {
            ValidBind();
            // Owners are cleared first so the removed items can be added to any collection
            // afterwards.
            for (int i = 0; i < dropDownListPlusItemList.Count; i++)
            {
                ((DropDownListPlusItem)dropDownListPlusItemList[i]).Owner = null;
            }
            dropDownListPlusItemList.Clear();
        }

        /// <summary>
        /// 确定集合是否包含特定值。
        /// </summary>
        public bool Contains(object value)
        {
            // Called on the class itself, null throws here; called through IList, the explicit
            // Contains below returns false for null instead.
            if (value == null) throw new ArgumentNullException("value");
            return IndexOf(value) != -1;
        }

        bool System.Collections.IList.Contains(object item)
        {
            if (item is DropDownListPlusItem)
            {
                return Contains((DropDownListPlusItem)item);
            }
            return false;
        }



        /// <summary>
        /// 确定 DropDownListPlusItem 在集合中的索引。
        /// </summary>		
        public int IndexOf(object item)
        {
            // Non-item values, null included, give -1 without searching; items are looked up with
            // the ArrayList's own IndexOf.
            if (item is DropDownListPlusItem)
            {
                return dropDownListPlusItemList.IndexOf(item);
            }
            return -1;
        }

        /// <summary>
        /// 取 DropDownListPlusItem 节点信息
        /// </summary>
        public DropDownListPlusItem Find(int index)
        {
            // Unlike the indexer, an index out of range returns null instead of throwing.
            if (index >= 0 && index < Count)
            {
                return (DropDownListPlusItem)dropDownListPlusItemList[index];
            }
            return null;
        }

        /// <summary>
        /// 将项插入到集合中的指定索引处。
        /// </summary>
        public void Insert(int index, object value)
        {
            ValidBind();
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (!(value is DropDownListPlusItem))
            {
                throw new ArgumentException("DropDownListPlusItem");
            }

            DropDownListPlusItem item = (DropDownListPlusItem)value;

            if (item.Owner != null)
            {
                if (item.Owner == this)
                {
                    throw new ArgumentException(" DropDownListPlusItem 不允许重复性添加到当前集合");
                }
                else
                {
                    throw new ArgumentException(" DropDownListPlusItem 已经被添加到其他集合中");
                }
            }
            // Owner is taken before the index is clamped, and the list is rebuilt into a new
            // ArrayList: with items A, B, C and index 1 the result is A, value, B, C.
            item.Owner = this;
            // An index past the end appends, e.g. index 10 with 3 items inserts at 3, and a
            // negative one inserts first.
            if (index > Count)
            {
                index = Count;
            }
            if (index < 0)
            {
                index = 0;
            }

            ArrayList left = new ArrayList();
            for (int i = 0; i < index; i++)
            {
                left.Add(dropDownListPlusItemList[i]);
            }
            left.Add(value);
            // Count still reads the old list here, because the field is replaced only after this
            // loop.
            for (int i = index; i < Count; i++)
            {
                left.Add(dropDownListPlusItemList[i]);
            }
            dropDownListPlusItemList = left;
        }

        /// <summary>
        /// 获取一个值，该值指示集合是否具有固定大小。
        /// </summary>
        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 获取一个值，该值指示集合是否为只读。
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 从集合中移除特定对象的第一个匹配项。
        /// </summary>
        public void Remove(object value)
        {
            if (!(value is DropDownListPlusItem))
            {
                throw new ArgumentException("DropDownListPlusItem");
            }
            Remove((DropDownListPlusItem)value);
        }

        /// <summary>
        /// 从集合中移除特定对象的第一个匹配项。
        /// </summary>
        public void Remove(DropDownListPlusItem item)
        {
            ValidBind();
            // Clearing Owner lets the item be added to a collection again later. An item of
            // another collection keeps its Owner.
            if (item.Owner == this)
            {
                item.Owner = null;
            }
            // ArrayList.Remove drops only the first match and does nothing when the item is
            // absent.
            dropDownListPlusItemList.Remove(item);
        }

        /// <summary>
        /// 移除位于指定索引处的项。
        /// </summary>
        public void RemoveAt(int index)
        {
            // An index out of range throws on this read, before any Owner or the list is changed.
            ValidBind();
            ((DropDownListPlusItem)dropDownListPlusItemList[index]).Owner = null;
            dropDownListPlusItemList.RemoveAt(index);
        }


        /// <summary>
        /// 获取或设置位于指定索引处的元素。
        /// </summary>
        public DropDownListPlusItem this[int index]
        {
            get { return (DropDownListPlusItem)dropDownListPlusItemList[index]; }
            set
            {
                // The replaced item's Owner is cleared so that item can be reused. The new item
                // must belong to no collection yet, as with Insert.
                ValidBind();
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if (value.Owner != null)
                {
                    throw new ArgumentException(value.Owner == this ? " DropDownListPlusItem 不允许重复性添加到当前集合" : " DropDownListPlusItem 已经被添加到其他集合中");
                }
                ((DropDownListPlusItem)dropDownListPlusItemList[index]).Owner = null;
                // The read of the old slot just above throws for an out-of-range index, so
                // value.Owner is never set for a slot that does not exist.
                value.Owner = this;
                dropDownListPlusItemList[index] = value;
            }
        }

        object System.Collections.IList.this[int index]
        {
            get { return dropDownListPlusItemList[index]; }
            set
            {
                // Null passes this test and reaches the typed setter, which then throws
                // ArgumentNullException.
                if (value != null && !(value is DropDownListPlusItem))
                {
                    throw new ArgumentException("DropDownListPlusItem");
                }
                this[index] = (DropDownListPlusItem)value;
            }
        }


        /// <summary>
        /// Holds the items in order; Insert swaps in a new ArrayList instance rather than editing
        /// this one.
        /// </summary>
        ArrayList dropDownListPlusItemList = new ArrayList();
        /// <summary>
        /// Non-null once SetOwner binds the collection, which locks it against changes through
        /// ValidBind.
        /// </summary>
        DropDownListPlus owner = null;
    }
}

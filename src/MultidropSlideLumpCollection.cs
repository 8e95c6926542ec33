/*
 * Keeps the thumbs of one MultidropSlide control in ascending SelfValue order and ties each thumb
 * to that control through its Owner property. Add clamps a thumb's value to the owner's
 * MinValue..MaxValue range and works out its sorted position. Insert clamps the value too, then
 * accepts a caller-chosen position only when it fits between the neighbouring thumbs. Add, Insert,
 * Remove, RemoveAt and Clear set or clear Owner and then call owner.InitializeRectangle and
 * owner.Invalidate, so the control lays out and repaints again. Because a thumb that already has
 * an Owner is rejected, it must be removed before it can be added again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace QUASAREL {
    /// <summary>
    /// 多滑块集合
    /// </summary>
    [System.ComponentModel.Editor(typeof(Design.MultidropSlideLumpCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class MultidropSlideLumpCollection : IList {

        /// <summary>
        /// MultidropSlideLumpCollection 的所有者 MultidropSlide 对象
        /// </summary>
        private MultidropSlide owner;

        /// <summary>
        /// Holds the thumbs in ascending SelfValue order. Add and Insert build a new ArrayList and
        /// swap it in rather than editing this one in place.
        /// </summary>
        private ArrayList multidropSlideLumpList = new ArrayList();

        /// <summary>
        /// 根据一个 MultidropSlide 初始化一个 MultidropSlideLumpCollection 实例
        /// </summary>
        /// <param name="owner">MultidropSlideLumpCollection 的所有者 MultidropSlide 对象</param>
        internal MultidropSlideLumpCollection(MultidropSlide owner) { this.owner = owner; }

        /// <summary>
        /// 返回一个遍历 MultidropSlide 集合的枚举体
        /// </summary>
        /// <returns>返回一个遍历的枚举体 </returns>
        /// <seealso cref="System.Collections.IEnumerable" />
        public IEnumerator GetEnumerator() {
            // Enumerates a copy of the list, so adding or removing thumbs inside a foreach neither
            // throws nor changes which thumbs are visited.
            MultidropSlideLump[] arr = new MultidropSlideLump[this.Count];
            for (int i = 0; i < arr.Length; i++) {
                arr[i] = (MultidropSlideLump)multidropSlideLumpList[i];
            }
            return arr.GetEnumerator();
        }

        /// <summary>
        /// 将一个对象集合（一维集合）复制到一个 Array 对象的可用元素空间内
        /// </summary>
        /// <param name="array">一个对象集合，要复制的元素将被按顺序添加到此对象集合内</param>
        /// <param name="index">array 对象的下标索引，复制的第一个元素将插入此索引之后</param>
        public void CopyTo(Array array, int index) {
            // Element i goes to array[index + i], so the array needs room for Count items starting
            // at index; otherwise SetValue throws.
            for (int i = 0; i < Count; i++) {
                array.SetValue(multidropSlideLumpList[i], i + index);
            }
        }

        /// <summary>
        /// 返回集合中滑块的数目
        /// </summary>
        public int Count { get { return multidropSlideLumpList.Count; } }

        /// <summary>
        /// 是否是线程安全
        /// </summary>
        public bool IsSynchronized { get { return false; } }

        /// <summary>
        /// 多滑块对象
        /// </summary>
        public object SyncRoot { get { return this; } }

        /// <summary>
        /// 将 MultidropSlideLump 滑块添加到集合尾
        /// </summary>
        /// <param name="value">MultidropSlideLump 滑块对象</param>
        /// <returns>返回插入的下标索引</returns>
        public int Add(object value) {
            if (value == null) {
                throw new ArgumentNullException("value");
            }
            if (!(value is MultidropSlideLump)) {
                throw new ArgumentException("MultidropSlideLump");
            }
            return Add((MultidropSlideLump)value);
        }

        /// <summary>
        /// 将 MultidropSlideLump 滑块按值的顺序添加到集合中
        /// </summary>
        /// <param name="lump">MultidropSlideLump 滑块对象</param>
        /// <returns>返回插入的下标索引</returns>
        public int Add(MultidropSlideLump lump) {
            if (lump == null) {
                throw new ArgumentNullException("lump");
            }
            // Remove, RemoveAt and Clear reset Owner to null, which is what allows a thumb to be
            // added again later.
            if (lump.Owner != null) {
                throw new ArgumentException("MultidropSlideLump滑块不应该同时被添加到多个地方，请先从原有地方移除再添加");
            }
            lump.Owner = owner;
            // The value is clamped in decimal and written back with OnlySetValue; for example,
            // with MinValue 0 and MaxValue 100, a SelfValue of 120 is stored as 100.
            decimal value = (decimal)lump.SelfValue;
            value = Math.Max(value, (decimal)owner.MinValue);
            value = Math.Min(value, (decimal)owner.MaxValue);
            lump.OnlySetValue((double)value);
            int index = 0;
            ArrayList list = new ArrayList();
            if (multidropSlideLumpList.Count == 0) {
                list.Add(lump);
            } else {
                // Counts the leading thumbs whose value is less than or equal to the new one,
                // stopping at the first larger value. For values 10, 20, 30, a new 20 gets index
                // 2, so equal values go after the existing ones.
                for (int i = 0; i < multidropSlideLumpList.Count; i++) {
                    if (value >= (decimal)((MultidropSlideLump)multidropSlideLumpList[i]).SelfValue) {
                        index++;
                    } else {
                        break;
                    }
                }
                // Index 0 means the new thumb precedes every existing one, so it is placed first
                // before the copy loop runs.
                if (index == 0) {
                    list.Add(lump);
                }
                // Copies the old thumbs and appends the new one right after the thumb at position
                // index - 1. Continuing the example, it goes in after the first 20, giving 10, 20,
                // 20 (new), 30.
                for (int j = 0; j < multidropSlideLumpList.Count; j++) {
                    list.Add(multidropSlideLumpList[j]);
                    if (j + 1 == index) {
                        list.Add(lump);
                    }
                }
            }
            multidropSlideLumpList = list;
            // Recomputes the thumb rectangles and repaints after the order has changed.
            if (owner != null) {
                owner.InitializeRectangle();
                owner.Invalidate();
            }
            // The returned value is the thumb's position in the new list.
            return index;
        }

        /// <summary>
        /// 从多滑块集合中移除所有的 MultidropSlideLump 滑块
        /// </summary>
        public void Clear() {
            // Clears every thumb's Owner before the list is emptied, so the removed thumbs can be
            // added elsewhere.
            for (int i = 0; i < multidropSlideLumpList.Count; i++) {
                ((MultidropSlideLump)multidropSlideLumpList[i]).Owner = null;
            }
            multidropSlideLumpList.Clear();
            if (owner != null) {
                owner.InitializeRectangle();
                owner.Invalidate();
            }
        }

        /// <summary>
        /// 判断多滑块集合中是否存在指定的 MultidropSlideLump 滑块
        /// </summary>
        /// <param name="value">要在多滑块集合中定位的 MultidropSlideLump 滑块对象</param>
        /// <returns>如果在集合中找到滑块对象 MultidropSlideLump，则为 true；否则为 false</returns>
        public bool Contains(object value) {
            // A direct call with null throws, but a call through IList goes to the explicit
            // implementation below and returns false instead.
            if (value == null) throw new ArgumentNullException("value");
            return this.IndexOf(value) != -1;
        }


        /// <summary>
        /// Non-thumb values, including null, return false here without throwing.
        /// </summary>
        bool IList.Contains(object value) {
            if (value is MultidropSlideLump) {
                return Contains((MultidropSlideLump)value);
            }
            return false;
        }
        /// <summary>
        /// 判断多滑块集合中是否存在指定的 MultidropSlideLump 滑块
        /// </summary>
        /// <param name="value">要在多滑块集合中定位的 MultidropSlideLump 滑块对象</param>
        /// <returns>如果在集合中找到滑块对象 MultidropSlideLump，则为它的下标索引；否则为 -1</returns>
        public int IndexOf(object value) {
            // Values that are not thumbs give -1; thumbs are found with ArrayList.IndexOf.
            if (value is MultidropSlideLump) {
                return multidropSlideLumpList.IndexOf(value);
            }
            return -1;
        }

        /// <summary>
        /// 将一个滑块插入到多滑块集合中的指定下标索引处
        /// </summary>
        /// <param name="index">该滑块要插入的下标索引</param>
        /// <param name="value">MultidropSlideLump 滑块，插入到集合中</param>
        public void Insert(int index, object value) {
            if (value == null) {
                throw new ArgumentNullException("value");
            }
            if (!(value is MultidropSlideLump)) {
                throw new ArgumentException("类型应该为 MultidropSlideLump");
            }
            MultidropSlideLump multidropSlideLump = (MultidropSlideLump)value;
            if (multidropSlideLump.Owner != null) {
                throw new ArgumentException("MultidropSlideLump滑块不应该同时被添加到多个地方，请先从原有地方移除再添加");
            }
            Insert(index, (MultidropSlideLump)value);
        }

        /// <summary>
        /// 将一个滑块插入到多滑块集合中的指定下标索引处
        /// </summary>
        /// <param name="index">该滑块要插入的下标索引</param>
        /// <param name="lump">MultidropSlideLump 滑块，插入到集合中</param>
        public void Insert(int index, MultidropSlideLump lump) {
            if (lump == null) {
                throw new ArgumentNullException("lump");
            }
            if (lump.Owner != null) {
                throw new ArgumentException("MultidropSlideLump滑块不应该同时被添加到多个地方，请先从原有地方移除再添加");
            }
            decimal value = (decimal)lump.SelfValue;
            value = Math.Max(value, (decimal)owner.MinValue);
            value = Math.Min(value, (decimal)owner.MaxValue);
            lump.OnlySetValue((double)value);
            // An index past the end is treated as an append.
            if (index > Count) {
                index = Count;
            }
            // Checked after clamping: the value must be at least the previous thumb's and at most
            // the next thumb's. With 10 and 30 in the list, inserting 20 at index 1 passes, while
            // inserting 40 at index 1 throws because 40 > 30.
            if ((index > 0 && lump.SelfValue < ((MultidropSlideLump)multidropSlideLumpList[index - 1]).SelfValue) ||
                (index < multidropSlideLumpList.Count && lump.SelfValue > ((MultidropSlideLump)multidropSlideLumpList[index]).SelfValue)) {
                throw new ArgumentException("要插入的滑块的值必须在前滑块与后滑块范围内");
            }
            ArrayList list = new ArrayList();
            for (int i = 0; i < index; i++) {
                list.Add(multidropSlideLumpList[i]);
            }
            // Owner is set only after the order check has passed, so a rejected thumb is left
            // without an owner.
            lump.Owner = owner;
            list.Add(lump);
            // Count still reports the old list's size here, because the field is not replaced
            // until after this loop.
            for (int i = index; i < Count; i++) {
                list.Add(multidropSlideLumpList[i]);
            }
            multidropSlideLumpList = list;
            if (owner != null) {
                owner.InitializeRectangle();
                owner.Invalidate();
            }
        }

        /// <summary>
        /// 获取集合是否是固定大小
        /// </summary>
        public bool IsFixedSize { get { return false; } }

        /// <summary>
        /// 获取集合是否是只读集合
        /// </summary>
        public bool IsReadOnly { get { return false; } }

        /// <summary>
        /// 从多滑块集合中移除指定的滑块
        /// </summary>
        /// <param name="value">要移除的 MultidropSlideLump 滑块对象</param>
        public void Remove(object value) {
            if (value == null) {
                throw new ArgumentNullException("value");
            }
            if (!(value is MultidropSlideLump)) {
                throw new ArgumentException("MultidropSlideLump");
            }
            Remove((MultidropSlideLump)value);
        }

        /// <summary>
        /// 从多滑块集合中移除指定的滑块
        /// </summary>
        /// <param name="lump">要移除的 MultidropSlideLump 滑块对象</param>
        public void Remove(MultidropSlideLump lump) {
            if (lump == null) {
                throw new ArgumentNullException("lump");
            }
            // Owner is cleared only when the thumb is in this list; ArrayList.Remove silently
            // ignores a missing item.
            if (multidropSlideLumpList.Contains(lump)) {
                lump.Owner = null;
            }
            // Does nothing when the thumb is absent, yet the layout refresh below still runs.
            multidropSlideLumpList.Remove(lump);
            if (owner != null) {
                owner.InitializeRectangle();
                owner.Invalidate();
            }
        }

        /// <summary>
        /// 从多滑块集合的指定下标索引处移除 MultidropSlideLump 滑块
        /// </summary>
        /// <param name="index">该滑块索引下标</param>
        public void RemoveAt(int index) {
            ((MultidropSlideLump)multidropSlideLumpList[index]).Owner = null;
            multidropSlideLumpList.RemoveAt(index);
            // A bad index has already thrown on the read above, before anything was changed.
            if (owner != null) {
                owner.InitializeRectangle();
                owner.Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置多滑块集合中指定下标索引处的 MultidropSlideLump 滑块
        /// </summary>
        /// <param name="index">指定的下标索引</param>
        /// <returns>返回该下标索引处的 MultidropSlideLump 滑块</returns>
        public MultidropSlideLump this[int index] {
            // Read-only access; the position of a thumb changes only through Add, Insert and the
            // Remove methods, which keep the ordering and Owner rules.
            get { return (MultidropSlideLump)multidropSlideLumpList[index]; }
            private set { throw new NotSupportedException("不允许直接修改滑块引用，请使用 Remove、Add 方式添加"); }
        }

        /// <summary>
        /// 获取或设置多滑块集合中指定下标索引处的 MultidropSlideLump 滑块
        /// </summary>
        /// <param name="index">指定的下标索引</param>
        /// <returns>返回该下标索引处的 MultidropSlideLump 滑块</returns>
        object IList.this[int index] {
            get { return multidropSlideLumpList[index]; }
            // Setting an item through IList always throws, even though IsReadOnly and IsFixedSize
            // both return false.
            set { throw new NotSupportedException("不允许直接修改滑块引用，请使用 Remove、Add 方式添加"); }
        }
    }
}

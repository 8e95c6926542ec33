/*
 * Keeps the ordered ProcedureItems of one Procedure and ties each stored item's Owner to that
 * Procedure. Items whose Owner is already set are rejected. Each add, insert, replace, removal or
 * clear updates Owner on the affected items. When an owner exists, each of these changes also
 * calls InitializeProcedureRectangle and then Invalidate on it, and removals keep its ActiveIndex
 * in range. The object-typed IList members check the type, then forward to the typed members or
 * repeat their steps.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using QUASAREL.Design;

namespace QUASAREL
{
    [Editor(typeof(QUASAREL.Design.CollectionTextHelpEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class ProcedureItemCollection : IList
    {
        #region - Constructor -

        /// <summary>
        /// May be null. The owner updates are then skipped, and added items keep a null Owner.
        /// </summary>
        private Procedure owner;
        private ArrayList procedureItemList = new ArrayList();
        internal ProcedureItemCollection(Procedure owner)
        {
            this.owner = owner;
        }
        #endregion

        /// <summary>
        /// Enumerates a snapshot array, so the list can be changed while looping without breaking
        /// the enumeration.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            ProcedureItem[] items = new ProcedureItem[procedureItemList.Count];
            for (int i = 0; i < items.Length; i++)
                items[i] = (ProcedureItem)procedureItemList[i];
            return items.GetEnumerator();
        }

        /// <summary>
        /// Item i goes to array position index + i; Array.SetValue rejects positions outside the
        /// array.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            for (int i = 0; i < this.Count; i++)
                array.SetValue(procedureItemList[i], i + index);
        }
        public int Count { get { return procedureItemList.Count; } }

        public bool IsSynchronized { get { return false; } }

        /// <summary>
        /// Returns the collection itself as the lock object. IsSynchronized is false, so callers
        /// must lock on it themselves.
        /// </summary>
        public object SyncRoot { get { return this; } }

        public int Add(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            if (value is ProcedureItem)
                return Add((ProcedureItem)value);
            throw new ArgumentException("ProcedureItem");
        }

        public int Add(ProcedureItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            // An item owned elsewhere must first be removed there, which clears its Owner.
            if (item.Owner != null)
                throw new ArgumentException("ProcedureItem选项不应该同时被添加到多个地方，请先从原有地方移除再添加");
            item.Owner = owner;
            procedureItemList.Add(item);
            if (owner != null)
            {
                owner.InitializeProcedureRectangle();
                owner.Invalidate();
            }
            // The item was appended, so its index is the last one: with 2 items before the call,
            // Add returns 2.
            return Count - 1;
        }

        public void Clear()
        {
            for (int i = 0; i < procedureItemList.Count; i++)
                ((ProcedureItem)procedureItemList[i]).Owner = null;
            procedureItemList.Clear();
            if (owner != null)
            {
                owner.InitializeProcedureRectangle();
                owner.Invalidate();
                // With no items left, -1 marks that no node is active.
                owner.ActiveIndex = -1;
            }
        }

        public bool Contains(object value)
        {
            if (value == null) throw new ArgumentNullException("value");
            return IndexOf(value) != -1;
        }

        /// <summary>
        /// Through IList, null and non-items give false instead of the ArgumentNullException thrown
        /// by the public Contains.
        /// </summary>
        bool IList.Contains(object item)
        {
            if (item is ProcedureItem)
                return Contains((ProcedureItem)item);
            return false;
        }

        /// <summary>
        /// Only ProcedureItem instances are searched; any other value yields -1.
        /// </summary>
        public int IndexOf(object item)
        {
            if (item is ProcedureItem)
                return procedureItemList.IndexOf(item);
            return -1;
        }

        /// <summary>
        /// An index above Count is clamped to Count and appends the item. Example: with 3 items,
        /// Insert(7, x) places x at index 3. A negative index puts the item first.
        /// </summary>
        public void Insert(int index, object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            if (!(value is ProcedureItem))
                throw new ArgumentException("类型应该为 ProcedureItem");
            ProcedureItem item = (ProcedureItem)value;
            if (item.Owner != null)
                throw new ArgumentException("ProcedureItem选项不应该同时被添加到多个地方，请先从原有地方移除再添加");
            if (index > Count)
                index = Count;
            if (index < 0)
                index = 0;
            // Rebuilds the list instead of inserting in place. Count in the second loop still
            // reads the old list, because the field is swapped only afterwards. Example: items A,
            // B, C with index 1 give A, x, B, C.
            ArrayList NewList = new ArrayList();
            for (int i = 0; i < index; i++)
                NewList.Add(procedureItemList[i]);
            item.Owner = owner;
            NewList.Add(value);
            for (int i = index; i < Count; i++)
                NewList.Add(procedureItemList[i]);
            procedureItemList = NewList;
            if (owner != null)
            {
                owner.InitializeProcedureRectangle();
                owner.Invalidate();
            }
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Remove(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            if (!(value is ProcedureItem))
                throw new ArgumentException("ProcedureItem");

            Remove((ProcedureItem)value);
        }

        /// <summary>
        /// Owner is cleared only when the item is in this list. Afterwards ActiveIndex is pulled
        /// back to the last valid index, or -1 when the list is empty.
        /// </summary>
        public void Remove(ProcedureItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            if (procedureItemList.Contains(item))
                item.Owner = null;
            procedureItemList.Remove(item);

            if (owner != null)
            {
                owner.InitializeProcedureRectangle();
                owner.Invalidate();
                // Example: with 3 items and ActiveIndex 2, removing one leaves Count 2, so
                // ActiveIndex becomes 1.
                if (owner.ActiveIndex > Count - 1)
                    owner.ActiveIndex = Count - 1;
            }
        }

        /// <summary>
        /// An out-of-range index throws from the ArrayList before any Owner or layout changes.
        /// </summary>
        public void RemoveAt(int index)
        {
            ((ProcedureItem)procedureItemList[index]).Owner = null;
            procedureItemList.RemoveAt(index);
            if (owner != null)
            {
                owner.InitializeProcedureRectangle();
                owner.Invalidate();
                if (owner.ActiveIndex > Count - 1)
                    owner.ActiveIndex = Count - 1;
            }
        }

        public ProcedureItem this[int index]
        {
            get { return (ProcedureItem)procedureItemList[index]; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                // When the collection has an owner, storing the item already at that slot throws
                // here, since its Owner is set.
                if (value.Owner != null)
                    throw new ArgumentException("ProcedureItem选项不应该同时被添加到多个地方，请先从原有地方移除再添加");
                ((ProcedureItem)procedureItemList[index]).Owner = null;
                value.Owner = owner;
                procedureItemList[index] = value;
                if (owner != null)
                {
                    owner.InitializeProcedureRectangle();
                    owner.Invalidate();
                }
            }
        }

        object IList.this[int index]
        {
            get { return procedureItemList[index]; }
            // Same steps as the typed setter, with a type check first because IList accepts any
            // object.
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (!(value is ProcedureItem))
                    throw new ArgumentException("类型应该为 ProcedureItem");
                if (((ProcedureItem)value).Owner != null)
                    throw new ArgumentException("ProcedureItem选项不应该同时被添加到多个地方，请先从原有地方移除再添加");

                ((ProcedureItem)procedureItemList[index]).Owner = null;
                ((ProcedureItem)value).Owner = owner;
                procedureItemList[index] = value;
                if (owner != null)
                {
                    owner.InitializeProcedureRectangle();
                    owner.Invalidate();
                }
            }
        }
    }
}

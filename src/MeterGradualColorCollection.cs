/*
 * Keeps an ordered list of gradient stops for a Meter, backed by an ArrayList and exposed through
 * the non-generic IList interface. The owning meter is passed to the internal constructor. Each
 * call that changes the list (Add, Clear, Insert, Remove, RemoveAt and both indexer setters) calls
 * owner.Invalidate() after the change. Enumeration works over a snapshot array. The Editor
 * attribute attaches CollectionHelpEditor as the design-time editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using QUASAREL.Design;
using System.Drawing.Design;
using System.Collections;


namespace QUASAREL
{
    /// <summary>
    /// 渐变色集合
    /// </summary>
    [Editor(typeof(CollectionHelpEditor), typeof(UITypeEditor))]
    public class MeterGradualColorCollection : IList
    {
        internal MeterGradualColorCollection(Meter owner)
        {
            this.owner = owner;
        }

        public IEnumerator GetEnumerator()
        {
            // Copies the items into a new array first, so the enumerator walks that copy rather
            // than the live list.
            MeterGradualColor[] targetArray = new MeterGradualColor[Count];
            for (int i = 0; i < targetArray.Length; i++)
            {
                targetArray[i] = (MeterGradualColor)meterGradualColorList[i];
            }
            return targetArray.GetEnumerator();
        }

        public void CopyTo(Array array, int index)
        {
            // Item i goes to slot i + index, so three items copied at index 2 fill slots 2 to 4.
            // Array.SetValue throws if the target array is too short.
            for (int i = 0; i < Count; i++)
            {
                array.SetValue(meterGradualColorList[i], i + index);
            }
        }

        public int Count
        {
            get { return meterGradualColorList.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public int Add(object value)
        {
            // Null also fails this type test, so Add(null) through this overload throws
            // ArgumentException rather than ArgumentNullException.
            if (!(value is MeterGradualColor))
            {
                throw new ArgumentException("MeterGradualColor");
            }
            return Add((MeterGradualColor)value);
        }

        public int Add(MeterGradualColor value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            meterGradualColorList.Add(value);
            owner.Invalidate();
            // Returns the new item's position, which is the last slot: 0 for the first stop added.
            return Count - 1;
        }

        public void Clear()
        {
            meterGradualColorList.Clear();
            owner.Invalidate();
        }

        public bool Contains(object value)
        {
            // IndexOf uses ArrayList.IndexOf, which calls Equals. MeterGradualColor does not
            // override Equals, so two stops with the same values still count as different items.
            if (value == null)
                throw new ArgumentNullException("value");
            return (IndexOf(value) != -1);
        }

        bool IList.Contains(object value)
        {
            // Unlike the public overload, this returns false for null or for other types instead
            // of throwing.
            if (value is MeterGradualColor)
            {
                return Contains((MeterGradualColor)value);
            }
            else
                return false;
        }

        public int IndexOf(object value)
        {
            if (value is MeterGradualColor)
            {
                return meterGradualColorList.IndexOf(value);
            }
            else
                return -1;
        }

        public void Insert(int index, object value)
        {
            // An index past the end is clamped to Count, so with two items Insert(5, x) appends x
            // at position 2.
            if (index > Count)
            {
                index = Count;
            }

            // Builds a new list: the first index items, then the value, then the rest. The field
            // is swapped in only afterwards.
            ArrayList newGroupList = new ArrayList();

            for (int i = 0; i < index; i++)
            {
                newGroupList.Add(meterGradualColorList[i]);
            }
            newGroupList.Add(value);
            // Count still reads the old list here, because the field has not been replaced yet.
            for (int i = index; i < Count; i++)
            {
                newGroupList.Add(meterGradualColorList[i]);
            }
            meterGradualColorList = newGroupList;
            owner.Invalidate();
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
            if (!(value is MeterGradualColor))
            {
                throw new ArgumentException("MeterGradualColor");
            }
            Remove((MeterGradualColor)value);
        }

        public void Remove(MeterGradualColor value)
        {
            // ArrayList.Remove does nothing when the value is not found, but the owner is still
            // invalidated.
            meterGradualColorList.Remove(value);
            owner.Invalidate();
        }

        public void RemoveAt(int index)
        {
            // An invalid index throws before Invalidate runs, so the owner is not invalidated in
            // that case.
            meterGradualColorList.RemoveAt(index);
            owner.Invalidate();
        }

        public MeterGradualColor this[int index]
        {
            get
            {
                return (MeterGradualColor)meterGradualColorList[index];
            }
            set
            {
                meterGradualColorList[index] = value;
                owner.Invalidate();
            }
        }

        object IList.this[int index]
        {
            get
            {
                return meterGradualColorList[index];
            }
            set
            {
                // The cast throws InvalidCastException for any other non-null type before the list
                // changes.
                meterGradualColorList[index] = (MeterGradualColor)value;
                owner.Invalidate();
            }
        }

        private Meter owner;
        /// <summary>
        /// Insert replaces this reference with a new list rather than changing it in place.
        /// </summary>
        private ArrayList meterGradualColorList = new ArrayList();
    }
}

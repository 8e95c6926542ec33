using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using QUASAREL.Design;
using System.Drawing.Design;

namespace QUASAREL
{
	/// <summary>
	/// 梯形百分比颜色
	/// </summary>
	[TypeConverter(typeof(PropertyOrderConverter))]
	public class GradualPercentageColor
	{
		/// <summary>
		/// 渐变范围值 0~1
		/// </summary>
		[Description("渐变范围值 0-1")]
		[PropertyOrder(-200)]
		[DefaultValue(0f)]
		public float Position
		{
			set
			{
				// The equality test sees the raw value, before clamping.
				if (this.position == value) return;
				// Out-of-range input is clamped, not rejected. For example, -0.2 is stored as 0
				// and 1.5 as 1.
				if (value < 0f) value = 0f;
				if (value > 1f) value = 1f;
				this.position = value;
			}
			get
			{
				return this.position;
			}
		}
		/// <summary>
		/// 渐变范围值对应颜色
		/// </summary>
		[Description("渐变范围值对应颜色")]
		[PropertyOrder(-200)]
		[DefaultValue(typeof(Color), "")]
		public Color Color
		{
			set
			{
				if (this.color == value) return;
				this.color = value;
			}
			get
			{
				return this.color;
			}
		}
		/// <summary>
		/// 百分比例
		/// </summary>
		private float position = 0f;
		/// <summary>
		/// 颜色
		/// </summary>
		private Color color = Color.Empty;
	}

	/// <summary>
	/// 梯形百分比颜色集合
	/// </summary>
	[Editor(typeof(CollectionHelpEditor), typeof(UITypeEditor))]
	public class GradualPercentageColorCollection : IList
	{
		/// <summary>
		/// 所属控件
		/// </summary>
		private Control owner = null;
		/// <summary>
		/// 梯形百分比颜色集合
		/// </summary>
		private ArrayList gradualPercentageColorList = new ArrayList();
		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="owner"></param>
		internal GradualPercentageColorCollection(Control owner)
		{
			this.owner = owner;
		}
		#region IList 成员

		/// <summary>
		/// Enumerates over a snapshot array, so the collection can change during a foreach without
		/// the enumerator seeing it or failing.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			GradualPercentageColor[] ary = new GradualPercentageColor[this.Count];
			for (int i = 0; i < ary.Length; i++)
			{
				ary[i] = (GradualPercentageColor)gradualPercentageColorList[i];
			}
			return ary.GetEnumerator();
		}

		public void CopyTo(Array array, int index)
		{
			for (int i = 0; i < Count; i++)
			{
				// Items are written starting at index in the target array. The target needs room
				// for index + Count items.
				array.SetValue(gradualPercentageColorList[i], i + index);
			}
		}

		public int Count
		{
			get { return this.gradualPercentageColorList.Count; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// IsSynchronized is false. Callers who lock must use this object themselves.
		/// </summary>
		public object SyncRoot
		{
			get { return this; }
		}




		/// <summary>
		/// The untyped overloads check the type first, then hand off to the typed versions so the
		/// repaint happens in one place.
		/// </summary>
		public int Add(object value)
		{
			// Check to see if the object passed is not null.
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			// Check to see if the type of the object passed
			// is GradualPercentageColor.
			if (!(value is GradualPercentageColor))
			{
				throw new ArgumentException("GradualPercentageColor");
			}

			// Call the typed Add.
			return Add((GradualPercentageColor)value);
		}

		public int Add(GradualPercentageColor value)
		{
			// Check to see if the object passed is not null.
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			gradualPercentageColorList.Add(value);
			owner.Invalidate();
			// The new stop always goes at the end, so its index is the last one.
			return this.Count - 1;
		}

		public void Clear()
		{
			// Call Clear on the contained ArrayList object.
			this.gradualPercentageColorList.Clear();
			owner.Invalidate();
		}

		/// <summary>
		/// A null argument throws here, while the IList version returns false for anything that is
		/// not a stop.
		/// </summary>
		public bool Contains(object value)
		{
			if (value == null) throw new ArgumentNullException("value");

			return !(this.IndexOf(value) == -1);
		}

		bool IList.Contains(object value)
		{
			if (value is GradualPercentageColor)
			{
				return Contains((GradualPercentageColor)value);
			}
			return false;
		}

		public int IndexOf(object value)
		{
			if (value is GradualPercentageColor)
			{
				// There is no Equals override, so the lookup is by reference. Two stops with the
				// same position and color still count as different items.
				return gradualPercentageColorList.IndexOf(value);
			}
			return -1;
		}

		/// <summary>
		/// An index past Count is treated as an append. For example, with 3 stops, index 10 puts
		/// the new stop at position 3.
		/// </summary>
		public void Insert(int index, object value)
		{
			// Check to see if the object passed is not null.
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			// Check to see if the type of the object passed
			// is GradualPercentageColor.
			if (!(value is GradualPercentageColor))
			{
				throw new ArgumentException("GradualPercentageColor");
			}

			// Check to see if the index passed is not greater
			// than the Count, if so set the index to the Count.
			if (index > this.Count)
			{
				index = this.Count;
			}

			// Create a temporary ArrayList to store the colors
			// being contained.
			ArrayList tempColor = new ArrayList();

			// Copy the objects before the index.
			for (int i = 0; i < index; i++)
			{
				tempColor.Add(gradualPercentageColorList[i]);
			}

			// Call Add on the ArrayList object with the object passed.
			tempColor.Add(value);

			// Copy the objects from the index on.
			for (int i = index; i < this.Count; i++)
			{
				tempColor.Add(gradualPercentageColorList[i]);
			}

			// Assign the temporary ArrayList to the contained
			// ArrayList object.
			gradualPercentageColorList = tempColor;
			// Every change to the list ends by repainting the owner. The owner must therefore be
			// non-null for any edit to work.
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
			// Check to see if the object passed is not null.
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			// Check to see if the type of the object passed
			// is GradualPercentageColor.
			if (!(value is GradualPercentageColor))
			{
				throw new ArgumentException("GradualPercentageColor");
			}

			// Call the typed Remove with the object passed.
			Remove((GradualPercentageColor)value);
		}

		public void Remove(GradualPercentageColor value)
		{
			// Check to see if the object passed is not null.
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			// Call Remove on the contained ArrayList object
			// with the object passed.
			gradualPercentageColorList.Remove(value);
			owner.Invalidate();
		}

		public void RemoveAt(int index)
		{
			gradualPercentageColorList.RemoveAt(index);
			owner.Invalidate();
		}

		public GradualPercentageColor this[int index]
		{
			get
			{
				return (GradualPercentageColor)gradualPercentageColorList[index];
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				// Replacing a stop checks only for null, and the index must already exist.
				gradualPercentageColorList[index] = value;
				owner.Invalidate();
			}
		}

		object IList.this[int index]
		{
			get
			{
				return gradualPercentageColorList[index];
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				if (!(value is GradualPercentageColor))
				{
					throw new ArgumentException("GradualPercentageColor");
				}
				gradualPercentageColorList[index] = (GradualPercentageColor)value;
				owner.Invalidate();
			}
		}
		#endregion
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUASAREL
{
	/// <summary>
	/// TabControlPlus 导航按钮 (向前、向后滚动标签)
	/// </summary>
	[TypeConverter(typeof(PropertyOrderConverter))]
	public class TabControlPlusNavigationButton
	{
		private readonly TabControlPlus owner;

		/// <summary>
		/// The owner is required: every setter below calls into it, so a button cannot exist apart
		/// from its TabControlPlus.
		/// </summary>
		public TabControlPlusNavigationButton(TabControlPlus owner)
		{
			this.owner = owner;
		}

		[Description("按钮样式"), Category("杂项"), PropertyOrder(-200)]
		[DefaultValue(TabControlPlusNavigationButtonStyles.Default)]
		public TabControlPlusNavigationButtonStyles Style
		{
			get { return style; }
			// An unchanged value returns early, so assigning the same style does not trigger a
			// repaint.
			set { if (style == value) return; style = value; owner.Invalidate(); }
		}
		TabControlPlusNavigationButtonStyles style = TabControlPlusNavigationButtonStyles.Default;

		[Description("按钮Size"), Category("杂项"), PropertyOrder(-198)]
		[DefaultValue(typeof(Size), "12, 12")]
		public Size Size
		{
			get { return size; }
			// Size and LRMargin move the button rectangles, so layout is recomputed before the
			// repaint; Style, Image and the colours only repaint.
			set { if (size == value) return; size = value; owner.InitializeRectangle(); owner.Invalidate(); }
		}
		Size size = new Size(12, 12);

		[Description("按钮左右外边距"), Category("杂项"), PropertyOrder(-196)]
		[DefaultValue(typeof(LRMargin), "2, 2")]
		public LRMargin LRMargin
		{
			get { return lRMargin; }
			set { if (lRMargin == value) return; lRMargin = value; owner.InitializeRectangle(); owner.Invalidate(); }
		}
		LRMargin lRMargin = new LRMargin(2, 2);

		[Description("按钮图片 (Image样式)"), Category("杂项"), PropertyOrder(-194)]
		[DefaultValue(null)]
		public Image Image
		{
			get { return image; }
			// Images are compared by reference: changing the pixels of the same Image object and
			// assigning it again does not repaint.
			set { if (image == value) return; image = value; owner.Invalidate(); }
		}
		Image image = null;

		[Description("背景颜色（正常）"), Category("杂项"), PropertyOrder(-192), DefaultValue(typeof(Color), "Transparent")]
		public Color BackNormalColor { get { return backNormalColor; } set { if (backNormalColor == value) return; backNormalColor = value; owner.Invalidate(); } }
		Color backNormalColor = Color.Transparent;

		[Description("背景颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-191), DefaultValue(typeof(Color), "224, 238, 238")]
		public Color BackEnterColor { get { return backEnterColor; } set { if (backEnterColor == value) return; backEnterColor = value; owner.Invalidate(); } }
		Color backEnterColor = Color.FromArgb(224, 238, 238);

		[Description("箭头颜色（正常）"), Category("杂项"), PropertyOrder(-190), DefaultValue(typeof(Color), "110, 153, 153")]
		public Color ArrowNormalColor { get { return arrowNormalColor; } set { if (arrowNormalColor == value) return; arrowNormalColor = value; owner.Invalidate(); } }
		Color arrowNormalColor = Color.FromArgb(110, 153, 153);

		[Description("箭头颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-189), DefaultValue(typeof(Color), "60, 100, 100")]
		public Color ArrowEnterColor { get { return arrowEnterColor; } set { if (arrowEnterColor == value) return; arrowEnterColor = value; owner.Invalidate(); } }
		Color arrowEnterColor = Color.FromArgb(60, 100, 100);

		/// <summary>
		/// 按钮区域 (含外边距)
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle M_Rect { get; internal set; }

		/// <summary>
		/// 按钮区域
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle C_Rect { get; internal set; }
	}

	/// <summary>
	/// 标签自定义按钮
	/// </summary>
	[TypeConverter(typeof(PropertyOrderConverter))]
	public class TabItemCustomButton
	{
		/// <summary>
		/// 所属控件 (TabControlPlus 或 TabPagePlus)，由集合设置
		/// </summary>
		internal Control owner = null;

		[Description("是否显示"), Category("杂项"), PropertyOrder(-200)]
		[DefaultValue(true)]
		public bool Visible
		{
			get { return visible; }
			// Visibility changes the space the tab needs, so the owner is laid out again, not just
			// repainted.
			set { if (visible == value) return; visible = value; TabControlPlus.InitializeOwner(owner); }
		}
		bool visible = true;

		[Description("按钮Size"), Category("杂项"), PropertyOrder(-198)]
		[DefaultValue(typeof(Size), "16, 16")]
		public Size Size
		{
			get { return size; }
			set { if (size == value) return; size = value; TabControlPlus.InitializeOwner(owner); }
		}
		Size size = new Size(16, 16);

		[Description("按钮左右外边距"), Category("杂项"), PropertyOrder(-196)]
		[DefaultValue(typeof(LRMargin), "2, 2")]
		public LRMargin LRMargin
		{
			get { return lRMargin; }
			set { if (lRMargin == value) return; lRMargin = value; TabControlPlus.InitializeOwner(owner); }
		}
		LRMargin lRMargin = new LRMargin(2, 2);

		[Description("按钮图片"), Category("杂项"), PropertyOrder(-194)]
		[DefaultValue(null)]
		public Image Image
		{
			get { return image; }
			// The owner may be null while the button is outside any collection. A TabPagePlus tab
			// is drawn by its parent control, so the parent is repainted as well.
			set { if (image == value) return; image = value; if (owner != null) { owner.Invalidate(); if (owner.Parent != null) owner.Parent.Invalidate(); } }
		}
		Image image = null;

		/// <summary>
		/// 按钮区域 (含外边距)
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RectangleF M_Rect { get; internal set; }

		/// <summary>
		/// 按钮区域
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RectangleF C_Rect { get; internal set; }
	}

	/// <summary>
	/// 标签栏全局自定义按钮 (位于标签栏末端)
	/// </summary>
	public class TabControlPlusGlobalCustomButtton : TabItemCustomButton
	{
	}

	/// <summary>
	/// 自定义按钮集合
	/// </summary>
	public class TabControlPlusCustomButtonCollection<T> : IList where T : TabItemCustomButton
	{
		/// <summary>
		/// The owner is handed to every button added here, so a button's setters reach the control
		/// that draws it.
		/// </summary>
		private readonly Control owner;
		private readonly List<T> buttons = new List<T>();

		public TabControlPlusCustomButtonCollection(Control owner)
		{
			this.owner = owner;
		}

		public T this[int index]
		{
			get { return buttons[index]; }
		}

		public int Count
		{
			get { return buttons.Count; }
		}

		public void Add(T button)
		{
			// Add goes through Insert so that ownership and relayout are handled in one place.
			Insert(buttons.Count, button);
		}

		public void Insert(int index, T button)
		{
			// The owner is set before the relayout, so the layout pass already sees the button as
			// belonging here.
			button.owner = owner;
			buttons.Insert(index, button);
			TabControlPlus.InitializeOwner(owner);
		}

		public void Remove(T button)
		{
			// Only a button that was actually in the list loses its owner; removing a button that
			// is not in the list changes nothing.
			if (buttons.Remove(button))
			{
				button.owner = null;
				TabControlPlus.InitializeOwner(owner);
			}
		}

		public void Clear()
		{
			// Owners are cleared first, so buttons that are let go no longer relayout this control
			// when their properties change.
			buttons.ForEach(b => b.owner = null);
			buttons.Clear();
			TabControlPlus.InitializeOwner(owner);
		}

		public IEnumerator GetEnumerator()
		{
			// Enumerates a copy, so the list can be changed during a foreach without the
			// enumerator throwing.
			return buttons.ToArray().GetEnumerator();
		}

		#region IList 成员
		object IList.this[int index]
		{
			get { return buttons[index]; }
			// Replacing an item by index is not supported; remove it and insert the new button
			// instead.
			set { throw new NotSupportedException(); }
		}
		/// <summary>
		/// Add always appends, so the new index is the last one.
		/// </summary>
		int IList.Add(object value) { Add((T)value); return buttons.Count - 1; }
		void IList.Insert(int index, object value) { Insert(index, (T)value); }
		/// <summary>
		/// Values of the wrong type are ignored rather than rejected.
		/// </summary>
		void IList.Remove(object value) { if (value is T) Remove((T)value); }
		void IList.RemoveAt(int index) { Remove(buttons[index]); }
		int IList.IndexOf(object value) { return value is T ? buttons.IndexOf((T)value) : -1; }
		bool IList.Contains(object value) { return value is T && buttons.Contains((T)value); }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)buttons).CopyTo(array, index); }
		#endregion
	}

	/// <summary>
	/// 标签选择列表设置
	/// </summary>
	[TypeConverter(typeof(PropertyOrderConverter))]
	public class TabControlPlusPicker
	{
		private readonly TabControlPlus owner;

		public TabControlPlusPicker(TabControlPlus owner)
		{
			this.owner = owner;
		}

		[Description("选择列表项字体"), Category("杂项"), PropertyOrder(-200)]
		public Font ItemFont
		{
			// While no font is set this follows the owner's Font; assigning null restores that
			// fallback.
			get { return itemFont ?? owner.Font; }
			set { if (itemFont == value) return; itemFont = value; owner.InitializeRectangle(); }
		}
		Font itemFont = null;
	}

	/// <summary>
	/// 呈現頁籤項目背景之前事件引數(TabControlPlus.TabItemDrawBackgroundBefore)；Cancel 為 true 時不繪製預設背景
	/// </summary>
	public class TabItemDrawBackgroundBeforeEventArgs : TabItemDrawBackgroundAfterEventArgs
	{
		/// <summary>
		/// The geometry comes from the "after" arguments; Cancel is the only addition.
		/// </summary>
		public TabItemDrawBackgroundBeforeEventArgs(TabPagePlus tabPage, float dpi, Graphics graphics, RectangleF tabBarBounds_P, RectangleF tabBarBounds_C, RectangleF itemsClipBounds_C, RectangleF bounds_M, RectangleF bounds_P, RectangleF bounds_C, RectangleF clipBounds_P, bool cancel)
			: base(tabPage, dpi, graphics, tabBarBounds_P, tabBarBounds_C, itemsClipBounds_C, bounds_M, bounds_P, bounds_C, clipBounds_P)
		{
			Cancel = cancel;
		}

		/// <summary>
		/// 是否取消預設背景繪製
		/// </summary>
		public bool Cancel { get; set; }
	}
}

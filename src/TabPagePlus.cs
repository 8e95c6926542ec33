using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QUASAREL
{
	/// <summary>
	/// TabControlPlus 的标签页
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	[DefaultEvent("Click")]
	[DefaultProperty("Text")]
	[Designer(typeof(Design.TabPagePlusDesigner))]
	public class TabPagePlus : Panel
	{
		#region 事件
		/// <summary>
		/// Handlers are kept in the control's Events list. Each static key object stands for one
		/// event across all instances.
		/// </summary>
		public delegate void TabItemIcoDrawAfterEventHandler(object sender, TabItemIcoDrawAfterEventArgs e);
		public delegate void TabItemInterchangingEventHandler(object sender, TabItemInterchangeingEventArgs e);
		public delegate void TabItemInterchangedEventHandler(object sender, TabItemInterchangedEventArgs e);

		private static readonly object EventTabItemIcoDrawAfter = new object();
		private static readonly object EventTabItemInterchanging = new object();
		private static readonly object EventTabItemInterchanged = new object();

		/// <summary>
		/// 标签图标绘制后事件
		/// </summary>
		[Description("标签图标绘制后事件")]
		public event TabItemIcoDrawAfterEventHandler TabItemIcoDrawAfter
		{
			add { Events.AddHandler(EventTabItemIcoDrawAfter, value); }
			remove { Events.RemoveHandler(EventTabItemIcoDrawAfter, value); }
		}

		/// <summary>
		/// 标签拖动互换前事件 (可取消)
		/// </summary>
		[Description("标签拖动互换前事件")]
		public event TabItemInterchangingEventHandler TabItemInterchanging
		{
			add { Events.AddHandler(EventTabItemInterchanging, value); }
			remove { Events.RemoveHandler(EventTabItemInterchanging, value); }
		}

		/// <summary>
		/// 标签拖动互换后事件
		/// </summary>
		[Description("标签拖动互换后事件")]
		public event TabItemInterchangedEventHandler TabItemInterchanged
		{
			add { Events.AddHandler(EventTabItemInterchanged, value); }
			remove { Events.RemoveHandler(EventTabItemInterchanged, value); }
		}

		protected internal virtual void OnTabItemIcoDrawAfter(TabItemIcoDrawAfterEventArgs e)
		{
			// The cast yields null when nothing is subscribed, so raising with no handlers is a
			// no-op.
			TabItemIcoDrawAfterEventHandler handler = Events[EventTabItemIcoDrawAfter] as TabItemIcoDrawAfterEventHandler;
			if (handler != null) { handler(this, e); }
		}

		protected internal virtual void OnTabItemInterchanging(TabItemInterchangeingEventArgs e)
		{
			TabItemInterchangingEventHandler handler = Events[EventTabItemInterchanging] as TabItemInterchangingEventHandler;
			if (handler != null) { handler(this, e); }
		}

		protected internal virtual void OnTabItemInterchanged(TabItemInterchangedEventArgs e)
		{
			TabItemInterchangedEventHandler handler = Events[EventTabItemInterchanged] as TabItemInterchangedEventHandler;
			if (handler != null) { handler(this, e); }
		}
		#endregion

		#region 属性
		public TabPagePlus()
		{
			// The page owns its button collection, so changing a button relayouts the
			// TabControlPlus that holds this page.
			tabItemCustomButtons = new TabControlPlusCustomButtonCollection<TabItemCustomButton>(this);
		}

		/// <summary>
		/// 标签文本
		/// </summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return base.Text; }
			// Overridden only to expose Text to the designer; the relayout on change happens in
			// OnTextChanged.
			set { base.Text = value; }
		}

		[Description("标签图标"), Category("杂项_标签"), PropertyOrder(-200)]
		[DefaultValue(null)]
		public Image Ico
		{
			get { return ico; }
			// Properties that change the tab's size call InitializeParent to relayout; properties
			// that change only its look call InvalidateParent to repaint.
			set { if (ico == value) return; ico = value; InitializeParent(); }
		}
		Image ico = null;

		[Description("是否显示标签图标（Auto采用通用设置）"), Category("杂项_标签"), PropertyOrder(-198)]
		[DefaultValue(TabItemIcoVisibles.Auto)]
		public TabItemIcoVisibles TabItemIcoVisible
		{
			get { return tabItemIcoVisible; }
			set { if (tabItemIcoVisible == value) return; tabItemIcoVisible = value; InitializeParent(); }
		}
		TabItemIcoVisibles tabItemIcoVisible = TabItemIcoVisibles.Auto;

		[Description("是否显示标签关闭按钮（Auto采用通用设置）"), Category("杂项_标签"), PropertyOrder(-196)]
		[DefaultValue(TabItemCloseButtonVisibles.Auto)]
		public TabItemCloseButtonVisibles TabItemCloseButtonVisible
		{
			get { return tabItemCloseButtonVisible; }
			set { if (tabItemCloseButtonVisible == value) return; tabItemCloseButtonVisible = value; InitializeParent(); }
		}
		TabItemCloseButtonVisibles tabItemCloseButtonVisible = TabItemCloseButtonVisibles.Auto;

		[Description("标签宽度是否随文本自动调整（Auto采用通用设置）"), Category("杂项_标签"), PropertyOrder(-194)]
		[DefaultValue(TabItemAutoWidthMode.Auto)]
		public TabItemAutoWidthMode TabItemAutoWidth
		{
			get { return tabItemAutoWidth; }
			set { if (tabItemAutoWidth == value) return; tabItemAutoWidth = value; InitializeParent(); }
		}
		TabItemAutoWidthMode tabItemAutoWidth = TabItemAutoWidthMode.Auto;

		[Description("标签固定宽度（-1采用通用设置 TabItemSize）"), Category("杂项_标签"), PropertyOrder(-192)]
		[DefaultValue(-1)]
		public int TabItemFixedWidth
		{
			get { return tabItemFixedWidth; }
			// Anything below -1 is clamped: -5 is stored as -1, meaning "use TabItemSize". 0 is
			// kept as a real width.
			set { if (value < -1) value = -1; if (tabItemFixedWidth == value) return; tabItemFixedWidth = value; InitializeParent(); }
		}
		int tabItemFixedWidth = -1;

		[Description("标签文本是否竖排（标签栏在左右且垂直布局时）"), Category("杂项_标签"), PropertyOrder(-190)]
		[DefaultValue(false)]
		public bool TabItemTextVerticalLayout
		{
			get { return tabItemTextVerticalLayout; }
			set { if (tabItemTextVerticalLayout == value) return; tabItemTextVerticalLayout = value; InitializeParent(); }
		}
		bool tabItemTextVerticalLayout = false;

		[Description("标签文本过长时是否显示省略号"), Category("杂项_标签"), PropertyOrder(-188)]
		[DefaultValue(true)]
		public bool TabItemTextEllipsisCharacter
		{
			get { return tabItemTextEllipsisCharacter; }
			// The ellipsis does not change the tab's width, so a repaint is enough.
			set { if (tabItemTextEllipsisCharacter == value) return; tabItemTextEllipsisCharacter = value; InvalidateParent(); }
		}
		bool tabItemTextEllipsisCharacter = true;

		TabControlPlusCustomButtonCollection<TabItemCustomButton> tabItemCustomButtons;
		/// <summary>
		/// The property is read-only and serialized as Content, so the designer writes out the
		/// buttons rather than replacing the collection.
		/// </summary>
		[Description("标签自定义按钮集合"), Category("杂项_标签"), PropertyOrder(-186)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TabControlPlusCustomButtonCollection<TabItemCustomButton> TabItemCustomButtons
		{
			get { return tabItemCustomButtons; }
		}

		/// <summary>
		/// Color.Empty means "use the TabControlPlus setting" for this and every colour below.
		/// </summary>
		[Description("标签背景颜色（正常，Color.Empty采用通用设置）"), Category("杂项_标签"), PropertyOrder(-170), DefaultValue(typeof(Color), "")]
		public Color TabItemBackNormalColor { get { return tabItemBackNormalColor; } set { if (tabItemBackNormalColor == value) return; tabItemBackNormalColor = value; InvalidateParent(); } }
		Color tabItemBackNormalColor = Color.Empty;

		[Description("标签背景颜色（选中，Color.Empty采用通用设置）"), Category("杂项_标签"), PropertyOrder(-169), DefaultValue(typeof(Color), "")]
		public Color TabItemBackSelectedColor { get { return tabItemBackSelectedColor; } set { if (tabItemBackSelectedColor == value) return; tabItemBackSelectedColor = value; InvalidateParent(); } }
		Color tabItemBackSelectedColor = Color.Empty;

		[Description("标签背景颜色（鼠标进入，Color.Empty采用通用设置）"), Category("杂项_标签"), PropertyOrder(-168), DefaultValue(typeof(Color), "")]
		public Color TabItemBackEnterColor { get { return tabItemBackEnterColor; } set { if (tabItemBackEnterColor == value) return; tabItemBackEnterColor = value; InvalidateParent(); } }
		Color tabItemBackEnterColor = Color.Empty;

		[Description("标签背景颜色（禁用，Color.Empty采用通用设置）"), Category("杂项_标签"), PropertyOrder(-167), DefaultValue(typeof(Color), "")]
		public Color TabItemBackDisabledColor { get { return tabItemBackDisabledColor; } set { if (tabItemBackDisabledColor == value) return; tabItemBackDisabledColor = value; InvalidateParent(); } }
		Color tabItemBackDisabledColor = Color.Empty;

		[Description("标签文本颜色（正常，Color.Empty采用通用设置）"), Category("杂项_标签"), PropertyOrder(-166), DefaultValue(typeof(Color), "")]
		public Color TabItemTextNormalColor { get { return tabItemTextNormalColor; } set { if (tabItemTextNormalColor == value) return; tabItemTextNormalColor = value; InvalidateParent(); } }
		Color tabItemTextNormalColor = Color.Empty;

		[Description("标签文本颜色（选中，Color.Empty采用通用设置）"), Category("杂项_标签"), PropertyOrder(-165), DefaultValue(typeof(Color), "")]
		public Color TabItemTextSelectedColor { get { return tabItemTextSelectedColor; } set { if (tabItemTextSelectedColor == value) return; tabItemTextSelectedColor = value; InvalidateParent(); } }
		Color tabItemTextSelectedColor = Color.Empty;

		[Description("标签文本颜色（鼠标进入，Color.Empty采用通用设置）"), Category("杂项_标签"), PropertyOrder(-164), DefaultValue(typeof(Color), "")]
		public Color TabItemTextEnterColor { get { return tabItemTextEnterColor; } set { if (tabItemTextEnterColor == value) return; tabItemTextEnterColor = value; InvalidateParent(); } }
		Color tabItemTextEnterColor = Color.Empty;

		[Description("标签文本颜色（禁用，Color.Empty采用通用设置）"), Category("杂项_标签"), PropertyOrder(-163), DefaultValue(typeof(Color), "")]
		public Color TabItemTextDisabledColor { get { return tabItemTextDisabledColor; } set { if (tabItemTextDisabledColor == value) return; tabItemTextDisabledColor = value; InvalidateParent(); } }
		Color tabItemTextDisabledColor = Color.Empty;
		#endregion

		#region 布局 (由 TabControlPlus 计算)
		/// <summary>
		/// 标签文本区域大小
		/// </summary>
		internal SizeF Text_C_Size { get; set; } = SizeF.Empty;
		/// <summary>
		/// 标签内容区域大小 (不含左右内边距)
		/// </summary>
		internal Size Rect_C_Size { get; set; } = Size.Empty;
		/// <summary>
		/// 下拉选择列表中的文本大小
		/// </summary>
		internal Size Picker_Text_Size { get; set; } = Size.Empty;
		/// <summary>
		/// 标签区域 (含外边距)
		/// </summary>
		internal RectangleF M_Rect { get; set; } = RectangleF.Empty;
		/// <summary>
		/// 标签背景区域 (含内边距)
		/// </summary>
		internal RectangleF P_Rect { get; set; } = RectangleF.Empty;
		/// <summary>
		/// 标签内容区域 (不含内边距)
		/// </summary>
		internal RectangleF C_Rect { get; set; } = RectangleF.Empty;
		/// <summary>
		/// 标签背景外形
		/// </summary>
		internal GraphicsPath P_GP { get; set; } = new GraphicsPath();
		/// <summary>
		/// Icon, text and close-button rectangles for the tab, filled by the same layout pass as
		/// M_Rect, P_Rect and C_Rect.
		/// </summary>
		internal RectangleF Ico_M_Rect { get; set; } = RectangleF.Empty;
		internal RectangleF Ico_C_Rect { get; set; } = RectangleF.Empty;
		internal RectangleF Text_C_Rect { get; set; } = RectangleF.Empty;
		internal RectangleF CloseButton_C_Rect { get; set; } = RectangleF.Empty;
		/// <summary>
		/// 竖排文本 (每行一个字符)
		/// </summary>
		internal string TextVerticalLayoutTmp { get; set; } = "";
		#endregion

		#region 方法
		/// <summary>
		/// New text can change the tab's width, so the whole strip is laid out again.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			InitializeParent();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// Enabled only picks the disabled colours, so no relayout is needed.
			InvalidateParent();
		}

		/// <summary>
		/// 标签大小改变：由所属的 TabControlPlus 重新布局并重绘
		/// </summary>
		internal void InitializeParent()
		{
			TabControlPlus.InitializeOwner(this);
		}

		/// <summary>
		/// 标签外观改变：重绘所属的 TabControlPlus
		/// </summary>
		internal void InvalidateParent()
		{
			// A page that has not been added yet has no parent, so there is nothing to repaint.
			if (Parent != null)
			{
				Parent.Invalidate();
			}
		}
		#endregion
	}

	/// <summary>
	/// TabControlPlus 的标签页集合 (即控件的子控件)
	/// </summary>
	public class TabPagePlusCollection : IList
	{
		private readonly TabControlPlus owner;

		public TabPagePlusCollection(TabControlPlus owner)
		{
			this.owner = owner;
		}

		public TabPagePlus this[int index]
		{
			// The pages are the owner's child controls: every child must be a TabPagePlus or this
			// cast throws.
			get { return (TabPagePlus)owner.Controls[index]; }
		}

		public int Count
		{
			get { return owner.Controls.Count; }
		}

		/// <summary>
		/// No separate list is kept; the tab order is the child order of the owner's Controls.
		/// </summary>
		public void Add(TabPagePlus page)
		{
			owner.Controls.Add(page);
		}

		public void Remove(TabPagePlus page)
		{
			owner.Controls.Remove(page);
		}

		public void Clear()
		{
			// Controls.Clear removes the pages without disposing them.
			owner.Controls.Clear();
		}

		public int IndexOf(TabPagePlus page)
		{
			return owner.Controls.IndexOf(page);
		}

		public IEnumerator GetEnumerator()
		{
			return owner.Controls.GetEnumerator();
		}

		#region IList 成员
		object IList.this[int index]
		{
			get { return this[index]; }
			set { throw new NotSupportedException(); }
		}
		/// <summary>
		/// Returns the page's actual position among the owner's children.
		/// </summary>
		int IList.Add(object value) { Add((TabPagePlus)value); return IndexOf((TabPagePlus)value); }
		/// <summary>
		/// Inserting appends first, then moves the page to the requested index with SetChildIndex.
		/// </summary>
		void IList.Insert(int index, object value) { Add((TabPagePlus)value); owner.Controls.SetChildIndex((TabPagePlus)value, index); }
		void IList.Remove(object value) { Remove(value as TabPagePlus); }
		void IList.RemoveAt(int index) { Remove(this[index]); }
		int IList.IndexOf(object value) { return IndexOf(value as TabPagePlus); }
		bool IList.Contains(object value) { return IndexOf(value as TabPagePlus) != -1; }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)owner.Controls).CopyTo(array, index); }
		#endregion
	}
}

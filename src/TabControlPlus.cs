using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QUASAREL
{
	/// <summary>
	/// 选项卡控件
	/// </summary>
	[Description("选项卡控件")]
	[DefaultProperty("TabPages")]
	[ToolboxItem(true)]
	[TypeConverter(typeof(PropertyOrderConverter))]
	[Designer(typeof(Design.TabControlPlusDesigner))]
	[ToolboxBitmap(typeof(TabControlPlus), "Controls.TabControlPlus.TabControlPlus.bmp")]
	public partial class TabControlPlus : DpiControl
	{
		#region 事件
		/// <summary>
		/// Before events pass args with a Cancel flag that handlers can set. After events pass args
		/// without one, because the operation has already happened.
		/// </summary>
		public delegate void TabItemDrawBackgroundBeforeEventHandler(object sender, TabItemDrawBackgroundBeforeEventArgs e);
		public delegate void TabItemDrawBackgroundAfterEventHandler(object sender, TabItemDrawBackgroundAfterEventArgs e);
		public delegate void TabItemOperatingEventHandler(object sender, TabItemOperatingEventArgs e);
		public delegate void TabItemOperatedEventHandler(object sender, TabItemOperatedEventArgs e);

		/// <summary>
		/// These objects act only as identity keys into the control's Events list. Being static,
		/// they are shared by every instance, while each instance keeps its own handlers.
		/// </summary>
		private static readonly object EventTabItemDrawBackgroundBefore = new object();
		private static readonly object EventTabItemDrawBackgroundAfter = new object();
		private static readonly object EventTabItemMiddleClickedBefore = new object();
		private static readonly object EventTabItemMiddleClickedAfter = new object();
		private static readonly object EventTabItemContentClickedBefore = new object();
		private static readonly object EventTabItemContentClickedAfter = new object();
		private static readonly object EventTabItemContentDoubleClickedBefore = new object();
		private static readonly object EventTabItemContentDoubleClickedAfter = new object();
		private static readonly object EventTabItemCloseClickedBefore = new object();
		private static readonly object EventTabItemCloseClickedAfter = new object();

		[Description("标签背景绘制前事件 (Cancel 取消默认绘制)")]
		public event TabItemDrawBackgroundBeforeEventHandler TabItemDrawBackgroundBefore { add { Events.AddHandler(EventTabItemDrawBackgroundBefore, value); } remove { Events.RemoveHandler(EventTabItemDrawBackgroundBefore, value); } }

		[Description("标签背景绘制后事件")]
		public event TabItemDrawBackgroundAfterEventHandler TabItemDrawBackgroundAfter { add { Events.AddHandler(EventTabItemDrawBackgroundAfter, value); } remove { Events.RemoveHandler(EventTabItemDrawBackgroundAfter, value); } }

		[Description("鼠标中键单击标签前事件 (可取消)")]
		public event TabItemOperatingEventHandler TabItemMiddleClickedBefore { add { Events.AddHandler(EventTabItemMiddleClickedBefore, value); } remove { Events.RemoveHandler(EventTabItemMiddleClickedBefore, value); } }

		[Description("鼠标中键单击标签后事件")]
		public event TabItemOperatedEventHandler TabItemMiddleClickedAfter { add { Events.AddHandler(EventTabItemMiddleClickedAfter, value); } remove { Events.RemoveHandler(EventTabItemMiddleClickedAfter, value); } }

		[Description("单击标签 (选中标签页) 前事件 (可取消)")]
		public event TabItemOperatingEventHandler TabItemContentClickedBefore { add { Events.AddHandler(EventTabItemContentClickedBefore, value); } remove { Events.RemoveHandler(EventTabItemContentClickedBefore, value); } }

		[Description("单击标签 (选中标签页) 后事件")]
		public event TabItemOperatedEventHandler TabItemContentClickedAfter { add { Events.AddHandler(EventTabItemContentClickedAfter, value); } remove { Events.RemoveHandler(EventTabItemContentClickedAfter, value); } }

		[Description("双击标签前事件 (可取消)")]
		public event TabItemOperatingEventHandler TabItemContentDoubleClickedBefore { add { Events.AddHandler(EventTabItemContentDoubleClickedBefore, value); } remove { Events.RemoveHandler(EventTabItemContentDoubleClickedBefore, value); } }

		[Description("双击标签后事件")]
		public event TabItemOperatedEventHandler TabItemContentDoubleClickedAfter { add { Events.AddHandler(EventTabItemContentDoubleClickedAfter, value); } remove { Events.RemoveHandler(EventTabItemContentDoubleClickedAfter, value); } }

		[Description("单击标签关闭按钮 (移除标签页) 前事件 (可取消)")]
		public event TabItemOperatingEventHandler TabItemCloseClickedBefore { add { Events.AddHandler(EventTabItemCloseClickedBefore, value); } remove { Events.RemoveHandler(EventTabItemCloseClickedBefore, value); } }

		[Description("单击标签关闭按钮 (移除标签页) 后事件")]
		public event TabItemOperatedEventHandler TabItemCloseClickedAfter { add { Events.AddHandler(EventTabItemCloseClickedAfter, value); } remove { Events.RemoveHandler(EventTabItemCloseClickedAfter, value); } }

		/// <summary>
		/// The draw-background events carry their own argument types, so they are looked up
		/// directly rather than through RaiseOperating or RaiseOperated.
		/// </summary>
		protected virtual void OnTabItemDrawBackgroundBefore(TabItemDrawBackgroundBeforeEventArgs e) { TabItemDrawBackgroundBeforeEventHandler handler = Events[EventTabItemDrawBackgroundBefore] as TabItemDrawBackgroundBeforeEventHandler; if (handler != null) handler(this, e); }
		protected virtual void OnTabItemDrawBackgroundAfter(TabItemDrawBackgroundAfterEventArgs e) { TabItemDrawBackgroundAfterEventHandler handler = Events[EventTabItemDrawBackgroundAfter] as TabItemDrawBackgroundAfterEventHandler; if (handler != null) handler(this, e); }
		protected virtual void OnTabItemMiddleClickedBefore(TabItemOperatingEventArgs e) { RaiseOperating(EventTabItemMiddleClickedBefore, e); }
		protected virtual void OnTabItemMiddleClickedAfter(TabItemOperatedEventArgs e) { RaiseOperated(EventTabItemMiddleClickedAfter, e); }
		protected virtual void OnTabItemContentClickedBefore(TabItemOperatingEventArgs e) { RaiseOperating(EventTabItemContentClickedBefore, e); }
		protected virtual void OnTabItemContentClickedAfter(TabItemOperatedEventArgs e) { RaiseOperated(EventTabItemContentClickedAfter, e); }
		protected virtual void OnTabItemContentDoubleClickedBefore(TabItemOperatingEventArgs e) { RaiseOperating(EventTabItemContentDoubleClickedBefore, e); }
		protected virtual void OnTabItemContentDoubleClickedAfter(TabItemOperatedEventArgs e) { RaiseOperated(EventTabItemContentDoubleClickedAfter, e); }
		protected virtual void OnTabItemCloseClickedBefore(TabItemOperatingEventArgs e) { RaiseOperating(EventTabItemCloseClickedBefore, e); }
		protected virtual void OnTabItemCloseClickedAfter(TabItemOperatedEventArgs e) { RaiseOperated(EventTabItemCloseClickedAfter, e); }

		/// <summary>
		/// This serves every cancellable Before event. Handlers run in order on the same args
		/// object, so a later handler sees and can override Cancel set by an earlier one.
		/// </summary>
		private void RaiseOperating(object key, TabItemOperatingEventArgs e)
		{
			// The as-cast yields null for a missing key, and the event is then skipped without
			// raising anything.
			TabItemOperatingEventHandler handler = Events[key] as TabItemOperatingEventHandler;
			if (handler != null) handler(this, e);
		}

		private void RaiseOperated(object key, TabItemOperatedEventArgs e)
		{
			TabItemOperatedEventHandler handler = Events[key] as TabItemOperatedEventHandler;
			if (handler != null) handler(this, e);
		}

		/// <summary>
		/// Raises the Before event, runs the operation unless a handler cancelled it, then raises
		/// the After event.
		/// </summary>
		private void OperateTabItem(TabPagePlus tab_page, Action<TabItemOperatingEventArgs> before, Action operation, Action<TabItemOperatedEventArgs> after)
		{
			// Cancel starts false, so the operation runs unless some handler sets it.
			TabItemOperatingEventArgs e = new TabItemOperatingEventArgs(tab_page, false);
			before(e);
			// A cancelled Before event skips both the operation and the After event, so After
			// handlers only see operations that actually ran.
			if (e.Cancel) return;
			// A null operation is allowed, and then only the Before and After events fire, for
			// example to report a click that needs no built-in action.
			if (operation != null) operation();
			after(new TabItemOperatedEventArgs(tab_page));
		}
		#endregion

		#region 字段
		/// <summary>
		/// This includes the bar padding, and it is the rectangle subtracted from the client area
		/// to find the content area.
		/// </summary>
		Rectangle tabbar_p_rect = Rectangle.Empty;//标签栏 (含内边距)
		/// <summary>
		/// This is the bar with its padding removed. The button and tab rectangles below all lie
		/// within it.
		/// </summary>
		Rectangle tabbar_c_rect = Rectangle.Empty;//标签栏 (不含内边距)
		Rectangle tabbar_globalcustombuttton_c_rect = Rectangle.Empty;//全局自定义按钮区域
		Rectangle tabbar_navigation_c_rect = Rectangle.Empty;//导航按钮区域
		Rectangle tabbar_items_c_rect = Rectangle.Empty;//标签区域
		/// <summary>
		/// This is true when the tabs are longer than the tab area and the navigation buttons are
		/// needed to reach the rest.
		/// </summary>
		bool tabbar_navigation_visualstatus = false;//标签超出标签区域，需要导航按钮
		/// <summary>
		/// How far the tab strip is scrolled by the navigation buttons, in pixels along the bar.
		/// </summary>
		int tabbar_navigation_offset = 0;
		/// <summary>
		/// Start of each tab along the strip, unscrolled; the navigation buttons scroll to these.
		/// </summary>
		float[] tabbar_item_starts = new float[0];
		float tabbar_items_length = 0;

		/// <summary>
		/// When this is not null, it is always a child of this control, because the SelectedTab
		/// setter rejects pages owned by any other control.
		/// </summary>
		TabPagePlus selectedTab = null;
		int selectedIndexCache = -1;
		object mouseenterObject = null;
		bool mouseenterCloseButton = false;
		TabPagePlus mousedownTab = null;
		bool mousedownCloseButton = false;
		#endregion

		public TabControlPlus()
		{
			// UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer together make the control
			// draw everything itself into an off-screen buffer, which avoids flicker from separate
			// background erasing.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			// The tab bar and content border depend on the control's size, so any resize needs a
			// full repaint.
			SetStyle(ControlStyles.ResizeRedraw, true);
			// This lets BackColor be transparent so the parent shows through around the tabs.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// Each helper object is handed this control as its owner, so they must be created
			// after the base constructor and before any property or layout code touches them.
			tabPages = new TabPagePlusCollection(this);
			navigationPrevButton = new TabControlPlusNavigationButton(this);
			navigationNextButton = new TabControlPlusNavigationButton(this);
			globalCustomButttons = new TabControlPlusCustomButtonCollection<TabControlPlusGlobalCustomButtton>(this);
			picker = new TabControlPlusPicker(this);
		}

		#region 属性
		/// <summary>
		/// This is the size a newly created control gets when no size is given.
		/// </summary>
		protected override Size DefaultSize { get { return new Size(300, 200); } }

		TabPagePlusCollection tabPages;
		[Description("标签页集合"), Category("杂项"), PropertyOrder(-200)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Editor(typeof(Design.TabControlPlusControlsCollectionEditor), typeof(UITypeEditor))]
		public TabPagePlusCollection TabPages { get { return tabPages; } }

		/// <summary>
		/// 标签页数量
		/// </summary>
		[Browsable(false)]
		public int TabCount { get { return Controls.Count; } }

		/// <summary>
		/// 选中的标签页索引 (-1 为无)
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			// The index is looked up on every read, so it follows pages that move within the
			// collection.
			get { return selectedTab == null ? -1 : TabPages.IndexOf(selectedTab); }
			// Indexes outside 0 to TabCount - 1, such as -1, clear the selection instead of
			// throwing.
			set { SelectedTab = value >= 0 && value < TabCount ? TabPages[value] : null; }
		}

		/// <summary>
		/// 选中的标签页：只显示选中的标签页
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TabPagePlus SelectedTab
		{
			get { return selectedTab; }
			set
			{
				// A page that belongs to another control is turned into null, so assigning one
				// clears the selection instead of showing a page this control does not host.
				if (value != null && value.Parent != this) value = null;
				// Reassigning the current page, or null when nothing is selected, returns early,
				// so no visibility pass and no repaint happen.
				if (selectedTab == value) return;
				selectedTab = value;
				// This must run after selectedTab is assigned, because SelectedIndex is worked out
				// from selectedTab. It is only refreshed here, so later reordering of pages leaves
				// it holding the index from the moment of selection.
				selectedIndexCache = SelectedIndex;
				// Only the selected page stays visible and every other page is hidden. With a null
				// selection every page is hidden.
				foreach (TabPagePlus tab_page in TabPages)
				{
					tab_page.Visible = tab_page == selectedTab;
				}
				// The tab bar highlight depends on the selection, so the whole control is
				// repainted.
				Invalidate();
			}
		}

		/// <summary>
		/// 标签页显示区域 (标签栏和内容边框以内)
		/// </summary>
		[Browsable(false)]
		public Rectangle ContentDisplayRectangle
		{
			get
			{
				Rectangle rect = ClientRectangle;
				// The tab bar's full thickness, padding included, is cut from the side it sits on.
				// For a 300x200 client area with the bar on top and tabbar_p_rect 34 high, this
				// gives (0, 34, 300, 166). Before any layout has set tabbar_p_rect it is Empty,
				// and only the border is removed.
				if (TabBarAlignment == TabControlPlusTabBarAlignments.Top) { rect.Y += tabbar_p_rect.Height; rect.Height -= tabbar_p_rect.Height; }
				else if (TabBarAlignment == TabControlPlusTabBarAlignments.Bottom) { rect.Height -= tabbar_p_rect.Height; }
				else if (TabBarAlignment == TabControlPlusTabBarAlignments.Left) { rect.X += tabbar_p_rect.Width; rect.Width -= tabbar_p_rect.Width; }
				else { rect.Width -= tabbar_p_rect.Width; }
				// Rounding up keeps a fractional scaled border from overlapping the content.
				// Thickness 1 at ScaleDpi 1.25 gives 1.25, which becomes 2, so (0, 34, 300, 166)
				// shrinks to (2, 36, 296, 162).
				int border = (int)Math.Ceiling(ContentBorderThickness * ScaleDpi);
				rect.Inflate(-border, -border);
				return rect;
			}
		}

		/// <summary>
		/// WinForms docks and anchors child controls inside DisplayRectangle, so the pages are laid
		/// out within the content border and never under the tab bar.
		/// </summary>
		public override Rectangle DisplayRectangle { get { return ContentDisplayRectangle; } }

		/// <summary>
		/// Negative thicknesses are ignored without an error. This and the other properties that
		/// change sizes or positions call InitializeInvalidate, which recomputes the layout.
		/// Colour-only properties just call Invalidate.
		/// </summary>
		[Description("内容边框厚度"), Category("杂项"), PropertyOrder(-190), DefaultValue(1)]
		public int ContentBorderThickness { get { return contentBorderThickness; } set { if (contentBorderThickness == value || value < 0) return; contentBorderThickness = value; InitializeInvalidate(); } }
		int contentBorderThickness = 1;

		/// <summary>
		/// A colour does not move anything, so a repaint is enough and the layout is not rebuilt.
		/// </summary>
		[Description("内容边框颜色"), Category("杂项"), PropertyOrder(-189), DefaultValue(typeof(Color), "110, 153, 153")]
		public Color ContentBorderColor { get { return contentBorderColor; } set { if (contentBorderColor == value) return; contentBorderColor = value; Invalidate(); } }
		Color contentBorderColor = Color.FromArgb(110, 153, 153);

		[Description("标签栏位置"), Category("杂项_标签栏"), PropertyOrder(-180), DefaultValue(TabControlPlusTabBarAlignments.Top)]
		public TabControlPlusTabBarAlignments TabBarAlignment { get { return tabBarAlignment; } set { if (tabBarAlignment == value) return; tabBarAlignment = value; InitializeInvalidate(); } }
		TabControlPlusTabBarAlignments tabBarAlignment = TabControlPlusTabBarAlignments.Top;

		/// <summary>
		/// When the bar is on the left or right, Top and Bottom measure its thickness rather than
		/// its length.
		/// </summary>
		[Description("标签栏内边距 (标签栏在左右时 Top、Bottom 为厚度方向)"), Category("杂项_标签栏"), PropertyOrder(-179), DefaultValue(typeof(Padding), "2, 2, 2, 0")]
		public Padding TabBarPadding { get { return tabBarPadding; } set { if (tabBarPadding == value) return; tabBarPadding = value; InitializeInvalidate(); } }
		Padding tabBarPadding = new Padding(2, 2, 2, 0);

		[Description("标签栏在左右时标签是否垂直布局 (文本旋转)"), Category("杂项_标签栏"), PropertyOrder(-178), DefaultValue(false)]
		public bool TabItemVerticalLayout { get { return tabItemVerticalLayout; } set { if (tabItemVerticalLayout == value) return; tabItemVerticalLayout = value; InitializeInvalidate(); } }
		bool tabItemVerticalLayout = false;

		[Description("是否允许显示导航按钮"), Category("杂项_标签栏"), PropertyOrder(-177), DefaultValue(true)]
		public bool NavigationVisible { get { return navigationVisible; } set { if (navigationVisible == value) return; navigationVisible = value; InitializeInvalidate(); } }
		bool navigationVisible = true;

		TabControlPlusNavigationButton navigationPrevButton;
		[Description("导航按钮 (向前)"), Category("杂项_标签栏"), PropertyOrder(-176)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TabControlPlusNavigationButton NavigationPrevButton { get { return navigationPrevButton; } }

		TabControlPlusNavigationButton navigationNextButton;
		[Description("导航按钮 (向后)"), Category("杂项_标签栏"), PropertyOrder(-175)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TabControlPlusNavigationButton NavigationNextButton { get { return navigationNextButton; } }

		TabControlPlusCustomButtonCollection<TabControlPlusGlobalCustomButtton> globalCustomButttons;
		[Description("全局自定义按钮集合"), Category("杂项_标签栏"), PropertyOrder(-174)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TabControlPlusCustomButtonCollection<TabControlPlusGlobalCustomButtton> GlobalCustomButttons { get { return globalCustomButttons; } }

		TabControlPlusPicker picker;
		[Description("标签选择列表设置"), Category("杂项_标签栏"), PropertyOrder(-173)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TabControlPlusPicker Picker { get { return picker; } }

		[Description("标签Size (宽度为固定宽度)"), Category("杂项_标签"), PropertyOrder(-170), DefaultValue(typeof(Size), "100, 30")]
		public Size TabItemSize { get { return tabItemSize; } set { if (tabItemSize == value) return; tabItemSize = value; InitializeInvalidate(); } }
		Size tabItemSize = new Size(100, 30);

		[Description("标签宽度是否随文本自动调整"), Category("杂项_标签"), PropertyOrder(-169), DefaultValue(false)]
		public bool TabItemAutoWidth { get { return tabItemAutoWidth; } set { if (tabItemAutoWidth == value) return; tabItemAutoWidth = value; InitializeInvalidate(); } }
		bool tabItemAutoWidth = false;

		/// <summary>
		/// Negative minimum widths are ignored without an error.
		/// </summary>
		[Description("自动宽度时标签的最小宽度"), Category("杂项_标签"), PropertyOrder(-168), DefaultValue(60)]
		public int TabItemAutoWidthMin { get { return tabItemAutoWidthMin; } set { if (tabItemAutoWidthMin == value || value < 0) return; tabItemAutoWidthMin = value; InitializeInvalidate(); } }
		int tabItemAutoWidthMin = 60;

		[Description("标签左右内边距"), Category("杂项_标签"), PropertyOrder(-167), DefaultValue(typeof(LRPadding), "6, 6")]
		public LRPadding TabItemLRPadding { get { return tabItemLRPadding; } set { if (tabItemLRPadding == value) return; tabItemLRPadding = value; InitializeInvalidate(); } }
		LRPadding tabItemLRPadding = new LRPadding(6, 6);

		[Description("标签之间的左右外边距"), Category("杂项_标签"), PropertyOrder(-166), DefaultValue(typeof(LRMargin), "1, 1")]
		public LRMargin TabItemLRMargin { get { return tabItemLRMargin; } set { if (tabItemLRMargin == value) return; tabItemLRMargin = value; InitializeInvalidate(); } }
		LRMargin tabItemLRMargin = new LRMargin(1, 1);

		/// <summary>
		/// While no font is set, the tab font follows the control's Font. Setting null goes back to
		/// that fallback.
		/// </summary>
		[Description("标签字体"), Category("杂项_标签"), PropertyOrder(-165)]
		public Font TabItemFont { get { return tabItemFont ?? Font; } set { if (tabItemFont == value) return; tabItemFont = value; InitializeInvalidate(); } }
		Font tabItemFont = null;

		/// <summary>
		/// Text alignment changes only where text is drawn inside an existing tab, so it repaints
		/// without recomputing tab sizes.
		/// </summary>
		[Description("标签文本对齐方式"), Category("杂项_标签"), PropertyOrder(-164), DefaultValue(StringAlignment.Near)]
		public StringAlignment TabItemTextAlignment { get { return tabItemTextAlignment; } set { if (tabItemTextAlignment == value) return; tabItemTextAlignment = value; Invalidate(); } }
		StringAlignment tabItemTextAlignment = StringAlignment.Near;

		[Description("标签圆角是否抗锯齿"), Category("杂项_标签"), PropertyOrder(-163), DefaultValue(true)]
		public bool TabItemRoundedAntiAlias { get { return tabItemRoundedAntiAlias; } set { if (tabItemRoundedAntiAlias == value) return; tabItemRoundedAntiAlias = value; Invalidate(); } }
		bool tabItemRoundedAntiAlias = true;

		[Description("是否显示标签图标 (标签页有图标时)"), Category("杂项_标签图标"), PropertyOrder(-160), DefaultValue(true)]
		public bool TabItemIcoVisible { get { return tabItemIcoVisible; } set { if (tabItemIcoVisible == value) return; tabItemIcoVisible = value; InitializeInvalidate(); } }
		bool tabItemIcoVisible = true;

		[Description("标签图标Size"), Category("杂项_标签图标"), PropertyOrder(-159), DefaultValue(typeof(Size), "16, 16")]
		public Size TabItemIcoSize { get { return tabItemIcoSize; } set { if (tabItemIcoSize == value) return; tabItemIcoSize = value; InitializeInvalidate(); } }
		Size tabItemIcoSize = new Size(16, 16);

		[Description("标签图标左右外边距"), Category("杂项_标签图标"), PropertyOrder(-158), DefaultValue(typeof(LRMargin), "0, 4")]
		public LRMargin TabItemIcoLRMargin { get { return tabItemIcoLRMargin; } set { if (tabItemIcoLRMargin == value) return; tabItemIcoLRMargin = value; InitializeInvalidate(); } }
		LRMargin tabItemIcoLRMargin = new LRMargin(0, 4);

		[Description("是否显示标签关闭按钮"), Category("杂项_标签关闭按钮"), PropertyOrder(-150), DefaultValue(true)]
		public bool TabItemCloseButtonVisible { get { return tabItemCloseButtonVisible; } set { if (tabItemCloseButtonVisible == value) return; tabItemCloseButtonVisible = value; InitializeInvalidate(); } }
		bool tabItemCloseButtonVisible = true;

		[Description("标签关闭按钮Size"), Category("杂项_标签关闭按钮"), PropertyOrder(-149), DefaultValue(typeof(Size), "14, 14")]
		public Size TabItemCloseButtonSize { get { return tabItemCloseButtonSize; } set { if (tabItemCloseButtonSize == value) return; tabItemCloseButtonSize = value; InitializeInvalidate(); } }
		Size tabItemCloseButtonSize = new Size(14, 14);

		[Description("标签关闭按钮左右外边距"), Category("杂项_标签关闭按钮"), PropertyOrder(-148), DefaultValue(typeof(LRMargin), "4, 0")]
		public LRMargin TabItemCloseButtonLRMargin { get { return tabItemCloseButtonLRMargin; } set { if (tabItemCloseButtonLRMargin == value) return; tabItemCloseButtonLRMargin = value; InitializeInvalidate(); } }
		LRMargin tabItemCloseButtonLRMargin = new LRMargin(4, 0);

		[Description("标签关闭按钮颜色"), Category("杂项_标签关闭按钮"), PropertyOrder(-147), DefaultValue(typeof(Color), "60, 100, 100")]
		public Color TabItemCloseButtonForeColor { get { return tabItemCloseButtonForeColor; } set { if (tabItemCloseButtonForeColor == value) return; tabItemCloseButtonForeColor = value; Invalidate(); } }
		Color tabItemCloseButtonForeColor = Color.FromArgb(60, 100, 100);

		[Description("标签关闭按钮颜色（鼠标进入）"), Category("杂项_标签关闭按钮"), PropertyOrder(-146), DefaultValue(typeof(Color), "White")]
		public Color TabItemCloseButtonForeEnterColor { get { return tabItemCloseButtonForeEnterColor; } set { if (tabItemCloseButtonForeEnterColor == value) return; tabItemCloseButtonForeEnterColor = value; Invalidate(); } }
		Color tabItemCloseButtonForeEnterColor = Color.White;

		[Description("标签关闭按钮背景颜色（鼠标进入）"), Category("杂项_标签关闭按钮"), PropertyOrder(-145), DefaultValue(typeof(Color), "220, 100, 100")]
		public Color TabItemCloseButtonBackEnterColor { get { return tabItemCloseButtonBackEnterColor; } set { if (tabItemCloseButtonBackEnterColor == value) return; tabItemCloseButtonBackEnterColor = value; Invalidate(); } }
		Color tabItemCloseButtonBackEnterColor = Color.FromArgb(220, 100, 100);

		[Description("标签背景颜色（正常）"), Category("杂项_标签颜色"), PropertyOrder(-140), DefaultValue(typeof(Color), "200, 225, 225")]
		public Color TabItemBackNormalColor { get { return tabItemBackNormalColor; } set { if (tabItemBackNormalColor == value) return; tabItemBackNormalColor = value; Invalidate(); } }
		Color tabItemBackNormalColor = Color.FromArgb(200, 225, 225);

		[Description("标签背景颜色（选中）"), Category("杂项_标签颜色"), PropertyOrder(-139), DefaultValue(typeof(Color), "110, 153, 153")]
		public Color TabItemBackSelectedColor { get { return tabItemBackSelectedColor; } set { if (tabItemBackSelectedColor == value) return; tabItemBackSelectedColor = value; Invalidate(); } }
		Color tabItemBackSelectedColor = Color.FromArgb(110, 153, 153);

		[Description("标签背景颜色（鼠标进入）"), Category("杂项_标签颜色"), PropertyOrder(-138), DefaultValue(typeof(Color), "170, 208, 208")]
		public Color TabItemBackEnterColor { get { return tabItemBackEnterColor; } set { if (tabItemBackEnterColor == value) return; tabItemBackEnterColor = value; Invalidate(); } }
		Color tabItemBackEnterColor = Color.FromArgb(170, 208, 208);

		[Description("标签背景颜色（禁用）"), Category("杂项_标签颜色"), PropertyOrder(-137), DefaultValue(typeof(Color), "224, 224, 224")]
		public Color TabItemBackDisabledColor { get { return tabItemBackDisabledColor; } set { if (tabItemBackDisabledColor == value) return; tabItemBackDisabledColor = value; Invalidate(); } }
		Color tabItemBackDisabledColor = Color.FromArgb(224, 224, 224);

		[Description("标签文本颜色（正常）"), Category("杂项_标签颜色"), PropertyOrder(-136), DefaultValue(typeof(Color), "80, 120, 120")]
		public Color TabItemTextNormalColor { get { return tabItemTextNormalColor; } set { if (tabItemTextNormalColor == value) return; tabItemTextNormalColor = value; Invalidate(); } }
		Color tabItemTextNormalColor = Color.FromArgb(80, 120, 120);

		[Description("标签文本颜色（选中）"), Category("杂项_标签颜色"), PropertyOrder(-135), DefaultValue(typeof(Color), "White")]
		public Color TabItemTextSelectedColor { get { return tabItemTextSelectedColor; } set { if (tabItemTextSelectedColor == value) return; tabItemTextSelectedColor = value; Invalidate(); } }
		Color tabItemTextSelectedColor = Color.White;

		[Description("标签文本颜色（鼠标进入）"), Category("杂项_标签颜色"), PropertyOrder(-134), DefaultValue(typeof(Color), "60, 100, 100")]
		public Color TabItemTextEnterColor { get { return tabItemTextEnterColor; } set { if (tabItemTextEnterColor == value) return; tabItemTextEnterColor = value; Invalidate(); } }
		Color tabItemTextEnterColor = Color.FromArgb(60, 100, 100);

		[Description("标签文本颜色（禁用）"), Category("杂项_标签颜色"), PropertyOrder(-133), DefaultValue(typeof(Color), "Gray")]
		public Color TabItemTextDisabledColor { get { return tabItemTextDisabledColor; } set { if (tabItemTextDisabledColor == value) return; tabItemTextDisabledColor = value; Invalidate(); } }
		Color tabItemTextDisabledColor = Color.Gray;
		#endregion
	}
}

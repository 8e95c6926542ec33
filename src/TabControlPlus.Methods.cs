using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace QUASAREL
{
	public partial class TabControlPlus : DpiControl
	{
		#region 布局
		/// <summary>
		/// 测量标签、计算标签栏和每个标签的位置，并设置标签页的边界
		/// </summary>
		internal void InitializeRectangle()
		{
			UpdateEveryOneTabItemSize();
			UpdateTabBarRectangle();
			// Item placement reads tabbar_items_c_rect, so it runs after the bar step.
			UpdateTabItemRectangle();
			// OnControlRemoved runs after the page is gone, so it selects by this index cached at
			// the last layout.
			selectedIndexCache = SelectedIndex;
			Rectangle content = ContentDisplayRectangle;
			foreach (TabPagePlus tab_page in TabPages)
			{
				tab_page.Bounds = content;
			}
		}

		private void InitializeInvalidate()
		{
			InitializeRectangle();
			Invalidate();
		}

		/// <summary>
		/// 自定义按钮的所属控件 (TabControlPlus 或其中的 TabPagePlus) 重新布局
		/// </summary>
		internal static void InitializeOwner(Control owner)
		{
			// Accepts the control itself or a page inside it; a null or any other owner does
			// nothing.
			TabControlPlus tabControl = owner as TabControlPlus ?? (owner == null ? null : owner.Parent as TabControlPlus);
			if (tabControl != null)
			{
				tabControl.InitializeInvalidate();
			}
		}

		/// <summary>
		/// 根据测量的大小和导航滚动位置计算每个标签的区域和外形
		/// </summary>
		void UpdateTabItemRectangle()
		{
			bool alongY = TabBarAlignment == TabControlPlusTabBarAlignments.Left || TabBarAlignment == TabControlPlusTabBarAlignments.Right;
			bool rotated = alongY && TabItemVerticalLayout;
			// Scaled sizes round up: 16 at ScaleDpi 1.25 is 20; 10 is 12.5 and becomes 13.
			Size icoSize = Size.Ceiling(new SizeF(TabItemIcoSize.Width * ScaleDpi, TabItemIcoSize.Height * ScaleDpi));
			int icoLeft = (int)Math.Ceiling(TabItemIcoLRMargin.Left * ScaleDpi);
			int icoRight = (int)Math.Ceiling(TabItemIcoLRMargin.Right * ScaleDpi);
			Size closeSize = Size.Ceiling(new SizeF(TabItemCloseButtonSize.Width * ScaleDpi, TabItemCloseButtonSize.Height * ScaleDpi));
			int closeRight = (int)Math.Ceiling(TabItemCloseButtonLRMargin.Right * ScaleDpi);

			// Where each tab starts along the strip, unscrolled. As in UpdateTabBarRectangle, margins
			// count only between neighbours, and stacked side-bar tabs advance by their height.
			tabbar_item_starts = new float[TabCount];
			float length = 0;
			for (int i = 0; i < TabCount; i++)
			{
				TabPagePlus tab_page = TabPages[i];
				// Example: three tabs each 100 long with padding, margins 4 and 4: starts 0, 108,
				// 216 and total length 316, since the first tab has no left margin and the last no
				// right margin.
				length += i == 0 ? 0 : (int)Math.Ceiling(GetProperty_ItemLeftMargin(tab_page) * ScaleDpi);
				tabbar_item_starts[i] = length;
				length += alongY && !rotated ? tab_page.Rect_C_Size.Height : (int)Math.Ceiling(GetProperty_ItemLeftPadding(tab_page) * ScaleDpi) + tab_page.Rect_C_Size.Width + (int)Math.Ceiling(GetProperty_ItemRightPadding(tab_page) * ScaleDpi);
				length += i == TabCount - 1 ? 0 : (int)Math.Ceiling(GetProperty_ItemRightMargin(tab_page) * ScaleDpi);
			}
			tabbar_items_length = length;
			// Needs tabbar_items_length set just above. Without navigation the offset returns to
			// 0; otherwise it is clamped to 0..max, which also absorbs ScrollNavigation targeting
			// the strip end.
			tabbar_navigation_offset = tabbar_navigation_visualstatus ? Math.Max(0, Math.Min(tabbar_navigation_offset, GetNavigationMaxOffset())) : 0;

			for (int i = 0; i < TabCount; i++)
			{
				TabPagePlus tab_page = TabPages[i];
				int lp = (int)Math.Ceiling(GetProperty_ItemLeftPadding(tab_page) * ScaleDpi);
				int rp = (int)Math.Ceiling(GetProperty_ItemRightPadding(tab_page) * ScaleDpi);
				int lm = i == 0 ? 0 : (int)Math.Ceiling(GetProperty_ItemLeftMargin(tab_page) * ScaleDpi);
				int rm = i == TabCount - 1 ? 0 : (int)Math.Ceiling(GetProperty_ItemRightMargin(tab_page) * ScaleDpi);
				float cw = tab_page.Rect_C_Size.Width;
				float ch = tab_page.Rect_C_Size.Height;
				float start = tabbar_item_starts[i] - tabbar_navigation_offset;

				// The parts are laid out in the tab's own frame, x along its text and y across it,
				// then placed: shifted along the bar, or turned a quarter clockwise on a side bar
				// with vertical item layout.
				Func<RectangleF, RectangleF> place;
				if (rotated)
					place = r => new RectangleF(tabbar_items_c_rect.X + ch - r.Y - r.Height, tabbar_items_c_rect.Y + start + r.X, r.Height, r.Width);
				else if (alongY)
					place = r => new RectangleF(tabbar_items_c_rect.X + r.X, tabbar_items_c_rect.Y + start + r.Y, r.Width, r.Height);
				else
					place = r => new RectangleF(tabbar_items_c_rect.X + start + r.X, tabbar_items_c_rect.Y + r.Y, r.Width, r.Height);

				bool icoVisible = GetProperty_ItemIcoVisible(tab_page);
				RectangleF ico_m = new RectangleF(lp, 0, icoVisible ? icoLeft + icoSize.Width + icoRight : 0, ch);
				RectangleF text_c = new RectangleF(ico_m.Right, (ch - tab_page.Text_C_Size.Height) / 2f, tab_page.Text_C_Size.Width, tab_page.Text_C_Size.Height);

				// The margin box starts lm before the padding box, covering the gap to the
				// previous tab as well as the trailing margin.
				tab_page.M_Rect = place(new RectangleF(-lm, 0, lm + lp + cw + rp + rm, ch));
				tab_page.P_Rect = place(new RectangleF(0, 0, lp + cw + rp, ch));
				tab_page.C_Rect = place(new RectangleF(lp, 0, cw, ch));
				tab_page.Ico_M_Rect = place(ico_m);
				tab_page.Ico_C_Rect = icoVisible ? place(new RectangleF(lp + icoLeft, (ch - icoSize.Height) / 2f, icoSize.Width, icoSize.Height)) : RectangleF.Empty;
				tab_page.Text_C_Rect = place(text_c);
				tab_page.CloseButton_C_Rect = GetProperty_ItemColseVisible(tab_page) ? place(new RectangleF(lp + cw - closeRight - closeSize.Width, (ch - closeSize.Height) / 2f, closeSize.Width, closeSize.Height)) : RectangleF.Empty;
				// One character per line for drawing the text stacked.
				tab_page.TextVerticalLayoutTmp = string.Join("\n", tab_page.Text.ToCharArray());

				// The tab's own buttons follow its text.
				float x = text_c.Right;
				foreach (TabItemCustomButton custombutton in tab_page.TabItemCustomButtons)
				{
					if (custombutton.Visible)
					{
						Size custombuttonsize = Size.Ceiling(new SizeF(custombutton.Size.Width * ScaleDpi, custombutton.Size.Height * ScaleDpi));
						int custombuttonLRMarginleft = (int)Math.Ceiling(custombutton.LRMargin.Left * ScaleDpi);
						int custombuttonLRMarginright = (int)Math.Ceiling(custombutton.LRMargin.Right * ScaleDpi);
						float y = (ch - custombuttonsize.Height) / 2f;
						custombutton.M_Rect = place(new RectangleF(x, y, custombuttonLRMarginleft + custombuttonsize.Width + custombuttonLRMarginright, custombuttonsize.Height));
						custombutton.C_Rect = place(new RectangleF(x + custombuttonLRMarginleft, y, custombuttonsize.Width, custombuttonsize.Height));
						x += custombuttonLRMarginleft + custombuttonsize.Width + custombuttonLRMarginright;
					}
					else
					{
						// Hidden buttons get empty rectangles so no position from an earlier
						// layout remains.
						custombutton.M_Rect = RectangleF.Empty;
						custombutton.C_Rect = RectangleF.Empty;
					}
				}

				// Layout reruns on every resize, font or DPI change, so the previous path is
				// released here; Dispose has no null check, so P_GP must already hold a path.
				tab_page.P_GP.Dispose();
				// Corner radius 4 scaled: at ScaleDpi 1.5 it is 6, an arc diameter of 12.
				tab_page.P_GP = CreateTabItemPath(tab_page.P_Rect, 4 * ScaleDpi);
			}
		}

		/// <summary>
		/// 标签外形：朝向标签栏外侧的两个角为圆角
		/// </summary>
		private GraphicsPath CreateTabItemPath(RectangleF rect, float radius)
		{
			float d = radius * 2;
			// Only corners on the bar's outer side are round: a top bar rounds top-left and
			// top-right, a left bar top-left and bottom-left.
			float tl = TabBarAlignment == TabControlPlusTabBarAlignments.Top || TabBarAlignment == TabControlPlusTabBarAlignments.Left ? d : 0;
			float tr = TabBarAlignment == TabControlPlusTabBarAlignments.Top || TabBarAlignment == TabControlPlusTabBarAlignments.Right ? d : 0;
			float br = TabBarAlignment == TabControlPlusTabBarAlignments.Bottom || TabBarAlignment == TabControlPlusTabBarAlignments.Right ? d : 0;
			float bl = TabBarAlignment == TabControlPlusTabBarAlignments.Bottom || TabBarAlignment == TabControlPlusTabBarAlignments.Left ? d : 0;
			GraphicsPath path = new GraphicsPath();
			// Arcs start at 180, 270, 0 and 90 degrees so the outline runs clockwise from the
			// top-left.
			AddCorner(path, rect.X, rect.Y, tl, 180);
			AddCorner(path, rect.Right - tr, rect.Y, tr, 270);
			AddCorner(path, rect.Right - br, rect.Bottom - br, br, 0);
			AddCorner(path, rect.X, rect.Bottom - bl, bl, 90);
			path.CloseFigure();
			return path;
		}

		private static void AddCorner(GraphicsPath path, float x, float y, float d, float startAngle)
		{
			// A zero-size corner still adds its point, keeping a square corner in the outline.
			if (d > 0)
				path.AddArc(x, y, d, d, startAngle, 90);
			else
				path.AddLine(x, y, x, y);
		}

		/// <summary>
		/// 导航滚动的最大距离
		/// </summary>
		private int GetNavigationMaxOffset()
		{
			// Visible length along the strip: height for side bars, width otherwise.
			int itemsLength = TabBarAlignment == TabControlPlusTabBarAlignments.Left || TabBarAlignment == TabControlPlusTabBarAlignments.Right ? tabbar_items_c_rect.Height : tabbar_items_c_rect.Width;
			// Scrollable length rounded up and never negative: 316 long in a 250 strip gives 66; a
			// strip that fits gives 0.
			return Math.Max(0, (int)Math.Ceiling(tabbar_items_length - itemsLength));
		}

		/// <summary>
		/// 导航按钮滚动到下一个或上一个标签的开始位置
		/// </summary>
		private void ScrollNavigation(bool next)
		{
			float offset = tabbar_navigation_offset;
			// Next goes to the first start past the offset, or the strip end when none; Prev goes
			// to the last start before it, or 0. From offset 108 with starts 0, 108, 216, Next
			// targets 216 and Prev 0.
			float target = next ? tabbar_item_starts.Where(s => s > offset).DefaultIfEmpty(tabbar_items_length).First() : tabbar_item_starts.Where(s => s < offset).DefaultIfEmpty(0).Last();
			// The layout keeps the offset between 0 and the end of the strip.
			tabbar_navigation_offset = (int)Math.Ceiling(target);
			InitializeInvalidate();
		}

		protected override void OnScaleDpiChangedInitialize()
		{
			InitializeInvalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			InitializeInvalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			InitializeInvalidate();
		}

		/// <summary>
		/// 新标签页隐藏，没有选中的标签页时选中它
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			// Every added page starts hidden; the first one added while nothing is selected
			// becomes the selection. The cast means only TabPagePlus controls may be added.
			e.Control.Visible = false;
			if (selectedTab == null)
			{
				SelectedTab = (TabPagePlus)e.Control;
			}
			InitializeInvalidate();
		}

		/// <summary>
		/// 移除选中的标签页时选中同一位置的标签页
		/// </summary>
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			// Hover and press references to the removed page are dropped so later mouse events and
			// painting don't use it.
			if (mouseenterObject == e.Control) mouseenterObject = null;
			if (mousedownTab == e.Control) mousedownTab = null;
			if (selectedTab == e.Control)
			{
				selectedTab = null;
				// Keeps the same position, clamped to the new last tab: a cache of 3 with 3 tabs
				// left selects index 2. With no tabs left this is -1.
				SelectedIndex = Math.Min(selectedIndexCache, TabCount - 1);
			}
			InitializeInvalidate();
		}
		#endregion

		#region 属性获取
		/// <summary>
		/// 标签是否在标签区域内可见 (没有被导航滚动移出)
		/// </summary>
		private bool GetTabItemVisualStatus(TabPagePlus tab_page)
		{
			// A tab only partly scrolled into view still counts as visible.
			return tab_page.P_Rect.IntersectsWith(tabbar_items_c_rect);
		}

		/// <summary>
		/// 是否有显示的全局自定义按钮
		/// </summary>
		private bool GetGlobalCustomButttonVisualstatus()
		{
			foreach (TabControlPlusGlobalCustomButtton custombutton in GlobalCustomButttons)
			{
				if (custombutton.Visible) return true;
			}
			return false;
		}

		private bool GetProperty_ItemAutoWidth(TabPagePlus tab_page)
		{
			return tab_page.TabItemAutoWidth == TabItemAutoWidthMode.Auto ? TabItemAutoWidth : tab_page.TabItemAutoWidth == TabItemAutoWidthMode.True;
		}

		private int GetProperty_ItemAutoWidthMin(TabPagePlus tab_page) { return TabItemAutoWidthMin; }
		private int GetProperty_ItemLeftPadding(TabPagePlus tab_page) { return TabItemLRPadding.Left; }
		private int GetProperty_ItemRightPadding(TabPagePlus tab_page) { return TabItemLRPadding.Right; }
		private int GetProperty_ItemLeftMargin(TabPagePlus tab_page) { return TabItemLRMargin.Left; }
		private int GetProperty_ItemRightMargin(TabPagePlus tab_page) { return TabItemLRMargin.Right; }

		/// <summary>
		/// 标签图标是否显示 (标签页没有图标时不显示)
		/// </summary>
		private bool GetProperty_ItemIcoVisible(TabPagePlus tab_page)
		{
			// A page without Ico never shows an icon; Auto follows the control-wide setting.
			return tab_page.Ico != null && (tab_page.TabItemIcoVisible == TabItemIcoVisibles.Auto ? TabItemIcoVisible : tab_page.TabItemIcoVisible == TabItemIcoVisibles.True);
		}

		private bool GetProperty_ItemColseVisible(TabPagePlus tab_page)
		{
			return tab_page.TabItemCloseButtonVisible == TabItemCloseButtonVisibles.Auto ? TabItemCloseButtonVisible : tab_page.TabItemCloseButtonVisible == TabItemCloseButtonVisibles.True;
		}

		/// <summary>
		/// 标签图标；禁用的标签页为灰度副本 (用后释放)
		/// </summary>
		private void GetProperty_ItemIcoImage(TabPagePlus tab_page, ref Image ico_image, ref bool is_dispose)
		{
			is_dispose = !tab_page.Enabled;
			// The grey copy is new on each call; is_dispose tells the caller to release it.
			ico_image = is_dispose ? ControlHelper.CreateDisabledImage(tab_page.Ico) : tab_page.Ico;
		}

		/// <summary>
		/// 标签背景和文本画刷：标签页自己的颜色为 Color.Empty 时用通用画刷 (按需创建，循环后释放)
		/// </summary>
		private void GetProperty_ItemSolidBrush(TabPagePlus tab_page,
			ref SolidBrush back_selected, ref SolidBrush back_non_selected, ref SolidBrush back_mouse_hover, ref SolidBrush back_disabled,
			ref SolidBrush back_target, ref bool back_is_commom,
			ref SolidBrush text_selected, ref SolidBrush text_non_selected, ref SolidBrush text_mouse_hover, ref SolidBrush text_disabled,
			ref SolidBrush text_target, ref bool text_is_commom)
		{
			// Precedence: disabled (control or page), then selected, then hover, then normal.
			if (!Enabled || !tab_page.Enabled)
			{
				GetSolidBrush(tab_page.TabItemBackDisabledColor, TabItemBackDisabledColor, ref back_disabled, ref back_target, ref back_is_commom);
				GetSolidBrush(tab_page.TabItemTextDisabledColor, TabItemTextDisabledColor, ref text_disabled, ref text_target, ref text_is_commom);
			}
			else if (tab_page == SelectedTab)
			{
				GetSolidBrush(tab_page.TabItemBackSelectedColor, TabItemBackSelectedColor, ref back_selected, ref back_target, ref back_is_commom);
				GetSolidBrush(tab_page.TabItemTextSelectedColor, TabItemTextSelectedColor, ref text_selected, ref text_target, ref text_is_commom);
			}
			else if (tab_page == mouseenterObject)
			{
				GetSolidBrush(tab_page.TabItemBackEnterColor, TabItemBackEnterColor, ref back_mouse_hover, ref back_target, ref back_is_commom);
				GetSolidBrush(tab_page.TabItemTextEnterColor, TabItemTextEnterColor, ref text_mouse_hover, ref text_target, ref text_is_commom);
			}
			else
			{
				GetSolidBrush(tab_page.TabItemBackNormalColor, TabItemBackNormalColor, ref back_non_selected, ref back_target, ref back_is_commom);
				GetSolidBrush(tab_page.TabItemTextNormalColor, TabItemTextNormalColor, ref text_non_selected, ref text_target, ref text_is_commom);
			}
		}

		private static void GetSolidBrush(Color own, Color commom, ref SolidBrush commom_sb, ref SolidBrush target, ref bool is_commom)
		{
			// Color.Empty means the page has no colour of its own: the shared brush is made once,
			// lazily, and reused across tabs, while an own colour gets a new brush on each call
			// that the caller must dispose when is_commom is false.
			is_commom = own == Color.Empty;
			if (is_commom && commom_sb == null)
			{
				commom_sb = new SolidBrush(commom);
			}
			target = is_commom ? commom_sb : new SolidBrush(own);
		}

		/// <summary>
		/// 导航按钮是否还能向前 / 向后滚动
		/// </summary>
		private bool CanScrollPrev { get { return tabbar_navigation_offset > 0; } }
		private bool CanScrollNext { get { return tabbar_navigation_offset < GetNavigationMaxOffset(); } }

		private void GetDrawPrevButtonColorBrush(ref SolidBrush back_sb, ref SolidBrush arrow_sb)
		{
			GetDrawNavigationButtonColorBrush(NavigationPrevButton, CanScrollPrev, ref back_sb, ref arrow_sb);
		}

		private void GetDrawNextButtonColorBrush(ref SolidBrush back_sb, ref SolidBrush arrow_sb)
		{
			GetDrawNavigationButtonColorBrush(NavigationNextButton, CanScrollNext, ref back_sb, ref arrow_sb);
		}

		/// <summary>
		/// A button that can scroll no further shows a faded arrow and no hover.
		/// </summary>
		private void GetDrawNavigationButtonColorBrush(TabControlPlusNavigationButton button, bool enabled, ref SolidBrush back_sb, ref SolidBrush arrow_sb)
		{
			bool enter = enabled && mouseenterObject == button;
			back_sb = new SolidBrush(enter ? button.BackEnterColor : button.BackNormalColor);
			// Alpha 80 of 255 fades the arrow.
			arrow_sb = new SolidBrush(!enabled ? Color.FromArgb(80, button.ArrowNormalColor) : enter ? button.ArrowEnterColor : button.ArrowNormalColor);
		}

		private void GetDrawPrevButtonImage(ref Image image, ref bool is_dispose)
		{
			GetDrawNavigationButtonImage(NavigationPrevButton, CanScrollPrev, ref image, ref is_dispose);
		}

		private void GetDrawNextButtonImage(ref Image image, ref bool is_dispose)
		{
			GetDrawNavigationButtonImage(NavigationNextButton, CanScrollNext, ref image, ref is_dispose);
		}

		/// <summary>
		/// A button that can scroll no further shows a grey copy of its image, disposed after use.
		/// </summary>
		private static void GetDrawNavigationButtonImage(TabControlPlusNavigationButton button, bool enabled, ref Image image, ref bool is_dispose)
		{
			is_dispose = !enabled;
			image = is_dispose ? ControlHelper.CreateDisabledImage(button.Image) : button.Image;
		}
		#endregion

		#region 绘制
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;

			DrawTabItem(g);
			g.ResetClip();
			DrawNavigation(g);
			foreach (TabControlPlusGlobalCustomButtton custombutton in GlobalCustomButttons)
			{
				if (custombutton.Visible && custombutton.Image != null)
				{
					g.DrawImage(custombutton.Image, custombutton.C_Rect);
				}
			}

			if (ContentBorderThickness > 0)
			{
				Rectangle content = ContentDisplayRectangle;
				int border = (int)Math.Ceiling(ContentBorderThickness * ScaleDpi);
				// Inflating then excluding the content leaves only a ring: thickness 1 at ScaleDpi
				// 2 gives 2 pixels on each side.
				using (Region region = new Region(Rectangle.Inflate(content, border, border)))
				using (SolidBrush border_sb = new SolidBrush(ContentBorderColor))
				{
					region.Exclude(content);
					g.FillRegion(border_sb, region);
				}
			}
		}

		private void DrawTabItemCustomButtons(Graphics g, TabPagePlus tab_page, RectangleF item_clipbounds_c)
		{
			foreach (TabItemCustomButton custombutton in tab_page.TabItemCustomButtons)
			{
				if (custombutton.Visible && custombutton.Image != null)
				{
					g.DrawImage(custombutton.Image, custombutton.C_Rect);
				}
			}
		}

		/// <summary>
		/// 绘制标签关闭按钮 (鼠标进入时显示圆形背景)；画刷和画笔在这里创建并释放
		/// </summary>
		private void DrawTabItemCloseButton(Graphics g, TabPagePlus tab_page, RectangleF item_clipbounds_c,
			SolidBrush back_sb, SolidBrush fore_sb, SolidBrush border_sb, Pen fore_pen, Pen close_and_arrow_pen, Pen border_pen)
		{
			if (!GetProperty_ItemColseVisible(tab_page)) return;

			RectangleF rect = tab_page.CloseButton_C_Rect;
			bool enter = mouseenterObject == tab_page && mouseenterCloseButton;
			SmoothingMode backup_sm = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			if (enter)
			{
				back_sb = new SolidBrush(TabItemCloseButtonBackEnterColor);
				g.FillEllipse(back_sb, rect);
				back_sb.Dispose();
			}
			// Stroke is at least 1 pixel: 1.5 at scale 1, 1 at scale 0.5.
			close_and_arrow_pen = new Pen(enter ? TabItemCloseButtonForeEnterColor : TabItemCloseButtonForeColor, Math.Max(1f, 1.5f * ScaleDpi));
			// Cross inset by a quarter: a 16-wide button draws from 4 to 12.
			float inset = rect.Width / 4f;
			g.DrawLine(close_and_arrow_pen, rect.X + inset, rect.Y + inset, rect.Right - inset, rect.Bottom - inset);
			g.DrawLine(close_and_arrow_pen, rect.Right - inset, rect.Y + inset, rect.X + inset, rect.Bottom - inset);
			close_and_arrow_pen.Dispose();
			g.SmoothingMode = backup_sm;
		}
		#endregion

		#region 鼠标
		/// <summary>
		/// 获取坐标处的标签 (只在标签区域内)
		/// </summary>
		private TabPagePlus GetTabItemAt(Point point)
		{
			// Tabs scrolled out of the bar keep their rectangles, so points outside the bar area
			// are rejected first; otherwise a scrolled-out tab could be hit outside the visible
			// strip.
			if (!tabbar_items_c_rect.Contains(point)) return null;
			foreach (TabPagePlus tab_page in TabPages)
			{
				if (tab_page.P_Rect.Contains(point)) return tab_page;
			}
			return null;
		}

		/// <summary>
		/// 坐标是否在标签上
		/// </summary>
		public bool JudgePointInItem(Point point)
		{
			return GetTabItemAt(point) != null;
		}

		/// <summary>
		/// 坐标是否在显示的导航按钮上
		/// </summary>
		public bool JudgePointNavigationButton(Point point)
		{
			return NavigationVisible && tabbar_navigation_visualstatus && (NavigationPrevButton.C_Rect.Contains(point) || NavigationNextButton.C_Rect.Contains(point));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			TabPagePlus tab_page = GetTabItemAt(e.Location);
			object enter = tab_page;
			bool close = tab_page != null && tab_page.CloseButton_C_Rect.Contains(e.Location);
			// A tab under the point wins over the navigation buttons.
			if (tab_page == null && JudgePointNavigationButton(e.Location))
			{
				enter = NavigationPrevButton.C_Rect.Contains(e.Location) ? NavigationPrevButton : NavigationNextButton;
			}
			// Repaints only when hover state changes, not on every move.
			if (enter != mouseenterObject || close != mouseenterCloseButton)
			{
				mouseenterObject = enter;
				mouseenterCloseButton = close;
				Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			mouseenterObject = null;
			mouseenterCloseButton = false;
			Invalidate();
		}

		/// <summary>
		/// 按下导航按钮滚动标签；按下标签 (关闭按钮以外) 选中它，并开始拖动
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left) return;

			if (JudgePointNavigationButton(e.Location))
			{
				ScrollNavigation(NavigationNextButton.C_Rect.Contains(e.Location));
				return;
			}
			TabPagePlus tab_page = GetTabItemAt(e.Location);
			if (tab_page == null || !tab_page.Enabled) return;

			mousedownTab = tab_page;
			// Closing waits for release, and a press on the close button doesn't select.
			mousedownCloseButton = tab_page.CloseButton_C_Rect.Contains(e.Location);
			if (!mousedownCloseButton)
			{
				// Selection happens on press, not on release.
				OperateTabItem(tab_page, OnTabItemContentClickedBefore, () => SelectedTab = tab_page, OnTabItemContentClickedAfter);
			}
		}

		/// <summary>
		/// 在按下的关闭按钮上松开移除标签页；拖动到另一个标签上松开互换两个标签
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			TabPagePlus tab_page = GetTabItemAt(e.Location);
			// A middle release on any tab, disabled or not, raises the events with no action of
			// its own.
			if (e.Button == MouseButtons.Middle && tab_page != null)
			{
				OperateTabItem(tab_page, OnTabItemMiddleClickedBefore, null, OnTabItemMiddleClickedAfter);
			}
			else if (e.Button == MouseButtons.Left && mousedownTab != null)
			{
				TabPagePlus source = mousedownTab;
				// Cleared first so any release ends the press, whatever follows.
				mousedownTab = null;
				if (mousedownCloseButton)
				{
					// Closes only when released on the close button of the same tab that was
					// pressed; sliding off cancels.
					if (tab_page == source && source.CloseButton_C_Rect.Contains(e.Location))
					{
						OperateTabItem(source, OnTabItemCloseClickedBefore, () => TabPages.Remove(source), OnTabItemCloseClickedAfter);
					}
				}
				else if (tab_page != null && tab_page != source)
				{
					// Releasing on a different tab swaps the two; releasing on the same tab or off
					// the tabs does nothing more.
					InterchangeTabItem(source, tab_page);
				}
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			TabPagePlus tab_page = GetTabItemAt(e.Location);
			if (e.Button == MouseButtons.Left && tab_page != null && tab_page.Enabled && !tab_page.CloseButton_C_Rect.Contains(e.Location))
			{
				OperateTabItem(tab_page, OnTabItemContentDoubleClickedBefore, null, OnTabItemContentDoubleClickedAfter);
			}
		}

		/// <summary>
		/// 互换两个标签的位置 (TabItemInterchanging 可取消)
		/// </summary>
		private void InterchangeTabItem(TabPagePlus current, TabPagePlus target)
		{
			TabItemInterchangeingEventArgs e = new TabItemInterchangeingEventArgs(current, target, false);
			current.OnTabItemInterchanging(e);
			// A cancelled swap leaves order and layout untouched; Interchanged is raised only
			// after relayout.
			if (e.Cancel) return;

			int currentIndex = TabPages.IndexOf(current);
			int targetIndex = TabPages.IndexOf(target);
			// Both indices are read before either move. Example with A,B,C,D: SetChildIndex(A, 2)
			// gives B,C,A,D, then SetChildIndex(C, 0) gives C,B,A,D, so the two swap and B stays
			// in place.
			Controls.SetChildIndex(current, targetIndex);
			Controls.SetChildIndex(target, currentIndex);
			InitializeInvalidate();
			current.OnTabItemInterchanged(new TabItemInterchangedEventArgs(current, target));
		}
		#endregion
	}
}

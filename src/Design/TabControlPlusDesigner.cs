/*
 * Design-time behavior for TabControlPlus: pages are the only direct children, and most other
 * interaction is routed to the selected page. The tabControlSelected flag, maintained from
 * selection-change events, decides whether mouse clicks reach the control's tabs and navigation
 * buttons. forwardOnDrag, set on drag enter and cleared on drop or leave, sends drag events to the
 * selected page's TabPagePlusDesigner. OnAdd and OnRemove create and destroy pages through the
 * designer host inside transactions; OnAdd is used both by the add verb and by
 * InitializeNewComponent, which starts a new control with two pages.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;

namespace QUASAREL.Design
{
	/// <summary>
	/// TabControlPlusDesigner。
	/// </summary>
	internal class TabControlPlusDesigner : ParentControlDesigner
	{
		#region 成员
		/// <summary>
		/// True only while the tab control itself, and no component inside one of its pages, is
		/// selected; read by GetHitTest.
		/// </summary>
		private bool tabControlSelected = false;
		/// <summary>
		/// Set by OnDragEnter and cleared by OnDragDrop and OnDragLeave; while set, drag events and
		/// snap-line participation come from the selected page's designer.
		/// </summary>
		private bool forwardOnDrag = false;
		/// <summary>
		/// Suppresses OnAdd's per-page RaiseComponentChanging while InitializeNewComponent adds the
		/// initial pages.
		/// </summary>
		private bool addingOnInitialize = false;
		private DesignerVerbCollection verbs = null;
		private DesignerVerb removeVerb;
		private DesignerVerb addVerb;
		#endregion
		#region 属性
		protected override bool AllowControlLasso
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// While a drag is being forwarded this follows the selected page's designer, or is true
		/// when there is none; otherwise it is false.
		/// </summary>
		public override bool ParticipatesWithSnapLines
		{
			get
			{
				if (forwardOnDrag)
				{
					TabPagePlusDesigner designer = GetSelectedTabPageDesigner();
					if ((designer != null))
						return designer.ParticipatesWithSnapLines;
				}
				else{
					return false;
				}
				return true;
			}
		}
		public override DesignerVerbCollection Verbs
		{
			get
			{
				// The verb collection is built once; the remove verb's enabled state is refreshed
				// on every read, so it is disabled when the control holds no child controls.
				if (verbs == null)
				{
					addVerb = new DesignerVerb("添加选项卡", new EventHandler(OnAdd));
					removeVerb = new DesignerVerb("移除选项卡", new EventHandler(OnRemove));
					verbs = new DesignerVerbCollection();
					verbs.Add(addVerb);
					verbs.Add(removeVerb);
				}
				if (Control != null)
				{
					removeVerb.Enabled = Control.Controls.Count > 0;
				}
				return verbs;
			}
		}
		#endregion
		#region 方法
		/// <summary>
		/// Accepts only TabPagePlus instances that are not already inside this control.
		/// </summary>
		public override bool CanParent(Control control)
		{
			if (control is TabPagePlus)
				return !Control.Contains(control);
			return false;
		}
		/// <summary>
		/// Returning true lets the click reach the control itself; that happens only when the tab
		/// control is selected and the point, converted from screen to client coordinates, lies on
		/// a tab item or a navigation button.
		/// </summary>
		protected override bool GetHitTest(Point point)
		{
			
			if (!tabControlSelected)
			{
				return false;
			}
			TabControlPlus tabCtrl = (TabControlPlus)Control;
			Point clientPoint = Control.PointToClient(point);
			if (tabCtrl.JudgePointInItem(clientPoint) || tabCtrl.JudgePointNavigationButton(clientPoint))
			{
				return true;
			}
			return false;
			
		}
		/// <summary>
		/// Toolbox items dropped on the control are created by the selected page's designer
		/// instead, and an ArgumentException is thrown when no page is selected. Returning null
		/// means no component is created for the tab control itself.
		/// </summary>
		protected override IComponent[] CreateToolCore(ToolboxItem tool, int x, int y, int width, int height, bool hasLocation, bool hasSize) 
				{
            TabControlPlus tabCtrl = (TabControlPlus)Control;
					if (tabCtrl.SelectedTab == null)
					{
						throw new ArgumentException(string.Format("不能添加'{0}'到TabControlPlus。只有TabPagePlus可以直接添加到TabControlPlus中。", tool.DisplayName));
					}
					IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
					if (host != null)
						InvokeCreateTool((ParentControlDesigner) host.GetDesigner(tabCtrl.SelectedTab), tool);
					return null;

		}
		/// <summary>
		/// Subscribes to selection and component-change events; Dispose removes both handlers.
		/// </summary>
		public override void Initialize(IComponent component)
		{
			base.Initialize (component);
			this.AutoResizeHandles = true;
			ISelectionService selectionSvc = (ISelectionService)GetService(typeof(ISelectionService));
				if (selectionSvc != null)
				{
					selectionSvc.SelectionChanged += new EventHandler(OnSelectionChanged);
				}
				IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
				if (componentChangeSvc != null)
				{
					componentChangeSvc.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
				}

		}
		/// <summary>
		/// Two pages are added with the per-page change notification suppressed, then a single
		/// changing/changed pair is raised for Controls, and the first page is selected, or -1 is
		/// set when no page was added, e.g. without a host or after a canceled checkout.
		/// </summary>
		public override void InitializeNewComponent(IDictionary defaultValues)
		{
			base.InitializeNewComponent (defaultValues);

			try
			{
				addingOnInitialize = true;
				OnAdd(this, EventArgs.Empty);
				OnAdd(this, EventArgs.Empty);
			}
			finally
			{
				addingOnInitialize = false;
			}

			MemberDescriptor member = TypeDescriptor.GetProperties(Component)["Controls"];
			RaiseComponentChanging(member);
			RaiseComponentChanged(member, null, null);

			TabControlPlus tab = (Component as TabControlPlus);
			if (tab != null)
			{
				if (tab.TabCount > 0)
				{
					tab.SelectedIndex = 0;
				}
				else
				{
					tab.SelectedIndex = -1;
				}

			}
		}
		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			TabControlPlus tabCtrl = (TabControlPlus)Control;
			// The dashed outline appears only while the control has no pages, drawn with a lighter
			// pen on dark backgrounds (brightness below 0.5) and a darker one otherwise. Width and
			// height shrink by one so the right and bottom edges fall inside the client area.
			if (tabCtrl != null && tabCtrl.Visible && tabCtrl.TabCount < 1)
			{
				Pen pen = new Pen(this.Control.BackColor.GetBrightness() < 0.5 ? ControlPaint.Light(this.Control.BackColor) : ControlPaint.Dark(this.Control.BackColor), 1)
				{
					DashStyle = System.Drawing.Drawing2D.DashStyle.Dash
				};
				Rectangle rectangle = this.Control.ClientRectangle;
				rectangle.Width = rectangle.Width - 1;
				rectangle.Height = rectangle.Height - 1;
				pe.Graphics.DrawRectangle(pen, rectangle);
				pen.Dispose();
			}
			base.OnPaintAdornments(pe);
		}

		protected override void WndProc(ref Message m)
		{
			//显示右键菜单
			switch (m.Msg)
			{
				// This message packs x in the low word and y in the high word of LParam as signed
				// 16-bit values; (-1, -1) is replaced by the current cursor position, and the
				// message is consumed after OnContextMenu instead of reaching the base handler.
				case 123:
					{
						int x = this.SignedLOWORD((int)m.LParam.ToInt64());
						int y = this.SignedHIWORD((int)m.LParam.ToInt64());
						if (x == -1 && y == -1)
						{
							Point position = Cursor.Position;
							x = position.X;
							y = position.Y;
						}
						this.OnContextMenu(x, y);
						return;

					}
			}
			base.WndProc(ref m);

		}
		/// <summary>
		/// Keeps the remove verb's enabled state current after any component change, once the verbs
		/// exist.
		/// </summary>
		private void OnComponentChanged(object sender, ComponentChangedEventArgs e)
		{
			if (removeVerb != null)
			{
				removeVerb.Enabled = Control.Controls.Count > 0;

			}

			
		}

		/// <summary>
		/// Starts from false and scans the selection: the tab control itself sets the flag, but the
		/// first selected component found inside one of its pages clears it, selects and refreshes
		/// that page, and ends the scan.
		/// </summary>
		private void OnSelectionChanged(object sender, EventArgs e)
		{
			tabControlSelected = false;
			ISelectionService selectionSvc = (ISelectionService)GetService(typeof(ISelectionService));
			if (selectionSvc == null)
			{
				return;
			}
			ICollection components = selectionSvc.GetSelectedComponents();
			TabControlPlus tabCtrl = (TabControlPlus)Component;
			foreach (object comp in components)
			{
				if (comp == tabCtrl)
				{
					tabControlSelected = true;
				}

				TabPagePlus tabPage = GetTabPageOfComponent(tabCtrl, comp);
				if (tabPage != null && tabPage.Parent == tabCtrl)
				{
					tabControlSelected = false;
					tabCtrl.SelectedTab = tabPage;
					tabPage.Refresh();
					break;
				}
			}
		}
		/// <summary>
		/// The page is created through the host so it gets a site and a name; the name is copied
		/// into Text, and the page is appended and selected. The transaction is committed in the
		/// finally block, and a canceled checkout returns without adding anything while other
		/// checkout failures are rethrown.
		/// </summary>
		private void OnAdd(object sender, EventArgs eevent)
		{
			IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));

			if (host == null)
			{
				return;
			}

			DesignerTransaction trans = null;
			try
			{
				TabControlPlus tabCtrl = (TabControlPlus)Component;
				try
				{
					trans = host.CreateTransaction(string.Format("添加选项卡到 \"{0}\"", tabCtrl.Site.Name));

				}
				catch (CheckoutException checkoutEvent)
				{
					if (checkoutEvent == CheckoutException.Canceled)
					{
						return;
					}
					throw checkoutEvent;
				}

				MemberDescriptor member = TypeDescriptor.GetProperties(tabCtrl)["Controls"];

				TabPagePlus tabPage = (TabPagePlus)host.CreateComponent(typeof(TabPagePlus));
				if (!addingOnInitialize)
				{
					RaiseComponentChanging(member);
				}
				tabPage.Padding = new Padding(3);

				// 获取name
				string tabPageName = null;
				PropertyDescriptor tabPageNameProp = TypeDescriptor.GetProperties(tabPage)["Name"];
				if (tabPageNameProp != null && tabPageNameProp.PropertyType == typeof(string))
				{
					tabPageName = (string)tabPageNameProp.GetValue(tabPage);
				}
				if (tabPageName != null)
				{
					PropertyDescriptor tabPageTextProp = TypeDescriptor.GetProperties(tabPage)["Text"];
					if (tabPageTextProp != null)
					{
						tabPageTextProp.SetValue(tabPage, tabPageName);
					}
				}

				tabCtrl.Controls.Add(tabPage);
				tabCtrl.SelectedIndex = tabCtrl.TabCount - 1;
				RaiseComponentChanged(member, null, null);
			}
			finally
			{
				if (trans != null)
				{
					trans.Commit();
				}
			}
		}
		/// <summary>
		/// Destroys the selected page through the host, between changing and changed notifications
		/// for Controls; does nothing without a host or when there are no pages.
		/// </summary>
		private void OnRemove(object sender, EventArgs eevent)
		{
			IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));

			if (host == null)
			{
				return;
			}
			TabControlPlus tabCtrl = (TabControlPlus)Component;
			if (tabCtrl == null || tabCtrl.TabPages.Count == 0)
			{
				return;
			}
			DesignerTransaction trans = null;
			try
			{
				MemberDescriptor member = TypeDescriptor.GetProperties(Component)["Controls"];

				TabPagePlus tabPage = tabCtrl.SelectedTab;
				try
				{
					trans = host.CreateTransaction(string.Format("添加选项卡 \"{0}\" 来自 \"{1}\" ", tabPage.Name, tabCtrl.Site.Name));
					RaiseComponentChanging(member);
				}
				catch (CheckoutException checkoutEvent)
				{
					if (checkoutEvent == CheckoutException.Canceled)
					{
						return;
					}
					throw checkoutEvent;
				}
				host.DestroyComponent(tabPage);
				RaiseComponentChanged(member, null, null);
			}
			finally
			{
				if (trans != null)
				{
					trans.Commit();
				}
			}
		}
		/// <summary>
		/// Walks up the parent chain from comp and returns the first TabPagePlus whose direct
		/// parent is the given control, e.g. a button in a panel on a page yields that page;
		/// non-controls and unrelated controls yield null.
		/// </summary>
		internal static TabPagePlus GetTabPageOfComponent(TabControlPlus parent, Object comp)
		{
			if (!(comp is Control))
			{
				return null;
			}

			for (Control c = (Control)comp; c != null; c = c.Parent)
			{
				TabPagePlus page = c as TabPagePlus;
				if (page != null && page.Parent == parent)
				{
					return page;
				}
			}

			return null;
		}
		/// <summary>
		/// Null when there is no selected page, no host, or the page's designer is not a
		/// TabPagePlusDesigner.
		/// </summary>
		private TabPagePlusDesigner GetSelectedTabPageDesigner()
		{
			TabPagePlusDesigner designer = null;
			TabPagePlus tabPage = ((TabControlPlus)Component).SelectedTab;
			if (tabPage != null)
			{
				IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
				if (host != null)
					designer = host.GetDesigner(tabPage) as TabPagePlusDesigner;
			}
			return designer;
		}
		/// <summary>
		/// Sign-extends the low 16 bits: for n = 0xFFFF0010 this returns 16, and SignedHIWORD
		/// returns -1.
		/// </summary>
		private int SignedLOWORD(int n)
		{
			return (short)(n & 0xFFFF);
		}

		private int SignedHIWORD(int n)
		{
			return (short)((n >> 16) & 0xFFFF);
		}

		/// <summary>
		/// Forwarding is switched on here; when the selected page has no TabPagePlusDesigner the
		/// event is dropped.
		/// </summary>
		protected override void OnDragEnter(DragEventArgs de)
		{
			forwardOnDrag = true;

			if (forwardOnDrag)
			{
				TabPagePlusDesigner designer = GetSelectedTabPageDesigner();
				if (designer == null)
				{
					return;
				}

				designer.OnDragEnterInternal(de);
			}
			else
			{
				base.OnDragEnter(de);
			}
		}

		protected override void OnDragDrop(DragEventArgs de)
		{
			if (forwardOnDrag)
			{
				TabPagePlusDesigner designer = GetSelectedTabPageDesigner();
				if (designer != null)
				{
					designer.OnDragDropInternal(de);
				}
			}
			else
			{
				base.OnDragDrop(de);
			}

			forwardOnDrag = false;
		}

		protected override void OnDragLeave(EventArgs e)
		{
			if (forwardOnDrag)
			{
				TabPagePlusDesigner designer = GetSelectedTabPageDesigner();
				if (designer != null)
				{
					designer.OnDragLeaveInternal(e);
				}
			}
			else
			{
				base.OnDragLeave(e);
			}

			forwardOnDrag = false;
		}

		protected override void OnDragOver(DragEventArgs de)
		{
			if (forwardOnDrag)
			{
				TabControlPlus tabCtrl = (TabControlPlus)Control;
				Rectangle displayRect = tabCtrl.ContentDisplayRectangle;
				Point pt = new Point(de.X, de.Y);
				pt = Control.PointToClient(pt);
				// Outside ContentDisplayRectangle the drop effect is set to None and nothing is
				// forwarded.
				if ((displayRect.Contains(pt)) == false)
				{
					de.Effect = DragDropEffects.None;
					return;
				}
				TabPagePlusDesigner designer = GetSelectedTabPageDesigner();
				if (designer == null)
				{
					return;
				}

				designer.OnDragOverInternal(de);
			}
			else
			{
				base.OnDragOver(de);
			}
		}

		protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
		{
			if (forwardOnDrag)
			{
				TabPagePlusDesigner designer = GetSelectedTabPageDesigner();
				if (designer == null)
				{
					return;
				}

				designer.OnGiveFeedbackInternal(e);
			}
			else
			{
				base.OnGiveFeedback(e);
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Removing a new delegate for the same method detaches the handlers added in
				// Initialize.
				ISelectionService selectionSvc = (ISelectionService)GetService(typeof(ISelectionService));
				if (selectionSvc != null)
				{
					selectionSvc.SelectionChanged -= new EventHandler(OnSelectionChanged);
				}

				IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
				if (componentChangeSvc != null)
				{
					componentChangeSvc.ComponentChanged -= new ComponentChangedEventHandler(OnComponentChanged);
				}
			}

			base.Dispose (disposing);
		}
		#endregion
	}
}

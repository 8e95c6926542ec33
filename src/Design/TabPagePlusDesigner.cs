/*
 * Design-time behavior for TabPagePlus. A page inside a TabControlPlus cannot be resized or placed
 * under any other parent, and it draws a dashed outline when the tab control has no content
 * border. It also exposes its drag handlers so the tab control's designer can forward drags to it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;



namespace QUASAREL.Design
{
	/// <summary>
	/// TabPagePlusDesigner。
	/// </summary>
	internal class TabPagePlusDesigner : ScrollableControlDesigner
	{
		/// <summary>
		/// Every sizing handle is removed while the page sits in a TabControlPlus.
		/// </summary>
		public override SelectionRules SelectionRules
		{
			get
			{
				SelectionRules rule = base.SelectionRules;
				Control c = Control;
				if (c != null && c.Parent is TabControlPlus)
					rule &= ~SelectionRules.AllSizeable;
				return rule;
			}
		}
		public TabPagePlusDesigner()
			: base()
		{
			AutoResizeHandles = true;

		}
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
			// Clear is called on the DesignerActionService when the host supplies one.
			DesignerActionService service = this.GetService(typeof(DesignerActionService)) as DesignerActionService;
			if (service != null)
			{
				service.Clear();
			}
		}
		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			base.OnPaintAdornments(pe);
			TabPagePlus mTabPagePlus = Control as TabPagePlus;
			if (mTabPagePlus != null && mTabPagePlus.Parent != null && mTabPagePlus.Parent is TabControlPlus)
			{
				TabControlPlus mTabControlPlus = (TabControlPlus)mTabPagePlus.Parent;

				// The outline is drawn only when ContentBorderThickness is 0, with a lighter pen
				// on dark backgrounds and a darker one otherwise.
				if (mTabControlPlus.ContentBorderThickness == 0)
				{
					//	设计模式下，当需要的时候，就画画虚线边框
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
			}


		}
		public override bool CanBeParentedTo(IDesigner parentDesigner)
		{
			if (parentDesigner != null)
				return parentDesigner.Component is TabControlPlus;
			return false;
		}

		protected override ControlBodyGlyph GetControlGlyph(GlyphSelectionType selectionType)
		{
			// OnSetCursor runs first so Cursor.Current is the cursor this designer sets; the
			// glyph's bounds are Rectangle.Empty.
			OnSetCursor();
			return new ControlBodyGlyph(Rectangle.Empty, Cursor.Current, Control, this);
		}

		/// <summary>
		/// These wrappers make the protected drag handlers callable from TabControlPlusDesigner.
		/// </summary>
		internal void OnDragDropInternal(DragEventArgs de)
		{
			OnDragDrop(de);
		}
		internal void OnDragEnterInternal(DragEventArgs de)
		{
			OnDragEnter(de);
		}
		internal void OnDragLeaveInternal(EventArgs e)
		{
			OnDragLeave(e);
		}
		internal void OnDragOverInternal(DragEventArgs e)
		{
			OnDragOver(e);
		}
		internal void OnGiveFeedbackInternal(GiveFeedbackEventArgs e)
		{
			OnGiveFeedback(e);
		}
	}
}

/*
 * Design-time support for WaterRipples: a dashed outline when the control has no border, and a
 * starting Value of 30 for newly created instances.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;

namespace QUASAREL.Design
{
	/// <summary>
	/// WaterRipplesDesigner。
	/// </summary>
	public class WaterRipplesDesigner : ControlDesigner
	{
		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			//绘制辅助外观
			base.OnPaintAdornments(pe);
			WaterRipples mWaterRipples = (WaterRipples)this.Control;
			if (mWaterRipples.BorderThickness == 0)
			{
				//	设计模式下，当需要的时候，就画画虚线边框
				Pen pen = new Pen(mWaterRipples.BackColor.GetBrightness() >= 0.5 ? ControlPaint.Dark(mWaterRipples.BackColor) : ControlPaint.Light(mWaterRipples.BackColor), 1)
				{
					DashStyle = System.Drawing.Drawing2D.DashStyle.Dash
				};
				// Quadrangle style gets a rectangle one pixel smaller than the client area, and
				// any other style gets an ellipse starting one pixel in and two pixels narrower
				// and shorter. The pen is darker on bright backgrounds and lighter on dark ones.
				if (mWaterRipples.Style == WaterRipplesStyles.Quadrangle)
				{
					pe.Graphics.DrawRectangle(pen, new Rectangle(mWaterRipples.ClientRectangle.X, mWaterRipples.ClientRectangle.Y, mWaterRipples.ClientRectangle.Width - 1, mWaterRipples.ClientRectangle.Height - 1));
				}
				else{
					pe.Graphics.DrawEllipse(pen, new Rectangle(mWaterRipples.ClientRectangle.X + 1, mWaterRipples.ClientRectangle.Y + 1, mWaterRipples.ClientRectangle.Width - 2, mWaterRipples.ClientRectangle.Height - 2));
				}


				pen.Dispose();
			}
		}

        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
			base.InitializeNewComponent(defaultValues);
			WaterRipples mWaterRipples = (WaterRipples)this.Component;

			// Setting Value between the changing and changed notifications lets the component
			// change service see the new value.
			MemberDescriptor member = TypeDescriptor.GetProperties(this.Component)["Value"];
			RaiseComponentChanging(member);
			mWaterRipples.Value = 30;

			RaiseComponentChanged(member, null, null);
		}

    }
}

/*
 * Small 285x24 control showing a 0–360 angle trackbar with a label at its right; both are public
 * for other code to use.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace QUASAREL.Design
{
	[ToolboxItem(false)]
	public class IntAngleEditorForm : UserControl
	{
		public Label angle_lb;

		public TrackBar angle_tb;

		private System.ComponentModel.IContainer components = null;

		public IntAngleEditorForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Releases the components container only on explicit disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.angle_lb = new System.Windows.Forms.Label();
			this.angle_tb = new System.Windows.Forms.TrackBar();
			((System.ComponentModel.ISupportInitialize)(this.angle_tb)).BeginInit();
			this.SuspendLayout();
			// 
			// angle_lb
			// 
			this.angle_lb.Font = new System.Drawing.Font("宋体", 10F);
			this.angle_lb.Location = new System.Drawing.Point(246, 0);
			this.angle_lb.Margin = new System.Windows.Forms.Padding(0);
			this.angle_lb.Name = "angle_lb";
			this.angle_lb.Size = new System.Drawing.Size(40, 24);
			this.angle_lb.TabIndex = 1;
			this.angle_lb.Text = "360";
			this.angle_lb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// angle_tb
			// 
			this.angle_tb.BackColor = System.Drawing.SystemColors.Control;
			this.angle_tb.LargeChange = 1;
			this.angle_tb.Location = new System.Drawing.Point(0, 0);
			this.angle_tb.Margin = new System.Windows.Forms.Padding(0);
			this.angle_tb.Maximum = 360;
			this.angle_tb.Name = "angle_tb";
			this.angle_tb.Size = new System.Drawing.Size(245, 45);
			this.angle_tb.TabIndex = 0;
			this.angle_tb.TabStop = false;
			this.angle_tb.TickStyle = System.Windows.Forms.TickStyle.None;
			// 
			// IntAngleEditorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.angle_tb);
			this.Controls.Add(this.angle_lb);
			this.Font = new System.Drawing.Font("宋体", 9F);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "IntAngleEditorForm";
			this.Size = new System.Drawing.Size(285, 24);
			((System.ComponentModel.ISupportInitialize)(this.angle_tb)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}

/*
 * Provides a drop-down slider in the property grid for an AnomalyButton's FocusGradualRadius. The
 * slider panel is built once and reused; each EditValue call sets the range from the current
 * control and value, and every slider change is then written straight to the control while the
 * drop-down is open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace QUASAREL.Design
{
    /// <summary>
    /// 焦点渐进变化半径编辑器
    /// </summary>
    public class AnomalyButtonFocusGradualRadiusEditor : UITypeEditor
    {
        /// <summary>
        /// Created once, so its ValueChanged handler is attached only at creation.
        /// </summary>
        AnomalyButtonFocusGradualRadiusEditorForm editForm = null;
        AnomalyButton ab = null;
        /// <summary>
        /// 编辑器的类型
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
        {
            return UITypeEditorEditStyle.DropDown;
        }
        /// <summary>
        /// 设置项目对应的UITypeEditor编辑属性窗口
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override Object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // Assigned on every call so the reused slider writes to the control now selected.
            ab = context.Instance as AnomalyButton;

            if (editForm == null)
            {
                editForm = new AnomalyButtonFocusGradualRadiusEditorForm()
                {
                    AutoScaleMode = AutoScaleMode.None,
                    Size = new Size(200, 34),
                };
                editForm.Bar.ValueChanged += RadiusPositionsTb_ValueChanged;
            }
            editForm.Bar.Minimum = 0;
            // The upper limit is the control's diagonal in pixels, or the current value if that is
            // larger, so assigning the current value next stays in range. Example: a 120 x 90
            // control has a diagonal of 150; a value of 40 gives Maximum 150, a value of 200 gives
            // Maximum 200.
            editForm.Bar.Maximum = Math.Max((int)value, (int)Math.Sqrt(Math.Pow(ab.Width, 2) + Math.Pow(ab.Height, 2)));
            // Maximum is set first because TrackBar rejects a Value outside its range.
            editForm.Bar.Value = (int)value;
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            edSvc.DropDownControl(editForm);

            // The radius is written live as the slider moves, so the radius as it stands now is
            // returned.
            return ab.FocusGradualRadius;
        }

        private void RadiusPositionsTb_ValueChanged(object sender, EventArgs e)
        {
            // Written through the property descriptor, to the control stored by the latest
            // EditValue call.
            TypeDescriptor.GetProperties(ab)["FocusGradualRadius"].SetValue(ab, editForm.Bar.Value);
        }
    }

    /// <summary>
    /// Host panel for the slider; equal minimum and maximum heights pin it at 34, and a zero
    /// maximum width leaves the width unlimited.
    /// </summary>
    class AnomalyButtonFocusGradualRadiusEditorForm : UserControl
    {
        public TrackBar Bar;
        public AnomalyButtonFocusGradualRadiusEditorForm()
        {
            this.SuspendLayout();
            Bar = new TrackBar()
            {
                Dock = DockStyle.Fill,
                TickStyle = TickStyle.None,
            };
            this.Controls.Add(Bar);
            this.BackColor = Color.White;
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);
            this.MinimumSize = new Size(160, 34);
            this.MaximumSize = new Size(0, 34);
            this.Dock = DockStyle.Top;

            this.ResumeLayout(false);
        }
    }
}

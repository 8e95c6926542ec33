/*
 * Provides a drop-down panel in the property grid that moves an AnomalyButton's
 * FocusGradualLocation, either by dragging one of five move buttons or by clicking one of eight
 * anchor buttons. The panel is built once and reused, while the edited control is taken from the
 * context on each EditValue call and kept in a field that every handler reads. A drag runs in
 * three steps: MouseDown snapshots the pointer and the location in scaled pixels, each MouseMove
 * recomputes the location from that snapshot plus the pointer offset, and MouseUp or leaving the
 * panel clears the snapshot. Each change is written back through the property descriptor while the
 * panel is still open.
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
    /// 焦点渐进变化位置编辑器
    /// </summary>
    public class AnomalyButtonFocusGradualLocationEditor : UITypeEditor
    {
        /// <summary>
        /// Created on the first EditValue call and reused afterwards, so its event handlers are
        /// attached only once.
        /// </summary>
        AnomalyButtonMoveEditorForm editForm = null;
        /// <summary>
        /// The control being edited; replaced on each EditValue call and read by all the handlers.
        /// </summary>
        AnomalyButton ab = null;
        /// <summary>
        /// Pointer position at press, in the client coordinates of the pressed button.
        /// </summary>
        PointFR mousedownpoint = PointFR.Empty;
        /// <summary>
        /// The button that was pressed; a non-null value marks a drag in progress, which is what
        /// MouseMove tests.
        /// </summary>
        Object mousedownobject = null;
        /// <summary>
        /// FocusGradualLocation at press, multiplied by ScaleDpi and rounded to two decimals, so it
        /// is in the same pixel units as the pointer offset.
        /// </summary>
        PointFR mousedownobjectpoint = PointFR.Empty;
        /// <summary>
        /// 编辑器的类型
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
        {
            // DropDown makes the property grid show an arrow that opens the panel passed to
            // DropDownControl in EditValue.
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
            // Assigned before the reuse check so that a panel kept from an earlier edit acts on
            // the control now selected.
            ab = context.Instance as AnomalyButton;

            if (editForm == null)
            {
                editForm = new AnomalyButtonMoveEditorForm()
                {
                    AutoScaleMode = AutoScaleMode.None,
                    Size = new Size(160, 160),
                };
                // Clearing the press snapshot when focus leaves the panel stops a press that never
                // got its MouseUp from driving a later drag.
                editForm.Leave += (sender, e) =>
                {
                    mousedownpoint = PointFR.Empty;
                    mousedownobject = null;
                    mousedownobjectpoint = PointFR.Empty;
                };

                // All eight anchor buttons share one handler, which tells them apart by their Tag.
                editForm.Anchor_Left_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_Right_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_Top_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_Bottom_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_LeftTop_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_RightTop_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_LeftBottom_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_RightBottom_Btn.Click += Anchor_Btn_Click;

                // Each move button gets the full press, move and release trio; the handlers work
                // out the axis from the button's Tag.
                editForm.Move_Left_Btn.MouseDown += Move_Btn_MouseDown;
                editForm.Move_Left_Btn.MouseUp += Move_Btn_MouseUp;
                editForm.Move_Left_Btn.MouseMove += Move_Btn_MouseMove;
                editForm.Move_Right_Btn.MouseDown += Move_Btn_MouseDown;
                editForm.Move_Right_Btn.MouseUp += Move_Btn_MouseUp;
                editForm.Move_Right_Btn.MouseMove += Move_Btn_MouseMove;
                editForm.Move_Top_Btn.MouseDown += Move_Btn_MouseDown;
                editForm.Move_Top_Btn.MouseUp += Move_Btn_MouseUp;
                editForm.Move_Top_Btn.MouseMove += Move_Btn_MouseMove;
                editForm.Move_Bottom_Btn.MouseDown += Move_Btn_MouseDown;
                editForm.Move_Bottom_Btn.MouseUp += Move_Btn_MouseUp;
                editForm.Move_Bottom_Btn.MouseMove += Move_Btn_MouseMove;
                editForm.Move_Center_Btn.MouseDown += Move_Btn_MouseDown;
                editForm.Move_Center_Btn.MouseUp += Move_Btn_MouseUp;
                editForm.Move_Center_Btn.MouseMove += Move_Btn_MouseMove;
            }

            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // DropDownControl returns only after the drop-down closes, so all editing happens in
            // the handlers while this call waits.
            edSvc.DropDownControl(editForm);

            // The new location is written live through the property descriptor while the panel
            // is open, so the location as it stands now is handed back.
            return ab.FocusGradualLocation;
        }

        private void Move_Btn_MouseDown(object sender, MouseEventArgs e)
        {
            Button btn = (Button)sender;
            mousedownpoint = PointFR.ConvertFrom(btn.PointToClient(Control.MousePosition));
            mousedownobject = sender;
            // Example: location (12.5, 8) with ScaleDpi 1.5 gives the snapshot (18.75, 12).
            mousedownobjectpoint = new PointFR((float)Math.Round(ab.FocusGradualLocation.X * ab.ScaleDpi, 2), (float)Math.Round(ab.FocusGradualLocation.Y * ab.ScaleDpi, 2));
        }
        private void Move_Btn_MouseUp(object sender, MouseEventArgs e)
        {
            mousedownpoint = PointFR.Empty;
            mousedownobject = null;
            mousedownobjectpoint = PointFR.Empty;
        }
        private void Move_Btn_MouseMove(object sender, MouseEventArgs e)
        {
            Button btn = (Button)sender;

            // Acts only during a drag and only for buttons tagged with a move type, so hovering
            // without a press changes nothing.
            if (mousedownobject != null && btn.Tag != null && btn.Tag is AnomalyButtonMoveEditorTypes)
            {
                PointFR p = PointFR.ConvertFrom(btn.PointToClient(Control.MousePosition));
                // The offset is measured from the press, not from the previous move event, so each
                // event recomputes from the snapshot and rounding does not build up over many
                // events.
                PointFR offset = new PointFR(p.X - mousedownpoint.X, p.Y - mousedownpoint.Y);
                AnomalyButtonMoveEditorTypes types = (AnomalyButtonMoveEditorTypes)btn.Tag;
                PointFR location = PointFR.Empty;
                // Left and right change only X, top and bottom only Y, center both, and the result
                // is divided by ScaleDpi back to unscaled units. Continuing the example, a 6 px
                // drag to the right gives X = (18.75 + 6) / 1.5 = 16.5 while Y stays 12 / 1.5 = 8.
                if (types == AnomalyButtonMoveEditorTypes.Move_Left || types == AnomalyButtonMoveEditorTypes.Move_Right)
                {
                    location = new PointFR((float)Math.Round((mousedownobjectpoint.X + offset.X) / ab.ScaleDpi, 2), (float)Math.Round(mousedownobjectpoint.Y / ab.ScaleDpi, 2));
                }
                else if (types == AnomalyButtonMoveEditorTypes.Move_Top || types == AnomalyButtonMoveEditorTypes.Move_Bottom)
                {
                    location = new PointFR((float)Math.Round(mousedownobjectpoint.X / ab.ScaleDpi, 2), (float)Math.Round((mousedownobjectpoint.Y + offset.Y) / ab.ScaleDpi, 2));
                }
                else if (types == AnomalyButtonMoveEditorTypes.Move_Center)
                {
                    location = new PointFR((float)Math.Round((mousedownobjectpoint.X + offset.X) / ab.ScaleDpi, 2), (float)Math.Round((mousedownobjectpoint.Y + offset.Y) / ab.ScaleDpi, 2));
                }

                // Going through the component's property descriptor rather than assigning the
                // property lets a designer raise its component change notifications.
                TypeDescriptor.GetProperties(ab)["FocusGradualLocation"].SetValue(ab, location);
            }
        }
        private void Anchor_Btn_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // The cast requires every anchor button's Tag to hold an AnomalyButtonMoveEditorTypes
            // value.
            AnomalyButtonMoveEditorTypes types = (AnomalyButtonMoveEditorTypes)btn.Tag;
            //获取当前控件
            Rectangle r = ab.ClientRectangle;
            // The focus area is treated as a circle centred on FocusGradualLocation: rf holds that
            // centre as X and Y and the scaled diameter, rounded up, as width and height.
            float radius = ab.FocusGradualRadius * ab.ScaleDpi;
            Size size = Size.Ceiling(new SizeF(radius * 2, radius * 2));
            RectangleF rf = new RectangleF((float)Math.Round(ab.FocusGradualLocation.X * ab.ScaleDpi, 2), (float)Math.Round(ab.FocusGradualLocation.Y * ab.ScaleDpi, 2), size.Width, size.Height);
            float dx = 0;
            float dy = 0;
            // Each anchor places the centre half a diameter from the chosen edge so the circle
            // just touches it, and single-edge anchors leave the other axis alone. Example: radius
            // 10, ScaleDpi 1 and a 100-wide client give X = 10 for Anchor_Left and X = 100 - 10 =
            // 90 for Anchor_Right.
            if (types == AnomalyButtonMoveEditorTypes.Anchor_Left)
            {
                dx = rf.Width / 2 - rf.X;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_Right)
            {
                dx = r.Right - rf.Width / 2 - rf.X;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_Top)
            {
                dy = rf.Height / 2 - rf.Y;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_Bottom)
            {
                dy = r.Bottom - rf.Height / 2 - rf.Y;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_LeftTop)
            {
                dx = rf.Width / 2 - rf.X;
                dy = rf.Height / 2 - rf.Y;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_RightTop)
            {
                dx = r.Right - rf.Width / 2 - rf.X;
                dy = rf.Height / 2 - rf.Y;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_LeftBottom)
            {
                dx = rf.Width / 2 - rf.X;
                dy = r.Bottom - rf.Height / 2 - rf.Y;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_RightBottom)
            {
                dx = r.Right - rf.Width / 2 - rf.X;
                dy = r.Bottom - rf.Height / 2 - rf.Y;
            }

            // The shifted centre is divided by ScaleDpi and rounded to two decimals, the same
            // conversion the drag path uses.
            PointFR location = new PointFR((float)Math.Round((rf.X + dx) / ab.ScaleDpi, 2), (float)Math.Round((rf.Y + dy) / ab.ScaleDpi, 2));
            TypeDescriptor.GetProperties(ab)["FocusGradualLocation"].SetValue(ab, location);
        }
    }
}

/*
 * Provides a drop-down panel in the property grid that moves the whole outline held in an
 * AnomalyButton's ShapeItems, using the same move and anchor panel as the focus location editor.
 * ShapeItems is turned into scaled points with AnomalyButton.UnScaleStrConvertToScaleArr, shifted,
 * and turned back with ScaleArrConvertToUnScaleStr before being written through the property
 * descriptor. Dragging follows a press, move, release order: MouseDown snapshots the pointer and
 * the points, each MouseMove rebuilds every point from that snapshot plus the pointer offset, and
 * MouseUp or leaving the panel clears the snapshot. Anchoring aligns the bounds of the closed
 * curve drawn through the points with the client edges.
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
    /// 形状项目编辑器
    /// </summary>
    public class AnomalyButtonShapeItemsEditor : UITypeEditor
    {
        /// <summary>
        /// Built on the first EditValue call and reused, so the handlers are attached once.
        /// </summary>
        AnomalyButtonMoveEditorForm editForm = null;
        /// <summary>
        /// The control under edit, replaced on each EditValue call and read by every handler.
        /// </summary>
        AnomalyButton ab = null;
        PointF mousedownpoint = PointF.Empty;
        /// <summary>
        /// Scaled points at press; a non-null value marks a drag in progress and is the test
        /// MouseMove uses.
        /// </summary>
        PointF[] mousedownobjectarr = null;
        /// <summary>
        /// Bounds of the closed curve at press; cleared together with the other snapshot fields.
        /// </summary>
        RectangleF mousedownobjectarrrect = RectangleF.Empty;
        /// <summary>
        /// 编辑器的类型
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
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
        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // Assigned before the reuse check so a panel kept from an earlier edit moves the shape
            // of the control now selected.
            ab = context.Instance as AnomalyButton;

            if (editForm == null)
            {
                editForm = new AnomalyButtonMoveEditorForm()
                {
                    AutoScaleMode = AutoScaleMode.None,
                    Size = new Size(160, 160),
                };
                // Clearing on Leave keeps a press that lost its MouseUp from moving the shape
                // during a later open.
                editForm.Leave += (sender, e) =>
                {
                    mousedownpoint = PointF.Empty;
                    mousedownobjectarr = null;
                    mousedownobjectarrrect = RectangleF.Empty;
                };

                editForm.Anchor_Left_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_Right_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_Top_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_Bottom_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_LeftTop_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_RightTop_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_LeftBottom_Btn.Click += Anchor_Btn_Click;
                editForm.Anchor_RightBottom_Btn.Click += Anchor_Btn_Click;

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

            // Waits until the drop-down closes; the handlers do all the editing in the meantime.
            edSvc.DropDownControl(editForm);

            // The handlers have already written ShapeItems live, so its current value is returned.
            return ab.ShapeItems;
        }

        private void Move_Btn_MouseDown(object sender, MouseEventArgs e)
        {
            Button btn = (Button)sender;
            mousedownpoint = btn.PointToClient(Control.MousePosition);
            // The points are snapshotted in scaled pixels so pointer movement can be added to them
            // directly.
            mousedownobjectarr = AnomalyButton.UnScaleStrConvertToScaleArr(ab.ShapeItems, ab.ScaleDpi);
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            // The bounds come from the closed curve through the points, which can bulge past the
            // points themselves.
            gp.AddClosedCurve(mousedownobjectarr);
            mousedownobjectarrrect = gp.GetBounds();
            gp.Dispose();
        }
        private void Move_Btn_MouseUp(object sender, MouseEventArgs e)
        {
            mousedownpoint = PointF.Empty;
            mousedownobjectarr = null;
            mousedownobjectarrrect = RectangleF.Empty;
        }
        private void Move_Btn_MouseMove(object sender, MouseEventArgs e)
        {
            Button btn = (Button)sender;

            // Only a drag that began on a button, and only a button tagged with a move type,
            // changes the shape.
            if (mousedownobjectarr != null && btn.Tag != null && btn.Tag is AnomalyButtonMoveEditorTypes)
            {
                PointF p = btn.PointToClient(Control.MousePosition);
                PointF offset = new PointF(p.X - mousedownpoint.X, p.Y - mousedownpoint.Y);
                AnomalyButtonMoveEditorTypes types = (AnomalyButtonMoveEditorTypes)btn.Tag;

                // A new array is filled from the unchanged press snapshot on every event, so the
                // shift always equals the total pointer travel since the press. Example: point
                // (30, 40) with offset (4, -5) becomes (34, 40) for Move_Left or Move_Right, (30,
                // 35) for Move_Top or Move_Bottom and (34, 35) for Move_Center.
                PointF[] pList = new PointF[mousedownobjectarr.Length];
                if (types == AnomalyButtonMoveEditorTypes.Move_Left || types == AnomalyButtonMoveEditorTypes.Move_Right)
                {
                    //横坐标进行修正
                    for (int i = 0; i < mousedownobjectarr.Length; i++)
                    {
                        pList[i] = new PointF(mousedownobjectarr[i].X + offset.X, mousedownobjectarr[i].Y);
                    }
                }
                else if (types == AnomalyButtonMoveEditorTypes.Move_Top || types == AnomalyButtonMoveEditorTypes.Move_Bottom)
                {
                    //纵坐标进行修正
                    for (int i = 0; i < mousedownobjectarr.Length; i++)
                    {
                        pList[i] = new PointF(mousedownobjectarr[i].X, mousedownobjectarr[i].Y + offset.Y);
                    }
                }
                else if (types == AnomalyButtonMoveEditorTypes.Move_Center)
                {
                    //横纵坐标进行修正
                    for (int i = 0; i < mousedownobjectarr.Length; i++)
                    {
                        pList[i] = new PointF(mousedownobjectarr[i].X + offset.X, mousedownobjectarr[i].Y + offset.Y);
                    }
                }
                // Converted back to unscaled form with the current ScaleDpi before being written
                // through the property descriptor.
                TypeDescriptor.GetProperties(ab)["ShapeItems"].SetValue(ab, AnomalyButton.ScaleArrConvertToUnScaleStr(pList, ab.ScaleDpi));
            }
        }
        private void Anchor_Btn_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // The cast needs the anchor button's Tag to be an AnomalyButtonMoveEditorTypes value.
            AnomalyButtonMoveEditorTypes types = (AnomalyButtonMoveEditorTypes)btn.Tag;
            //获取当前控件
            Rectangle r = ab.ClientRectangle;
            RectangleF rf = RectangleF.Empty;
            // Unlike the focus location anchors, which centre a circle on an edge, these align an
            // edge of the curve's bounding box with the matching client edge.
            PointF[] pf = AnomalyButton.UnScaleStrConvertToScaleArr(ab.ShapeItems, ab.ScaleDpi);
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddClosedCurve(pf);
            rf = gp.GetBounds();
            gp.Dispose();
            float dx = 0;
            float dy = 0;
            // The offsets dx and dy shift every point by the same amount, so the shape keeps its
            // form. With bounds at X 10 and width 80 in a 120-wide client, Anchor_Right gives dx =
            // 30 and moves the bounds to 40..120. Anchor_Left gives dx = -10.
            if (types == AnomalyButtonMoveEditorTypes.Anchor_Left)
            {
                dx -= rf.X;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_Right)
            {
                dx = r.Right - rf.Width - rf.X;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_Top)
            {
                dy -= rf.Y;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_Bottom)
            {
                dy = r.Bottom - rf.Height - rf.Y;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_LeftTop)
            {
                // r.X and r.Y are the client rectangle's origin, so the corner anchors bring the
                // bounds' own corner onto the matching client corner. Example: bounds at (15, 20)
                // give dx = -15 and dy = -20 for Anchor_LeftTop.
                dx = r.X - rf.X;
                dy = r.Y - rf.Y;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_RightTop)
            {
                dx = r.Right - rf.Width - rf.X;
                dy = r.Y - rf.Y;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_LeftBottom)
            {
                dx = r.X - rf.X;
                dy = r.Bottom - rf.Height - rf.Y;
            }
            else if (types == AnomalyButtonMoveEditorTypes.Anchor_RightBottom)
            {
                dx = r.Right - rf.Width - rf.X;
                dy = r.Bottom - rf.Height - rf.Y;
            }

            // The same dx and dy go to every point, and the shifted array is converted back and
            // written in a single SetValue.
            for (int i = 0; i < pf.Length; i++)
            {
                pf[i].X = pf[i].X + dx;
                pf[i].Y = pf[i].Y + dy;
            }
            TypeDescriptor.GetProperties(ab)["ShapeItems"].SetValue(ab, AnomalyButton.ScaleArrConvertToUnScaleStr(pf, ab.ScaleDpi));
        }
    }
}

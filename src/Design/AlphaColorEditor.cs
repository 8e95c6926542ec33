/*
 * Property-grid editor for Color values that keeps the alpha channel. EditValue shows a single
 * AlphaColorEditorForm in a drop-down and reads back its ColorValue and ColorAlpha once the
 * drop-down closes. PaintValue draws a two-part swatch that shows the color without and with its
 * transparency.
 */
using System;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using QUASAREL.Design;
using System.Drawing.Drawing2D;

namespace QUASAREL.Design
{
    /// <summary>
    /// AlphaColorEditor 的摘要说明。
    /// </summary>
		public class AlphaColorEditor : ColorEditor
    {
        /// <summary>
        /// Created on the first edit and reused for every later edit through this editor instance.
        /// </summary>
        AlphaColorEditorForm editForm = null;

        public AlphaColorEditor()
        {
        }

        /// <summary>
        /// 获取编辑风格
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            //下拉模式
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// 显示编辑界面
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            if (provider != null)
            {
                IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)
                  provider.GetService(typeof(IWindowsFormsEditorService));
                if (edSvc != null)
                {
                    if (editForm == null)
                    {
                        editForm = new AlphaColorEditorForm();
                    }
                    
                    // Start, the blocking DropDownControl call and End run in this order on each
                    // edit; value is returned unchanged when there is no provider, no editor
                    // service, or the form reports Color.Empty.
                    editForm.Start(edSvc, value);
                    edSvc.DropDownControl(editForm);
                    Color retColor = editForm.ColorValue;
                    
                    if (editForm.ColorValue != Color.Empty)
                    {
                        // Alpha 255 keeps the chosen color as it is; any other alpha replaces only
                        // the alpha channel, e.g. red with ColorAlpha 128 becomes ARGB (128, 255,
                        // 0, 0).
                        if (editForm.ColorAlpha == 255)
                        {
                            value = editForm.ColorValue;
                        }
                        else
                        {
                            value = Color.FromArgb(editForm.ColorAlpha, editForm.ColorValue);
                        }
                    }
                    editForm.End();
                }
            }
            return value;
        }
        /// <summary>
        /// 重画属性值
        /// </summary>
        /// <param name="e"></param>
        public override void PaintValue(PaintValueEventArgs e)
        {
            if (!(e.Value is Color))
                return;
            Color alphaColor = (Color)e.Value;
            Pen dividerPen = new Pen(Color.Gray);
            // The left half shows the color forced opaque (Color.Empty when the value is Empty or
            // Transparent) and the right half shows it with its real alpha, so a 20-pixel-wide box
            // gets halves starting at x offsets 0 and 10.
            SolidBrush opaqueBrush = new SolidBrush(alphaColor == Color.Empty || alphaColor==Color.Transparent ? Color.Empty : Color.FromArgb(alphaColor.R, alphaColor.G, alphaColor.B));
            SolidBrush alphaBrush = new SolidBrush(alphaColor);
            e.Graphics.FillRectangle(opaqueBrush, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width/2, e.Bounds.Height));
            // The gray divider one pixel past the midpoint is skipped for Empty and Transparent
            // values.
            if(!(alphaColor == Color.Empty || alphaColor==Color.Transparent) )
                e.Graphics.DrawLine(dividerPen, e.Bounds.X + e.Bounds.Width/2 +1, e.Bounds.Y, e.Bounds.X + e.Bounds.Width/2+1, e.Bounds.Bottom - 2);

            e.Graphics.FillRectangle(alphaBrush, new Rectangle(e.Bounds.X + e.Bounds.Width / 2, e.Bounds.Y, e.Bounds.Width / 2, e.Bounds.Height));

            opaqueBrush.Dispose();
            alphaBrush.Dispose();
            dividerPen.Dispose();
        }
    }
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace QUASAREL
{
    /// <summary>
    /// 异形按钮：外形为经过 ShapeItems 各点的闭合曲线，并有一个径向渐变的焦点高亮
    /// </summary>
    [Description("异形按钮控件")]
    [DefaultProperty("ShapeItems")]
    [DefaultEvent("Click")]
    [ToolboxItem(true)]
    [TypeConverter(typeof(PropertyOrderConverter))]
    [ToolboxBitmap(typeof(AnomalyButton), "Controls.AnomalyButton.AnomalyButton.bmp")]
    public class AnomalyButton : DpiControl
    {
        /// <summary>
        /// This is true only between a left press on this control and the next release. Without it,
        /// a release that follows a press elsewhere would click.
        /// </summary>
        private bool mousedown = false;

        public AnomalyButton()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            // Click is raised from OnMouseUp, and only inside the outline.
            SetStyle(ControlStyles.StandardClick, false);
            // Double-clicks are not raised either, because OnMouseUp raises only Click and
            // MouseClick.
            SetStyle(ControlStyles.StandardDoubleClick, false);
            BackColor = Color.FromArgb(110, 153, 153);
            ForeColor = Color.White;
            // The Region is built here, so the outline applies before ShapeItems is ever set.
            SetControlShape();
        }

        #region 属性
        protected override Size DefaultSize { get { return new Size(100, 60); } }

        private string shapeItems = "0,30;50,0;100,30;50,60";
        /// <summary>
        /// 外形各点 (96 DPI 单位，格式 "x,y;x,y;…")
        /// </summary>
        [Description("外形各点（96 DPI 单位，格式 x,y;x,y;…）"), Category("杂项"), PropertyOrder(-200)]
        [DefaultValue("0,30;50,0;100,30;50,60")]
        [Editor(typeof(Design.AnomalyButtonShapeItemsEditor), typeof(UITypeEditor))]
        public string ShapeItems
        {
            get { return shapeItems; }
            set
            {
                // Setting the same text returns early and does not rebuild the Region.
                if (shapeItems == value) return;
                shapeItems = value;
                SetControlShape();
                Invalidate();
            }
        }

        private PointFR focusGradualLocation = new PointFR(50, 30);
        /// <summary>
        /// 焦点高亮的中心 (96 DPI 单位)
        /// </summary>
        [Description("焦点渐变中心（96 DPI 单位）"), Category("杂项"), PropertyOrder(-198)]
        [DefaultValue(typeof(PointFR), "50, 30")]
        [Editor(typeof(Design.AnomalyButtonFocusGradualLocationEditor), typeof(UITypeEditor))]
        public PointFR FocusGradualLocation
        {
            get { return focusGradualLocation; }
            set
            {
                if (focusGradualLocation == value) return;
                focusGradualLocation = value;
                Invalidate();
            }
        }

        private int focusGradualRadius = 20;
        /// <summary>
        /// 焦点高亮的半径 (96 DPI 单位，不小于 0)
        /// </summary>
        [Description("焦点渐变半径（96 DPI 单位）"), Category("杂项"), PropertyOrder(-196)]
        [DefaultValue(20)]
        [Editor(typeof(Design.AnomalyButtonFocusGradualRadiusEditor), typeof(UITypeEditor))]
        public int FocusGradualRadius
        {
            get { return focusGradualRadius; }
            set
            {
                // A negative radius becomes 0, and OnPaint then draws no highlight.
                if (value < 0) value = 0;
                if (focusGradualRadius == value) return;
                focusGradualRadius = value;
                Invalidate();
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 把 96 DPI 单位的外形点文本转为按 scaleDpi 缩放的点
        /// </summary>
        public static PointF[] UnScaleStrConvertToScaleArr(string str, float scaleDpi)
        {
            // Points are "x,y" pairs separated by ';'. Empty entries are dropped, so a trailing
            // ';' is accepted. InvariantCulture makes '.' the decimal point. A pair without a
            // comma throws. For example, "0,30;50,0" at scaleDpi 1.5 gives (0, 45) and (75, 0).
            return str.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(item =>
            {
                string[] xy = item.Split(',');
                return new PointF(float.Parse(xy[0], CultureInfo.InvariantCulture) * scaleDpi, float.Parse(xy[1], CultureInfo.InvariantCulture) * scaleDpi);
            }).ToArray();
        }

        /// <summary>
        /// 把缩放后的点转回 96 DPI 单位的外形点文本 (保留两位小数)
        /// </summary>
        public static string ScaleArrConvertToUnScaleStr(PointF[] arr, float scaleDpi)
        {
            // This is the inverse of UnScaleStrConvertToScaleArr, rounded to two decimals. For
            // example, (75, 45) at 1.5 gives "50,30".
            return string.Join(";", arr.Select(p => Math.Round(p.X / scaleDpi, 2).ToString(CultureInfo.InvariantCulture) + "," + Math.Round(p.Y / scaleDpi, 2).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// 外形：经过各点的闭合曲线，与编辑器使用的相同
        /// </summary>
        private GraphicsPath GetShapePath()
        {
            GraphicsPath path = new GraphicsPath();
            path.AddClosedCurve(UnScaleStrConvertToScaleArr(ShapeItems, ScaleDpi));
            return path;
        }

        /// <summary>
        /// 外形同时作为控件的 Region，外形以外不绘制也不响应鼠标
        /// </summary>
        private void SetControlShape()
        {
            using (GraphicsPath path = GetShapePath())
            {
                Region = new Region(path);
            }
        }

        /// <summary>
        /// The points are scaled by ScaleDpi, so a DPI change must rebuild the Region.
        /// </summary>
        protected override void OnScaleDpiChangedInitialize()
        {
            SetControlShape();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = GetShapePath())
            using (SolidBrush back_sb = new SolidBrush(BackColor))
            {
                g.FillPath(back_sb, path);
                // The highlight fades from the fore colour at its centre to nothing at its radius.
                float radius = FocusGradualRadius * ScaleDpi;
                if (radius > 0)
                {
                    using (GraphicsPath focus_path = new GraphicsPath())
                    {
                        focus_path.AddEllipse(FocusGradualLocation.X * ScaleDpi - radius, FocusGradualLocation.Y * ScaleDpi - radius, radius * 2, radius * 2);
                        using (PathGradientBrush focus_brush = new PathGradientBrush(focus_path) { CenterColor = Color.FromArgb(160, ForeColor), SurroundColors = new[] { Color.FromArgb(0, ForeColor) } })
                        {
                            // Clipping to the outline keeps the ellipse from colouring anything
                            // outside the shape.
                            g.SetClip(path);
                            g.FillPath(focus_brush, focus_path);
                            g.ResetClip();
                        }
                    }
                }
            }
            // The text is centred in the whole client rectangle, not in the outline.
            TextRenderer.DrawText(g, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mousedown = e.Button == MouseButtons.Left;
        }

        /// <summary>
        /// 在外形内松开左键时触发 Click
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            bool click = mousedown && e.Button == MouseButtons.Left;
            // The flag is cleared before the test, so every release ends the press.
            mousedown = false;
            if (click)
            {
                using (GraphicsPath path = GetShapePath())
                {
                    // The control keeps receiving the mouse after a press, so a release outside
                    // the outline still arrives here and must not click.
                    if (path.IsVisible(e.Location))
                    {
                        // StandardClick is off, so the base class raises neither event; both are
                        // raised here, Click first.
                        OnClick(e);
                        OnMouseClick(e);
                    }
                }
            }
            base.OnMouseUp(e);
        }
        #endregion
    }
}

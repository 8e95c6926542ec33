/*
 * A slider control whose integer Value is held between Minimum and Maximum. It lies horizontally
 * or vertically at a fixed thickness that scales with DPI. Painting maps Value to a thumb centre
 * along the track, with the minimum at the left or the bottom. It draws a faint full track, fills
 * from the track start to the thumb with a brush built from GradualColors, then draws the thumb
 * and a pointer on the side that Orientation names. A left-button press or drag maps the mouse
 * position back to a value, and the clamp in Value pins drags past either end. The colour
 * collection keeps a reference to this control and invalidates it whenever it is edited.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QUASAREL
{
    /// <summary>
    /// 滑杆控件：拖动滑块在 Minimum 与 Maximum 之间取值，已取值部分用渐变颜色绘制
    /// </summary>
    [Description("滑杆控件")]
    [DefaultProperty("Value")]
    [DefaultEvent("ValueChanged")]
    [ToolboxItem(true)]
    [TypeConverter(typeof(PropertyOrderConverter))]
    [Designer(typeof(Design.TrackBarPlusDesigner))]
    [ToolboxBitmap(typeof(TrackBarPlus), "Controls.TrackBarPlus.TrackBarPlus.bmp")]
    public class TrackBarPlus : DpiControl
    {
        /// <summary>
        /// Key for the Events list. Handlers are stored and found by this object's identity, so
        /// every add, remove and raise must use this same static instance.
        /// </summary>
        private static readonly object EventValueChanged = new object();

        /// <summary>
        /// 值更改事件
        /// </summary>
        [Description("值更改事件")]
        public event EventHandler ValueChanged
        {
            add { Events.AddHandler(EventValueChanged, value); }
            remove { Events.RemoveHandler(EventValueChanged, value); }
        }

        /// <summary>
        /// Called only from the Value setter, after the stored value has really changed and a
        /// repaint has been requested.
        /// </summary>
        protected virtual void OnValueChanged(EventArgs e)
        {
            EventHandler handler = Events[EventValueChanged] as EventHandler;
            if (handler != null) { handler(this, e); }
        }

        /// <summary>
        /// True from a left-button press until any button is released. While it is set, every mouse
        /// move assigns a new Value.
        /// </summary>
        private bool dragging = false;

        public TrackBarPlus()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // The collection is given this control so that its edits can call Invalidate on it.
            gradualColors = new TrackBarPlusGradualColorCollection(this);
            BackColor = Color.Transparent;
            ForeColor = Color.FromArgb(110, 153, 153);
        }

        #region 属性
        protected override Size DefaultSize { get { return new Size(200, 30); } }

        private int minimum = 0;
        /// <summary>
        /// Assigning Value = Value runs the clamp again. For example, with Value 50, raising
        /// Minimum to 60 moves Value to 60 and raises ValueChanged. Nothing checks that Minimum
        /// stays at or below Maximum.
        /// </summary>
        [Description("最小值"), Category("杂项"), PropertyOrder(-200), DefaultValue(0)]
        public int Minimum { get { return minimum; } set { if (minimum == value) return; minimum = value; Value = Value; Invalidate(); } }

        private int maximum = 100;
        /// <summary>
        /// As with Minimum, Value is clamped again: lowering Maximum from 100 to 40 while Value is
        /// 70 sets Value to 40 and raises ValueChanged.
        /// </summary>
        [Description("最大值"), Category("杂项"), PropertyOrder(-199), DefaultValue(100)]
        public int Maximum { get { return maximum; } set { if (maximum == value) return; maximum = value; Value = Value; Invalidate(); } }

        private int value = 0;
        /// <summary>
        /// 值 (限制在 Minimum 与 Maximum 之间)
        /// </summary>
        [Description("值"), Category("杂项"), PropertyOrder(-198), DefaultValue(0)]
        public int Value
        {
            get { return value; }
            set
            {
                // Math.Min is applied first and Math.Max last, so if Minimum exceeds Maximum the
                // result is Minimum. With the range 0..100, assigning 150 stores 100 and assigning
                // -5 stores 0.
                value = Math.Max(Minimum, Math.Min(value, Maximum));
                // Assigning a value that clamps to the current one causes no repaint and no event.
                if (this.value == value) return;
                this.value = value;
                Invalidate();
                OnValueChanged(EventArgs.Empty);
            }
        }

        private TrackBarPlusOrientations orientation = TrackBarPlusOrientations.HorizontalTop;
        /// <summary>
        /// 方向：水平或垂直，以及滑块指针朝向的一侧
        /// </summary>
        [Description("方向（水平或垂直，及滑块指针朝向）"), Category("杂项"), PropertyOrder(-196), DefaultValue(TrackBarPlusOrientations.HorizontalTop)]
        public TrackBarPlusOrientations Orientation
        {
            get { return orientation; }
            set
            {
                if (orientation == value) return;
                // This must be computed before the field changes, because IsHorizontal reads the
                // stored orientation. It is true only when moving between the horizontal and
                // vertical families; HorizontalTop to HorizontalBottom keeps the size.
                bool turned = IsHorizontal != (value == TrackBarPlusOrientations.HorizontalTop || value == TrackBarPlusOrientations.HorizontalBottom);
                orientation = value;
                // Turning the bar swaps its length and thickness.
                if (turned) Size = new Size(Height, Width);
                Invalidate();
            }
        }

        private TrackBarPlusStyles style = TrackBarPlusStyles.Excircle;
        [Description("滑块样式"), Category("杂项"), PropertyOrder(-194), DefaultValue(TrackBarPlusStyles.Excircle)]
        public TrackBarPlusStyles Style { get { return style; } set { if (style == value) return; style = value; Invalidate(); } }

        private readonly TrackBarPlusGradualColorCollection gradualColors;
        [Description("已取值部分的渐变颜色（Position 0-1）"), Category("杂项"), PropertyOrder(-192)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TrackBarPlusGradualColorCollection GradualColors { get { return gradualColors; } }
        #endregion

        #region 布局
        private bool IsHorizontal { get { return Orientation == TrackBarPlusOrientations.HorizontalTop || Orientation == TrackBarPlusOrientations.HorizontalBottom; } }

        /// <summary>
        /// 30 px at scale 1, rounded up; at scale 1.5 it is 45.
        /// </summary>
        private int Thickness { get { return (int)Math.Ceiling(30 * ScaleDpi); } }

        /// <summary>
        /// 16 px at scale 1, rounded up; at scale 1.25 it is 20.
        /// </summary>
        private int ThumbSize { get { return (int)Math.Ceiling(16 * ScaleDpi); } }

        /// <summary>
        /// The bar keeps its own thickness across it; only its length follows the requested size.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Any requested thickness is replaced. For example, a horizontal 200x80 request
            // becomes 200x30 at scale 1.
            if (IsHorizontal) height = Thickness; else width = Thickness;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnScaleDpiChangedInitialize()
        {
            // Assigning Size to itself sends the bounds through SetBoundsCore again, so the
            // thickness follows the new ScaleDpi.
            Size = Size;
            Invalidate();
        }

        /// <summary>
        /// 滑杆两端 (滑块中心可到达的范围)，水平时为 X，垂直时为 Y (最小值在下)
        /// </summary>
        private float TrackStart { get { return IsHorizontal ? ThumbSize / 2f : Height - ThumbSize / 2f; } }
        /// <summary>
        /// The ends are inset by half a thumb so the thumb stays inside the control. With Width 200
        /// and ThumbSize 16, the horizontal track runs from X 8 to X 192. Vertically, the track
        /// starts at Height - 8 and ends at 8, so values grow upward.
        /// </summary>
        private float TrackEnd { get { return IsHorizontal ? Width - ThumbSize / 2f : ThumbSize / 2f; } }

        /// <summary>
        /// 值对应的滑块中心
        /// </summary>
        private PointF GetThumbCentre()
        {
            // t is the fraction of the range from 0 to 1. When Maximum equals Minimum it is forced
            // to 0 to avoid dividing by zero, and the thumb sits at the start. With range 0..100,
            // Value 25 and Width 200, the centre X is 8 + 184 * 0.25 = 54.
            float t = Maximum == Minimum ? 0 : (float)(Value - Minimum) / (Maximum - Minimum);
            float along = TrackStart + (TrackEnd - TrackStart) * t;
            return IsHorizontal ? new PointF(along, Height / 2f) : new PointF(Width / 2f, along);
        }

        /// <summary>
        /// 坐标对应的值
        /// </summary>
        private int GetValueAt(Point point)
        {
            // This is the inverse of GetThumbCentre, and its result is not clamped here; assigning
            // it to Value clamps it. With the same 200-wide bar, X 100 gives t = 92/184 = 0.5,
            // which gives 50. X 0 gives a negative result that Value then raises to Minimum.
            float along = IsHorizontal ? point.X : point.Y;
            float t = (along - TrackStart) / (TrackEnd - TrackStart);
            return Minimum + (int)Math.Round(t * (Maximum - Minimum));
        }
        #endregion

        #region 绘制
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            PointF thumb = GetThumbCentre();
            // The track is 4 px at scale 1 and never thinner than 2 px.
            float track = Math.Max(2f, 4 * ScaleDpi);
            PointF start = IsHorizontal ? new PointF(TrackStart, Height / 2f) : new PointF(Width / 2f, TrackStart);
            PointF end = IsHorizontal ? new PointF(TrackEnd, Height / 2f) : new PointF(Width / 2f, TrackEnd);
            // The empty track is ForeColor at alpha 60, drawn first so the fill covers it.
            using (Pen track_pen = new Pen(Color.FromArgb(60, ForeColor), track))
            {
                g.DrawLine(track_pen, start, end);
            }
            // The fill is skipped when the thumb sits exactly at the start, as it does at Minimum
            // or when the range is empty.
            if (thumb != start)
            {
                // The brush spans the whole track from start to end, not just up to the thumb.
                // Colours stay fixed to track positions, and a higher value reveals more of the
                // gradient.
                using (Brush fill_brush = CreateFillBrush(start, end))
                using (Pen fill_pen = new Pen(fill_brush, track))
                {
                    g.DrawLine(fill_pen, start, thumb);
                }
            }
            // The thumb is drawn last so it covers the end of the fill.
            DrawThumb(g, thumb);
        }

        /// <summary>
        /// 已取值部分的画刷：两个以上渐变颜色为颜色混合，一个为纯色，没有时用 ForeColor
        /// </summary>
        private Brush CreateFillBrush(PointF start, PointF end)
        {
            // With no stops the fill uses ForeColor; with one stop it uses that stop's colour as a
            // solid fill.
            if (GradualColors.Count < 2)
            {
                return new SolidBrush(GradualColors.Count == 1 ? ((TrackBarPlusGradualColor)GradualColors[0]).Color : ForeColor);
            }
            TrackBarPlusGradualColor[] colors = new TrackBarPlusGradualColor[GradualColors.Count];
            GradualColors.CopyTo(colors, 0);
            // Sorting a copied array leaves the collection's own order unchanged.
            Array.Sort(colors, (a, b) => a.Position.CompareTo(b.Position));
            // A blend must run from 0 to 1, so the first and last colours reach the ends.
            ColorBlend blend = new ColorBlend(colors.Length);
            for (int i = 0; i < colors.Length; i++)
            {
                blend.Colors[i] = colors[i].Color;
                // Only the first and last positions are replaced. For example, stops at 0.2, 0.5
                // and 0.9 become a blend at 0, 0.5 and 1.
                blend.Positions[i] = i == 0 ? 0 : i == colors.Length - 1 ? 1 : colors[i].Position;
            }
            // The two end colours given here are overridden by InterpolationColors on the next
            // statement.
            LinearGradientBrush brush = new LinearGradientBrush(start, end, colors[0].Color, colors[colors.Length - 1].Color);
            brush.InterpolationColors = blend;
            return brush;
        }

        /// <summary>
        /// 滑块：Excircle 为实心圆，InnerCircle 为圆环内加圆点，Square 为方块；指针朝 Orientation 指定的一侧
        /// </summary>
        private void DrawThumb(Graphics g, PointF centre)
        {
            float half = ThumbSize / 2f;
            // This is a ThumbSize square centred on the value point.
            RectangleF rect = new RectangleF(centre.X - half, centre.Y - half, ThumbSize, ThumbSize);
            using (SolidBrush fore_sb = new SolidBrush(ForeColor))
            using (Pen fore_pen = new Pen(ForeColor, Math.Max(1f, 2 * ScaleDpi)))
            {
                if (Style == TrackBarPlusStyles.Square)
                {
                    g.FillRectangle(fore_sb, rect);
                }
                else if (Style == TrackBarPlusStyles.InnerCircle)
                {
                    // The InnerCircle style draws a white disc, a ForeColor ring, then a dot inset
                    // by half/2 on each side. With ThumbSize 16 the dot is 8x8.
                    g.FillEllipse(Brushes.White, rect);
                    g.DrawEllipse(fore_pen, rect);
                    g.FillEllipse(fore_sb, RectangleF.Inflate(rect, -half / 2, -half / 2));
                }
                else
                {
                    g.FillEllipse(fore_sb, rect);
                }
                // The pointer tip lies half + 5 * ScaleDpi from the centre, which is 13 px at
                // scale 1. Its base is half wide and sits 1 px inside the thumb edge so the two
                // shapes join.
                float tip = half + 5 * ScaleDpi;
                PointF[] pointer;
                if (Orientation == TrackBarPlusOrientations.HorizontalTop) pointer = new[] { new PointF(centre.X - half / 2, centre.Y - half + 1), new PointF(centre.X + half / 2, centre.Y - half + 1), new PointF(centre.X, centre.Y - tip) };
                else if (Orientation == TrackBarPlusOrientations.HorizontalBottom) pointer = new[] { new PointF(centre.X - half / 2, centre.Y + half - 1), new PointF(centre.X + half / 2, centre.Y + half - 1), new PointF(centre.X, centre.Y + tip) };
                else if (Orientation == TrackBarPlusOrientations.VerticalLeft) pointer = new[] { new PointF(centre.X - half + 1, centre.Y - half / 2), new PointF(centre.X - half + 1, centre.Y + half / 2), new PointF(centre.X - tip, centre.Y) };
                else pointer = new[] { new PointF(centre.X + half - 1, centre.Y - half / 2), new PointF(centre.X + half - 1, centre.Y + half / 2), new PointF(centre.X + tip, centre.Y) };
                g.FillPolygon(fore_sb, pointer);
            }
        }
        #endregion

        #region 鼠标
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button starts a drag, but base handling runs for every button.
            if (e.Button != MouseButtons.Left) return;
            dragging = true;
            // A click jumps the thumb straight to the clicked position.
            Value = GetValueAt(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging) Value = GetValueAt(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A release of any button ends the drag.
            dragging = false;
        }
        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace QUASAREL
{
    /// <summary>
    /// 仪表控件：按渐变颜色着色的表盘圆弧和指向 Value 的指针
    /// </summary>
    [Description("仪表控件")]
    [DefaultProperty("Value")]
    [ToolboxItem(true)]
    [TypeConverter(typeof(PropertyOrderConverter))]
    [ToolboxBitmap(typeof(Meter), "Controls.Meter.Meter.bmp")]
    public class Meter : DpiControl
    {
        /// <summary>
        /// The dial runs clockwise from the lower left, 135 degrees from the x axis, over 270
        /// degrees.
        /// </summary>
        private const float StartAngle = 135f;
        private const float SweepAngle = 270f;

        public Meter()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            gradualColors = new MeterGradualColorCollection(this);
            BackColor = Color.Transparent;
            ForeColor = Color.FromArgb(80, 120, 120);
        }

        #region 属性
        protected override Size DefaultSize { get { return new Size(120, 120); } }

        private double minValue = 0;
        [Description("最小值"), Category("杂项"), PropertyOrder(-200), DefaultValue(0d)]
        public double MinValue { get { return minValue; } set { if (minValue == value) return; minValue = value; Value = Value; Invalidate(); } }

        private double maxValue = 100;
        [Description("最大值"), Category("杂项"), PropertyOrder(-199), DefaultValue(100d)]
        public double MaxValue { get { return maxValue; } set { if (maxValue == value) return; maxValue = value; Value = Value; Invalidate(); } }

        private double value = 0;
        /// <summary>
        /// 值 (限制在 MinValue 与 MaxValue 之间)
        /// </summary>
        [Description("值"), Category("杂项"), PropertyOrder(-198), DefaultValue(0d)]
        public double Value
        {
            get { return value; }
            set
            {
                // MinValue is applied last, so it wins when it exceeds MaxValue.
                value = Math.Max(MinValue, Math.Min(value, MaxValue));
                if (this.value == value) return;
                this.value = value;
                Invalidate();
            }
        }

        private readonly MeterGradualColorCollection gradualColors;
        [Description("表盘圆弧的渐变颜色（Position 0-1）"), Category("杂项"), PropertyOrder(-196)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MeterGradualColorCollection GradualColors { get { return gradualColors; } }
        #endregion

        #region 方法
        /// <summary>
        /// 指针角度 (自 x 轴起，顺时针)
        /// </summary>
        internal float NeedleAngle
        {
            // For example, Min 0, Max 100 and Value 25 give 135 + 0.25*270 = 202.5 degrees. Equal
            // Min and Max leave the needle at the start instead of dividing by zero.
            get { return StartAngle + (MaxValue == MinValue ? 0 : (float)((Value - MinValue) / (MaxValue - MinValue)) * SweepAngle); }
        }

        /// <summary>
        /// 圆弧上 position (0-1) 处的颜色：在相邻两个渐变颜色之间插值；没有渐变颜色时为 ForeColor
        /// </summary>
        internal Color GetArcColor(float position)
        {
            return GetArcColor(GetSortedColors(), position);
        }

        private MeterGradualColor[] GetSortedColors()
        {
            // OrderBy is stable, so colours at the same position keep their collection order.
            return GradualColors.Cast<MeterGradualColor>().OrderBy(c => c.Position).ToArray();
        }

        /// <summary>
        /// The colours come sorted by position, so a paint sorts them once for the whole arc.
        /// </summary>
        private Color GetArcColor(MeterGradualColor[] colors, float position)
        {
            if (colors.Length == 0) return ForeColor;
            // Positions before the first colour take that colour. Positions past the last take the
            // last colour.
            if (position <= colors[0].Position) return colors[0].Color;
            for (int i = 1; i < colors.Length; i++)
            {
                if (position <= colors[i].Position)
                {
                    // Equal neighbouring positions never reach this division, because any position
                    // at or below them returned on an earlier step. For example, colours at 0.2
                    // and 0.6 and position 0.5 give t=0.75.
                    float t = (position - colors[i - 1].Position) / (colors[i].Position - colors[i - 1].Position);
                    Color a = colors[i - 1].Color, b = colors[i].Color;
                    // Each channel, alpha included, is interpolated linearly and truncated by the
                    // int cast.
                    return Color.FromArgb((int)(a.A + (b.A - a.A) * t), (int)(a.R + (b.R - a.R) * t), (int)(a.G + (b.G - a.G) * t), (int)(a.B + (b.B - a.B) * t));
                }
            }
            return colors[colors.Length - 1].Color;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            float thickness = 10 * ScaleDpi;
            // Leaves half the pen thickness on each side plus 2 pixels. For example, 120x120 at
            // ScaleDpi 1 gives thickness 10 and size 108, so the dial sits at (6,6).
            float size = Math.Min(ClientRectangle.Width, ClientRectangle.Height) - thickness - 2;
            RectangleF dial = new RectangleF((ClientRectangle.Width - size) / 2f, (ClientRectangle.Height - size) / 2f, size, size);
            PointF centre = new PointF(dial.X + size / 2f, dial.Y + size / 2f);

            // The arc is drawn in one-degree pieces, each in the colour at its place.
            MeterGradualColor[] colors = GetSortedColors();
            using (Pen arc_pen = new Pen(ForeColor, thickness))
            {
                for (int i = 0; i < SweepAngle; i++)
                {
                    // Each piece takes the colour at its middle, (i+0.5)/270 along the arc.
                    arc_pen.Color = GetArcColor(colors, (i + 0.5f) / SweepAngle);
                    // Each piece sweeps 1.5 degrees, so neighbouring pieces overlap and leave no
                    // gap between them.
                    g.DrawArc(arc_pen, dial, StartAngle + i, 1.5f);
                }
            }
            using (Pen needle_pen = new Pen(ForeColor, Math.Max(1f, 3 * ScaleDpi)) { EndCap = LineCap.Round, StartCap = LineCap.Round })
            using (SolidBrush hub_sb = new SolidBrush(ForeColor))
            {
                float radian = NeedleAngle * (float)Math.PI / 180f;
                // The needle stops one pen thickness short of the arc's centre line.
                float length = size / 2f - thickness;
                g.DrawLine(needle_pen, centre, new PointF(centre.X + length * (float)Math.Cos(radian), centre.Y + length * (float)Math.Sin(radian)));
                float hub = 5 * ScaleDpi;
                g.FillEllipse(hub_sb, centre.X - hub, centre.Y - hub, hub * 2, hub * 2);
            }
            // The value text is drawn a quarter of the dial below the centre.
            TextRenderer.DrawText(g, Value.ToString("0.##"), Font, new Rectangle((int)dial.X, (int)(centre.Y + size / 4f), (int)size, Font.Height), ForeColor, TextFormatFlags.HorizontalCenter);
        }
        #endregion
    }
}

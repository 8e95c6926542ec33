using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QUASAREL
{
    /// <summary>
    /// 多滑块控件：一条滑杆上按值排序的多个滑块，拖动滑块时推动未锁定的相邻滑块
    /// </summary>
    [Description("多滑块控件")]
    [DefaultProperty("Items")]
    [DefaultEvent("ValueChanged")]
    [ToolboxItem(true)]
    [TypeConverter(typeof(PropertyOrderConverter))]
    [ToolboxBitmap(typeof(MultidropSlide), "Controls.MultidropSlide.MultidropSlide.bmp")]
    public class MultidropSlide : DpiControl
    {
        #region 事件
        public delegate void ValueChangedEventHandler(object sender, MultidropSlideValueChangedEventArgs e);
        public delegate void ValueFormatEventHandler(object sender, MultidropSlideValueFormatEventArgs e);

        private static readonly object EventValueChanged = new object();
        private static readonly object EventValueFormat = new object();

        /// <summary>
        /// 滑块值更改事件 (推动的每个滑块各触发一次)
        /// </summary>
        [Description("滑块值更改事件")]
        public event ValueChangedEventHandler ValueChanged
        {
            add { Events.AddHandler(EventValueChanged, value); }
            remove { Events.RemoveHandler(EventValueChanged, value); }
        }

        /// <summary>
        /// 滑块值提示文本格式化事件
        /// </summary>
        [Description("滑块值提示文本格式化事件")]
        public event ValueFormatEventHandler ValueFormat
        {
            add { Events.AddHandler(EventValueFormat, value); }
            remove { Events.RemoveHandler(EventValueFormat, value); }
        }

        protected internal virtual void OnValueChanged(MultidropSlideValueChangedEventArgs e)
        {
            ValueChangedEventHandler handler = Events[EventValueChanged] as ValueChangedEventHandler;
            if (handler != null) { handler(this, e); }
        }

        protected virtual void OnValueFormat(MultidropSlideValueFormatEventArgs e)
        {
            ValueFormatEventHandler handler = Events[EventValueFormat] as ValueFormatEventHandler;
            if (handler != null) { handler(this, e); }
        }
        #endregion

        private MultidropSlideLump activateLump = null;
        private bool dragging = false;

        public MultidropSlide()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            items = new MultidropSlideLumpCollection(this);
            BackColor = Color.Transparent;
            ForeColor = Color.FromArgb(153, 204, 204);
        }

        #region 属性
        protected override Size DefaultSize { get { return new Size(300, 90); } }

        private readonly MultidropSlideLumpCollection items;
        [Description("滑块集合"), Category("杂项"), PropertyOrder(-200)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MultidropSlideLumpCollection Items { get { return items; } }

        private double minValue = 0;
        [Description("最小值"), Category("杂项"), PropertyOrder(-198), DefaultValue(0d)]
        public double MinValue { get { return minValue; } set { if (minValue == value) return; minValue = value; ClampLumps(); } }

        private double maxValue = 100;
        [Description("最大值"), Category("杂项"), PropertyOrder(-197), DefaultValue(100d)]
        public double MaxValue { get { return maxValue; } set { if (maxValue == value) return; maxValue = value; ClampLumps(); } }

        private bool tipTitleVisible = true;
        [Description("是否显示提示标题"), Category("杂项_提示标题"), PropertyOrder(-130), DefaultValue(true)]
        public bool TipTitleVisible { get { return tipTitleVisible; } set { if (tipTitleVisible == value) return; tipTitleVisible = value; Invalidate(); } }

        private bool tipValueVisible = true;
        [Description("是否显示提示值"), Category("杂项_提示值"), PropertyOrder(-164), DefaultValue(true)]
        public bool TipValueVisible { get { return tipValueVisible; } set { if (tipValueVisible == value) return; tipValueVisible = value; Invalidate(); } }

        private Color lumpActivateColor = Color.FromArgb(110, 153, 153);
        [Description("滑块激活的虚线框颜色"), Category("杂项_滑块"), PropertyOrder(-194), DefaultValue(typeof(Color), "110, 153, 153")]
        public Color LumpActivateColor { get { return lumpActivateColor; } set { if (lumpActivateColor == value) return; lumpActivateColor = value; Invalidate(); } }

        private Color lumpBorderColor = Color.FromArgb(110, 153, 153);
        [Description("滑块边框颜色"), Category("杂项_滑块"), PropertyOrder(-193), DefaultValue(typeof(Color), "110, 153, 153")]
        public Color LumpBorderColor { get { return lumpBorderColor; } set { if (lumpBorderColor == value) return; lumpBorderColor = value; Invalidate(); } }

        private Color lumpBackColor = Color.White;
        [Description("滑块颜色"), Category("杂项_滑块"), PropertyOrder(-192), DefaultValue(typeof(Color), "White")]
        public Color LumpBackColor { get { return lumpBackColor; } set { if (lumpBackColor == value) return; lumpBackColor = value; Invalidate(); } }

        private Color lumpLockColor = Color.Tomato;
        [Description("滑块锁颜色"), Category("杂项_滑块锁"), PropertyOrder(-178), DefaultValue(typeof(Color), "Tomato")]
        public Color LumpLockColor { get { return lumpLockColor; } set { if (lumpLockColor == value) return; lumpLockColor = value; Invalidate(); } }

        private Color tipTitleBackColor = Color.FromArgb(110, 153, 153);
        [Description("提示标题背景颜色"), Category("杂项_提示标题"), PropertyOrder(-126), DefaultValue(typeof(Color), "110, 153, 153")]
        public Color TipTitleBackColor { get { return tipTitleBackColor; } set { if (tipTitleBackColor == value) return; tipTitleBackColor = value; Invalidate(); } }

        private Color tipTitleForeColor = Color.White;
        [Description("提示标题文本颜色"), Category("杂项_提示标题"), PropertyOrder(-124), DefaultValue(typeof(Color), "White")]
        public Color TipTitleForeColor { get { return tipTitleForeColor; } set { if (tipTitleForeColor == value) return; tipTitleForeColor = value; Invalidate(); } }

        private Color tipValueBackColor = Color.FromArgb(224, 238, 238);
        [Description("提示值背景颜色"), Category("杂项_提示值"), PropertyOrder(-160), DefaultValue(typeof(Color), "224, 238, 238")]
        public Color TipValueBackColor { get { return tipValueBackColor; } set { if (tipValueBackColor == value) return; tipValueBackColor = value; Invalidate(); } }

        private Color tipValueForeColor = Color.FromArgb(80, 120, 120);
        [Description("提示值文本颜色"), Category("杂项_提示值"), PropertyOrder(-158), DefaultValue(typeof(Color), "80, 120, 120")]
        public Color TipValueForeColor { get { return tipValueForeColor; } set { if (tipValueForeColor == value) return; tipValueForeColor = value; Invalidate(); } }
        #endregion

        #region 布局
        /// <summary>
        /// The track runs across the middle, inset by half a lump at each end.
        /// </summary>
        private float TrackStart { get { return ClientRectangle.X + LumpSize.Width / 2f + 1; } }
        private float TrackEnd { get { return ClientRectangle.Right - LumpSize.Width / 2f - 1; } }
        /// <summary>
        /// Rounded up. For example, ScaleDpi 1.25 gives 15x25.
        /// </summary>
        private Size LumpSize { get { return Size.Ceiling(new SizeF(12 * ScaleDpi, 20 * ScaleDpi)); } }

        /// <summary>
        /// 最小值、最大值改变后把滑块限制在范围内
        /// </summary>
        private void ClampLumps()
        {
            foreach (MultidropSlideLump lump in Items)
            {
                // Max then Min is applied, so MaxValue wins when MinValue exceeds it. The layout
                // is redone next because positions depend on the range.
                lump.OnlySetValue(Math.Min(Math.Max(lump.SelfValue, MinValue), MaxValue));
            }
            InitializeRectangle();
            Invalidate();
        }

        /// <summary>
        /// 计算所有滑块的区域
        /// </summary>
        internal void InitializeRectangle()
        {
            foreach (MultidropSlideLump lump in Items)
            {
                InitializeLumpRectangle(lump);
            }
        }

        /// <summary>
        /// 根据滑块的值计算它的区域和上下两个提示的区域及连线
        /// </summary>
        internal void InitializeLumpRectangle(MultidropSlideLump lump)
        {
            Size size = LumpSize;
            float range = (float)(MaxValue - MinValue);
            // For example, range 0-100, value 50 and a track from 7 to 293 give x=150. A zero
            // range puts every lump at TrackStart instead of dividing by zero.
            float x = TrackStart + (range == 0 ? 0 : (float)(lump.SelfValue - MinValue) / range * (TrackEnd - TrackStart));
            float middle = ClientRectangle.Y + ClientRectangle.Height / 2f;
            lump.LumpRect = new RectangleF(x - size.Width / 2f, middle - size.Height / 2f, size.Width, size.Height);
            lump.Lump_Start_Point = lump.LumpRect.Left;
            lump.Lump_End_Point = lump.LumpRect.Right;

            // The title tip sits above the lump and the value tip below it, each joined to the
            // lump by a short line.
            int gap = (int)Math.Ceiling(6 * ScaleDpi);
            // Both tips are padded horizontally by the gap.
            Size title = TextRenderer.MeasureText(lump.Title, Font) + new Size(gap, 0);
            // This raises ValueFormat, so handlers run on every layout as well as on every paint.
            Size value = TextRenderer.MeasureText(GetValueText(lump), Font) + new Size(gap, 0);
            // The title tip's bottom sits one gap above the lump. The value tip's top sits one gap
            // below the lump.
            lump.TipTitleRect = new Rectangle((int)(x - title.Width / 2f), (int)lump.LumpRect.Top - gap - title.Height, title.Width, title.Height);
            lump.TipTitleStartPoint = new PointF(x, lump.TipTitleRect.Bottom);
            lump.TipTitleEndPoint = new PointF(x, lump.LumpRect.Top);
            lump.TipValueRect = new Rectangle((int)(x - value.Width / 2f), (int)lump.LumpRect.Bottom + gap, value.Width, value.Height);
            lump.TipValueStartPoint = new PointF(x, lump.TipValueRect.Top);
            lump.TipValueEndPoint = new PointF(x, lump.LumpRect.Bottom);
        }

        /// <summary>
        /// 滑块值的提示文本 (ValueFormat 事件可替换)
        /// </summary>
        private string GetValueText(MultidropSlideLump lump)
        {
            MultidropSlideValueFormatEventArgs e = new MultidropSlideValueFormatEventArgs(lump, lump.SelfValue.ToString("0.##"));
            OnValueFormat(e);
            return e.ValueFormat;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // No Invalidate is needed here because ResizeRedraw repaints after a resize.
            InitializeRectangle();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Tip sizes are measured with Font, so the layout is redone.
            InitializeRectangle();
            Invalidate();
        }

        protected override void OnScaleDpiChangedInitialize()
        {
            // LumpSize and the gaps scale with ScaleDpi, so every rectangle is recomputed.
            InitializeRectangle();
            Invalidate();
        }
        #endregion

        #region 绘制
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            float middle = ClientRectangle.Y + ClientRectangle.Height / 2f;
            using (Pen track_pen = new Pen(ForeColor, Math.Max(1f, 4 * ScaleDpi)))
            {
                g.DrawLine(track_pen, TrackStart, middle, TrackEnd, middle);
            }
            // Tips are drawn before the lump, so the lump covers the ends of the tip lines. Later
            // lumps paint over earlier ones.
            foreach (MultidropSlideLump lump in Items)
            {
                if (TipTitleVisible)
                {
                    DrawTip(g, lump.Title, lump.TipTitleRect, lump.TipTitleStartPoint, lump.TipTitleEndPoint, Pick(lump.TipTitleBackColor, TipTitleBackColor), Pick(lump.TipTitleForeColor, TipTitleForeColor));
                }
                if (TipValueVisible)
                {
                    DrawTip(g, GetValueText(lump), lump.TipValueRect, lump.TipValueStartPoint, lump.TipValueEndPoint, Pick(lump.TipValueBackColor, TipValueBackColor), Pick(lump.TipValueForeColor, TipValueForeColor));
                }
                using (SolidBrush back_sb = new SolidBrush(Pick(lump.LumpBackColor, LumpBackColor)))
                using (Pen border_pen = new Pen(Pick(lump.LumpBorderColor, LumpBorderColor)))
                {
                    g.FillRectangle(back_sb, lump.LumpRect);
                    g.DrawRectangle(border_pen, lump.LumpRect.X, lump.LumpRect.Y, lump.LumpRect.Width, lump.LumpRect.Height);
                    if (lump.LumpLocked)
                    {
                        back_sb.Color = Pick(lump.LumpLockColor, LumpLockColor);
                        // The lock mark is the lump inset by a quarter on each side, so it is half
                        // the lump's width and height.
                        g.FillRectangle(back_sb, RectangleF.Inflate(lump.LumpRect, -lump.LumpRect.Width / 4f, -lump.LumpRect.Height / 4f));
                    }
                }
                if (lump == activateLump)
                {
                    using (Pen activate_pen = new Pen(Pick(lump.LumpActivateColor, LumpActivateColor)) { DashStyle = DashStyle.Dot })
                    {
                        // The outline sits 2 unscaled pixels outside the lump.
                        RectangleF rect = RectangleF.Inflate(lump.LumpRect, 2, 2);
                        g.DrawRectangle(activate_pen, rect.X, rect.Y, rect.Width, rect.Height);
                    }
                }
            }
        }

        /// <summary>
        /// 滑块自己的颜色为 Color.Empty 时采用控件的颜色
        /// </summary>
        private static Color Pick(Color own, Color common)
        {
            // Only Color.Empty defers to the control. Transparent or any other colour set on the
            // lump is used as is.
            return own.IsEmpty ? common : own;
        }

        private void DrawTip(Graphics g, string text, Rectangle rect, PointF start, PointF end, Color back, Color fore)
        {
            using (SolidBrush back_sb = new SolidBrush(back))
            using (Pen line_pen = new Pen(back))
            {
                g.DrawLine(line_pen, start, end);
                g.FillRectangle(back_sb, rect);
            }
            // Text is drawn after the fill so it stays on top of the tip background.
            TextRenderer.DrawText(g, text, Font, rect, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
        #endregion

        #region 鼠标
        /// <summary>
        /// 按下滑块开始拖动 (滑块激活)
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            // A press that misses every lump clears the activation and its outline.
            activateLump = null;
            foreach (MultidropSlideLump lump in Items)
            {
                // Every lump is tested without breaking, so the last one wins, which is the one
                // painted on top.
                if (lump.LumpRect.Contains(e.Location)) activateLump = lump;
            }
            // OnMouseMove dereferences activateLump, so dragging is only set when a lump was hit.
            dragging = activateLump != null;
            Invalidate();
        }

        /// <summary>
        /// 拖动时滑块跟随鼠标，推动未锁定的相邻滑块；锁定的滑块不动
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!dragging) return;
            // This is the inverse of the mapping in InitializeLumpRectangle. It is not clamped
            // here, so the value can fall outside MinValue..MaxValue once the pointer leaves the
            // track.
            double value = MinValue + (e.X - TrackStart) / (TrackEnd - TrackStart) * (MaxValue - MinValue);
            activateLump.ChangeInfluencedValue(value, false);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any button release ends the drag. activateLump is kept, so the outline stays until
            // the next left press.
            dragging = false;
        }
        #endregion
    }
}

/*
 * A round or square gauge that fills with two wave layers up to a height in proportion to Value
 * (0..100), and can print the value as a percentage. InitializeRectangle precomputes zigzag point
 * lists wider than the control. OnPaint shifts the behind layer left and the front layer right by
 * wave_distance, raises both by the value height, closes them down to the bottom, clips them to
 * the shape and fills them. Animationing gathers the elapsed intervals and moves the waves in
 * steps. The animation runs only when enabled, visible, parented, inside a form and outside design
 * mode; each change to these starts or stops it again. Many inherited members are redeclared only
 * to hide them while still forwarding to the base.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QUASAREL.Design;
using System.Collections.Generic;

#endregion

namespace QUASAREL {

    #region WaterRipples

    /// <summary>
    /// 水波纹控件
    /// </summary>
    [Description("水波纹控件")]
    [ToolboxItem(true)]
    [DefaultProperty("Value")]
    [DefaultEvent("ValueChanged")]
    [TypeConverter(typeof(PropertyOrderConverter))]
    [Designer(typeof(WaterRipplesDesigner))]
    [ToolboxBitmap(typeof(WaterRipples), "Controls.WaterRipples.WaterRipples.bmp")]
    public class WaterRipples : MainThreadAnimationControl {

        #region 事件

        /// <summary>
        /// Key for the Events list. Raising and subscribing find handlers by this single instance.
        /// </summary>
        private static readonly object EventValueChanged = new object();

        /// <summary>
        /// 值更改事件
        /// </summary>
        [Description("值更改事件")]
        public event EventHandler ValueChanged {
            add { Events.AddHandler(EventValueChanged, value); }
            remove { Events.RemoveHandler(EventValueChanged, value); }
        }

        /// <summary>  
        /// 内边距（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler PaddingChanged {
            // Forwarding keeps handlers on the base event, so subscribing through either name
            // reaches the same event; redeclaring only hides the member from the property grid and
            // the editor.
            add { base.PaddingChanged += value; }
            remove { base.PaddingChanged -= value; }
        }

        /// <summary>  
        /// 排列顺序（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler TabIndexChanged {
            add { base.TabIndexChanged += value; }
            remove { base.TabIndexChanged -= value; }
        }

        /// <summary>  
        /// 排列顺序（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler TabStopChanged {
            add { base.TabStopChanged += value; }
            remove { base.TabStopChanged -= value; }
        }

        /// <summary>  
        /// 文本（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler TextChanged {
            add { base.TextChanged += value; }
            remove { base.TextChanged -= value; }
        }

        /// <summary>  
        /// 右到左（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler RightToLeftChanged {
            add { base.RightToLeftChanged += value; }
            remove { base.RightToLeftChanged -= value; }
        }

        /// <summary>  
        /// ime转换状态（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler ImeModeChanged {
            add { base.ImeModeChanged += value; }
            remove { base.ImeModeChanged -= value; }
        }

        /// <summary>  
        /// 背景图片（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler BackgroundImageChanged {
            add { base.BackgroundImageChanged += value; }
            remove { base.BackgroundImageChanged -= value; }
        }

        /// <summary>  
        /// 背景图片布局（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler BackgroundImageLayoutChanged {
            add { base.BackgroundImageLayoutChanged += value; }
            remove { base.BackgroundImageLayoutChanged -= value; }
        }

        /// <summary>  
        /// 单击（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler Click {
            // StandardClick is turned off in the constructor, so ordinary mouse clicks do not
            // raise the base Click.
            add { base.Click += value; }
            remove { base.Click -= value; }
        }

        /// <summary>  
        /// 双击（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler DoubleClick {
            add { base.DoubleClick += value; }
            remove { base.DoubleClick -= value; }
        }

        /// <summary>  
        /// 单击（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event MouseEventHandler MouseClick {
            add { base.MouseClick += value; }
            remove { base.MouseClick -= value; }
        }

        /// <summary>  
        /// 双击（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event MouseEventHandler MouseDoubleClick {
            add { base.MouseDoubleClick += value; }
            remove { base.MouseDoubleClick -= value; }
        }

        #endregion

        #region 私有变量

        private bool animationEnabled = false;
        private WaterRipplesStyles style = WaterRipplesStyles.Circle;
        private int borderThickness = 2;
        private Color borderColor = Color.FromArgb(153, 204, 204);
        /// <summary>
        /// Width is the horizontal step between wave points and Height is the crest height of every
        /// other point. Both are logical pixels that are multiplied by ScaleDpi when used.
        /// </summary>
        private Size waveSize = new Size(30, 10);
        private int waveVelocity = 5;
        private Color waveBackColor = Color.White;
        /// <summary>
        /// Both layers default to alpha 150, so the area where they overlap looks darker than
        /// either layer alone.
        /// </summary>
        private Color waveBehindColor = Color.FromArgb(150, 153, 204, 204);
        private Color waveFrontColor = Color.FromArgb(150, 153, 204, 204);
        private bool valueVisible = true;
        private double value = 0;
        private Color valueColor = Color.FromArgb(153, 204, 204);

        #endregion

        #region 构造函数

        /// <summary>   
        /// 水波纹控件
        /// </summary>
        public WaterRipples() {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // With clicks, double clicks and selection turned off, and TabStop false, the control
            // takes no focus and raises no standard click events.
            SetStyle(ControlStyles.StandardClick, false);
            SetStyle(ControlStyles.StandardDoubleClick, false);
            SetStyle(ControlStyles.Selectable, false);
            SuspendLayout();
            BackColor = Color.Transparent;
            TabStop = false;
            // The point lists are built from the default 80x80 size here, and are built again on
            // every resize.
            InitializeRectangle();    //初始化水波纹信息
            ResumeLayout();
        }
        
        #endregion

        #region 属性

        /// <summary>
        /// 动画是否启动
        /// </summary>
        [Description("动画是否启动")]
        [Category("杂项")]
        [PropertyOrder(-200f)]
        [DefaultValue(false)]
        public bool AnimationEnabled {
            get => animationEnabled;
            set {
                if (animationEnabled == value) return;
                animationEnabled = value;
                this.Invalidate();
                // The animation starts only when every condition holds; otherwise it is stopped,
                // including when the property is turned off.
                if (!this.DesignMode && this.Visible && this.Enabled && AnimationEnabled && this.Parent != null) {
                    AnimationStart(this);
                }
                else {
                    AnimationStop(this);
                }
            }
        }

        /// <summary>
        /// 外观风格
        /// </summary>
        [Description("外观风格")]
        [Category("杂项")]
        [PropertyOrder(-198f)]
        [DefaultValue(WaterRipplesStyles.Circle)]
        public WaterRipplesStyles Style {
            get => style;
            set {
                if (style == value) return;
                style = value;
                // The window Region is rebuilt at once so the clipping shape follows the style.
                SetControlShape();
                Invalidate();
            }
        }

        /// <summary>
        /// 边框厚度
        /// </summary>
        [Description("边框厚度")]
        [Category("杂项")]
        [PropertyOrder(-196f)]
        [DefaultValue(2)]
        public int BorderThickness {
            get => borderThickness;
            set {
                // Negative values are ignored. Zero is accepted and means no border is drawn.
                // Rebuilding the point lists also sets the wave offset back to 0.
                if (borderThickness == value || value < 0) return;
                borderThickness = value;
                InitializeRectangle();
                Invalidate();
            }
        }

        /// <summary>
        /// 边框颜色
        /// </summary>
        [Description("边框颜色")]
        [Category("杂项")]
        [PropertyOrder(-194f)]
        [DefaultValue(typeof(Color), "153, 204, 204")]
        [Editor(typeof(AlphaColorEditor), typeof(UITypeEditor))]
        public Color BorderColor {
            get => borderColor;
            set {
                if (borderColor == value) return;
                borderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 水波纹高度
        /// </summary>
        [Description("水波纹高度")]
        [Category("杂项_水波纹")]
        [PropertyOrder(-192f)]
        [DefaultValue(typeof(Size), "30,10")]
        public Size WaveSize {
            get => waveSize;
            set {
                // Sizes under 1 on either axis are ignored. The lists are rebuilt because the
                // spacing and height of the points come from this size.
                if (waveSize == value || value.Width < 1 || value.Height < 1) return;
                waveSize = value;
                InitializeRectangle();
                Invalidate();
            }
        }

        /// <summary>
        /// 水波纹移动速度(特定时间内移动像素)
        /// </summary>
        [Description("水波纹移动速度(特定时间内移动像素)")]
        [Category("杂项_水波纹")]
        [PropertyOrder(-190f)]
        [DefaultValue(5)]
        public int WaveVelocity {
            get => waveVelocity;
            set {
                // Zero or negative speeds are ignored. No repaint is requested, because the next
                // animation step reads the new value.
                if (waveVelocity == value || !(value > 0)) return;
                waveVelocity = value;
            }
        }

        /// <summary>
        /// 水波纹背景颜色
        /// </summary>
        [Description("水波纹背景颜色")]
        [Category("杂项_水波纹")]
        [PropertyOrder(-188f)]
        [DefaultValue(typeof(Color), "White")]
        [Editor(typeof(AlphaColorEditor), typeof(UITypeEditor))]
        public Color WaveBackColor {
            get => waveBackColor;
            set {
                if (waveBackColor == value) return;
                waveBackColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 水波纹后方颜色
        /// </summary>
        [Description("水波纹后方颜色")]
        [Category("杂项_水波纹")]
        [PropertyOrder(-186f)]
        [DefaultValue(typeof(Color), "150, 153, 204, 204")]
        [Editor(typeof(AlphaColorEditor), typeof(UITypeEditor))]
        public Color WaveBehindColor {
            get => waveBehindColor;
            set {
                if (waveBehindColor == value) return;
                waveBehindColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 水波纹前方颜色
        /// </summary>
        [Description("水波纹前方颜色")]
        [Category("杂项_水波纹")]
        [PropertyOrder(-184f)]
        [DefaultValue(typeof(Color), "150, 153, 204, 204")]
        [Editor(typeof(AlphaColorEditor), typeof(UITypeEditor))]
        public Color WaveFrontColor {
            get => waveFrontColor;
            set {
                if (waveFrontColor == value) return;
                waveFrontColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 是否显示进度值
        /// </summary>
        [Description("是否显示进度值")]
        [Category("杂项_进度值")]
        [PropertyOrder(-182f)]
        [DefaultValue(true)]
        public bool ValueVisible {
            get => valueVisible;
            set {
                if (valueVisible == value) return;
                valueVisible = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 进度值(0-100)
        /// </summary>
        [Description("进度值(0-100)")]
        [Category("杂项_进度值")]
        [PropertyOrder(-180f)]
        [DefaultValue(0d)]
        public double Value {
            get => this.value;
            set {
                // The value is clamped to 0..100, so 120 is stored as 100. ValueChanged is raised
                // after the repaint is requested, and only when the clamped value differs.
                if (value > 100) value = 100;
                if (value < 0) value = 0;
                if (this.value == value) return;
                this.value = value;
                Invalidate();
                OnValueChanged(new EventArgs());
            }
        }

        /// <summary>
        /// 进度值颜色
        /// </summary>
        [Description("进度值颜色")]
        [Category("杂项_进度值")]
        [PropertyOrder(-176f)]
        [DefaultValue(typeof(Color), "153, 204, 204")]
        [Editor(typeof(AlphaColorEditor), typeof(UITypeEditor))]
        public Color ValueColor {
            get => valueColor;
            set {
                if (valueColor == value) return;
                valueColor = value;
                Invalidate();
            }
        }
        #region 隐藏

        /// <summary>
        /// 大小
        /// </summary>
        protected override Size DefaultSize => new Size(80, 80);

        /// <summary>
        /// ime状态
        /// </summary>
        protected override ImeMode DefaultImeMode => ImeMode.Disable;

        /// <summary>
        /// 内边距（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Padding Padding {
            get => base.Padding;
            set => base.Padding = value;
        }

        /// <summary>
        /// 排列顺序（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new int TabIndex {
            get => base.TabIndex;
            set => base.TabIndex = value;
        }

        /// <summary>
        /// 排列顺序（已被隐藏）
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new bool TabStop {
            get => base.TabStop;
            set => base.TabStop = value;
        }

        /// <summary>
        /// 文本（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text {
            get => base.Text;
            set => base.Text = value;
        }

        /// <summary>
        /// 前景颜色（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Color ForeColor {
            get => base.ForeColor;
            set => base.ForeColor = value;
        }

        /// <summary>
        /// 右到左（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override RightToLeft RightToLeft {
            get => base.RightToLeft;
            set => base.RightToLeft = value;
        }

        /// <summary>
        /// ime状态（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new ImeMode ImeMode {
            get => base.ImeMode;
            set => base.ImeMode = value;
        }

        /// <summary>
        /// 背景颜色（已被隐藏）
        /// </summary>
        [DefaultValue(typeof(Color), "Transparent")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Color BackColor {
            // The getter always reports Transparent, and the setter discards the assigned colour
            // and stores Transparent.
            get => Color.Transparent;
            set => base.BackColor = Color.Transparent;
        }

        /// <summary>
        /// 背景图片（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Image BackgroundImage {
            get => base.BackgroundImage;
            set => base.BackgroundImage = value;
        }

        /// <summary>
        /// 背景图片布局（已被隐藏）
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override ImageLayout BackgroundImageLayout {
            get => base.BackgroundImageLayout;
            set => base.BackgroundImageLayout = value;
        }

        #endregion

        #endregion

        #region 方法

        /// <summary>       
        /// 当放大倍数改变时初始化
        /// </summary>
        protected override void OnScaleDpiChangedInitialize() {
            // The wave spacing and height scale with DPI, so the points are rebuilt.
            InitializeRectangle();
            Invalidate();
        }

        /// <summary>       
        /// 重绘事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The border is scaled and rounded up: 2 at scale 1.5 becomes 3.
            var borderThickness = (int)Math.Ceiling(BorderThickness * ScaleDpi);
            // The client area inset by 1 px on every side. For example, 80x80 gives (1, 1, 78,
            // 78). The circle style uses it for the fill, the clip and the border.
            var rect = new Rectangle(ClientRectangle.X + 1, ClientRectangle.Y + 1, ClientRectangle.Width - 2, ClientRectangle.Height - 2);
            // An Empty back colour skips the background fill. The square style fills inside the
            // full border width. The circle is inset by half the border, so with thickness 2 it
            // fills (2, 2, 76, 76).
            if (WaveBackColor != Color.Empty) {
                var backBrush = new SolidBrush(WaveBackColor);
                if (Style == WaterRipplesStyles.Quadrangle) {
                    g.FillRectangle(backBrush, new Rectangle(ClientRectangle.X + borderThickness, ClientRectangle.Y + borderThickness, ClientRectangle.Width - borderThickness * 2, ClientRectangle.Height - borderThickness * 2));
                }
                else {
                    g.FillEllipse(backBrush, new Rectangle(rect.X + borderThickness / 2, rect.Y + borderThickness / 2, rect.Width - borderThickness, rect.Height - borderThickness));
                }
                backBrush.Dispose();
            }
            // The waves are drawn only when points exist and Value is above 0; at 0 only the
            // background, the border and the text appear.
            if (waveFrontPointList.Count > 0 && Value > 0) {
                var wavesize = (int)(WaveSize.Height * ScaleDpi);
                var waveBehindPoints = new Point[waveFrontPointList.Count + 2];
                var waveFrontPoints = new Point[waveFrontPointList.Count + 2];
                // This is the water level in pixels above the bottom: Value 50 with a rect height
                // of 78 gives 39.
                var value = (int)(Value / 100 * rect.Height);
                for (var i = 0; i < waveFrontPointList.Count; i++) {
                    // The behind layer moves left and the front layer moves right by the same
                    // offset. Points with height waveHeight become crests. With Bottom 79, level
                    // 39 and a height of 10, a behind crest is at y 30 and a trough at y 40; the
                    // front layer sits a third of the wave height lower, with a crest at 33.
                    waveBehindPoints[i] = new Point((waveBehindPointList[i].X - wave_distance), rect.Bottom - waveBehindPointList[i].Y - value);
                    waveFrontPoints[i] = new Point((waveFrontPointList[i].X + wave_distance), rect.Bottom - waveFrontPointList[i].Y - value + (int)(wavesize / 3f));
                }
                // Two extra points drop to the bottom under the last and first X, so the closed
                // curve encloses the water beneath the wave.
                waveBehindPoints[waveFrontPointList.Count] = new Point(waveBehindPoints[waveFrontPointList.Count - 1].X, rect.Bottom);
                waveBehindPoints[waveFrontPointList.Count + 1] = new Point(waveBehindPoints[0].X, rect.Bottom);
                waveFrontPoints[waveFrontPointList.Count] = new Point(waveFrontPoints[waveFrontPointList.Count - 1].X, rect.Bottom);
                waveFrontPoints[waveFrontPointList.Count + 1] = new Point(waveFrontPoints[0].X, rect.Bottom);
                var waveBehindBrush = new SolidBrush(WaveBehindColor);
                var waveFrontBrush = new SolidBrush(WaveFrontColor);
                using (var clipPath = new GraphicsPath()) {
                    if (Style == WaterRipplesStyles.Quadrangle) {
                        clipPath.AddRectangle(new Rectangle(ClientRectangle.X + borderThickness, ClientRectangle.Y + borderThickness, ClientRectangle.Width - borderThickness * 2, ClientRectangle.Height - borderThickness * 2));
                    }
                    else {
                        clipPath.AddEllipse(new Rectangle(rect.X + borderThickness / 2, rect.Y + borderThickness / 2, rect.Width - borderThickness, rect.Height - borderThickness));
                    }
                    var waveBehindPath = new GraphicsPath();
                    // AddClosedCurve turns the zigzag into a smooth closed cardinal spline. The
                    // intersection with the shape path keeps the water inside the circle or
                    // square.
                    waveBehindPath.AddClosedCurve(waveBehindPoints);
                    var waveBehindRegion = new Region(waveBehindPath);
                    waveBehindRegion.Intersect(clipPath);
                    // The behind layer is filled first so the front layer paints over it.
                    g.FillRegion(waveBehindBrush, waveBehindRegion);
                    waveBehindPath.Dispose();
                    waveBehindRegion.Dispose();
                    var waveFrontPath = new GraphicsPath();
                    waveFrontPath.AddClosedCurve(waveFrontPoints);
                    var waveFrontRegion = new Region(waveFrontPath);
                    waveFrontRegion.Intersect(clipPath);
                    g.FillRegion(waveFrontBrush, waveFrontRegion);
                    waveFrontPath.Dispose();
                    waveFrontRegion.Dispose();
                    clipPath.Dispose();
                }
                waveFrontBrush.Dispose();
                waveBehindBrush.Dispose();
            }
            // The border is drawn after the waves so it covers their edges. The circle uses a
            // centred pen on an ellipse inset by half the width, which keeps the whole stroke
            // inside rect.
            if (BorderThickness > 0) {
                if (Style == WaterRipplesStyles.Quadrangle) {
                    var pen = new Pen(BorderColor, borderThickness) { Alignment = PenAlignment.Inset };
                    g.DrawRectangle(pen, new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - borderThickness, ClientRectangle.Height - borderThickness));
                    pen.Dispose();
                }
                else {
                    var pen = new Pen(BorderColor, borderThickness) { Alignment = PenAlignment.Center };
                    g.DrawEllipse(pen, new Rectangle(rect.X + borderThickness / 2, rect.Y + borderThickness / 2, rect.Width - borderThickness, rect.Height - borderThickness));
                    pen.Dispose();
                }
            }
            // Antialiasing is turned back off before the text is drawn.
            g.SmoothingMode = SmoothingMode.Default;
            if (ValueVisible) {
                var text = ControlHelper.ReserveDecimals(Value.ToString(), 2) + "%";
                // Measuring and drawing both use GenericTypographic, so the measured width matches
                // the drawn text for centring.
                var size = g.MeasureString(text, Font, int.MaxValue, StringFormat.GenericTypographic);
                var brush = new SolidBrush(ControlHelper.ConvertToForeColorByBackColor(this, WaveBackColor, ValueColor));
                // The text is centred across rect's width and its top is a third of the way down.
                // For example, text 30 wide in a rect 78 wide and 78 high starts at (24, 26).
                g.DrawString(text, Font, brush, new PointF((rect.Width - size.Width) / 2f, rect.Height / 3f), StringFormat.GenericTypographic);
                brush.Dispose();
            }
        }

        /// <summary>
        /// 当控件的处于可用状态发生更改时引触发该事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e) {
            base.OnEnabledChanged(e);
            // The animation never runs in the designer.
            if (this.DesignMode) return;
            // This condition is the same one used by OnVisibleChanged and OnParentChanged; each
            // also needs a form ancestor before starting.
            if (this.Visible && this.Enabled && AnimationEnabled && this.Parent != null && this.FindForm() != null) {
                AnimationStart(this);
            }
            else {
                AnimationStop(this);
            }
        }

        /// <summary>
        /// 当控件的可视状态发生更改时引触发该事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            if (this.DesignMode) return;
            if (this.Visible && this.Enabled && AnimationEnabled && this.Parent != null && this.FindForm() != null) {
                AnimationStart(this);
            }
            else {
                AnimationStop(this);
            }
        }

        /// <summary>
        /// 当控件的父级控件发生更改时引触发该事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnParentChanged(EventArgs e) {
            base.OnParentChanged(e);
            if (this.DesignMode) return;
            if (this.Visible && this.Enabled && AnimationEnabled && this.Parent != null && this.FindForm() != null) {
                AnimationStart(this);
            }
            else {
                AnimationStop(this);
            }
        }

        /// <summary>
        /// 当控件的大小发生更改时引触发该事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            // A resize rebuilds both the window Region and the point lists, which also sets the
            // wave offset back to 0.
            SetControlShape();    //设置控件显示形状
            InitializeRectangle();
        }

        /// <summary>      
        /// 清理当前使用的所有资源
        /// </summary>
        /// <param name="disposing">
        /// 如果应释放托管和非托管资源，则该值为 true；如果仅应释放非托管资源，则该值为 false。
        /// </param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // The animation is stopped only on explicit disposal, before the base disposal
                // runs.
                AnimationStop(this);
            }
            base.Dispose(disposing);
        }

        /// <summary>   
        /// 动画处理
        /// </summary>
        /// <param name="interval">时间</param>
        protected override void Animationing(int interval) {
            // Intervals add up until the total passes 100, and then the total goes back to 0,
            // dropping any remainder. With an interval of 30, the fourth call reaches 120 and
            // moves the wave WaveVelocity * ScaleDpi pixels, which is 5 at scale 1.
            waveAccumulationTime += interval;
            if (waveAccumulationTime > 100) {
                waveAccumulationTime = 0;
                wave_distance += (int)(WaveVelocity * ScaleDpi);
                // The offset wraps at two wave widths, which is one full trough-to-trough period
                // because heights alternate at every step. With Width 30 the offset runs 0, 5,
                // ..., 55 and then returns to 0.
                if (wave_distance >= WaveSize.Width * ScaleDpi * 2) {
                    wave_distance = 0;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// 触发数据改动事件
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected virtual void OnValueChanged(EventArgs e) {
            var handler = Events[EventValueChanged] as EventHandler;
            if (handler != null) {
                handler(this, e);
            }
        }

        #endregion

        #region 水波纹属性

        /// <summary>
        /// The current horizontal shift of both layers, in scaled pixels.
        /// </summary>
        private int wave_distance = 0;    //水波纹移动单位
        private List<Point> waveFrontPointList = new List<Point>();
        private List<Point> waveBehindPointList = new List<Point>();
        /// <summary>
        /// Time gathered since the last wave step, in the units of the interval passed to
        /// Animationing.
        /// </summary>
        private double waveAccumulationTime = 0;

        /// <summary>
        /// 根据设定的矩形大小，初始化矩形内的水波纹信息
        /// </summary>
        private void InitializeRectangle() {
            var wavesize = (int)(WaveSize.Width * ScaleDpi);
            var waveHeight = (int)(WaveSize.Height * ScaleDpi);
            waveFrontPointList.Clear();
            waveBehindPointList.Clear();
            // The lists extend past both edges so that a shifted layer still covers the control.
            // For a control 80 wide with a step of 30 and a height of 10, the front X values are
            // -90, -60, -30, 0, 30, 60 and 90, with heights 0, 10, 0, 10, 0, 10 and 0. The behind
            // X values are 170, 140, 110, 80, 50, 20 and -10.
            var startPoint = ClientRectangle.Left - wavesize * 4;
            var startHeight = 0;
            var endPoint = ClientRectangle.Right + wavesize * 4;
            var i = 0;
            while (true) {
                startPoint = startPoint + wavesize;
                endPoint = endPoint - wavesize;
                // Heights alternate: even steps are troughs at 0 and odd steps are crests at
                // waveHeight.
                startHeight = waveHeight * (i % 2);
                waveFrontPointList.Add(new Point(startPoint, startHeight));
                waveBehindPointList.Add(new Point(endPoint, startHeight));
                // The loop stops at the first trough at or past the right edge, so both lists end
                // on a trough. Rebuilding the lists also restarts the wave phase.
                if (startPoint >= ClientRectangle.Right && startHeight == 0) {
                    wave_distance = 0;
                    break;
                }
                i++;
            }
        }

        /// <summary>
        /// 设置控件显示形状
        /// </summary>
        private void SetControlShape() {
            // Square gets the client rectangle and any other style gets the inscribed ellipse. The
            // window Region limits both painting and mouse hit testing to that shape.
            Region shapeRegion = null;
            if (style == WaterRipplesStyles.Quadrangle) {
                shapeRegion = new Region(ClientRectangle);
            }
            else {
                var gp = new GraphicsPath();
                gp.AddEllipse(ClientRectangle);
                shapeRegion = new Region(gp);
                gp.Dispose();
            }
            this.Region = shapeRegion;
        }

        #endregion
    }

    #endregion
}

/*
 * Draws a round dial with a small dot that marks an integer angle from 0 to 360, measured from a
 * reference angle, and lets the user change the angle by dragging with the left mouse button.
 * Every appearance setter stores its value and invalidates, and OnPaint derives all geometry from
 * those fields and the DPI scale on each repaint. OnMouseDown records where the drag started, and
 * OnMouseMove turns later mouse positions into angles. Unless loop mode is on, OnMouseMove tracks
 * which quarter of the circle the angle is in, so that crossing the 0/360 seam pins the value
 * instead of jumping to the other end. Many state changes (mouse up or leave, lost focus, disable,
 * hide, parent removal, mode or reference change) end the drag by clearing the shared drag fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QUASAREL
{
    /// <summary>
    /// Int角度控件
    /// </summary>
    [ToolboxItem(true)]
    [TypeConverter(typeof(PropertyOrderConverter))]
    [ToolboxBitmap(typeof(IntAngle), "Controls.IntAngle.IntAngle.bmp")]
    [DefaultEvent(nameof(AngleChanged))]
    [DefaultProperty(nameof(Angle))]
    [Description("Int角度控件")]
    public class IntAngle : DpiControl
    {
        /// <summary>
        /// 是否只读
        /// </summary>
        [Description("是否只读")]
        [Category("杂项")]
        [PropertyOrderAttribute(-200)]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            set
            {
                // Returning early on an unchanged value avoids a needless repaint.
                if (this.readOnly == value)
                {
                    return;
                }
                this.readOnly = value;
                this.Invalidate();
                return;
            }
            get
            {
                return this.readOnly;
            }
        }

        /// <summary>
        /// 是否显示角度文本
        /// </summary>
        [Description("是否显示角度文本")]
        [Category("杂项")]
        [PropertyOrderAttribute(-198)]
        [DefaultValue(false)]
        public bool AngleVisible
        {
            set
            {
                // Unchanged values skip the repaint.
                if (this.angleVisible == value)
                {
                    return;
                }
                this.angleVisible = value;
                this.Invalidate();
                return;
            }
            get
            {
                return this.angleVisible;
            }
        }

        /// <summary>
        /// 角度值
        /// </summary>
        [Description("角度值")]
        [Category("杂项")]
        [PropertyOrderAttribute(-192)]
        [DefaultValue(0)]
        [Editor(typeof(QUASAREL.Design.IntAngleEditor), typeof(UITypeEditor))]
        public int Angle
        {
            set
            {
                // The value is clamped before the comparison, so 400 is stored as 360 and -5 as 0.
                // Setting an already clamped-equal value raises no AngleChanged.
                if (value < 0) value = 0;
                if (value > 360) value = 360;
                if (this.angle == value)
                {
                    return;
                }
                // The field is stored before the event fires, so handlers read the new Angle.
                this.angle = value;
                this.Invalidate();
                this.OnAngleChanged(EventArgs.Empty);
                return;
            }
            get
            {
                return this.angle;
            }
        }

        /// <summary>
        /// 是否允许鼠标循环移动修改角度值
        /// </summary>
        [Description("是否允许鼠标循环移动修改角度值")]
        [Category("杂项")]
        [PropertyOrderAttribute(-190)]
        [DefaultValue(false)]
        public bool AllowLoopChanged
        {
            set
            {
                // Returns early when the mode does not change, so an ongoing drag is kept.
                if (this.allowLoopChanged == value)
                {
                    return;
                }
                // Switching modes ends any drag and clears the seam lock, because lock and quarter
                // tracking only mean something in non-loop mode. Further moves are ignored until
                // the next left press.
                this.allowLoopChanged = value;
                this.mousedownobject = false;
                this.pointer_lock_area = 0;
                this.Invalidate();
                return;
            }
            get
            {
                return this.allowLoopChanged;
            }
        }

        /// <summary>
        /// 表盘背景颜色
        /// </summary>
        [Description("表盘背景颜色")]
        [Category("杂项_表盘")]
        [PropertyOrderAttribute(-196)]
        [DefaultValue(typeof(Color), "Silver")]
        public Color PlateBackColor
        {
            set
            {
                // Unchanged colors skip the repaint.
                if (this.plateBackColor == value)
                {
                    return;
                }
                this.plateBackColor = value;
                this.Invalidate();
                return;
            }
            get
            {
                return this.plateBackColor;
            }
        }

        /// <summary>
        /// 表盘背景玻璃颜色
        /// </summary>
        [Description("表盘背景玻璃颜色")]
        [Category("杂项_表盘")]
        [PropertyOrderAttribute(-194)]
        [DefaultValue(typeof(Color), "White")]
        public Color PlateBackAreoColor
        {
            set
            {
                // Unchanged colors skip the repaint.
                if (this.plateBackAreoColor == value)
                {
                    return;
                }
                this.plateBackAreoColor = value;
                this.Invalidate();
                return;
            }
            get
            {
                return this.plateBackAreoColor;
            }
        }

        /// <summary>
        /// 表盘背景玻璃颜色角度
        /// </summary>
        [Description("表盘背景玻璃颜色角度")]
        [Category("杂项_表盘")]
        [PropertyOrderAttribute(-192)]
        [DefaultValue(300)]
        [Editor(typeof(QUASAREL.Design.IntAngleEditor), typeof(UITypeEditor))]
        public int PlateBackAreoAngle
        {
            set
            {
                // Clamped to 0..360 like Angle. This value is passed as the gradient angle of the
                // plate brush in OnPaint.
                if (value < 0) value = 0;
                if (value > 360) value = 360;
                if (this.plateBackAreoAngle == value)
                {
                    return;
                }
                this.plateBackAreoAngle = value;
                this.Invalidate();
                return;
            }
            get
            {
                return this.plateBackAreoAngle;
            }
        }

        /// <summary>
        /// 角度针Size百分比 (相对于表盘Size  0&gt;&lt;45%)
        /// </summary>
        [Description("角度针Size百分比 (相对于表盘Size  0><45%)")]
        [Category("杂项_角度针")]
        [PropertyOrderAttribute(-190)]
        [DefaultValue(30f)]
        public float PointerSizeMagnification
        {
            set
            {
                // Values above 45 become 45, but zero or negative values are ignored and the old
                // value stays. Because the clamp runs first, setting 50 while 45 is stored does
                // nothing.
                if (value > 45) value = 45;
                if (this.pointerSizeMagnification == value || value <= 0)
                {
                    return;
                }
                this.pointerSizeMagnification = value;
                this.Invalidate();
                return;
            }
            get
            {
                return this.pointerSizeMagnification;
            }
        }

        /// <summary>
        /// 角度针颜色
        /// </summary>
        [Description("角度针颜色")]
        [Category("杂项_角度针")]
        [PropertyOrderAttribute(-188)]
        [DefaultValue(typeof(Color), "SlateGray")]
        public Color PointerColor
        {
            set
            {
                // Unchanged colors skip the repaint.
                if (this.pointerColor == value)
                {
                    return;
                }
                this.pointerColor = value;
                this.Invalidate();
                return;
            }
            get
            {
                return this.pointerColor;
            }
        }

        /// <summary>
        /// 是否显示参考角度线
        /// </summary>
        [Description("是否显示参考角度线")]
        [Category("杂项_参考角度")]
        [PropertyOrderAttribute(-184)]
        [DefaultValue(false)]
        public bool ReferenceAngleLineVisible
        {
            set
            {
                // Toggling this also changes the plate radius, because OnPaint reserves room for
                // the line only while it is visible.
                if (this.referenceAngleLineVisible == value)
                {
                    return;
                }
                this.referenceAngleLineVisible = value;
                this.Invalidate();
                return;
            }
            get
            {
                return this.referenceAngleLineVisible;
            }
        }

        /// <summary>
        /// 参考角度线Size
        /// </summary>
        [Description("参考角度线Size")]
        [Category("杂项_参考角度")]
        [PropertyOrderAttribute(-182)]
        [DefaultValue(typeof(Size), "2, 4")]
        [Editor(typeof(QUASAREL.Design.IntAngleEditor), typeof(UITypeEditor))]
        public Size ReferenceAngleLineSize
        {
            set
            {
                // Each negative component is raised to 0 on its own. For example, (-1, 5) is
                // stored as (0, 5).
                if (value.Width < 0) value.Width = 0;
                if (value.Height < 0) value.Height = 0;
                if (this.referenceAngleLineSize == value)
                {
                    return;
                }
                this.referenceAngleLineSize = value;
                this.Invalidate();
                return;
            }
            get
            {
                return this.referenceAngleLineSize;
            }
        }

        /// <summary>
        /// 参考角度线颜色
        /// </summary>
        [Description("参考角度线颜色")]
        [Category("杂项_参考角度")]
        [PropertyOrderAttribute(-178)]
        [DefaultValue(typeof(Color), "Gold")]
        public Color ReferenceAngleLineColor
        {
            set
            {
                // Unchanged colors skip the repaint.
                if (this.referenceAngleLineColor == value)
                {
                    return;
                }
                this.referenceAngleLineColor = value;
                this.Invalidate();
                return;
            }
            get
            {
                return this.referenceAngleLineColor;
            }
        }

        /// <summary>
        /// 角度针参考角度 (x轴开始)
        /// </summary>
        [Description("角度针参考角度 (x轴开始)")]
        [Category("杂项_参考角度")]
        [PropertyOrderAttribute(-176)]
        [DefaultValue(0)]
        [Editor(typeof(QUASAREL.Design.IntAngleEditor), typeof(UITypeEditor))]
        public int ReferenceAngle
        {
            set
            {
                // Clamped to 0..360 before the comparison.
                if (value < 0) value = 0;
                if (value > 360) value = 360;
                if (this.referenceAngle == value)
                {
                    return;
                }
                // Changing the zero direction mid-drag ends the drag and clears the seam lock.
                // This is because the stored angle offset and the quarter tracking were computed
                // against the old reference.
                this.referenceAngle = value;
                this.mousedownobject = false;
                this.pointer_lock_area = 0;
                this.Invalidate();
                return;
            }
            get
            {
                return this.referenceAngle;
            }
        }

        /// <summary>
        /// Angle值更改事件
        /// </summary>
        [Description("Angle值更改事件")]
        public event EventHandler AngleChanged
        {
            // Handlers live in the control's Events list under the static EventAngleChanged key
            // rather than in a delegate field. OnAngleChanged reads them from the same key.
            add { this.Events.AddHandler(EventAngleChanged, value); }
            remove { this.Events.RemoveHandler(EventAngleChanged, value); }
        }

        /// <summary>
        /// DefaultSize
        /// </summary>
        protected override Size DefaultSize => new Size(60, 60);

        /// <summary>
        /// BackColor
        /// </summary>
        [PropertyOrderAttribute(-200)]
        [Category("杂项")]
        [DefaultValue(typeof(Color), "Transparent")]
        public override Color BackColor
        {
            // Overridden only to attach designer ordering and a Transparent default that matches
            // the constructor.
            set { base.BackColor = value; }
            get { return base.BackColor; }
        }

        /// <summary>
        /// ForeColor
        /// </summary>
        [PropertyOrderAttribute(-198)]
        [Category("杂项")]
        [DefaultValue(typeof(Color), "SlateGray")]
        public override Color ForeColor
        {
            // Overridden only to attach designer ordering and a SlateGray default that matches the
            // constructor.
            set { base.ForeColor = value; }
            get { return base.ForeColor; }
        }

        /// <summary>
        /// Font
        /// </summary>
        [PropertyOrderAttribute(-196)]
        [Category("杂项")]
        public override Font Font
        {
            set { base.Font = value; }
            get { return base.Font; }
        }

        /// <summary>
        /// DefaultImeMode
        /// </summary>
        protected override ImeMode DefaultImeMode => ImeMode.Disable;

        /// <summary>
        /// Padding
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Padding Padding
        {
            // This member and the similar ones below only forward to the base control. They hide
            // members that do not apply here from the designer and from IntelliSense.
            set { base.Padding = value; }
            get { return base.Padding; }
        }

        /// <summary>
        /// PaddingChanged
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler PaddingChanged
        {
            add { base.PaddingChanged += value; }
            remove { base.PaddingChanged -= value; }
        }

        /// <summary>
        /// TabIndex
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new int TabIndex
        {
            set { base.TabIndex = value; }
            get { return base.TabIndex; }
        }

        /// <summary>
        /// TabIndexChanged
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler TabIndexChanged
        {
            add { base.TabIndexChanged += value; }
            remove { base.TabIndexChanged -= value; }
        }

        /// <summary>
        /// TabStop
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new bool TabStop
        {
            set { base.TabStop = value; }
            get { return base.TabStop; }
        }

        /// <summary>
        /// TabStopChanged
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler TabStopChanged
        {
            add { base.TabStopChanged += value; }
            remove { base.TabStopChanged -= value; }
        }

        /// <summary>
        /// KeyDown
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event KeyEventHandler KeyDown
        {
            add { base.KeyDown += value; }
            remove { base.KeyDown -= value; }
        }

        /// <summary>
        /// KeyUp
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event KeyEventHandler KeyUp
        {
            add { base.KeyUp += value; }
            remove { base.KeyUp -= value; }
        }

        /// <summary>
        /// KeyPress
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event KeyPressEventHandler KeyPress
        {
            add { base.KeyPress += value; }
            remove { base.KeyPress -= value; }
        }

        /// <summary>
        /// PreviewKeyDown
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event PreviewKeyDownEventHandler PreviewKeyDown
        {
            add { base.PreviewKeyDown += value; }
            remove { base.PreviewKeyDown -= value; }
        }

        /// <summary>
        /// Text
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            set { base.Text = value; }
            get { return base.Text; }
        }

        /// <summary>
        /// TextChanged
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler TextChanged
        {
            add { base.TextChanged += value; }
            remove { base.TextChanged -= value; }
        }

        /// <summary>
        /// FontChanged
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler FontChanged
        {
            add { base.FontChanged += value; }
            remove { base.FontChanged -= value; }
        }

        /// <summary>
        /// ForeColorChanged
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler ForeColorChanged
        {
            add { base.ForeColorChanged += value; }
            remove { base.ForeColorChanged -= value; }
        }

        /// <summary>
        /// ImeMode
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new ImeMode ImeMode
        {
            set { base.ImeMode = value; }
            get { return base.ImeMode; }
        }

        /// <summary>
        /// ImeModeChanged
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler ImeModeChanged
        {
            add { base.ImeModeChanged += value; }
            remove { base.ImeModeChanged -= value; }
        }

        /// <summary>
        /// BackgroundImage
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Image BackgroundImage
        {
            set { base.BackgroundImage = value; }
            get { return base.BackgroundImage; }
        }

        /// <summary>
        /// BackgroundImageLayout
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override ImageLayout BackgroundImageLayout
        {
            set { base.BackgroundImageLayout = value; }
            get { return base.BackgroundImageLayout; }
        }

        /// <summary>
        /// BackgroundImageChanged
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler BackgroundImageChanged
        {
            add { base.BackgroundImageChanged += value; }
            remove { base.BackgroundImageChanged -= value; }
        }

        /// <summary>
        /// BackgroundImageLayoutChanged
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler BackgroundImageLayoutChanged
        {
            add { base.BackgroundImageLayoutChanged += value; }
            remove { base.BackgroundImageLayoutChanged -= value; }
        }

        /// <summary>
        /// Click
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler Click
        {
            add { base.Click += value; }
            remove { base.Click -= value; }
        }

        /// <summary>
        /// DoubleClicked
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler DoubleClick
        {
            add { base.DoubleClick += value; }
            remove { base.DoubleClick -= value; }
        }

        /// <summary>
        /// MouseClick
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event MouseEventHandler MouseClick
        {
            add { base.MouseClick += value; }
            remove { base.MouseClick -= value; }
        }

        /// <summary>
        /// MouseDoubleClick
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event MouseEventHandler MouseDoubleClick
        {
            add { base.MouseDoubleClick += value; }
            remove { base.MouseDoubleClick -= value; }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public IntAngle() : base()
        {
            // SupportsTransparentBackColor must be enabled before BackColor is set to Transparent
            // below, because WinForms rejects a transparent back color without this style. The
            // double-buffer and AllPaintingInWmPaint styles keep redraws during dragging
            // flicker-free. ResizeRedraw repaints on resize, because the dial size comes from the
            // client size.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // With standard click handling turned off, the control does not raise Click and
            // DoubleClick, which matches the hidden click events.
            this.SetStyle(ControlStyles.StandardClick, false);
            this.SetStyle(ControlStyles.StandardDoubleClick, false);
            this.SuspendLayout();
            // The constructor values match the DefaultValue attributes on TabStop, BackColor and
            // ForeColor, so the designer does not serialize them.
            this.TabStop = false;
            this.BackColor = Color.Transparent;
            this.ForeColor = Color.SlateGray;
            this.ResumeLayout();
        }

        /// <summary>
        /// OnScaleDpiChangedInitialize
        /// </summary>
        protected override void OnScaleDpiChangedInitialize()
        {
            // Nothing is cached between paints: all sizes are multiplied by ScaleDpi inside
            // OnPaint, so a repaint is all a DPI change needs.
            this.Invalidate();
            return;
        }

        /// <summary>
        /// OnPaint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The logical padding of 2 is scaled and rounded up. At ScaleDpi 1.5 this gives 3
            // pixels.
            int contentPadding = (int)Math.Ceiling(this.contentPadding * ScaleDpi);
            // A hidden reference line counts as size 0, so it reserves no space in the radius
            // below.
            Size referenceAngleLineSize = this.ReferenceAngleLineVisible == false ? new Size(0, 0) : new Size((int)Math.Ceiling(this.ReferenceAngleLineSize.Width * ScaleDpi), (int)Math.Ceiling(this.ReferenceAngleLineSize.Height * ScaleDpi));
            // The radius comes from the smaller client side, minus padding and twice the line
            // length on each axis. The line sticks out beyond the rim on any side. For a 60x60
            // control at scale 1 with the line hidden: min(56, 56) = 56, so the radius is 28. With
            // the default 2x4 line visible, it becomes (60-4-8)/2 = 24. Max(2, …) keeps the
            // diameter at least 2 on tiny controls.
            int plateregionradius = (Math.Max(2, Math.Min(Width - contentPadding * 2 - referenceAngleLineSize.Height * 2, Height - contentPadding * 2 - referenceAngleLineSize.Height * 2))) / 2;
            // pointerW is the radius of the pointer dot: the given percentage of the plate radius,
            // at least 2 before halving. For a radius of 28 at 30%: (int)8.4 = 8, halved to 4,
            // which draws an 8-pixel dot.
            int pointerW = (Math.Max(2, (int)(plateregionradius * this.PointerSizeMagnification / 100F))) / 2;
            // The gap between the rim and the dot is at least 2 scaled pixels, or the dot radius
            // if that is larger. With the numbers above, it is max(2, 4) = 4.
            int rimgap = Math.Max((int)Math.Ceiling(2F * ScaleDpi), pointerW);
            // The center is recomputed from ClientRectangle in the mouse handlers in the same way.
            // Angles computed there therefore match what is painted here.
            Point platecenter = new Point(ClientRectangle.X + ClientRectangle.Width / 2, ClientRectangle.Y + ClientRectangle.Height / 2);
            RectangleF plateregion = new RectangleF(platecenter.X - plateregionradius, platecenter.Y - plateregionradius, plateregionradius * 2, plateregionradius * 2);
            if (this.ReferenceAngleLineVisible == true)
            {
                Pen referenceAngleLine = new Pen(this.ReferenceAngleLineColor, referenceAngleLineSize.Width);
                // The line runs outward from the rim at the plate radius to the rim plus the line
                // height, along ReferenceAngle. Its length is what the radius calculation above
                // reserved room for.
                g.DrawLine(referenceAngleLine, ControlHelper.CalculatePointForAngle(platecenter, plateregionradius, this.ReferenceAngle), ControlHelper.CalculatePointForAngle(platecenter, plateregionradius + referenceAngleLineSize.Height, this.ReferenceAngle));
                referenceAngleLine.Dispose();
            }
            // The plate is filled with a gradient from PlateBackColor to PlateBackAreoColor, in
            // the direction PlateBackAreoAngle. Both colors first go through ConvertToAutoColor.
            LinearGradientBrush plateBackground = new LinearGradientBrush(plateregion, ControlHelper.ConvertToAutoColor(this, this.PlateBackColor), ControlHelper.ConvertToAutoColor(this, this.PlateBackAreoColor), this.PlateBackAreoAngle);
            g.FillEllipse(plateBackground, plateregion);
            plateBackground.Dispose();
            // The rim is outlined in PlateBackColor at alpha 170.
            Pen plateborder = new Pen(ControlHelper.ConvertToAutoColor(this, Color.FromArgb(170, this.PlateBackColor)), 1F);
            g.DrawEllipse(plateborder, plateregion);
            plateborder.Dispose();
            // The dot center sits rimgap + pointerW inside the rim, so the dot's outer edge sits
            // rimgap from the rim. With the 60x60 example, it is 28-4-4 = 20 pixels from the
            // center. The drawn angle is ReferenceAngle + Angle, and this sum can exceed 360.
            PointF pointerpoint = ControlHelper.CalculatePointForAngle(platecenter, plateregionradius - rimgap - pointerW, this.ReferenceAngle + Angle);
            SolidBrush pointerBrush = new SolidBrush(ControlHelper.ConvertToAutoColor(this, this.PointerColor));
            g.FillEllipse(pointerBrush, new RectangleF(pointerpoint.X - pointerW, pointerpoint.Y - pointerW, pointerW * 2, pointerW * 2));
            pointerBrush.Dispose();
            if (this.AngleVisible == true)
            {
                string angletext = Angle.ToString();
                // Measuring with GenericTypographic, the same format used for drawing, keeps the
                // centering from being thrown off by extra default padding.
                Size angletextsize = g.MeasureString(angletext, Font, int.MaxValue, StringFormat.GenericTypographic).ToSize();
                // The text brush color is derived from the plate color and ForeColor, so the
                // number stays readable on the plate.
                SolidBrush textBrush = new SolidBrush(ControlHelper.ConvertToForeColorByBackColor(this, this.PlateBackColor, this.ForeColor));
                // The text is centered on the plate, then moved down by a tenth of its height.
                // Height / 2 uses integer division, so an 15-pixel-high text is shifted by 7 +
                // 1.5.
                g.DrawString(angletext, Font, textBrush, new PointF(platecenter.X - angletextsize.Width / 2F, platecenter.Y - angletextsize.Height / 2 + angletextsize.Height / 10), StringFormat.GenericTypographic);
                textBrush.Dispose();
            }
        }

        /// <summary>
        /// OnLostFocus
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            // Losing focus ends any drag and clears the seam lock, so a later move without a press
            // changes nothing.
            base.OnLostFocus(e);
            mousedownobject = false;
            pointer_lock_area = 0;
        }

        /// <summary>
        ///OnEnabledChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Only a change to disabled ends the drag. Re-enabling leaves the state alone.
            if (!Enabled)
            {
                mousedownobject = false;
                pointer_lock_area = 0;
            }
        }

        /// <summary>
        /// OnVisibleChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // A control that is being hidden cannot keep a drag going, so the drag state is
            // cleared.
            if (!Visible)
            {
                mousedownobject = false;
                pointer_lock_area = 0;
            }
        }

        /// <summary>
        /// OnParentChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Removing the control from its parent clears the drag state.
            if (Parent == null)
            {
                mousedownobject = false;
                pointer_lock_area = 0;
            }
        }

        /// <summary>
        /// OnMouseLeave
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving the control's bounds ends the drag, even while the button is still held. The
            // user must press again inside the dial.
            base.OnMouseLeave(e);
            mousedownobject = false;
            pointer_lock_area = 0;
        }

        /// <summary>
        /// OnMouseDown
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Read-only controls neither take focus nor start a drag, but the base MouseDown event
            // is still raised.
            if (!ReadOnly)
            {
                if (!Focused)
                {
                    // Focus is taken for any button, so that the lost-focus handler can later end
                    // the drag.
                    Focus();
                }
                if (e.Button == MouseButtons.Left)
                {
                    Point platecenter = new Point(ClientRectangle.X + ClientRectangle.Width / 2, ClientRectangle.Y + ClientRectangle.Height / 2);
                    mousedownobject = true;
                    // The offset between where the mouse points and where the dot is lets the dot
                    // move with the mouse instead of jumping to it. For example, Angle 30 with a
                    // press where CalculateAngleForPoint returns 100 gives an offset of 70. A
                    // later point at 110 then yields (360+110-70)%360 = 40.
                    mousedownoangledisparity = (int)ControlHelper.CalculateAngleForPoint(platecenter, e.Location) - this.Angle;
                    // Both the last and the current quarter start at the current angle's quarter,
                    // so the new drag does not inherit a boundary crossing. An Angle of 360 starts
                    // in quarter 4.
                    pointer_last_area = GetPointerArea(angle);
                    pointer_current_area = pointer_last_area;
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// OnMouseUp
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Any button release ends the drag and clears the seam lock.
            mousedownobject = false;
            pointer_lock_area = 0;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// OnMouseMove
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The base MouseMove event fires before the angle is updated, so its handlers see the
            // old Angle.
            base.OnMouseMove(e);
            if (!ReadOnly)
            {
                if (mousedownobject)
                {
                    Point platecenter = new Point(ClientRectangle.X + ClientRectangle.Width / 2, ClientRectangle.Y + ClientRectangle.Height / 2);
                    // Adding 360 before the modulo keeps a slightly negative difference positive,
                    // and % 360 folds results into 0..359 when the sum is not negative. For
                    // example, (360+10-70)%360 = 300. The value 360 cannot come from here, only
                    // from the seam pin below.
                    int tempangle = (360 + (int)ControlHelper.CalculateAngleForPoint(platecenter, e.Location) - mousedownoangledisparity) % 360;
                    if (this.AllowLoopChanged)
                    {
                        if (this.Angle != tempangle)
                        {
                            // In loop mode the value follows the mouse straight across the seam,
                            // for example from 359 to 0. The Angle setter raises AngleChanged.
                            this.Angle = tempangle;
                            this.Invalidate();
                        }
                    }
                    else
                    {
                        // Quarters are only pushed forward when the quarter actually changes.
                        // pointer_last_area therefore holds the quarter that came before, not the
                        // one from the previous event.
                        int temp_mouse_area = GetPointerArea(tempangle);
                        if (pointer_current_area != temp_mouse_area)
                        {
                            pointer_last_area = pointer_current_area;
                            pointer_current_area = temp_mouse_area;
                        }
                        if (pointer_lock_area == 0)
                        {
                            // Moving from quarter 4 to 1 means the drag crossed 360 going forward.
                            // The value is pinned at 360, and a lock is set with the quarter the
                            // drag came from. For example, Angle 350 dragged to 5 gives Angle 360.
                            if (pointer_last_area == 4 && pointer_current_area == 1)
                            {
                                pointer_lock_area = 4;
                                Angle = 360;
                                Invalidate();
                            }
                            else if (pointer_last_area == 1 && pointer_current_area == 4)
                            {
                                // Moving from quarter 1 to 4 means the drag crossed 0 going
                                // backward. The value is pinned at 0 and locked with quarter 1.
                                pointer_lock_area = 1;
                                Angle = 0;
                                Invalidate();
                            }
                            else
                            {
                                Angle = tempangle;
                                Invalidate();
                            }
                        }
                        else
                        {
                            // While locked, mouse movement changes nothing until the drag crosses
                            // the seam back the other way. After a 4→1 pin, that reverse crossing
                            // is 1→4.
                            if (pointer_lock_area == 4)
                            {
                                if (pointer_last_area == 1 && pointer_current_area == 4)
                                {
                                    pointer_lock_area = 0;
                                    // Setting last equal to current makes the 1→4 step that
                                    // unlocked the dial stop counting as a crossing. Otherwise the
                                    // next move in the same quarter would see 1→4 again with no
                                    // lock and pin the value to 0.
                                    pointer_last_area = pointer_current_area;
                                    Angle = tempangle;
                                    Invalidate();
                                }
                            }
                            else if (pointer_lock_area == 1)
                            {
                                if (pointer_last_area == 4 && pointer_current_area == 1)
                                {
                                    pointer_lock_area = 0;
                                    // Same step for the lock at 0: resetting last stops the 4→1
                                    // step that unlocked it from pinning the value to 360 on the
                                    // next move.
                                    pointer_last_area = pointer_current_area;
                                    Angle = tempangle;
                                    Invalidate();
                                }
                            }
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// OnAngleChanged
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAngleChanged(EventArgs e)
        {
            // The handler is looked up at call time, so handlers added or removed through
            // AngleChanged are picked up without any other bookkeeping.
            EventHandler handler = this.Events[EventAngleChanged] as EventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Maps an angle to quarter 1–4, with each upper bound included: 0..90 → 1, 91..180 → 2,
        /// 181..270 → 3, and anything above 270 → 4. Only the 4↔1 transitions matter to the seam
        /// logic in OnMouseMove.
        /// </summary>
        private int GetPointerArea(double angle)
        {
            if (angle <= 90)
            {
                return 1;
            }
            else if (angle <= 180)
            {
                return 2;
            }
            else if (angle <= 270)
            {
                return 3;
            }
            else
            {
                return 4;
            }
        }

        #region 变量
        /// <summary>
        /// Backing fields for the public properties. Their initial values match each property's
        /// DefaultValue attribute.
        /// </summary>
        private bool readOnly = false;
        private bool angleVisible = false;
        private int angle = 0;
        private bool allowLoopChanged = false;
        private Color plateBackColor = Color.Silver;
        private Color plateBackAreoColor = Color.White;
        private int plateBackAreoAngle = 300;
        private float pointerSizeMagnification = 30f;
        private Color pointerColor = Color.SlateGray;
        private bool referenceAngleLineVisible = false;
        private Size referenceAngleLineSize = new Size(2, 4);
        private Color referenceAngleLineColor = Color.Gold;
        private int referenceAngle = 0;

        /// <summary>
        /// Set only by a left press when not read-only. It is the single gate that lets OnMouseMove
        /// change the angle.
        /// </summary>
        private bool mousedownobject = false;
        /// <summary>
        /// Mouse angle at press minus Angle at press. OnMouseMove subtracts it so the dot keeps its
        /// offset from the cursor.
        /// </summary>
        private int mousedownoangledisparity = 0;
        /// <summary>
        /// Quarters 1–4 from GetPointerArea. 0 appears only before the first drag.
        /// </summary>
        private int pointer_last_area = 0;
        private int pointer_current_area = 0;
        /// <summary>
        /// 0 means unlocked. 4 means pinned at 360 after a forward seam crossing, and 1 means
        /// pinned at 0 after a backward one.
        /// </summary>
        private int pointer_lock_area = 0;
        /// <summary>
        /// Logical pixels kept clear around the dial, scaled by ScaleDpi in OnPaint.
        /// </summary>
        private int contentPadding = 2;

        /// <summary>
        /// A shared object key that identifies the AngleChanged handlers in each instance's Events
        /// list.
        /// </summary>
        private static readonly object EventAngleChanged = new object();
        #endregion
    }
}

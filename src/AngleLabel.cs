/*
 * A label control that draws its text rotated by Angle degrees and sizes itself to fit the rotated
 * text. Changing Text or Font re-measures the text into controlTextSize. Changes to Text, Font or
 * Angle then go through UpdateAutoSize, which derives controlSize from that measurement and the
 * angle, applies it as the control's Size and clips the Region to the rotated text rectangle.
 * SetBoundsCore replaces every requested size with controlSize, and while the angle is changing it
 * keeps the control's centre in place. OnPaint rotates the Graphics about the client centre and
 * draws the text centred on that point. Several inherited properties and events are hidden from
 * the designer and from IntelliSense.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Text;
using QUASAREL.Design;

namespace QUASAREL
{
    /// <summary>
    /// 角度文本控件
    /// </summary>
    [Description("角度文本控件")]
    [DefaultProperty("Text")]
    [DefaultEvent("AngleChanged")]
    [ToolboxItem(true)]
    [TypeConverter(typeof(PropertyOrderConverter))]
    [Designer(typeof(AngleLabelDesigner))]
    [ToolboxBitmap(typeof(AngleLabel), "Controls.AngleLabel.AngleLabel.bmp")]
    public class AngleLabel : DpiControl
    {
        /// <summary>
        /// Key for this control's entry in the inherited Events list, so handlers are stored only
        /// when someone subscribes.
        /// </summary>
        private static readonly object EventAngleChanged = new object();
        /// <summary>
        /// Angle值更改事件
        /// </summary>
        [Description("Angle值更改事件")]
        public event EventHandler AngleChanged
        {
            add { Events.AddHandler(EventAngleChanged, value); }
            remove { Events.RemoveHandler(EventAngleChanged, value); }
        }

        #region[Event 浏览时隐藏]

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler PaddingChanged { add { base.PaddingChanged += value; } remove { base.PaddingChanged -= value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler TabIndexChanged { add { base.TabIndexChanged += value; } remove { base.TabIndexChanged -= value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler TabStopChanged { add { base.TabStopChanged += value; } remove { base.TabStopChanged -= value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler ImeModeChanged { add { base.ImeModeChanged += value; } remove { base.ImeModeChanged -= value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler BackgroundImageChanged { add { base.BackgroundImageChanged += value; } remove { base.BackgroundImageChanged -= value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler BackgroundImageLayoutChanged { add { base.BackgroundImageLayoutChanged += value; } remove { base.BackgroundImageLayoutChanged -= value; } }
        #endregion

        /// <summary>
        /// 文本旋转角度
        /// </summary>
        [Description("文本旋转角度")]
        [Category("杂项")]
        [PropertyOrder(-200)]
        [DefaultValue(0)]
        [Bindable(true)]
        [Editor(typeof(IntAngleEditor), typeof(UITypeEditor))]
        public int Angle
        {
            get { return angle; }
            set
            {
                // The range is 0 to 360 inclusive, and an out-of-range value throws before any
                // state changes. 360 is accepted, but OnPaint draws it the same as 0.
                if (value < 0 || value > 360)
                { throw new ArgumentOutOfRangeException("“Angle”范围在 0-360 "); }
                angle = value;
                // SetBoundsCore reads this flag only for the duration of UpdateAutoSize, so the
                // resize caused by a new angle keeps the centre fixed instead of the top-left
                // corner.
                rotateing = true;
                UpdateAutoSize();
                rotateing = false;
                // Raised on every set, even when the new angle equals the old one.
                OnAngleChanged(EventArgs.Empty);
            }
        }
        private int angle = 0;

        /// <summary>
        /// 文本呈现的质量
        /// </summary>
        [Description("文本呈现的质量")]
        [Category("杂项")]
        [PropertyOrder(-198)]
        [DefaultValue(TextRenderingHint.SystemDefault)]
        public TextRenderingHint TextAntiAlias
        {
            get { return textAntiAlias; }
            set
            {
                // Unchanged values skip the repaint. The hint only affects drawing, so no
                // re-measure or resize is needed.
                if (textAntiAlias == value) { return; }
                textAntiAlias = value;
                Invalidate();
            }
        }
        private TextRenderingHint textAntiAlias = TextRenderingHint.SystemDefault;

        protected override Size DefaultSize
        {
            // Only an initial value. SetBoundsCore replaces any size with controlSize.
            get { return new Size(60, 14); }
        }

        protected override Padding DefaultPadding
        {
            get { return new Padding(0); }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                // The text is re-measured before UpdateAutoSize because UpdateAutoSize reads
                // controlTextSize.
                if (base.Text == value) { return; }
                base.Text = value;
                controlTextSize = GetControlTextSize();
                UpdateAutoSize();
                Invalidate();
            }
        }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                // This is a reference comparison, so a different Font instance with equal settings
                // still triggers a re-measure.
                if ((object)base.Font == (object)value) { return; }
                base.Font = value;
                controlTextSize = GetControlTextSize();
                UpdateAutoSize();
                Invalidate();
            }
        }

        protected override ImeMode DefaultImeMode
        {
            get { return ImeMode.Disable; }
        }

        #region[Property 浏览时隐藏]

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new int TabIndex
        {
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        }

        [DefaultValue(false)]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool TabStop
        {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new ImeMode ImeMode
        {
            get { return base.ImeMode; }
            set { base.ImeMode = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

        #endregion

        /// <summary>
        /// True only while the Angle setter runs UpdateAutoSize.
        /// </summary>
        private bool rotateing = false;
        /// <summary>
        /// Unrotated text size, with each side rounded up to an even number so halving it in
        /// OnPaint and UpdateAutoSize is exact.
        /// </summary>
        private Size controlTextSize = Size.Empty;
        /// <summary>
        /// Even-sided size of the rotated text's bounds. It is both the preferred size and the size
        /// SetBoundsCore always applies.
        /// </summary>
        private Size controlSize = Size.Empty;
        /// <summary>
        /// 构造函数
        /// </summary>
        public AngleLabel()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SuspendLayout();
            TabStop = false;
            AutoSize = true;
            // GetControlTextSize reads Handle, so measuring here creates the window handle during
            // construction.
            controlTextSize = GetControlTextSize();
            UpdateAutoSize();
            ResumeLayout();
        }
        protected override void OnScaleDpiChangedInitialize()
        {
            Invalidate();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // proposedSize is ignored, so layout engines always get the rotated text's size.
            return controlSize;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics G = e.Graphics;
            G.TextRenderingHint = TextAntiAlias;
            // 0 and 360 both mean no rotation, so the transform is skipped for them.
            if (Angle > 0 && Angle < 360)
            {
                // These three steps rotate about the client centre. For a 40x20 client: translate
                // (20,10), rotate, translate (-20,-10).
                G.TranslateTransform(ClientRectangle.X + ClientRectangle.Width / 2, ClientRectangle.Y + ClientRectangle.Height / 2);
                G.RotateTransform(Angle);
                G.TranslateTransform(ClientRectangle.X - ClientRectangle.Width / 2, ClientRectangle.Y - ClientRectangle.Height / 2);
            }
            SolidBrush textBrush = new SolidBrush(ControlHelper.ConvertToAutoColor(this, ForeColor));
            // The text origin is the client centre minus half the text size. For text 30x14 in a
            // 40x20 client the origin is (5,3), and the rotation above then turns it about the
            // shared centre.
            G.DrawString(Text, Font, textBrush, new PointF(ClientRectangle.X + ClientRectangle.Width / 2 - controlTextSize.Width / 2, ClientRectangle.Y + ClientRectangle.Height / 2 - controlTextSize.Height / 2));
            textBrush.Dispose();
            // Clears the rotation so drawing done later on the same Graphics is unaffected.
            G.ResetTransform();
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The requested width and height are always discarded, so setting Size or Bounds from
            // outside cannot change the control's size.
            width = controlSize.Width;
            height = controlSize.Height;

            // Docked placement is computed by hand because the size is fixed. Left, Top and Fill
            // pin to (0,0), and Right and Bottom align to the parent's client edge. Without a
            // parent the offset is from 0, giving a negative coordinate.
            if (Dock == DockStyle.Left || Dock == DockStyle.Top || Dock == DockStyle.Fill)
            {
                x = 0;
                y = 0;
            }
            else if (Dock == DockStyle.Right)
            {
                x = (Parent != null ? Parent.ClientRectangle.Right : 0) - width;
                y = 0;
            }
            else if (Dock == DockStyle.Bottom)
            {
                x = 0;
                y = (Parent != null ? Parent.ClientRectangle.Bottom : 0) - height;
            }
            else if (rotateing)
            {
                // Width and Height are still the old size here, so this is the old centre shifted
                // by any requested move. For example, Location (100,50), old size 60x14 and x,y
                // equal to Location give centre (130,57). A new size of 40x40 then yields x=110,
                // y=37.
                Point center = new Point(Location.X + Width / 2 + (x - Location.X), Location.Y + Height / 2 + (y - Location.Y));
                x = center.X - width / 2;
                y = center.Y - height / 2;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Angle改变时触发的的事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAngleChanged(EventArgs e)
        {
            // The entry is null when there are no subscribers, and then nothing is raised.
            EventHandler handler = (EventHandler)Events[EventAngleChanged];
            if (handler != null) { handler(this, e); }
        }

        private Size GetControlTextSize()
        {
            IntPtr hDC = IntPtr.Zero;
            Graphics G = null;
            // Measures with a Graphics obtained from the window's client DC, which requires the
            // handle.
            ControlHelper.GetWindowClientGraphics(Handle, out G, out hDC); 
            // A width limit of int.MaxValue keeps the text on one line unless it contains line
            // breaks.
            Size textSize = G.MeasureString(Text, Font, int.MaxValue).ToSize();
            // Odd sides are bumped by one, so 31x15 becomes 32x16.
            textSize.Width += textSize.Width % 2;
            textSize.Height += textSize.Height % 2;
            // The Graphics is disposed before its DC is released.
            G.Dispose();
            NativeMethods.ReleaseDC(Handle, hDC);
            return textSize;
        }

        private void UpdateAutoSize()
        {
            // The rotated size from the helper is truncated by ToSize and then evened out like the
            // text size.
            Size newSize = ControlHelper.ConvertToAngleSize(controlTextSize, Angle).ToSize();
            controlSize = new Size(newSize.Width + newSize.Width % 2, newSize.Height + newSize.Height % 2);
            // This setter routes through SetBoundsCore, which applies controlSize and, during an
            // angle change, the centre-keeping offset.
            this.Size = controlSize;
            // Computed after the resize so it uses the new client area. Because both sizes are
            // even, its centre matches the point OnPaint rotates about.
            RectangleF textRect = new RectangleF(ClientRectangle.X + ClientRectangle.Width / 2 - controlTextSize.Width / 2, ClientRectangle.Y + ClientRectangle.Height / 2 - controlTextSize.Height / 2, controlTextSize.Width, controlTextSize.Height);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(textRect);
            Matrix m = new Matrix();
            // Rotating the path about the rectangle's centre makes the clip region follow the same
            // turn OnPaint applies to the text.
            m.RotateAt(Angle, new PointF(textRect.X + textRect.Width / 2f, textRect.Y + textRect.Height / 2f));
            path.Transform(m);
            // The region is the text rectangle rotated about its own centre, so only the rotated
            // text area is painted and hit-tested. The replaced region is disposed.
            Region oldRegion = this.Region;
            this.Region = new Region(path);
            if (oldRegion != null) oldRegion.Dispose();
            path.Dispose();
            m.Dispose();
        }
    }
}

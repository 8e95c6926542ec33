/*
 * Draws a flat push button, optionally rounded, with hover colors, an optional icon, aligned text,
 * a focus rectangle and a ripple that grows from the press point. Property setters store a value
 * and call Invalidate, so all drawing happens in OnPaint. OnPaint reads the colors, alignments,
 * icon, hover target and ripple fields together. Mouse and keyboard handlers keep the
 * pressed-button flags and the hover target, start the ripple through
 * MainThreadAnimationControl.AnimationStart, and raise Click themselves because standard click
 * handling is switched off in the constructor. Animationing adds each interval it receives until
 * the total passes animationAllTime, and SetControlShape rebuilds the window Region whenever the
 * size, the rounding or the DPI scale changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QUASAREL
{
    /// <summary>
    /// Click is raised by a left-button release inside the client area or by a Space key release.
    /// The double-click events are hidden further down, and the constructor disables
    /// StandardDoubleClick.
    /// </summary>
    [Description("按钮控件")]
    [ToolboxItem(true)]
    [DefaultProperty("Text")]
    [DefaultEvent("Click")]
    [TypeConverter(typeof(PropertyOrderConverter))]
    [ToolboxBitmap(typeof(HeadTag), "Controls.ButtonPlus.ButtonPlus.bmp")]
    public class ButtonPlus : MainThreadAnimationControl
    {

        #region Event

        /// <summary>
        /// ImageList RecreateHandle Event
        /// </summary>
        private void RecreateImageListHandler(object sender, EventArgs e)
        {
            // Runs when the attached list recreates its handle. The guard skips the repaint while
            // this control has no window handle yet.
            if (IsHandleCreated)
            {
                Invalidate();
            }
        }
        /// <summary>
        /// ImageList Disposed Event
        /// </summary>
        private void DetachImageListHandler(object sender, EventArgs e)
        {
            // Once the list is disposed, the reference is dropped, in the indexer too, so painting
            // never pulls images from a disposed list.
            imageList = null;
            imageIndexer.SyncIndexer(null);
        }

        #endregion

        #region 自定义属性

        /// <summary>
        /// The pen color of the dotted focus rectangle, which OnPaint draws only while the control
        /// is focused and ShowFocusCues is true.
        /// </summary>
        private Color activateColor = Color.White;
        /// <summary>
        /// 获取或设置指示控件的激活的虚线框颜色
        /// </summary>
        [Description("控件激活的虚线框颜色")]
        [Category("杂项")]
        [PropertyOrder(-200f)]
        [DefaultValue(typeof(Color), "White")]
        public Color ActivateColor { get { return activateColor; } set { if (activateColor == value) return; activateColor = value; Invalidate(); } }

        /// <summary>
        /// A change rebuilds the Region before repainting, because the rounded shape clips the
        /// window itself and not just the drawing.
        /// </summary>
        private bool roundEnabled = true;
        /// <summary>
        /// 获取或设置指示控件是否启用圆角
        /// </summary>
        [Description("是否启用圆角")]
        [Category("杂项")]
        [PropertyOrder(-198f)]
        [DefaultValue(true)]
        public bool RoundEnabled { get { return roundEnabled; } set { if (roundEnabled == value) return; roundEnabled = value; SetControlShape(); Invalidate(); } }

        /// <summary>
        /// Passed through ControlHelper.ConvertToAutoColor before DrawControlBorder uses it.
        /// </summary>
        private Color borderColor = Color.FromArgb(110, 153, 153);
        /// <summary>
        /// 获取或设置控件的边颜色
        /// </summary>
        [Description("边框颜色")]
        [Category("杂项")]
        [PropertyOrder(-194f)]
        [DefaultValue(typeof(Color), "110, 153, 153")]
        public Color BorderColor { get { return borderColor; } set { if (borderColor == value) return; borderColor = value; Invalidate(); } }

        /// <summary>
        /// The Normal background is used unless the mouse is over the control. While hovering, the
        /// Enter pair replaces both the background and the foreground.
        /// </summary>
        private Color backNormalColor = Color.FromArgb(153, 204, 204);
        /// <summary>
        /// 获取或设置控件的背景颜色(正常)
        /// </summary>
        [Description("背景色(正常)")]
        [Category("杂项")]
        [PropertyOrder(-192f)]
        [DefaultValue(typeof(Color), "153, 204, 204")]
        public Color BackNormalColor { get { return backNormalColor; } set { if (backNormalColor == value) return; backNormalColor = value; Invalidate(); } }

        /// <summary>
        /// The text color actually drawn comes from ConvertToForeColorByBackColor, which receives
        /// both this color and the matching background. The drawn color may therefore differ from
        /// the value set here.
        /// </summary>
        private Color foreNormalColor = Color.White;
        /// <summary>
        /// 获取或设置控件的前景颜色(正常)
        /// </summary>
        [Description("前景色(正常)")]
        [Category("杂项")]
        [PropertyOrder(-190f)]
        [DefaultValue(typeof(Color), "White")]
        public Color ForeNormalColor { get { return foreNormalColor; } set { if (foreNormalColor == value) return; foreNormalColor = value; Invalidate(); } }

        private Color backEnterColor = Color.FromArgb(130, 178, 178);
        /// <summary>
        /// 获取或设置控件的背景颜色(鼠标进入)
        /// </summary>
        [Description("背景色(鼠标进入)")]
        [Category("杂项")]
        [PropertyOrder(-188f)]
        [DefaultValue(typeof(Color), "130, 178, 178")]
        public Color BackEnterColor { get { return backEnterColor; } set { if (backEnterColor == value) return; backEnterColor = value; Invalidate(); } }

        private Color foreEnterColor = Color.White;
        /// <summary>
        /// 获取或设置控件的前景颜色(鼠标进入)
        /// </summary>
        [Description("前景色(鼠标进入)")]
        [Category("杂项")]
        [PropertyOrder(-186f)]
        [DefaultValue(typeof(Color), "White")]
        public Color ForeEnterColor { get { return foreEnterColor; } set { if (foreEnterColor == value) return; foreEnterColor = value; Invalidate(); } }

        /// <summary>
        /// Applied by OnPaint's own placement code. Left, right, top and bottom placements keep
        /// ScaledPadding from the edge; centered placements ignore padding.
        /// </summary>
        private ContentAlignment textAlign = ContentAlignment.MiddleCenter;
        /// <summary>
        /// 获取或设置控件的文本的对齐方式
        /// </summary>
        [Description("文本对齐方式")]
        [Category("杂项")]
        [PropertyOrder(-184f)]
        [DefaultValue(ContentAlignment.MiddleCenter)]
        public ContentAlignment TextAlign { get { return textAlign; } set { if (textAlign == value) return; textAlign = value; Invalidate(); } }

        /// <summary>
        /// Only stored, and it does not repaint because painting never reads it. OnClick copies it
        /// to the containing form's DialogResult on every click, None included.
        /// </summary>
        private DialogResult dialogResult = DialogResult.None;
        /// <summary>
        /// 获取或设置控件的标识符，如果控件是 ButtonPlus 控件，则该标识符在单击窗体时，用于将控件的值返回到窗体的父窗体
        /// </summary>
        [Description("标识符以指示对话框的返回值")]
        [Category("杂项")]
        [PropertyOrder(-183f)]
        [DefaultValue(DialogResult.None)]
        public virtual DialogResult DialogResult { get { return dialogResult; } set { if (dialogResult == value) return; dialogResult = value; } }

        /// <summary>
        /// The icon is drawn only when this is true and Ico is non-null. Otherwise ScaledIconSize
        /// is zero.
        /// </summary>
        private bool icoVisible = false;
        /// <summary>
        /// 获取或设置指示控件的图标是否可见
        /// </summary>
        [Description("是否显示图标")]
        [Category("杂项_图标")]
        [PropertyOrder(-182f)]
        [DefaultValue(false)]
        public bool IcoVisible { get { return icoVisible; } set { if (icoVisible == value) return; icoVisible = value; Invalidate(); } }

        private ContentAlignment icoAlign = ContentAlignment.MiddleLeft;
        /// <summary>
        /// 获取或设置控件的图标的对齐方式
        /// </summary>
        [Description("图标对齐方式")]
        [Category("杂项_图标")]
        [PropertyOrder(-180f)]
        [DefaultValue(ContentAlignment.MiddleLeft)]
        public ContentAlignment IcoAlign { get { return icoAlign; } set { if (icoAlign == value) return; icoAlign = value; Invalidate(); } }

        /// <summary>
        /// Negative components are clamped to zero before the comparison, so setting (-5, 20)
        /// stores (0, 20). OnPaint multiplies each component by ScaleDpi and rounds up.
        /// </summary>
        private Size icoSize = new Size(16, 16);
        /// <summary>
        /// 获取或设置控件的图标大小百分比
        /// </summary>
        [Description("图标Size百分比")]
        [Category("杂项_图标")]
        [PropertyOrder(-176f)]
        [DefaultValue(typeof(Size), "16,16")]
        public Size IcoSize { get { return icoSize; } set { if (value.Width < 0) value.Width = 0; if (value.Height < 0) value.Height = 0; if (icoSize == value) return; icoSize = value; Invalidate(); } }

        /// <summary>
        /// Kept here as well as in the indexer so that the setter can unhook its handlers from the
        /// previous list.
        /// </summary>
        private ImageList imageList;
        private ImageIndexer imageIndexer = new ImageIndexer();
        /// <summary>
        /// 获取对在控件上显示的图像的 ImageList 的引用
        /// </summary>
        [Description("获取在控件上显示的图像的ImageList ")]
        [Category("杂项_图标")]
        [PropertyOrder(-175f)]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public ImageList ImageList
        {
            get { return imageList; }
            set
            {
                // Returning early for the same list avoids attaching the handlers twice.
                if (imageList == value) return;
                // New delegates for the same method on this instance compare equal to earlier
                // ones, so the -= below removes the handlers that a previous assignment attached.
                EventHandler recreateHandler = new EventHandler(RecreateImageListHandler);
                EventHandler disposedHandler = new EventHandler(DetachImageListHandler);
                // The old list is detached first, so it no longer repaints or clears this control
                // after being swapped out.
                if (imageList != null) { imageList.RecreateHandle -= recreateHandler; imageList.Disposed -= disposedHandler; }
                imageList = value;
                // The indexer is synced before the handlers are attached, so Ico, IcoIndex and
                // IcoKey resolve against the new list.
                imageIndexer.SyncIndexer(value);
                if (value != null) { imageList.RecreateHandle += recreateHandler; imageList.Disposed += disposedHandler; }
                Invalidate();
            }
        }
        /// <summary>
        /// 获取或设置与控件关联的图像
        /// </summary>
        [Description("图标")]
        [Category("杂项_图标")]
        [PropertyOrder(-174f)]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image Ico
        {
            get { return imageIndexer.Image; }
            set
            {
                // The image is stored and the control repainted only when imageIndexer.EqualImage
                // returns true for the value. Otherwise the assignment is ignored.
                if (imageIndexer.EqualImage(value))
                {
                    imageIndexer.Image = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 获取或设置与控件关联的图像列表索引值
        /// </summary>
        [Description("图标Index ")]
        [Category("杂项_图标")]
        [PropertyOrder(-173f)]
        [DefaultValue(-1)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [TypeConverter(typeof(ImageIndexConverter))]
        [Localizable(true)]
        public int IcoIndex
        {
            get { return imageIndexer.Index; }
            set
            {
                // Same pattern as Ico: the index is stored and repainted only when
                // imageIndexer.EqualIndex returns true.
                if (imageIndexer.EqualIndex(value))
                {
                    imageIndexer.Index = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 获取或设置与控件关联的图像列表键
        /// </summary>
        [Description("图标Key ")]
        [Category("杂项_图标")]
        [PropertyOrder(-172f)]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [TypeConverter(typeof(ImageKeyConverter))]
        [Localizable(true)]
        public string IcoKey
        {
            get { return imageIndexer.Key; }
            set
            {
                // Same pattern again: the key is stored only when imageIndexer.EqualKey returns
                // true.
                if (imageIndexer.EqualKey(value))
                {
                    imageIndexer.Key = value;
                    Invalidate();
                }
            }
        }

        #endregion

        #region ITokenControl属性

        /// <summary>
        /// 获取默认的Padding值
        /// </summary>
        protected override Padding DefaultPadding { get { return new Padding(3, 3, 3, 3); } }

        /// <summary>
        /// 获取默认的Size值
        /// </summary>
        protected override Size DefaultSize { get { return new Size(90, 24); } }

        /// <summary>
        /// Setting Text repaints because OnPaint draws the text itself with DrawString.
        /// </summary>
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        /// <summary>
        /// 获取默认的输入法编辑器模式
        /// </summary>
        protected override ImeMode DefaultImeMode { get { return ImeMode.Disable; } }

        /// <summary>
        /// 获取要应用于正在显示的可用文本的 IME（输入法编辑器）模式
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new ImeMode ImeMode { get { return base.ImeMode; } set { base.ImeMode = value; } }

        /// <summary>
        /// 获取或设置文本在由 Text 属性指定的控件的容器中的显示方向
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override RightToLeft RightToLeft { get { return base.RightToLeft; } set { base.RightToLeft = value; } }

        /// <summary>
        /// 获取或设置控件背景颜色
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(typeof(Color), "Transparent")]
        public new Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }

        /// <summary>
        /// 获取或设置控件前景色
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = value; } }

        /// <summary>
        /// 获取或设置控件背景图片
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Image BackgroundImage { get { return base.BackgroundImage; } set { base.BackgroundImage = value; } }

        /// <summary>
        /// 获取或设置控件背景图片的布局方式
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ImageLayout BackgroundImageLayout { get { return base.BackgroundImageLayout; } set { base.BackgroundImageLayout = value; } }

        #endregion

        #region Event

        /// <summary>
        /// These events are redeclared only to hide them from the designer and IntelliSense. Add
        /// and remove forward to the base events, so subscribers still receive them.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler RightToLeftChanged
        {
            add { base.RightToLeftChanged += value; }
            remove { base.RightToLeftChanged -= value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler ImeModeChanged
        {
            add { base.ImeModeChanged += value; }
            remove { base.ImeModeChanged -= value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler BackColorChanged
        {
            add { base.BackColorChanged += value; }
            remove { base.BackColorChanged -= value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler ForeColorChanged
        {
            add { base.ForeColorChanged += value; }
            remove { base.ForeColorChanged -= value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler BackgroundImageChanged
        {
            add { base.BackgroundImageChanged += value; }
            remove { base.BackgroundImageChanged -= value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler BackgroundImageLayoutChanged
        {
            add { base.BackgroundImageLayoutChanged += value; }
            remove { base.BackgroundImageLayoutChanged -= value; }
        }

        /// <summary>
        /// The double-click events are hidden as well. The constructor turns off
        /// StandardDoubleClick, so double-clicks are not raised as standard events.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler DoubleClick
        {
            add { base.DoubleClick += value; }
            remove { base.DoubleClick -= value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event MouseEventHandler MouseDoubleClick
        {
            add { base.MouseDoubleClick += value; }
            remove { base.MouseDoubleClick -= value; }
        }

        #endregion

        #region 绘制处理

        /// <summary>
        /// Bit flags for the mouse buttons currently pressed on this control. OnMouseDown ors a
        /// button in and OnMouseUp clears it. Losing focus, being disabled, being hidden or being
        /// removed from a parent resets it to None.
        /// </summary>
        private MouseButtons mousedowntype = MouseButtons.None;
        /// <summary>
        /// Holds this control while the pointer is over it and null otherwise. OnPaint compares it
        /// with this to pick the Enter or the Normal color pair.
        /// </summary>
        private object mouseenterobject = null;

        /// <summary>
        /// 获取指示控件动画是否正在运行的值
        /// </summary>
        private bool animationing = false;
        /// <summary>
        /// 获取或设置数值动画所花费的时间量
        /// </summary>
        private double animationAllTime = 250D;
        /// <summary>
        /// 获取已运行动画的时间量
        /// </summary>
        private double animationUsedTime = 0D;
        /// <summary>
        /// 动画点击点
        /// </summary>
        private Point animationpoint = Point.Empty;

        /// <summary>
        /// 初始化ButtonPlus类的新实例
        /// </summary>
        public ButtonPlus()
        {
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer lets OnPaint draw
            // every pixel into a buffer, with no separate background erase.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            // Must be set before BackColor becomes Transparent below. WinForms rejects a
            // transparent back color when this style is not set.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // With standard click off, the base control no longer raises Click on its own.
            // OnMouseUp and OnKeyUp raise it instead.
            SetStyle(ControlStyles.StandardClick, false);
            SetStyle(ControlStyles.StandardDoubleClick, false);

            // The first Region is built here from the default size. OnResize rebuilds it when the
            // size changes.
            SuspendLayout();
            BackColor = Color.Transparent;
            SetControlShape();
            ResumeLayout();
        }

        /// <summary>
        /// Rebuilds the Region and repaints after a DPI scale change. OnPaint multiplies the
        /// padding and the icon size by ScaleDpi.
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

            // Each side is scaled and rounded up: a padding of 3 at ScaleDpi 1.25 gives ceil(3.75)
            // = 4 pixels.
            Padding ScaledPadding = new Padding((int)Math.Ceiling(Padding.Left * ScaleDpi), (int)Math.Ceiling(Padding.Top * ScaleDpi), (int)Math.Ceiling(Padding.Right * ScaleDpi), (int)Math.Ceiling(Padding.Bottom * ScaleDpi));
            // Zero whenever the icon will not be drawn, matching the condition on the ICON block
            // below.
            Size ScaledIconSize = (IcoVisible && Ico != null) ? new Size((int)Math.Ceiling(IcoSize.Width * ScaleDpi), (int)Math.Ceiling(IcoSize.Height * ScaleDpi)) : new Size(0, 0);

            // Both colors come from the hovered or the normal pair. The fore color is derived from
            // the raw back color, not from the converted one.
            Color backColor = ControlHelper.ConvertToAutoColor(this, mouseenterobject == this ? BackEnterColor : BackNormalColor);
            Color foreColor = ControlHelper.ConvertToForeColorByBackColor(this, mouseenterobject == this ? BackEnterColor : BackNormalColor, mouseenterobject == this ? ForeEnterColor : ForeNormalColor);
            SolidBrush backBrush = new SolidBrush(backColor);
            // The whole client area is filled first. The ripple, icon, text, border and focus
            // rectangle then paint over it in that order.
            g.FillRectangle(backBrush, ClientRectangle);

            if (animationing)
            {
                // The radius grows linearly with elapsed time and reaches 10/8 of the helper's
                // value when animationUsedTime equals animationAllTime. For example, if the helper
                // returns 40 and 125 of 250 units have elapsed, the radius is ceil(40 × 0.5 ×
                // 1.25) = 25.
                int radius = (int)Math.Ceiling(ControlHelper.AdjustRectangleMaxRadiusForPoint(ClientRectangle, animationpoint) * animationUsedTime / animationAllTime * 10.0 / 8.0);
                // The same brush is reused with the animation color and disposed once after the
                // ripple.
                backBrush.Color = ControlHelper.ConvertToAnimationColor(backColor);
                g.FillEllipse(backBrush, new RectangleF(animationpoint.X - radius, animationpoint.Y - radius, radius * 2, radius * 2));
            }

            backBrush.Dispose();



            #region ICON

            if (IcoVisible && Ico != null)
            {
                Rectangle iconRect = new Rectangle(0, 0, ScaledIconSize.Width, ScaledIconSize.Height);

                // X is chosen from the alignment's column and Y from its row. Centering ignores
                // padding: a 90-pixel client with a 16-pixel icon gives X = (90 - 16) / 2 = 37.
                if (IcoAlign == ContentAlignment.TopLeft || IcoAlign == ContentAlignment.MiddleLeft || IcoAlign == ContentAlignment.BottomLeft)
                {
                    iconRect.X = ClientRectangle.X + ScaledPadding.Left;
                }
                else if (IcoAlign == ContentAlignment.TopCenter || IcoAlign == ContentAlignment.MiddleCenter || IcoAlign == ContentAlignment.BottomCenter)
                {
                    iconRect.X = ClientRectangle.X + (ClientRectangle.Width - ScaledIconSize.Width) / 2;
                }
                else if (IcoAlign == ContentAlignment.TopRight || IcoAlign == ContentAlignment.MiddleRight || IcoAlign == ContentAlignment.BottomRight)
                {
                    iconRect.X = ClientRectangle.Right - ScaledPadding.Right - ScaledIconSize.Width;
                }
                if (IcoAlign == ContentAlignment.TopLeft || IcoAlign == ContentAlignment.TopCenter || IcoAlign == ContentAlignment.TopRight)
                {
                    iconRect.Y = ClientRectangle.Y + ScaledPadding.Top;
                }
                else if (IcoAlign == ContentAlignment.MiddleLeft || IcoAlign == ContentAlignment.MiddleCenter || IcoAlign == ContentAlignment.MiddleRight)
                {
                    iconRect.Y = ClientRectangle.Y + (ClientRectangle.Height - ScaledIconSize.Height) / 2;
                }
                else if (IcoAlign == ContentAlignment.BottomLeft || IcoAlign == ContentAlignment.BottomCenter || IcoAlign == ContentAlignment.BottomRight)
                {
                    iconRect.Y = ClientRectangle.Bottom - ScaledPadding.Bottom - ScaledIconSize.Height;
                }
                // When the control is disabled, a grayed copy is created and disposed on every
                // paint.
                if (Enabled) g.DrawImage(Ico, iconRect); else { Image grayImage = ControlHelper.CreateDisabledImage(Ico); g.DrawImage(grayImage, iconRect); grayImage.Dispose(); }
            }

            #endregion ICON

            // Null, empty or whitespace-only text draws nothing.
            if (!string.IsNullOrWhiteSpace(Text))
            {
                // Measured on a single line, since the width limit is int.MaxValue, and with the
                // same GenericTypographic format used for drawing, so the measured size matches
                // the drawn string.
                SizeF textSizeF = g.MeasureString(Text, Font, int.MaxValue, StringFormat.GenericTypographic);
                // The height is cut by a fifth before alignment, so 15 becomes 12. This only
                // shifts the vertical placement; the string itself is still drawn at full height
                // from textRectF.Y.
                textSizeF = new SizeF(textSizeF.Width, textSizeF.Height - textSizeF.Height * 2 / 10);
                RectangleF textRectF = new RectangleF(0, 0, textSizeF.Width, textSizeF.Height);

                if (TextAlign == ContentAlignment.TopLeft || TextAlign == ContentAlignment.MiddleLeft || TextAlign == ContentAlignment.BottomLeft)
                {
                    textRectF.X = ClientRectangle.X + ScaledPadding.Left;
                }
                else if (TextAlign == ContentAlignment.TopCenter || TextAlign == ContentAlignment.MiddleCenter || TextAlign == ContentAlignment.BottomCenter)
                {
                    // When the text is wider than the client area, X becomes negative and the text
                    // is clipped on both sides.
                    textRectF.X = ClientRectangle.X + (ClientRectangle.Width - textSizeF.Width) / 2;
                }
                else if (TextAlign == ContentAlignment.TopRight || TextAlign == ContentAlignment.MiddleRight || TextAlign == ContentAlignment.BottomRight)
                {
                    textRectF.X = ClientRectangle.Right - ScaledPadding.Right - textSizeF.Width;
                }
                if (TextAlign == ContentAlignment.TopLeft || TextAlign == ContentAlignment.TopCenter || TextAlign == ContentAlignment.TopRight)
                {
                    textRectF.Y = ClientRectangle.Y + ScaledPadding.Top;
                }
                else if (TextAlign == ContentAlignment.MiddleLeft || TextAlign == ContentAlignment.MiddleCenter || TextAlign == ContentAlignment.MiddleRight)
                {
                    textRectF.Y = ClientRectangle.Y + (ClientRectangle.Height - textSizeF.Height) / 2;
                }
                else if (TextAlign == ContentAlignment.BottomLeft || TextAlign == ContentAlignment.BottomCenter || TextAlign == ContentAlignment.BottomRight)
                {
                    textRectF.Y = ClientRectangle.Bottom - ScaledPadding.Bottom - textSizeF.Height;
                }
                SolidBrush foreBrush = new SolidBrush(foreColor);
                g.DrawString(Text, Font, foreBrush, textRectF.X, textRectF.Y, StringFormat.GenericTypographic);
                foreBrush.Dispose();
            }

            // The border is drawn after the content so it covers the edges. It receives the
            // parent's BackColor, or the computed back color when there is no parent.
            ControlHelper.DrawControlBorder(this, g, RoundEnabled, ControlHelper.ConvertToAutoColor(this, BorderColor), Parent != null ? Parent.BackColor : backColor, backColor);

            if (Focused && ShowFocusCues)
            {
                Pen p = new Pen(ActivateColor) { DashStyle = DashStyle.Dot, Alignment = PenAlignment.Center };
                // Insets 3 pixels on each side and shrinks width and height by 7, because
                // DrawRectangle includes the right and bottom edges. A 90x24 control gets a
                // rectangle from (3,3) to (86,20), 3 pixels clear of every edge.
                Rectangle focusrectangle = new Rectangle(ClientRectangle.X + 3, ClientRectangle.Y + 3, ClientRectangle.Width - 7, ClientRectangle.Height - 7);
                g.DrawRectangle(p, focusrectangle);
                p.Dispose();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Clearing the pressed flags on focus loss means a later release is not counted as a
            // click.
            mousedowntype = MouseButtons.None;
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Pressed and hover state are reset only when the control becomes disabled, so stale
            // hover colors don't linger while it is disabled.
            if (!Enabled)
            {
                mousedowntype = MouseButtons.None;
                mouseenterobject = null;
                Invalidate();
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Same reset when the control is hidden.
            if (!Visible)
            {
                mousedowntype = MouseButtons.None;
                mouseenterobject = null;
                Invalidate();
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Same reset when the control is removed from its parent.
            if (Parent == null)
            {
                mousedowntype = MouseButtons.None;
                mouseenterobject = null;
                Invalidate();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            mouseenterobject = this;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseenterobject = null;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused)
            {
                // Any mouse button focuses the control first, so focus cues and Space handling
                // apply after a press.
                Focus();
            }
            // Buttons accumulate as flags, so holding left and right together records both.
            mousedowntype |= e.Button;
            // Only the left button starts a ripple. A ripple that is already running restarts from
            // zero at the new press point.
            if (e.Button == MouseButtons.Left)
            {
                animationing = true;
                animationUsedTime = 0D;
                animationpoint = e.Location;
                MainThreadAnimationControl.AnimationStart(this);
                Invalidate();
            }
            // The base handler runs after the state update, so MouseDown subscribers see the
            // ripple already started.
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A click needs a left press recorded on this control and a release inside the
                // client rectangle, so dragging out before releasing cancels it. OnClick runs
                // before OnMouseClick.
                if (mousedowntype.HasFlag(MouseButtons.Left) && ClientRectangle.Contains(e.Location)
                    )
                {
                    OnClick(e); OnMouseClick(e);
                }
            }
            // The flag is cleared after the check, whether or not a click fired.
            mousedowntype &= ~e.Button;
            base.OnMouseUp(e);
        }

        protected override void OnClick(EventArgs e)
        {
            // When FindForm returns null, only Click is raised and no DialogResult is assigned.
            Form f = FindForm();
            if (f != null)
            {
                // For a form shown with ShowDialog, a DialogResult other than None closes the
                // form.
                f.DialogResult = dialogResult;
            }
            base.OnClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyData includes modifiers, so only a plain Space matches. Shift+Space neither
            // starts a ripple nor clicks.
            switch (e.KeyData)
            {
                case Keys.Space:
                    {
                        animationing = true;
                        animationUsedTime = 0D;
                        // A keyboard ripple starts from the client center, so a 90x24 control uses
                        // (45, 12).
                        animationpoint = new Point(ClientRectangle.X + ClientRectangle.Width / 2, ClientRectangle.Y + ClientRectangle.Height / 2);
                        MainThreadAnimationControl.AnimationStart(this);
                        Invalidate();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Space:
                    {
                        // A Space release raises only Click and the form's DialogResult, not
                        // MouseClick.
                        OnClick(EventArgs.Empty);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            base.OnKeyUp(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The Region is rebuilt to match the new client rectangle, and the ResizeRedraw style
            // handles the repaint.
            SetControlShape();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops this control's animation before the image list is unhooked and the base
                // dispose runs.
                MainThreadAnimationControl.AnimationStop(this);

                // we need to unhook our events here.
                if (imageList != null)
                {
                    // The fresh delegates compare equal to the ones the ImageList setter attached,
                    // so this removes them.
                    imageList.RecreateHandle -= new EventHandler(RecreateImageListHandler);
                    imageList.Disposed -= new EventHandler(DetachImageListHandler);
                    imageList = null;
                }
            }
            base.Dispose(disposing);
        }

        protected override void Animationing(int interval)
        {
            bool needstop = false;
            // With an interval of 16, fifteen calls reach 240; the sixteenth gives 256, which is
            // over 250, so the animation stops.
            animationUsedTime += interval;
            if (animationUsedTime > animationAllTime)
            {
                // The clamp to animationAllTime is overwritten by the reset to zero just below.
                animationUsedTime = animationAllTime;
                MainThreadAnimationControl.AnimationStop(this);
                needstop = true;
            }

            if (needstop)
            {
                // Because the state is reset before the Invalidate below, the final frame paints
                // without a ripple.
                animationing = false;
                animationUsedTime = 0D;
                animationpoint = Point.Empty;
            }

            // Repaints on every call, including the stopping one, so the ripple visibly grows and
            // then disappears.
            Invalidate();
        }

        #endregion

        #region 用户方法

        private void SetControlShape()
        {
            // Built from the current ClientRectangle, so it must be called again after any size
            // change.
            GraphicsPath gp = new GraphicsPath();
            if (RoundEnabled)
            {
                // The path allocated above is disposed and replaced here.
                gp.Dispose();
                // The rounded outline comes from the helper. The square branch below uses the
                // whole client rectangle.
                gp = ControlHelper.AdjustRectangleShapePath(ClientRectangle);
            }
            else
            {
                gp.AddRectangle(ClientRectangle);
            }
            // The window Region is replaced on every call, and the path is disposed once the
            // Region has been built from it.
            Region = new Region(gp);
            gp.Dispose();
        }

        #endregion
    }
}

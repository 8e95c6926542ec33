/*
 * A self-painted Windows Forms toggle button whose Checked state flips when the left mouse button
 * is released inside its bounds and AutoCheck is on. OnPaint builds every frame: a fill chosen by
 * Checked and hover state, an expanding circular ripple while an animation runs, an optional
 * per-state icon, the text, the border and a dotted focus rectangle. Mouse and keyboard handlers
 * record pressed buttons, hover and the ripple center in shared fields, which OnPaint and
 * Animationing read. Icons come either from a direct Image or from an ImageList through two
 * ImageIndexer objects, one per state. The control's Region is rebuilt from the client rectangle,
 * rounded or square, whenever size or RoundEnabled changes.
 */
namespace QUASAREL
{
    using QUASAREL.ComplexityPropertys;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// Designer metadata: CheckedChanged is the default event and Text the default property, and
    /// the toolbox bitmap is loaded from the named embedded resource.
    /// </summary>
    [Description("开关按钮控件"), ToolboxItem(true), ToolboxBitmap(typeof(ToggleButton), "Controls.ToggleButton.ToggleButton.bmp"), TypeConverter(typeof(PropertyOrderConverter)), DefaultProperty("Text"), DefaultEvent("CheckedChanged")]
    public class ToggleButton : MainThreadAnimationControl
    {
        /// <summary>
        /// Like the other hidden events below, this one only forwards to the base event. The paint
        /// code never uses this control's own BackColor, so the attributes keep the event out of
        /// the Properties window and IntelliSense.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler BackColorChanged
        {
            add
            {
                base.BackColorChanged += value;
            }
            remove
            {
                base.BackColorChanged -= value;
            }
        }

        /// <summary>
        /// OnPaint never draws BackgroundImage, so its change events are hidden as well.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler BackgroundImageChanged
        {
            add
            {
                base.BackgroundImageChanged += value;
            }
            remove
            {
                base.BackgroundImageChanged -= value;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler BackgroundImageLayoutChanged
        {
            add
            {
                base.BackgroundImageLayoutChanged += value;
            }
            remove
            {
                base.BackgroundImageLayoutChanged -= value;
            }
        }

        /// <summary>
        /// Handlers are kept in the control's Events list under the static key EventCheckedChanged
        /// rather than in a delegate field. OnCheckedChanged reads them back with the same key.
        /// </summary>
        [Description("开关状态更改事件")]
        public event EventHandler CheckedChanged
        {
            add
            {
                base.Events.AddHandler(EventCheckedChanged, value);
            }
            remove
            {
                base.Events.RemoveHandler(EventCheckedChanged, value);
            }
        }

        /// <summary>
        /// Hidden because the constructor turns StandardDoubleClick off.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler DoubleClick
        {
            add
            {
                base.DoubleClick += value;
            }
            remove
            {
                base.DoubleClick -= value;
            }
        }

        /// <summary>
        /// Text color comes from the Text*Color properties in OnPaint, not from ForeColor.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler ForeColorChanged
        {
            add
            {
                base.ForeColorChanged += value;
            }
            remove
            {
                base.ForeColorChanged -= value;
            }
        }

        /// <summary>
        /// DefaultImeMode is Disable; the property and its event are hidden.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler ImeModeChanged
        {
            add
            {
                base.ImeModeChanged += value;
            }
            remove
            {
                base.ImeModeChanged -= value;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event MouseEventHandler MouseDoubleClick
        {
            add
            {
                base.MouseDoubleClick += value;
            }
            remove
            {
                base.MouseDoubleClick -= value;
            }
        }

        /// <summary>
        /// OnPaint lays out the icon and text without reading RightToLeft, so the setting and its
        /// event are hidden.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler RightToLeftChanged
        {
            add
            {
                base.RightToLeftChanged += value;
            }
            remove
            {
                base.RightToLeftChanged -= value;
            }
        }

        /// <summary>
        /// Changing it rebuilds the Region through SetControlShape, which also changes the area
        /// that receives mouse input. It then repaints so the border is drawn with or without
        /// rounding.
        /// </summary>
        [DefaultValue(true), Category("杂项"), PropertyOrder(-198.0), Description("是否启用圆角")]
        public bool RoundEnabled
        {
            get
            {
                return this.roundEnabled;
            }
            set
            {
                if (this.roundEnabled != value)
                {
                    this.roundEnabled = value;
                    this.SetControlShape();
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Pen color of the dotted focus rectangle, which is drawn at the end of OnPaint while the
        /// control has focus and focus cues are shown.
        /// </summary>
        [DefaultValue(typeof(Color), "White"), Category("杂项"), Description("控件激活的虚线框颜色"), PropertyOrder(-200.0)]
        public Color ActivateColor
        {
            get
            {
                return this.activateColor;
            }
            set
            {
                if (this.activateColor != value)
                {
                    this.activateColor = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Read only in OnMouseUp. When it is false, a completed left click still raises Click and
        /// MouseClick but leaves Checked unchanged, so the owner must set Checked itself.
        /// </summary>
        [PropertyOrder(-197.0), Description("单击时是否自动更改控件状态"), Category("杂项"), DefaultValue(true)]
        public bool AutoCheck
        {
            get
            {
                return this.autoCheck;
            }
            set
            {
                if (this.autoCheck != value)
                {
                    this.autoCheck = value;
                }
            }
        }

        /// <summary>
        /// Assigning the current value does nothing and raises nothing. Otherwise the field
        /// changes, a repaint is queued, and CheckedChanged fires. In design mode the value and
        /// repaint still change, but no event is raised.
        /// </summary>
        [Description("开关状态"), Category("杂项"), PropertyOrder(-196.0), DefaultValue(false)]
        public bool Checked
        {
            get
            {
                return this._Checked;
            }
            set
            {
                if (this._Checked != value)
                {
                    this._Checked = value;
                    base.Invalidate();
                    if (!base.DesignMode)
                    {
                        this.OnCheckedChanged(new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// OnPaint does not use this color directly. It passes it through
        /// ControlHelper.ConvertToAutoColor and draws the result, as it also does for the fill
        /// colors.
        /// </summary>
        [Description("边框颜色(未选中)"), PropertyOrder(-195.0), Category("杂项"), DefaultValue(typeof(Color), "110, 153, 153")]
        public Color BorderUnCheckedColor
        {
            get
            {
                return this.borderUnCheckedColor;
            }
            set
            {
                if (this.borderUnCheckedColor != value)
                {
                    this.borderUnCheckedColor = value;
                    base.Invalidate();
                }
            }
        }

        [Description("边框颜色(已选中)"), PropertyOrder(-194.0), Category("杂项"), DefaultValue(typeof(Color), "110, 153, 153")]
        public Color BorderCheckedColor
        {
            get
            {
                return this.borderCheckedColor;
            }
            set
            {
                if (this.borderCheckedColor != value)
                {
                    this.borderCheckedColor = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// One of four fill colors. OnPaint picks among them by Checked and by whether
        /// mouseenterobject is this control.
        /// </summary>
        [Description("背景颜色(未选中、正常)"), PropertyOrder(-193.0), Category("杂项"), DefaultValue(typeof(Color), "153, 204, 204")]
        public Color BackUnCheckedNormalColor
        {
            get
            {
                return this.backUnCheckedNormalColor;
            }
            set
            {
                if (this.backUnCheckedNormalColor != value)
                {
                    this.backUnCheckedNormalColor = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// OnPaint passes this color, together with the chosen fill, to
        /// ControlHelper.ConvertToForeColorByBackColor, and uses the result as the text brush
        /// color.
        /// </summary>
        [PropertyOrder(-192.0), Description("文本颜色(未选中、正常)"), Category("杂项"), DefaultValue(typeof(Color), "White")]
        public Color TextUnCheckedNormalColor
        {
            get
            {
                return this.textUnCheckedNormalColor;
            }
            set
            {
                if (this.textUnCheckedNormalColor != value)
                {
                    this.textUnCheckedNormalColor = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Used instead of BackUnCheckedNormalColor while the pointer is over the control. With the
        /// defaults the two are equal, so hovering shows no change.
        /// </summary>
        [Description("背景颜色(未选中、鼠标进入)"), PropertyOrder(-191.0), Category("杂项"), DefaultValue(typeof(Color), "153, 204, 204")]
        public Color BackUnCheckedEnterColor
        {
            get
            {
                return this.backUnCheckedEnterColor;
            }
            set
            {
                if (this.backUnCheckedEnterColor != value)
                {
                    this.backUnCheckedEnterColor = value;
                    base.Invalidate();
                }
            }
        }

        [PropertyOrder(-190.0), Category("杂项"), Description("文本颜色(未选中、鼠标进入)"), DefaultValue(typeof(Color), "White")]
        public Color TextUncheckedEnterColor
        {
            get
            {
                return this.textUncheckedEnterColor;
            }
            set
            {
                if (this.textUncheckedEnterColor != value)
                {
                    this.textUncheckedEnterColor = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// The default differs from the unchecked fill. Both borders and all four text colors share
        /// their defaults, so with default settings the fill is what shows the state.
        /// </summary>
        [Category("杂项"), DefaultValue(typeof(Color), "120, 169, 169"), Description("背景颜色(已选中、正常)"), PropertyOrder(-188.0)]
        public Color BackCheckedNormalColor
        {
            get
            {
                return this.backCheckedNormalColor;
            }
            set
            {
                if (this.backCheckedNormalColor != value)
                {
                    this.backCheckedNormalColor = value;
                    base.Invalidate();
                }
            }
        }

        [Category("杂项"), Description("文本颜色(已选中、正常)"), DefaultValue(typeof(Color), "White"), PropertyOrder(-187.0)]
        public Color TextCheckedNormalColor
        {
            get
            {
                return this.textCheckedNormalColor;
            }
            set
            {
                if (this.textCheckedNormalColor != value)
                {
                    this.textCheckedNormalColor = value;
                    base.Invalidate();
                }
            }
        }

        [PropertyOrder(-185.0), DefaultValue(typeof(Color), "120, 169, 169"), Category("杂项"), Description("背景颜色(已选中、鼠标进入)")]
        public Color BackCheckedEnterColor
        {
            get
            {
                return this.backCheckedEnterColor;
            }
            set
            {
                if (this.backCheckedEnterColor != value)
                {
                    this.backCheckedEnterColor = value;
                    base.Invalidate();
                }
            }
        }

        [PropertyOrder(-184.0), DefaultValue(typeof(Color), "White"), Description("文本颜色(已选中、鼠标进入)"), Category("杂项")]
        public Color TextCheckedEnterColor
        {
            get
            {
                return this.textCheckedEnterColor;
            }
            set
            {
                if (this.textCheckedEnterColor != value)
                {
                    this.textCheckedEnterColor = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Horizontal and vertical placement are decided separately in OnPaint. A value outside the
        /// nine named alignments leaves the text at X or Y zero.
        /// </summary>
        [Category("杂项"), Description("文本对齐方式"), PropertyOrder(-183.0), DefaultValue(ContentAlignment.MiddleCenter)]
        public ContentAlignment TextAlign
        {
            get
            {
                return this.textAlign;
            }
            set
            {
                if (this.textAlign != value)
                {
                    this.textAlign = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Even when this is true, nothing is drawn while the image for the current state is null.
        /// Text is positioned without regard to the icon.
        /// </summary>
        [PropertyOrder(-182.0), DefaultValue(false), Category("杂项_图标"), Description("是否显示图标")]
        public bool IcoVisible
        {
            get
            {
                return this.icoVisible;
            }
            set
            {
                if (this.icoVisible != value)
                {
                    this.icoVisible = value;
                    base.Invalidate();
                }
            }
        }

        [DefaultValue(ContentAlignment.MiddleLeft), Category("杂项_图标"), Description("图标对齐方式"), PropertyOrder(-180.0)]
        public ContentAlignment IcoAlign
        {
            get
            {
                return this.icoAlign;
            }
            set
            {
                if (this.icoAlign != value)
                {
                    this.icoAlign = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Negative parts are clamped to 0 before the comparison, so (-4, 20) is stored as (0, 20).
        /// OnPaint multiplies each part by ScaleDpi and rounds up; for example, 16 at 1.25 becomes
        /// 20.
        /// </summary>
        [PropertyOrder(-176.0), DefaultValue(typeof(Size), "16,16"), Category("杂项_图标"), Description("图标Size百分比")]
        public Size IcoSize
        {
            get
            {
                return this.icoSize;
            }
            set
            {
                if (value.Width < 0)
                {
                    value.Width = 0;
                }
                if (value.Height < 0)
                {
                    value.Height = 0;
                }
                if (this.icoSize != value)
                {
                    this.icoSize = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Swapping lists first unsubscribes from the old list, then hands the new list (or null)
        /// to both indexers, then subscribes to RecreateHandle and Disposed. The fresh delegate
        /// instances can remove the earlier ones because delegates compare equal when they wrap the
        /// same method on the same target.
        /// </summary>
        [Description("获取在控件上显示的图像的ImageList "), Category("杂项_图标"), PropertyOrder(-174.0), DefaultValue((string) null), RefreshProperties(RefreshProperties.Repaint)]
        public ImageList ImageList
        {
            get
            {
                return this.imageList;
            }
            set
            {
                if (this.imageList != value)
                {
                    EventHandler recreateHandler = new EventHandler(this.RecreateImageListHandler);
                    EventHandler disposedHandler = new EventHandler(this.DetachImageListHandler);
                    if (this.imageList != null)
                    {
                        this.imageList.RecreateHandle -= recreateHandler;
                        this.imageList.Disposed -= disposedHandler;
                    }
                    this.imageList = value;
                    this.icoUnCheckedIndexer.SyncIndexer(value);
                    this.icoCheckedIndexer.SyncIndexer(value);
                    if (value != null)
                    {
                        this.imageList.RecreateHandle += recreateHandler;
                        this.imageList.Disposed += disposedHandler;
                    }
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Storage and lookup go through icoUnCheckedIndexer, and Image, Index and Key are three
        /// views of that one indexer. The setter stores the value and repaints only when
        /// EqualImage(value) returns true.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), Description("图标 (未选中)"), DefaultValue((string) null), PropertyOrder(-172.0), Category("杂项_图标")]
        public Image IcoUnChecked
        {
            get
            {
                return this.icoUnCheckedIndexer.Image;
            }
            set
            {
                if (this.icoUnCheckedIndexer.EqualImage(value))
                {
                    this.icoUnCheckedIndexer.Image = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// ImageIndexConverter lets the designer offer indexes from the ImageList property. The
        /// setter uses the same gate, here on EqualIndex.
        /// </summary>
        [Description("图标Index (未选中) "), DefaultValue(-1), PropertyOrder(-170.0), RefreshProperties(RefreshProperties.Repaint), Category("杂项_图标"), TypeConverter(typeof(ImageIndexConverter)), Localizable(true)]
        public int IcoUnCheckedIndex
        {
            get
            {
                return this.icoUnCheckedIndexer.Index;
            }
            set
            {
                if (this.icoUnCheckedIndexer.EqualIndex(value))
                {
                    this.icoUnCheckedIndexer.Index = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// ImageKeyConverter offers the keys of the ImageList. The setter stores and repaints only
        /// when EqualKey(value) returns true.
        /// </summary>
        [PropertyOrder(-168.0), TypeConverter(typeof(ImageKeyConverter)), Localizable(true), RefreshProperties(RefreshProperties.Repaint), Category("杂项_图标"), Description("图标Key (未选中) "), DefaultValue("")]
        public string IcoUnCheckedKey
        {
            get
            {
                return this.icoUnCheckedIndexer.Key;
            }
            set
            {
                if (this.icoUnCheckedIndexer.EqualKey(value))
                {
                    this.icoUnCheckedIndexer.Key = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Same pattern as the unchecked icon properties, on icoCheckedIndexer; OnPaint draws this
        /// image whenever Checked is true.
        /// </summary>
        [Category("杂项_图标"), DefaultValue((string) null), PropertyOrder(-166.0), Description("图标 (已选中)"), RefreshProperties(RefreshProperties.Repaint)]
        public Image IcoChecked
        {
            get
            {
                return this.icoCheckedIndexer.Image;
            }
            set
            {
                if (this.icoCheckedIndexer.EqualImage(value))
                {
                    this.icoCheckedIndexer.Image = value;
                    base.Invalidate();
                }
            }
        }

        [TypeConverter(typeof(ImageIndexConverter)), Description("图标Index (已选中) "), DefaultValue(-1), PropertyOrder(-164.0), Localizable(true), RefreshProperties(RefreshProperties.Repaint), Category("杂项_图标")]
        public int IcoCheckedIndex
        {
            get
            {
                return this.icoCheckedIndexer.Index;
            }
            set
            {
                if (this.icoCheckedIndexer.EqualIndex(value))
                {
                    this.icoCheckedIndexer.Index = value;
                    base.Invalidate();
                }
            }
        }

        [RefreshProperties(RefreshProperties.Repaint), Localizable(true), PropertyOrder(-162.0), TypeConverter(typeof(ImageKeyConverter)), DefaultValue(""), Category("杂项_图标"), Description("图标Key (已选中) ")]
        public string IcoCheckedKey
        {
            get
            {
                return this.icoCheckedIndexer.Key;
            }
            set
            {
                if (this.icoCheckedIndexer.EqualKey(value))
                {
                    this.icoCheckedIndexer.Key = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Stored unscaled. OnPaint multiplies each side by ScaleDpi and rounds up before using it
        /// for icon and text placement.
        /// </summary>
        protected override Padding DefaultPadding
        {
            get
            {
                return new Padding(3, 3, 3, 3);
            }
        }

        /// <summary>
        /// New instances start at 90 by 24 pixels.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(90, 24);
            }
        }

        protected override ImeMode DefaultImeMode
        {
            get
            {
                return ImeMode.Disable;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public new ImeMode ImeMode
        {
            get
            {
                return base.ImeMode;
            }
            set
            {
                base.ImeMode = value;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override RightToLeft RightToLeft
        {
            get
            {
                return base.RightToLeft;
            }
            set
            {
                base.RightToLeft = value;
            }
        }

        /// <summary>
        /// The text is drawn by OnPaint, so every assignment forces a repaint, even when the value
        /// is unchanged.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                base.Invalidate();
            }
        }

        /// <summary>
        /// Hidden and not serialized. The constructor sets it to Transparent, and OnPaint reads
        /// only the parent's BackColor, for the border call.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(typeof(Color), "Transparent")]
        public new Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public new Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        public ToggleButton()
        {
            // Each field value matches the DefaultValue attribute on its property, so a fresh
            // control shows no modified values in the designer.
            this.activateColor = Color.White;
            this.roundEnabled = true;
            this.autoCheck = true;
            this._Checked = false;
            this.borderUnCheckedColor = Color.FromArgb(110, 153, 153);
            this.borderCheckedColor = Color.FromArgb(110, 153, 153);
            this.backUnCheckedNormalColor = Color.FromArgb(153, 204, 204);
            this.textUnCheckedNormalColor = Color.White;
            this.backUnCheckedEnterColor = Color.FromArgb(153, 204, 204);
            this.textUncheckedEnterColor = Color.White;
            this.backCheckedNormalColor = Color.FromArgb(120, 169, 169);
            this.textCheckedNormalColor = Color.White;
            this.backCheckedEnterColor = Color.FromArgb(120, 169, 169);
            this.textCheckedEnterColor = Color.White;
            this.textAlign = ContentAlignment.MiddleCenter;
            this.icoVisible = false;
            this.icoAlign = ContentAlignment.MiddleLeft;
            this.icoSize = new Size(16, 16);
            // Each state has its own indexer. The ImageList setter and DetachImageListHandler keep
            // both pointed at the same list.
            this.icoUnCheckedIndexer = new ImageIndexer();
            this.icoCheckedIndexer = new ImageIndexer();
            // Pointer and animation state start idle: no buttons down, not hovered, no ripple.
            // animationAllTime is the ripple length that Animationing compares against.
            this.mousedowntype = MouseButtons.None;
            this.mouseenterobject = null;
            this.animationing = false;
            this.animationAllTime = 250.0;
            this.animationUsedTime = 0.0;
            this.animationpoint = Point.Empty;
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer routes all drawing
            // through OnPaint into a back buffer. ResizeRedraw repaints on every resize.
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            base.SetStyle(ControlStyles.ResizeRedraw, true);
            // This style must be on before BackColor is set to Transparent below; WinForms rejects
            // a transparent BackColor otherwise.
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // With StandardClick off, WinForms raises no Click on its own. OnMouseUp and OnKeyUp
            // raise it instead, which lets them apply the inside-bounds and Space rules.
            base.SetStyle(ControlStyles.StandardClick, false);
            base.SetStyle(ControlStyles.StandardDoubleClick, false);
            this.SuspendLayout();
            this.BackColor = Color.Transparent;
            // Builds the first Region from the default client size; OnResize rebuilds it later.
            this.SetControlShape();
            this.ResumeLayout();
        }

        /// <summary>
        /// Each call adds interval to the elapsed time and repaints, which grows the ripple in
        /// OnPaint. Once elapsed time exceeds animationAllTime, the animation stops and all ripple
        /// state resets. With the total of 250 and an interval of 16, the 16th call reaches 256 and
        /// ends it, and its final repaint shows no ripple.
        /// </summary>
        protected override void Animationing(int interval)
        {
            this.animationUsedTime += interval;
            if (this.animationUsedTime > this.animationAllTime)
            {
                this.animationUsedTime = this.animationAllTime;
                AnimationStop(this);
                this.animationing = false;
                this.animationUsedTime = 0.0;
                this.animationpoint = Point.Empty;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Stops this control's animation and unsubscribes from the ImageList, whose event lists
        /// would otherwise still reference this control. This runs only when disposing is true,
        /// because it touches managed objects.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                AnimationStop(this);
                if (this.imageList != null)
                {
                    this.imageList.RecreateHandle -= new EventHandler(this.RecreateImageListHandler);
                    this.imageList.Disposed -= new EventHandler(this.DetachImageListHandler);
                    this.imageList = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs when the attached ImageList is disposed. It drops the reference, in both indexers
        /// too, so painting no longer uses the disposed list.
        /// </summary>
        private void DetachImageListHandler(object sender, EventArgs e)
        {
            this.imageList = null;
            this.icoUnCheckedIndexer.SyncIndexer(null);
            this.icoCheckedIndexer.SyncIndexer(null);
        }

        /// <summary>
        /// Looks up the handler chain stored under EventCheckedChanged; nothing happens when no
        /// handler is attached. Overrides must call this method for the event to keep firing.
        /// </summary>
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            EventHandler handler = this.Events[EventCheckedChanged] as EventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Clearing pressed and hover state when the control is disabled stops a later mouse-up
        /// from counting as a click and drops the hover colors. Re-enabling restores nothing; hover
        /// returns on the next MouseEnter.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (!base.Enabled)
            {
                this.mousedowntype = MouseButtons.None;
                this.mouseenterobject = null;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Repaints so the focus rectangle appears.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }

        /// <summary>
        /// Space starts a ripple from the center of the client area, since key input has no pointer
        /// location; the click itself waits for key-up. KeyData includes modifiers, so only plain
        /// Space matches, not Shift+Space.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Space)
            {
                this.animationing = true;
                this.animationUsedTime = 0.0;
                this.animationpoint = new Point(base.ClientRectangle.X + (base.ClientRectangle.Width / 2), base.ClientRectangle.Y + (base.ClientRectangle.Height / 2));
                AnimationStart(this);
                this.Invalidate();
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Releasing plain Space raises Click through OnClick.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Space)
            {
                this.OnClick(EventArgs.Empty);
            }
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Pressed buttons are forgotten, so a mouse-up after focus has moved away does not click.
        /// The repaint removes the focus rectangle.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.mousedowntype = MouseButtons.None;
            this.Invalidate();
        }

        /// <summary>
        /// Takes focus on any button, so the focus rectangle and Space key work afterwards. Buttons
        /// are ORed into mousedowntype: pressing Left and then Right yields Left|Right. Only Left
        /// starts a ripple, centered at the press point.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!base.Focused)
            {
                base.Focus();
            }
            this.mousedowntype |= e.Button;
            if (e.Button == MouseButtons.Left)
            {
                this.animationing = true;
                this.animationUsedTime = 0.0;
                this.animationpoint = e.Location;
                AnimationStart(this);
                this.Invalidate();
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// OnPaint compares mouseenterobject with this to choose the Enter colors.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.mouseenterobject = this;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clearing the field makes OnPaint go back to the Normal colors.
            this.mouseenterobject = null;
            this.Invalidate();
        }

        /// <summary>
        /// A click needs three things: Left released, Left recorded by OnMouseDown, and the release
        /// point inside the client rectangle, so dragging out before release cancels it. Click and
        /// MouseClick are raised before Checked toggles, so their handlers still see the old state;
        /// CheckedChanged follows from the setter.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (this.mousedowntype.HasFlag(MouseButtons.Left) && base.ClientRectangle.Contains(e.Location)))
            {
                this.OnClick(e);
                this.OnMouseClick(e);
                if (this.AutoCheck)
                {
                    this.Checked = !this.Checked;
                }
            }
            // Only the released button is cleared. Left|Right minus Right leaves Left, so a later
            // Left release still clicks.
            this.mousedowntype &= ~e.Button;
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            // Picks the icon for the current state. Padding is scaled by ScaleDpi and rounded up;
            // for example, 3 at 1.5 becomes 5.
            Image image = this.Checked ? this.IcoChecked : this.IcoUnChecked;
            Padding padding = new Padding((int) Math.Ceiling(base.Padding.Left * base.ScaleDpi), (int) Math.Ceiling(base.Padding.Top * base.ScaleDpi), (int) Math.Ceiling(base.Padding.Right * base.ScaleDpi), (int) Math.Ceiling(base.Padding.Bottom * base.ScaleDpi));
            // The size stays zero when no icon will be drawn.
            Size size = (this.IcoVisible && (image != null)) ? new Size((int) Math.Ceiling(this.IcoSize.Width * base.ScaleDpi), (int) Math.Ceiling(this.IcoSize.Height * base.ScaleDpi)) : new Size(0, 0);
            Color backColor = Color.Empty;
            Color foreColor = Color.Empty;
            Color borderColor = Color.Empty;
            // Hover colors apply while mouseenterobject is this control. The text color is derived
            // from the chosen fill through ConvertToForeColorByBackColor.
            if (this.Checked)
            {
                backColor = ControlHelper.ConvertToAutoColor(this, (this.mouseenterobject == this) ? this.BackCheckedEnterColor : this.BackCheckedNormalColor);
                foreColor = ControlHelper.ConvertToForeColorByBackColor(this, backColor, (this.mouseenterobject == this) ? this.TextCheckedEnterColor : this.TextCheckedNormalColor);
                borderColor = ControlHelper.ConvertToAutoColor(this, this.BorderCheckedColor);
            }
            else
            {
                backColor = ControlHelper.ConvertToAutoColor(this, (this.mouseenterobject == this) ? this.BackUnCheckedEnterColor : this.BackUnCheckedNormalColor);
                foreColor = ControlHelper.ConvertToForeColorByBackColor(this, backColor, (this.mouseenterobject == this) ? this.TextUncheckedEnterColor : this.TextUnCheckedNormalColor);
                borderColor = ControlHelper.ConvertToAutoColor(this, this.BorderUnCheckedColor);
            }
            // The whole client area is filled first. Ripple, icon, text, border and focus
            // rectangle are then drawn on top, in that order.
            SolidBrush brush = new SolidBrush(backColor);
            graphics.FillRectangle(brush, base.ClientRectangle);
            if (this.animationing)
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                // The radius grows linearly with elapsed time, up to 10/8 of the value
                // AdjustRectangleMaxRadiusForPoint returns. If that value is 50, elapsed 125 of
                // 250 gives ceil(50 × 0.5 × 1.25) = ceil(31.25) = 32.
                int radius = (int) Math.Ceiling(ControlHelper.AdjustRectangleMaxRadiusForPoint(base.ClientRectangle, this.animationpoint) * this.animationUsedTime / this.animationAllTime * 10.0 / 8.0);
                // Reuses the fill brush with a color from ConvertToAnimationColor. Anti-aliasing
                // is switched on only for the circle.
                brush.Color = ControlHelper.ConvertToAnimationColor(backColor);
                graphics.FillEllipse(brush, new RectangleF(this.animationpoint.X - radius, this.animationpoint.Y - radius, radius * 2, radius * 2));
                graphics.SmoothingMode = SmoothingMode.Default;
            }
            brush.Dispose();
            if (this.IcoVisible && (image != null))
            {
                Rectangle iconRect = new Rectangle(0, 0, size.Width, size.Height);
                // Left and right alignments honor the padding on that side; centered ones ignore
                // padding. For a 90×24 control with a 16×16 icon, padding 3 and scale 1,
                // MiddleLeft gives (3, 4) and MiddleRight gives (71, 4).
                if ((this.IcoAlign == ContentAlignment.TopLeft) || (this.IcoAlign == ContentAlignment.MiddleLeft) || (this.IcoAlign == ContentAlignment.BottomLeft))
                {
                    iconRect.X = base.ClientRectangle.X + padding.Left;
                }
                else if ((this.IcoAlign == ContentAlignment.TopCenter) || (this.IcoAlign == ContentAlignment.MiddleCenter) || (this.IcoAlign == ContentAlignment.BottomCenter))
                {
                    iconRect.X = base.ClientRectangle.X + ((base.ClientRectangle.Width - size.Width) / 2);
                }
                else if ((this.IcoAlign == ContentAlignment.TopRight) || (this.IcoAlign == ContentAlignment.MiddleRight) || (this.IcoAlign == ContentAlignment.BottomRight))
                {
                    iconRect.X = (base.ClientRectangle.Right - padding.Right) - size.Width;
                }
                if ((this.IcoAlign == ContentAlignment.TopLeft) || (this.IcoAlign == ContentAlignment.TopCenter) || (this.IcoAlign == ContentAlignment.TopRight))
                {
                    iconRect.Y = base.ClientRectangle.Y + padding.Top;
                }
                else if ((this.IcoAlign == ContentAlignment.MiddleLeft) || (this.IcoAlign == ContentAlignment.MiddleCenter) || (this.IcoAlign == ContentAlignment.MiddleRight))
                {
                    iconRect.Y = base.ClientRectangle.Y + ((base.ClientRectangle.Height - size.Height) / 2);
                }
                else if ((this.IcoAlign == ContentAlignment.BottomLeft) || (this.IcoAlign == ContentAlignment.BottomCenter) || (this.IcoAlign == ContentAlignment.BottomRight))
                {
                    iconRect.Y = (base.ClientRectangle.Bottom - padding.Bottom) - size.Height;
                }
                // A disabled control draws a grayed copy, which is created for each paint and
                // disposed right after drawing.
                if (base.Enabled)
                {
                    graphics.DrawImage(image, iconRect);
                }
                else
                {
                    Image grayImage = ControlHelper.CreateDisabledImage(image);
                    graphics.DrawImage(grayImage, iconRect);
                    grayImage.Dispose();
                }
            }
            graphics.SmoothingMode = SmoothingMode.Default;
            if (!string.IsNullOrWhiteSpace(this.Text))
            {
                // Measured with GenericTypographic and unlimited width, so the size fits one
                // unwrapped line. The height is then cut to 80 percent, for example 20 to 16,
                // which affects only vertical placement.
                SizeF textSizeF = graphics.MeasureString(this.Text, this.Font, int.MaxValue, StringFormat.GenericTypographic);
                textSizeF = new SizeF(textSizeF.Width, textSizeF.Height - ((textSizeF.Height * 2f) / 10f));
                RectangleF textRectF = new RectangleF(0f, 0f, textSizeF.Width, textSizeF.Height);
                // Uses the same alignment rules as the icon, with the scaled padding.
                if ((this.TextAlign == ContentAlignment.TopLeft) || (this.TextAlign == ContentAlignment.MiddleLeft) || (this.TextAlign == ContentAlignment.BottomLeft))
                {
                    textRectF.X = base.ClientRectangle.X + padding.Left;
                }
                else if ((this.TextAlign == ContentAlignment.TopCenter) || (this.TextAlign == ContentAlignment.MiddleCenter) || (this.TextAlign == ContentAlignment.BottomCenter))
                {
                    textRectF.X = base.ClientRectangle.X + ((base.ClientRectangle.Width - textSizeF.Width) / 2f);
                }
                else if ((this.TextAlign == ContentAlignment.TopRight) || (this.TextAlign == ContentAlignment.MiddleRight) || (this.TextAlign == ContentAlignment.BottomRight))
                {
                    textRectF.X = (base.ClientRectangle.Right - padding.Right) - textSizeF.Width;
                }
                if ((this.TextAlign == ContentAlignment.TopLeft) || (this.TextAlign == ContentAlignment.TopCenter) || (this.TextAlign == ContentAlignment.TopRight))
                {
                    textRectF.Y = base.ClientRectangle.Y + padding.Top;
                }
                else if ((this.TextAlign == ContentAlignment.MiddleLeft) || (this.TextAlign == ContentAlignment.MiddleCenter) || (this.TextAlign == ContentAlignment.MiddleRight))
                {
                    textRectF.Y = base.ClientRectangle.Y + ((base.ClientRectangle.Height - textSizeF.Height) / 2f);
                }
                else if ((this.TextAlign == ContentAlignment.BottomLeft) || (this.TextAlign == ContentAlignment.BottomCenter) || (this.TextAlign == ContentAlignment.BottomRight))
                {
                    textRectF.Y = (base.ClientRectangle.Bottom - padding.Bottom) - textSizeF.Height;
                }
                SolidBrush foreBrush = new SolidBrush(foreColor);
                // Drawn at a point rather than into a rectangle, so long text is not wrapped here;
                // only the control's Region clips it.
                graphics.DrawString(this.Text, this.Font, foreBrush, textRectF.X, textRectF.Y, StringFormat.GenericTypographic);
                foreBrush.Dispose();
            }
            // The border goes on last, over the fills. The parent's BackColor is passed when there
            // is a parent, otherwise the fill color.
            ControlHelper.DrawControlBorder(this, graphics, this.RoundEnabled, borderColor, (this.Parent != null) ? this.Parent.BackColor : backColor, backColor);
            if (this.Focused && base.ShowFocusCues)
            {
                Pen pen = new Pen(this.ActivateColor) {
                    DashStyle = DashStyle.Dot,
                    Alignment = PenAlignment.Center
                };
                // DrawRectangle covers Width+1 pixels, so subtracting 7 leaves a 3-pixel gap on
                // each side. A 90×24 control gives (3, 3, 83, 17).
                Rectangle focusRect = new Rectangle(base.ClientRectangle.X + 3, base.ClientRectangle.Y + 3, base.ClientRectangle.Width - 7, base.ClientRectangle.Height - 7);
                graphics.DrawRectangle(pen, focusRect);
                pen.Dispose();
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Removed from its parent: pressed and hover state are cleared for the same reasons as
            // in OnEnabledChanged.
            if (base.Parent == null)
            {
                this.mousedowntype = MouseButtons.None;
                this.mouseenterobject = null;
                this.Invalidate();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The Region must follow the new client size; ResizeRedraw already triggers the
            // repaint.
            this.SetControlShape();
        }

        protected override void OnScaleDpiChangedInitialize()
        {
            // Only repaints. OnPaint scales padding and icon size from ScaleDpi on each paint.
            this.Invalidate();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // A hidden control clears its pressed and hover state, so it shows neither and does
            // not click when shown again.
            if (!base.Visible)
            {
                this.mousedowntype = MouseButtons.None;
                this.mouseenterobject = null;
                this.Invalidate();
            }
        }

        private void RecreateImageListHandler(object sender, EventArgs e)
        {
            // Repaints after the ImageList's handle is recreated, skipping the call while this
            // control has no handle of its own.
            if (base.IsHandleCreated)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Assigns a new Region built from the client rectangle, rounded through
        /// AdjustRectangleShapePath when RoundEnabled. The Region limits both painting and mouse
        /// hit testing. In the rounded case the first path is discarded, and the helper's path is
        /// disposed after use instead.
        /// </summary>
        private void SetControlShape()
        {
            GraphicsPath path = new GraphicsPath();
            if (this.RoundEnabled)
            {
                path.Dispose();
                path = ControlHelper.AdjustRectangleShapePath(base.ClientRectangle);
            }
            else
            {
                path.AddRectangle(base.ClientRectangle);
            }
            base.Region = new Region(path);
            path.Dispose();
        }

        private ImageList imageList;
        /// <summary>
        /// Key object for the Events list. It is static, so all instances share one key, which is
        /// compared by reference.
        /// </summary>
        private static readonly object EventCheckedChanged = new object();
        private Color activateColor;
        private bool roundEnabled;
        private bool autoCheck;
        private bool _Checked;
        private Color borderUnCheckedColor;
        private Color borderCheckedColor;
        private Color backUnCheckedNormalColor;
        private Color textUnCheckedNormalColor;
        private Color backUnCheckedEnterColor;
        private Color textUncheckedEnterColor;
        private Color backCheckedNormalColor;
        private Color textCheckedNormalColor;
        private Color backCheckedEnterColor;
        private Color textCheckedEnterColor;
        private ContentAlignment textAlign;
        private bool icoVisible;
        private ContentAlignment icoAlign;
        private Size icoSize;
        private ImageIndexer icoUnCheckedIndexer;
        private ImageIndexer icoCheckedIndexer;
        /// <summary>
        /// Bitmask of buttons currently held, built in OnMouseDown and trimmed in OnMouseUp. It is
        /// cleared on focus loss, disable, hide or unparent.
        /// </summary>
        private MouseButtons mousedowntype;
        /// <summary>
        /// Holds this control while it is hovered and null otherwise; OnPaint compares it by
        /// reference.
        /// </summary>
        private object mouseenterobject;
        /// <summary>
        /// True while a ripple is shown. A Space press or a left press sets it, and Animationing
        /// clears it once the elapsed time passes animationAllTime.
        /// </summary>
        private bool animationing;
        /// <summary>
        /// Ripple length in the units of Animationing's interval; 250 by default.
        /// </summary>
        private double animationAllTime;
        private double animationUsedTime;
        /// <summary>
        /// Ripple center in client coordinates, reset to Point.Empty when the ripple ends.
        /// </summary>
        private Point animationpoint;
    }
}

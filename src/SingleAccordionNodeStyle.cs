using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace QUASAREL
{
    /// <summary>
    /// 手风琴菜单节点通用样式基类 (节点的 -1、Color.Empty、Auto 设置采用这里的值)
    /// </summary>
    [TypeConverter(typeof(PropertyOrderConverter))]
    public abstract class SingleAccordionNodeStyle
    {
        /// <summary>
        /// 所属控件
        /// </summary>
        protected readonly SingleAccordion owner;

        /// <summary>
        /// Every setter that changes a value uses owner without a null check, so owner must be set.
        /// </summary>
        protected SingleAccordionNodeStyle(SingleAccordion owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Row heights and margins move rows, so the control lays out again before it repaints.
        /// </summary>
        protected void InitializeInvalidate()
        {
            owner.InitializeRectangle();
            owner.Invalidate();
        }

        [Description("是否启用节点鼠标移入动画"), Category("杂项"), PropertyOrder(-190)]
        [DefaultValue(true)]
        public bool MouseAnimationEnabled
        {
            get { return mouseAnimationEnabled; }
            set
            {
                if (mouseAnimationEnabled == value) { return; }
                mouseAnimationEnabled = value;

                // Running node mouse animations are removed on either change of the flag, before
                // the repaint.
                owner.RemoveNodeMouseAnimation();
                owner.Invalidate();
            }
        }
        bool mouseAnimationEnabled = true;


        [Description("鼠标移入动画时间（毫秒）"), Category("杂项"), PropertyOrder(-189)]
        [DefaultValue(150)]
        public int MouseAnimationAllTimer
        {
            get { return mouseAnimationAllTimer; }
            set
            {
                // Values below 1 are ignored, so setting 0 keeps the old time, for example 150. No
                // repaint is triggered.
                if (mouseAnimationAllTimer == value || value < 1) { return; }
                mouseAnimationAllTimer = value;
            }
        }
        int mouseAnimationAllTimer = 150;


        [Description("鼠标移入左右滑动距离"), Category("杂项"), PropertyOrder(-188)]
        [DefaultValue(10)]
        public int LRAnimationDistance
        {
            get { return lRAnimationDistance; }
            set
            {
                // Negative values are ignored, and 0 is accepted.
                if (lRAnimationDistance == value || value < 0) { return; }
                lRAnimationDistance = value;

                owner.Invalidate();
            }
        }
        int lRAnimationDistance = 10;


        [Description("上下外边距"), Category("杂项"), PropertyOrder(-186)]
        [DefaultValue(typeof(TBMargin), "0, 0")]
        public TBMargin TBMargin
        {
            get { return tBMargin; }
            set
            {
                // Negative sides are clamped to 0 before the comparison. So (-5, 3) is stored as
                // (0, 3), and setting (-5, 0) over (0, 0) changes nothing.
                if (value.Top < 0) { value.Top = 0; }
                if (value.Bottom < 0) { value.Bottom = 0; }
                if (tBMargin == value) { return; }
                tBMargin = value;

                InitializeInvalidate();
            }
        }
        TBMargin tBMargin = new TBMargin(0, 0);


        [Description("文本左右外边距"), Category("杂项"), PropertyOrder(-170)]
        [DefaultValue(typeof(LRMargin), "10, 10")]
        public LRMargin TextLRMargin
        {
            get { return textLRMargin; }
            set
            {
                // This clamps the same way as TBMargin, but text margins move no rows, so a
                // repaint is enough.
                if (value.Left < 0) { value.Left = 0; }
                if (value.Right < 0) { value.Right = 0; }
                if (textLRMargin == value) { return; }
                textLRMargin = value;

                owner.Invalidate();
            }
        }
        LRMargin textLRMargin = new LRMargin(10, 10);


        /// <summary>
        /// ColorConverter reads "128, 176, 176" as red, green and blue. It must match the field's
        /// initial value, or the designer writes the default colour as well.
        /// </summary>
        [Description(" 分隔线颜色"), Category("杂项"), PropertyOrder(-137)]
        [DefaultValue(typeof(Color), "128, 176, 176")]
        [Editor(typeof(Design.AlphaColorEditor), typeof(UITypeEditor))]
        public Color SplitterLineColor
        {
            get { return splitterLineColor; }
            set
            {
                if (splitterLineColor == value) { return; }
                splitterLineColor = value;

                owner.Invalidate();
            }
        }
        Color splitterLineColor = Color.FromArgb(128, 176, 176);


        [Description("是否显示图片"), Category("杂项"), PropertyOrder(-130)]
        [DefaultValue(false)]
        public bool ImageVisible
        {
            get { return imageVisible; }
            set
            {
                if (imageVisible == value) { return; }
                imageVisible = value;

                owner.Invalidate();
            }
        }
        bool imageVisible = false;


        [Description("图片左右外边距"), Category("杂项"), PropertyOrder(-128)]
        [DefaultValue(typeof(LRMargin), "10, 0")]
        public LRMargin ImageLRMargin
        {
            get { return imageLRMargin; }
            set
            {
                if (value.Left < 0) { value.Left = 0; }
                if (value.Right < 0) { value.Right = 0; }
                if (imageLRMargin == value) { return; }
                imageLRMargin = value;

                owner.Invalidate();
            }
        }
        LRMargin imageLRMargin = new LRMargin(10, 0);


        [Description("图片Size"), Category("杂项"), PropertyOrder(-126)]
        [DefaultValue(typeof(Size), "16, 16")]
        public Size ImageSize
        {
            get { return imageSize; }
            set
            {
                // The size is clamped like the margins, so (-1, 20) becomes (0, 20). A zero size
                // is accepted.
                if (value.Width < 0) { value.Width = 0; }
                if (value.Height < 0) { value.Height = 0; }
                if (imageSize == value) { return; }
                imageSize = value;

                owner.Invalidate();
            }
        }
        Size imageSize = new Size(16, 16);


        [Description("图片"), Category("杂项"), PropertyOrder(-124)]
        [DefaultValue(null)]
        public Image Image
        {
            get { return image; }
            set
            {
                // Images are compared by reference. The style only holds the image and does not
                // dispose one it replaces.
                if (image == value) { return; }
                image = value;

                owner.Invalidate();
            }
        }
        Image image = null;


        /// <summary>
        /// 节点高度
        /// </summary>
        public abstract int Height { get; set; }

        /// <summary>
        /// Sets a row height: negative values are ignored, a change lays the rows out again.
        /// </summary>
        protected void SetHeight(ref int height, int value)
        {
            // Height 0 is accepted, while -5 keeps the old height.
            if (height == value || value < 0) { return; }
            height = value;

            InitializeInvalidate();
        }

        /// <summary>
        /// Sets a colour and repaints when it changed.
        /// </summary>
        protected void SetColor(ref Color color, Color value)
        {
            // Subclass colours go through here, so no colour change lays the rows out again.
            if (color == value) { return; }
            color = value;

            owner.Invalidate();
        }
    }

    /// <summary>
    /// 标签节点通用样式
    /// </summary>
    public class SingleAccordionLabelNodeStyle : SingleAccordionNodeStyle
    {
        public SingleAccordionLabelNodeStyle(SingleAccordion owner) : base(owner) { }

        /// <summary>
        /// Each style keeps its own height field. The initializer and DefaultValue must stay equal,
        /// here 30.
        /// </summary>
        int height = 30;
        /// <summary>
        /// -200 puts the height first in the grid. The inherited properties use -190 to -124 and
        /// the colours -150 to -140, so they interleave by number.
        /// </summary>
        [Description("节点高度"), Category("杂项"), PropertyOrder(-200)]
        [DefaultValue(30)]
        public override int Height { get { return height; } set { SetHeight(ref height, value); } }

        /// <summary>
        /// Normal and enter share the same default background and text colours, so label rows show
        /// no hover change unless one of them is set.
        /// </summary>
        Color backNormalColor = Color.FromArgb(143, 195, 195);
        [Description(" 背景颜色（正常）"), Category("杂项"), PropertyOrder(-150)]
        [DefaultValue(typeof(Color), "143, 195, 195")]
        public Color BackNormalColor { get { return backNormalColor; } set { SetColor(ref backNormalColor, value); } }

        Color textNormalColor = Color.FromArgb(80, 120, 120);
        [Description("文本颜色（正常）"), Category("杂项"), PropertyOrder(-148)]
        [DefaultValue(typeof(Color), "80, 120, 120")]
        public Color TextNormalColor { get { return textNormalColor; } set { SetColor(ref textNormalColor, value); } }

        Color backEnterColor = Color.FromArgb(143, 195, 195);
        [Description(" 背景颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-146)]
        [DefaultValue(typeof(Color), "143, 195, 195")]
        public Color BackEnterColor { get { return backEnterColor; } set { SetColor(ref backEnterColor, value); } }

        Color textEnterColor = Color.FromArgb(80, 120, 120);
        [Description(" 文本颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-144)]
        [DefaultValue(typeof(Color), "80, 120, 120")]
        public Color TextEnterColor { get { return textEnterColor; } set { SetColor(ref textEnterColor, value); } }
    }

    /// <summary>
    /// 类别节点通用样式
    /// </summary>
    public class SingleAccordionCategoryStyle : SingleAccordionNodeStyle
    {
        public SingleAccordionCategoryStyle(SingleAccordion owner) : base(owner) { }

        /// <summary>
        /// Category rows default to 40, against 30 for label and content rows.
        /// </summary>
        int height = 40;
        [Description("节点高度"), Category("杂项"), PropertyOrder(-200)]
        [DefaultValue(40)]
        public override int Height { get { return height; } set { SetHeight(ref height, value); } }

        Color backNormalColor = Color.FromArgb(110, 153, 153);
        [Description(" 背景颜色（正常）"), Category("杂项"), PropertyOrder(-150)]
        [DefaultValue(typeof(Color), "110, 153, 153")]
        public Color BackNormalColor { get { return backNormalColor; } set { SetColor(ref backNormalColor, value); } }

        Color textNormalColor = Color.White;
        [Description("文本颜色（正常）"), Category("杂项"), PropertyOrder(-148)]
        [DefaultValue(typeof(Color), "White")]
        public Color TextNormalColor { get { return textNormalColor; } set { SetColor(ref textNormalColor, value); } }

        Color backEnterColor = Color.FromArgb(122, 168, 168);
        [Description(" 背景颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-146)]
        [DefaultValue(typeof(Color), "122, 168, 168")]
        public Color BackEnterColor { get { return backEnterColor; } set { SetColor(ref backEnterColor, value); } }

        Color textEnterColor = Color.White;
        [Description(" 文本颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-144)]
        [DefaultValue(typeof(Color), "White")]
        public Color TextEnterColor { get { return textEnterColor; } set { SetColor(ref textEnterColor, value); } }

        Color foldNormalColor = Color.White;
        /// <summary>
        /// The fold icon settings use their own grid category, so they are grouped apart from the
        /// rest.
        /// </summary>
        [Description("折叠图标颜色（正常）"), Category("杂项_折叠图标"), PropertyOrder(-120)]
        [DefaultValue(typeof(Color), "White")]
        public Color FoldNormalColor { get { return foldNormalColor; } set { SetColor(ref foldNormalColor, value); } }

        Color foldEnterColor = Color.White;
        [Description("折叠图标颜色（鼠标进入）"), Category("杂项_折叠图标"), PropertyOrder(-119)]
        [DefaultValue(typeof(Color), "White")]
        public Color FoldEnterColor { get { return foldEnterColor; } set { SetColor(ref foldEnterColor, value); } }

        bool foldVisible = true;
        [Description("是否显示折叠图标"), Category("杂项_折叠图标"), PropertyOrder(-118)]
        [DefaultValue(true)]
        public bool FoldVisible
        {
            get { return foldVisible; }
            set
            {
                if (foldVisible == value) { return; }
                foldVisible = value;

                owner.Invalidate();
            }
        }

        LRMargin foldLRMargin = new LRMargin(10, 10);
        [Description("折叠图标左右外边距"), Category("杂项_折叠图标"), PropertyOrder(-117)]
        [DefaultValue(typeof(LRMargin), "10, 10")]
        public LRMargin FoldLRMargin
        {
            get { return foldLRMargin; }
            set
            {
                if (value.Left < 0) { value.Left = 0; }
                if (value.Right < 0) { value.Right = 0; }
                if (foldLRMargin == value) { return; }
                foldLRMargin = value;

                owner.Invalidate();
            }
        }

        Size foldSize = new Size(12, 12);
        [Description("折叠图标Size"), Category("杂项_折叠图标"), PropertyOrder(-116)]
        [DefaultValue(typeof(Size), "12, 12")]
        public Size FoldSize
        {
            get { return foldSize; }
            set
            {
                if (value.Width < 0) { value.Width = 0; }
                if (value.Height < 0) { value.Height = 0; }
                if (foldSize == value) { return; }
                foldSize = value;

                owner.Invalidate();
            }
        }

        bool foldArrowsIsInward = false;
        [Description("折叠图标箭头是否向内"), Category("杂项_折叠图标"), PropertyOrder(-115)]
        [DefaultValue(false)]
        public bool FoldArrowsIsInward
        {
            get { return foldArrowsIsInward; }
            set
            {
                if (foldArrowsIsInward == value) { return; }
                foldArrowsIsInward = value;

                owner.Invalidate();
            }
        }

        int eCAnimationAllTimer = 300;
        [Description("展开折叠动画时间（毫秒）"), Category("杂项"), PropertyOrder(-110)]
        [DefaultValue(300)]
        public int ECAnimationAllTimer
        {
            get { return eCAnimationAllTimer; }
            set
            {
                // Values below 1 are ignored, as with MouseAnimationAllTimer.
                if (eCAnimationAllTimer == value || value < 1) { return; }
                eCAnimationAllTimer = value;
            }
        }
    }

    /// <summary>
    /// 内容节点通用样式
    /// </summary>
    public class SingleAccordionContentNodeStyle : SingleAccordionNodeStyle
    {
        public SingleAccordionContentNodeStyle(SingleAccordion owner) : base(owner) { }

        int height = 30;
        [Description("节点高度"), Category("杂项"), PropertyOrder(-200)]
        [DefaultValue(30)]
        public override int Height { get { return height; } set { SetHeight(ref height, value); } }

        Color backNormalColor = Color.FromArgb(143, 195, 195);
        [Description(" 背景颜色（正常）"), Category("杂项"), PropertyOrder(-150)]
        [DefaultValue(typeof(Color), "143, 195, 195")]
        public Color BackNormalColor { get { return backNormalColor; } set { SetColor(ref backNormalColor, value); } }

        Color textNormalColor = Color.White;
        [Description("文本颜色（正常）"), Category("杂项"), PropertyOrder(-148)]
        [DefaultValue(typeof(Color), "White")]
        public Color TextNormalColor { get { return textNormalColor; } set { SetColor(ref textNormalColor, value); } }

        Color backEnterColor = Color.FromArgb(155, 206, 206);
        [Description(" 背景颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-146)]
        [DefaultValue(typeof(Color), "155, 206, 206")]
        public Color BackEnterColor { get { return backEnterColor; } set { SetColor(ref backEnterColor, value); } }

        Color textEnterColor = Color.White;
        [Description(" 文本颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-144)]
        [DefaultValue(typeof(Color), "White")]
        public Color TextEnterColor { get { return textEnterColor; } set { SetColor(ref textEnterColor, value); } }

        /// <summary>
        /// Selected colours exist only on the content style, the only node kind with a selected
        /// state.
        /// </summary>
        Color backSelectedColor = Color.FromArgb(230, 244, 244);
        [Description(" 背景颜色（选中）"), Category("杂项"), PropertyOrder(-142)]
        [DefaultValue(typeof(Color), "230, 244, 244")]
        public Color BackSelectedColor { get { return backSelectedColor; } set { SetColor(ref backSelectedColor, value); } }

        Color textSelectedColor = Color.FromArgb(80, 120, 120);
        [Description("文本颜色（选中）"), Category("杂项"), PropertyOrder(-140)]
        [DefaultValue(typeof(Color), "80, 120, 120")]
        public Color TextSelectedColor { get { return textSelectedColor; } set { SetColor(ref textSelectedColor, value); } }
    }

    /// <summary>
    /// 滚动条样式
    /// </summary>
    [TypeConverter(typeof(PropertyOrderConverter))]
    public class SingleAccordionScrollStyle
    {
        /// <summary>
        /// As in the node styles, owner is used without a null check once a setter changes a value.
        /// </summary>
        private readonly SingleAccordion owner;

        public SingleAccordionScrollStyle(SingleAccordion owner)
        {
            this.owner = owner;
        }

        int barThickness = 6;
        [Description("滚动条厚度"), Category("杂项"), PropertyOrder(-200)]
        [DefaultValue(6)]
        public int BarThickness
        {
            get { return barThickness; }
            set
            {
                // Thickness and minimum slide length change geometry, so layout runs again, while
                // the colours and flags only repaint. 0 is allowed and negative values are
                // ignored.
                if (barThickness == value || value < 0) { return; }
                barThickness = value;

                owner.InitializeRectangle();
                owner.Invalidate();
            }
        }

        int slideMinSize = 20;
        [Description("滑块最小长度"), Category("杂项"), PropertyOrder(-198)]
        [DefaultValue(20)]
        public int SlideMinSize
        {
            get { return slideMinSize; }
            set
            {
                if (slideMinSize == value || value < 0) { return; }
                slideMinSize = value;

                owner.InitializeRectangle();
                owner.Invalidate();
            }
        }

        bool autoHide = false;
        [Description("鼠标离开控件时是否隐藏滚动条"), Category("杂项"), PropertyOrder(-196)]
        [DefaultValue(false)]
        public bool AutoHide
        {
            get { return autoHide; }
            set
            {
                if (autoHide == value) { return; }
                autoHide = value;

                owner.Invalidate();
            }
        }

        bool slideRoundEnabled = true;
        [Description("滑块是否圆角"), Category("杂项"), PropertyOrder(-194)]
        [DefaultValue(true)]
        public bool SlideRoundEnabled
        {
            get { return slideRoundEnabled; }
            set
            {
                if (slideRoundEnabled == value) { return; }
                slideRoundEnabled = value;

                owner.Invalidate();
            }
        }

        /// <summary>
        /// The default string has four parts, read as alpha, red, green and blue. That gives white
        /// at alpha 40 of 255, about 16% opaque.
        /// </summary>
        Color barColor = Color.FromArgb(40, 255, 255, 255);
        [Description("滚动条背景颜色"), Category("杂项"), PropertyOrder(-192)]
        [DefaultValue(typeof(Color), "40, 255, 255, 255")]
        [Editor(typeof(Design.AlphaColorEditor), typeof(UITypeEditor))]
        public Color BarColor
        {
            get { return barColor; }
            set
            {
                if (barColor == value) { return; }
                barColor = value;

                owner.Invalidate();
            }
        }

        Color slideNormalColor = Color.FromArgb(110, 153, 153);
        [Description("滑块颜色（正常）"), Category("杂项"), PropertyOrder(-190)]
        [DefaultValue(typeof(Color), "110, 153, 153")]
        public Color SlideNormalColor
        {
            get { return slideNormalColor; }
            set
            {
                if (slideNormalColor == value) { return; }
                slideNormalColor = value;

                owner.Invalidate();
            }
        }

        Color slideEnterColor = Color.FromArgb(80, 120, 120);
        [Description("滑块颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-188)]
        [DefaultValue(typeof(Color), "80, 120, 120")]
        public Color SlideEnterColor
        {
            get { return slideEnterColor; }
            set
            {
                if (slideEnterColor == value) { return; }
                slideEnterColor = value;

                owner.Invalidate();
            }
        }

        /// <summary>
        /// It is hidden from the grid and not serialized. It is set only inside the library and
        /// stays Empty until then.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle BarRect { get; internal set; } = Rectangle.Empty;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle SlideRect { get; internal set; } = Rectangle.Empty;
    }
}

/*
 * Holds the look of a DropDownListPlus item list: corner size, border, shadow and background
 * colours, per-state item colours, item image, scroll bar and the tip shown for an empty source.
 * Setters clamp or reject out-of-range values, return early on an equal value, and otherwise just
 * store it. Only ItemImageVisible asks the owner to recompute its rectangles and repaint; other
 * setters request nothing, so their change waits for the owner's next repaint or a call to
 * Invalidate or InitializeInvalidate. The owner passed to the constructor may be null, and then
 * both refresh methods do nothing.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using QUASAREL.Design;
namespace QUASAREL
{
    /// <summary>
    /// 下拉选项菜单样式类
    /// </summary>
    [TypeConverter(typeof(PropertyOrderConverter))]
    public class DropDownListPlusListItemsStyle
    {
        /// <summary>
        /// 可以用 DropDownListPlus 的构造函数创建出对象。
        /// </summary>
        public DropDownListPlusListItemsStyle(DropDownListPlus owner)
        {
            // The owner is kept only so Invalidate and InitializeInvalidate can refresh it.
            this.owner = owner;
        }

        public void Invalidate()
        {
            // With no owner this is a no-op, so a detached style can be edited without side
            // effects.
            if (owner != null)
            {
                owner.Invalidate();
            }
        }

        public void InitializeInvalidate()
        {
            if (owner != null)
            {
                // Rectangles are recomputed before the repaint so the new paint uses the updated
                // layout, e.g. after ItemImageVisible changes.
                owner.InitializeRectangle();
                owner.Invalidate();
            }
        }

        #region ListItems
        private int roundSize = 6;
        /// <summary>
        /// 圆角Size
        /// </summary>
        [Description("圆角Size")]
        [DefaultValue(6)]
        [PropertyOrder(-200)]
        public int RoundSize
        {
            get { return roundSize; }
            set
            {
                // Anything below 1 is raised to 1 rather than ignored, so 0 or -5 is stored as 1.
                if (value < 1) value = 1;
                if (this.roundSize == value) return;
                this.roundSize = value;
            }
        }
        /// <summary>
        /// Each field initializer has to match its DefaultValue attribute, because the designer
        /// treats a value equal to the attribute as default and skips serializing it; a mismatch
        /// would make the starting value persist as if it had been set.
        /// </summary>
        private Color borderColor = Color.FromArgb(199, 199, 199);
        /// <summary>
        /// 边框颜色
        /// </summary>
        [Description("边框颜色")]
        [DefaultValue(typeof(Color), "199, 199, 199")]
        [PropertyOrder(-199)]
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                if (this.borderColor == value) return;
                this.borderColor = value;
            }
        }
        private Color backColor = Color.White;
        /// <summary>
        /// 背景颜色
        /// </summary>
        [Description("背景颜色")]
        [DefaultValue(typeof(Color), "White")]
        [PropertyOrder(-198)]
        public Color BackColor
        {
            get { return backColor; }
            set
            {
                if (this.backColor == value) return;
                this.backColor = value;
            }
        }
        /// <summary>
        /// PropertyOrder numbers rise through the file from -200 to -134 with gaps, such as -197
        /// skipped here, so a new property can take a free number between two others.
        /// </summary>
        private Color shadowColor = Color.DarkGray;
        /// <summary>
        /// 四周阴影颜色
        /// </summary>
        [Description("四周阴影颜色")]
        [DefaultValue(typeof(Color), "DarkGray")]
        [PropertyOrder(-196)]
        public Color ShadowColor
        {
            get { return shadowColor; }
            set
            {
                if (this.shadowColor == value) return;
                this.shadowColor = value;
            }
        }

        private int maxHeight = 0;
        /// <summary>
        /// 下拉框最大高度（0为自动计算）
        /// </summary>
        [Description("下拉框最大高度（0为自动计算）")]
        [DefaultValue(0)]
        [PropertyOrder(-192)]
        public int MaxHeight
        {
            get { return maxHeight; }
            set
            {
                // Negative input is ignored, not clamped, so the stored value stays as it was. 0
                // gives back the automatic height.
                if (this.maxHeight == value || !(value >= 0)) return;
                this.maxHeight = value;
            }

        }

        /// <summary>
        /// Has no XML summary; null is accepted and stored, since the equality test compares
        /// strings by value and lets null through.
        /// </summary>
        private string nullItemsTipText = "没有可以选择选项";
        [Description("空数据源提示文本")]
        [DefaultValue("没有可以选择选项")]
        [PropertyOrder(-186)]
        public string NullItemsTipText
        {
            get { return nullItemsTipText; }
            set
            {
                if (this.nullItemsTipText == value) return;
                this.nullItemsTipText = value;
            }
        }
        private Color nullItemsTipBackColor = Color.White;
        /// <summary>
        /// 空数据源提示背景颜色
        /// </summary>
        [Description("空数据源提示背景颜色")]
        [DefaultValue(typeof(Color), "White")]
        [PropertyOrder(-185)]
        public Color NullItemsTipBackColor
        {
            get { return nullItemsTipBackColor; }
            set
            {
                if (this.nullItemsTipBackColor == value) return;
                this.nullItemsTipBackColor = value;
            }
        }
        private Color nullItemsTipTextColor = Color.Tomato;
        /// <summary>
        /// 空数据源提示文本颜色
        /// </summary>
        [Description("空数据源提示文本颜色")]
        [DefaultValue(typeof(Color), "Tomato")]
        [PropertyOrder(-184)]
        public Color NullItemsTipTextColor
        {
            get { return nullItemsTipTextColor; }
            set
            {
                if (this.nullItemsTipTextColor == value) return;
                this.nullItemsTipTextColor = value;
            }
        }
        private bool locateVisible = false;
        /// <summary>
        /// 已选中选项是否显示定位
        /// </summary>
        [Description("已选中选项是否显示定位")]
        [DefaultValue(false)]
        [PropertyOrder(-183)]
        public bool LocateVisible
        {
            get { return locateVisible; }
            set
            {
                if (this.locateVisible == value) return;
                this.locateVisible = value;
            }
        }
        private Color locateColor = Color.Gold;
        /// <summary>
        /// 已选中选项定位颜色
        /// </summary>
        [Description("已选中选项定位颜色")]
        [DefaultValue(typeof(Color), "Gold")]
        [PropertyOrder(-182)]
        public Color LocateColor
        {
            get { return locateColor; }
            set
            {
                if (this.locateColor == value) return;
                this.locateColor = value;
            }
        }

        /// <summary>
        /// A negative height is ignored and the old one kept, while 0 is accepted; RoundSize, by
        /// contrast, clamps instead of ignoring.
        /// </summary>
        private int itemHeight = 30;
        [Description("选项高度")]
        [DefaultValue(30)]
        [PropertyOrder(-181)]
        public int ItemHeight
        {
            get { return itemHeight; }
            set
            {
                if (this.itemHeight == value || value < 0) return;
                this.itemHeight = value;
            }
        }
        /// <summary>
        /// Negative sides are raised to 0 one by one before the equality test, e.g. (-3, 5) is
        /// stored as (0, 5); an equal value then returns without storing.
        /// </summary>
        private LRPadding lRPadding = new LRPadding(4, 4);
        /// <summary>
        /// 左右内边距
        /// </summary>
        [Description("左右内边距")]
        [Category("杂项")]
        [DefaultValue(typeof(LRPadding), "4, 4")]
        [PropertyOrder(-180)]
        public LRPadding LRPadding
        {
            get { return lRPadding; }
            set
            {
                if (value.Left < 0) value.Left = 0;
                if (value.Right < 0) value.Right = 0;
                if (this.lRPadding == value) return;
                this.lRPadding = value;
            }
        }
        private Color itemSplitterColor = Color.FromArgb(224, 224, 224);
        /// <summary>
        /// 选项分隔线颜色
        /// </summary>
        [Description(" 选项分隔线颜色")]
        [DefaultValue(typeof(Color), "224, 224, 224")]
        [PropertyOrder(-178)]
        public Color ItemSplitterColor
        {
            get { return itemSplitterColor; }
            set
            {
                if (this.itemSplitterColor == value) return;
                this.itemSplitterColor = value;
            }
        }
        private Color itemBackNormalColor = Color.White;
        /// <summary>
        /// 选项背景颜色（正常）
        /// </summary>
        [Description(" 选项背景颜色（正常）")]
        [DefaultValue(typeof(Color), "White")]
        [PropertyOrder(-176)]
        public Color ItemBackNormalColor
        {
            get { return itemBackNormalColor; }
            set
            {
                if (this.itemBackNormalColor == value) return;
                this.itemBackNormalColor = value;
            }
        }
        private Color itemTextNormalColor = Color.Gray;
        /// <summary>
        /// 选项文本颜色（正常）
        /// </summary>
        [Description(" 选项文本颜色（正常）")]
        [DefaultValue(typeof(Color), "Gray")]
        [PropertyOrder(-174)]
        public Color ItemTextNormalColor
        {
            get { return itemTextNormalColor; }
            set
            {
                if (this.itemTextNormalColor == value) return;
                this.itemTextNormalColor = value;
            }
        }
        /// <summary>
        /// The first of the four FromArgb arguments is alpha, so 60 of 255 makes this fill mostly
        /// transparent; the DefaultValue string lists the same four numbers in the same A, R, G, B
        /// order.
        /// </summary>
        private Color itemBackEnterColor = Color.FromArgb(60, 153, 204, 204);
        /// <summary>
        /// 选项背景颜色（鼠标进入）
        /// </summary>
        [Description(" 选项背景颜色（鼠标进入）")]
        [DefaultValue(typeof(Color), "60, 153, 204, 204")]
        [Editor(typeof(AlphaColorEditor), typeof(UITypeEditor))]
        [PropertyOrder(-172)]
        public Color ItemBackEnterColor
        {
            get { return itemBackEnterColor; }
            set
            {
                if (this.itemBackEnterColor == value) return;
                this.itemBackEnterColor = value;
            }
        }
        private Color itemTextEnterColor = Color.Gray;
        /// <summary>
        /// 选项文本颜色（鼠标进入）
        /// </summary>
        [Description(" 选项文本颜色（鼠标进入）")]
        [DefaultValue(typeof(Color), "Gray")]
        [PropertyOrder(-170)]
        public Color ItemTextEnterColor
        {
            get { return itemTextEnterColor; }
            set
            {
                if (this.itemTextEnterColor == value) return;
                this.itemTextEnterColor = value;
            }
        }
        /// <summary>
        /// Three-argument FromArgb gives a fully opaque colour, unlike the partly transparent
        /// mouse-enter background above.
        /// </summary>
        private Color itemBackSelectedColor = Color.FromArgb(153, 204, 204);
        /// <summary>
        /// 选项背景颜色（选中）
        /// </summary>
        [Description(" 选项背景颜色（选中）")]
        [DefaultValue(typeof(Color), "153, 204, 204")]
        [PropertyOrder(-168)]
        public Color ItemBackSelectedColor
        {
            get { return itemBackSelectedColor; }
            set
            {
                if (this.itemBackSelectedColor == value) return;
                this.itemBackSelectedColor = value;
            }
        }
        private Color itemTextSelectedColor = Color.White;
        /// <summary>
        /// 选项文本颜色（选中）
        /// </summary>
        [Description(" 选项文本颜色（选中）")]
        [DefaultValue(typeof(Color), "White")]
        [PropertyOrder(-166)]
        public Color ItemTextSelectedColor
        {
            get { return itemTextSelectedColor; }
            set
            {
                if (this.itemTextSelectedColor == value) return;
                this.itemTextSelectedColor = value;
            }
        }
        private Color itemBackDisableColor = Color.FromArgb(234, 234, 234);
        /// <summary>
        /// 选项背景颜色（禁止）
        /// </summary>
        [Description(" 选项背景颜色（禁止）")]
        [DefaultValue(typeof(Color), "234, 234, 234")]
        [PropertyOrder(-164)]
        public Color ItemBackDisableColor
        {
            get { return itemBackDisableColor; }
            set
            {
                if (this.itemBackDisableColor == value) return;
                this.itemBackDisableColor = value;
            }
        }
        private Color itemTextDisableColor = Color.Silver;
        /// <summary>
        /// 选项文本颜色（禁止）
        /// </summary>
        [Description("选项文本颜色（禁止）")]
        [DefaultValue(typeof(Color), "Silver")]
        [PropertyOrder(-162)]
        public Color ItemTextDisableColor
        {
            get { return itemTextDisableColor; }
            set
            {
                if (this.itemTextDisableColor == value) return;
                this.itemTextDisableColor = value;
            }
        }
        /// <summary>
        /// Showing or hiding images changes the item layout, so this setter goes through
        /// InitializeInvalidate to recompute rectangles rather than only repainting.
        /// </summary>
        private bool itemImageVisible = false;
        [Description("是否显示选项图片")]
        [DefaultValue(false)]
        [PropertyOrder(-160)]
        public bool ItemImageVisible
        {
            get { return itemImageVisible; }
            set
            {
                if (this.itemImageVisible == value) return;
                this.itemImageVisible = value;
                this.InitializeInvalidate();
            }
        }
        private Size itemImageSize = new Size(18, 18);
        /// <summary>
        /// 选项图片Size
        /// </summary>
        [Description("选项图片Size")]
        [DefaultValue(typeof(Size), "18,18")]
        [PropertyOrder(-158)]
        public Size ItemImageSize
        {
            get { return itemImageSize; }
            set
            {
                // Size is a struct, so these edits touch a copy: a width or height of 0 or less is
                // stored as 0, e.g. (-2, 18) becomes (0, 18).
                if (!(value.Width > 0)) value.Width = 0;
                if (!(value.Height > 0)) value.Height = 0;
                if (this.itemImageSize == value) return;
                this.itemImageSize = value;
            }
        }

        private LRMargin itemImageLRMargin = new LRMargin(4, 4);
        [Description("选项图片左右外边距")]
        [DefaultValue(typeof(LRMargin), "4, 4")]
        [PropertyOrder(-157)]
        public LRMargin ItemImageLRMargin
        {
            get { return itemImageLRMargin; }
            set
            {
                // Same clamping as LRPadding: a negative Left or Right becomes 0 before the
                // comparison.
                if (value.Left < 0) value.Left = 0;
                if (value.Right < 0) value.Right = 0;
                if (this.itemImageLRMargin == value) return;
                this.itemImageLRMargin = value;
            }
        }

        private Image itemImage = null;
        [Description("选项图片")]
        [DefaultValue(null)]
        [PropertyOrder(-156)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image ItemImage
        {
            get { return itemImage; }
            set
            {
                // The Image reference is stored as given, not cloned, so later changes to that
                // object show through this property too.
                if (this.itemImage == value) return;
                this.itemImage = value;
            }
        }
        private int scrollThickness = 12;
        [Description("滑条厚度")]
        [DefaultValue(12)]
        [PropertyOrder(-140)]
        public int ScrollThickness
        {
            get { return scrollThickness; }
            set
            {
                // A negative thickness is ignored and the old one kept; 0 is accepted.
                if (this.scrollThickness == value || value < 0) return;
                this.scrollThickness = value;
            }
        }
        private int scrollSlideMinHeight = 26;
        /// <summary>
        /// 滑块最小高度
        /// </summary>
        [Description("滑块最小高度")]
        [DefaultValue(26)]
        [PropertyOrder(-138)]
        public int ScrollSlideMinHeight
        {
            get { return scrollSlideMinHeight; }
            set
            {
                // Values below 1 are ignored rather than clamped, so the stored minimum stays at
                // least 1.
                if (this.scrollSlideMinHeight == value || value < 1) return;
                this.scrollSlideMinHeight = value;
            }
        }
        /// <summary>
        /// The default bar and slide colours are both black, at alpha 60 and 90, so the slide
        /// colour is the more opaque of the two.
        /// </summary>
        private Color scrollBarColor = Color.FromArgb(60, 0, 0, 0);
        /// <summary>
        /// 滑条颜色
        /// </summary>
        [Description("滑条颜色")]
        [DefaultValue(typeof(Color), "60, 0, 0, 0")]
        [Editor(typeof(AlphaColorEditor), typeof(UITypeEditor))]
        [PropertyOrder(-136)]
        public Color ScrollBarColor
        {
            get { return scrollBarColor; }
            set
            {
                if (this.scrollBarColor == value) return;
                this.scrollBarColor = value;
            }
        }
        private Color scrollSlideColor = Color.FromArgb(90, 0, 0, 0);
        [Description("滑块颜色")]
        [DefaultValue(typeof(Color), "90, 0, 0, 0")]
        [Editor(typeof(AlphaColorEditor), typeof(UITypeEditor))]
        [PropertyOrder(-134)]
        public Color ScrollSlideColor
        {
            get { return scrollSlideColor; }
            set
            {
                if (this.scrollSlideColor == value) return;
                this.scrollSlideColor = value;
            }
        }

        #endregion
        /// <summary>
        /// Set only by the constructor; when null, Invalidate and InitializeInvalidate do nothing.
        /// </summary>
        DropDownListPlus owner = null;
    }
}

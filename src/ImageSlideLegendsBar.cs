/*
 * Holds the display settings for the legend bar of an ImageSlide: whether the bar is shown, the
 * size of each legend, its border color, and two background colors, one for normal legends and one
 * for the current index. Each setter returns early when the value is unchanged. Otherwise it
 * stores the value and asks the owning ImageSlide to repaint through Invalidate. Changing Visible
 * always triggers a repaint, but the other settings repaint only while the bar is visible, since a
 * hidden bar shows nothing that could change.
 */
namespace QUASAREL
{
    using System.Drawing;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;

    using QUASAREL.Design;

    [TypeConverter(typeof(PropertyOrderConverter))]
    public class ImageSlideLegendsBar
    {
        #region - Public Design Propertys -
        /// <summary>
        /// 是否显示图例栏
        /// </summary>
        [Description("是否显示图例栏")]
        [PropertyOrder(-200)]
        [DefaultValue(true)]
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                // A change in either direction repaints, so hiding the bar also clears it from the
                // owner's surface.
                if (visible == value) return;
                visible = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 图例Size
        /// </summary>
        [Description("图例Size")]
        [PropertyOrder(-198)]
        [DefaultValue(12)]
        public int Size
        {
            get
            {
                return size;
            }
            set
            {
                // Zero or negative sizes are dropped without an error, so setting 0 or -5 leaves
                // the size at its current value, such as the default 12.
                if (size == value || value <= 0) return;
                size = value;
                // While the bar is hidden, the new size is only stored; it appears at the next
                // repaint after Visible becomes true.
                if (Visible)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 图例边框颜色
        /// </summary>
        [Description("图例边框颜色")]
        [PropertyOrder(-197)]
        [DefaultValue(typeof(Color), "180, 128, 128, 128")]
        [Editor(typeof(AlphaColorEditor), typeof(UITypeEditor))]
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                if (borderColor == value) return;
                borderColor = value;
                if (Visible)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 图例背景颜色（正常）
        /// </summary>
        [Description("图例背景颜色（正常）")]
        [PropertyOrder(-194)]
        [DefaultValue(typeof(Color), "10, 128, 128, 128")]
        [Editor(typeof(AlphaColorEditor), typeof(UITypeEditor))]
        public Color BackNormalColor
        {
            get
            {
                return backNormalColor;
            }
            set
            {
                if (backNormalColor == value) return;
                backNormalColor = value;
                if (Visible)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 图例背景颜色（当前索引）
        /// </summary>
        [Description("图例背景颜色（当前索引）")]
        [PropertyOrder(-192)]
        [DefaultValue(typeof(Color), "100, 128, 128, 128")]
        [Editor(typeof(AlphaColorEditor), typeof(UITypeEditor))]
        public Color BackIndexColor
        {
            get
            {
                return backIndexColor;
            }
            set
            {
                if (backIndexColor == value) return;
                backIndexColor = value;
                if (Visible)
                {
                    Invalidate();
                }
            }
        }
        #endregion

        #region - Private Fields -
        /// <summary>
        /// These initial values must stay equal to the DefaultValue attributes above, or the
        /// designer treats the defaults as changed values and writes them out.
        /// </summary>
        private bool visible = true;
        private int size = 12;
        private Color borderColor = Color.FromArgb(180, 128, 128, 128);
        private Color backNormalColor = Color.FromArgb(10, 128, 128, 128);
        private Color backIndexColor = Color.FromArgb(100, 128, 128, 128);

        /// <summary>
        /// Null when the bar is created without an owner; Invalidate then does nothing.
        /// </summary>
        private ImageSlide owner = null;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ImageSlideLegendsBar(ImageSlide owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The single path by which every setter asks the owning control to repaint.
        /// </summary>
        private void Invalidate()
        {
            if (owner != null)
            {
                owner.Invalidate();
            }
        }
    }
}

/*
 * Groups how the items of a DropDownListPlus list are drawn: their border, background and text
 * colors, whether each item shows its own clear button, and that button's colors. Each setter
 * returns early when the value is unchanged and then calls back into the owner. Color setters only
 * repaint. ItemClearVisible goes through InitializeInvalidate, so the owner rebuilds its
 * rectangles before repainting. The owner reference arrives through the constructor and may be
 * null; changes are then stored without any redraw.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;

namespace QUASAREL
{
    /// <summary>
    /// 列表选项风格
    /// </summary>
    [TypeConverter(typeof(PropertyOrderConverter))]
    public class DropDownListPlusContentItemsStyle
    {
        #region Fields
        /// <summary>
        /// Each of these RGB triples is written again as a string in the matching DefaultValue
        /// attribute below, so change both places together.
        /// </summary>
        private Color itemBorderColor = Color.FromArgb(110, 153, 153);
        private Color itemBackColor = Color.FromArgb(130, 178, 178);
        private Color itemTextColor = Color.White;

        private bool itemClearVisible = false;
        /// <summary>
        /// Unlike the other colors this starts as Color.Empty, so no clear-button background is set
        /// until one is assigned; what the owner draws in that case is decided there.
        /// </summary>
        private Color itemClearBackColor = Color.Empty;
        private Color itemClearForeColor = Color.White;
        #endregion

        #region Constructor
        /// <summary>
        /// May be null; Invalidate and InitializeInvalidate both check for this before touching it.
        /// </summary>
        private DropDownListPlus owner = null;

        /// <summary>
        /// 列表选项风格
        /// </summary>
        /// <param name="owner">控间本身</param>
        public DropDownListPlusContentItemsStyle(DropDownListPlus owner)
        {
            this.owner = owner;
        }
        #endregion

        #region Public  Method
        public void Invalidate()
        {
            if (owner != null)
            {
                owner.Invalidate();
            }
        }

        /// <summary>
        /// Rectangles are recomputed first so that the following repaint draws the new layout
        /// instead of the old one.
        /// </summary>
        public void InitializeInvalidate()
        {
            if (owner != null)
            {
                owner.InitializeRectangle();
                owner.Invalidate();
            }
        }
        #endregion

        #region Public  Property
        /// <summary>
        /// 选项边框颜色
        /// </summary>
        [Description(" 选项边框颜色")]
        [PropertyOrder(-197)]
        [DefaultValue(typeof(Color), "110, 153, 153")]
        public Color ItemBorderColor
        {
            get { return itemBorderColor; }
            set
            {
                if (itemBorderColor == value)
                    return;
                itemBorderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 选项背景颜色
        /// </summary>
        [Description(" 选项背景颜色")]
        [PropertyOrder(-196)]
        [DefaultValue(typeof(Color), "130, 178, 178")]
        public Color ItemBackColor
        {
            get { return itemBackColor; }
            set
            {
                if (itemBackColor == value)
                    return;
                itemBackColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Has no summary; it shares the White default with ItemClearForeColor, and both
        /// initializers must stay in step with their DefaultValue attributes.
        /// </summary>
        [Description(" 选项文本颜色")]
        [PropertyOrder(-194)]
        [DefaultValue(typeof(Color), "White")]
        public Color ItemTextColor
        {
            get { return itemTextColor; }
            set
            {
                if (itemTextColor == value)
                    return;
                itemTextColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 选项清除按钮是否显示
        /// </summary>
        [Description("选项是否显示清除按钮")]
        [PropertyOrder(-193)]
        [DefaultValue(false)]
        public bool ItemClearVisible
        {
            get { return itemClearVisible; }
            set
            {
                // An unchanged value returns before InitializeInvalidate, which avoids a layout
                // pass on the owner.
                if (itemClearVisible == value)
                    return;

                itemClearVisible = value;

                // Toggling the per-item clear button uses the layout-and-repaint path rather than
                // a plain repaint.
                InitializeInvalidate();
            }
        }
        /// <summary>
        /// 列表选项清除按钮背景颜色
        /// </summary>
        [Description(" 清除按钮背景颜色")]
        [PropertyOrder(-192)]
        [DefaultValue(typeof(Color), "")]
        public Color ItemClearBackColor
        {
            get { return itemClearBackColor; }
            set
            {
                // The comparison against Color.Empty works as well: assigning Empty while the
                // field is already Empty changes nothing.
                if (itemClearBackColor == value)
                    return;

                itemClearBackColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 列表选项清除按钮前景颜色
        /// </summary>
        [Description("清除按钮前景颜色")]
        [PropertyOrder(-190)]
        [DefaultValue(typeof(Color), "White")]
        public Color ItemClearForeColor
        {
            get { return itemClearForeColor; }
            set
            {
                if (itemClearForeColor == value)
                    return;

                itemClearForeColor = value;
                Invalidate();
            }
        }
        #endregion
    }
}

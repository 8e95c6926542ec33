/*
 * Holds the settings of a clear button that a DropDownListPlus owner draws: whether it is shown,
 * and its background and foreground colors for the normal and mouse-over states. Each setter
 * returns early when the new value equals the stored one, and otherwise calls back into the owner.
 * A color change only repaints, while a visibility change first has the owner recompute its
 * rectangles and then repaints. The type is converted through PropertyOrderConverter, and each
 * property carries a PropertyOrder number for the designer.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;

namespace QUASAREL
{
    [TypeConverter(typeof(PropertyOrderConverter))]
    public class DropDownListPlusClearButton
    {
        #region Fields
        /// <summary>
        /// Starts hidden, matching the DefaultValue(false) on Visible; if the two differ, the
        /// designer treats the initial value as changed and serializes it.
        /// </summary>
        private bool visible = false;

        /// <summary>
        /// This RGB triple is repeated as the string in BackNormalColor's DefaultValue, so change
        /// both together.
        /// </summary>
        private Color backNormalColor = Color.FromArgb(153, 204, 204);

        private Color foreNormalColor = Color.White;

        private Color backEnterColor = Color.FromArgb(130, 178, 178);

        private Color foreEnterColor = Color.White;
        #endregion

        #region Constructor
        /// <summary>
        /// Set once by the constructor and may be null; in that case both refresh methods do
        /// nothing, and property changes only update the fields.
        /// </summary>
        private DropDownListPlus owner = null;

        public DropDownListPlusClearButton(DropDownListPlus owner)
        {
            this.owner = owner;
        }
        #endregion

        #region Public  Method
        /// <summary>
        /// Repaint only, with no layout pass, which is enough for color changes.
        /// </summary>
        public void Invalidate()
        {
            if (owner != null)
            {
                owner.Invalidate();
            }
        }

        /// <summary>
        /// The rectangles are recomputed before Invalidate so that the repaint uses the new layout;
        /// swapping the two calls would paint with the old rectangles.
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
        /// 清除按钮是否显示
        /// </summary>
        [Description("是否显示清除按钮")]
        [PropertyOrder(-200)]
        [DefaultValue(false)]
        public bool Visible
        {
            get { return visible; }
            set
            {
                // Setting the current value, for example false when the button is already hidden,
                // skips both the layout pass and the repaint.
                if (visible == value)
                    return;
                visible = value;
                InitializeInvalidate();
            }
        }
        /// <summary>
        /// （清除）按钮背景颜色（常态）
        /// </summary>
        [Description("清除按钮背景色(正常)")]
        [PropertyOrder(-198)]
        [DefaultValue(typeof(Color), "153, 204, 204")]
        public Color BackNormalColor
        {
            get { return backNormalColor; }
            set
            {
                // Color equality compares the ARGB value together with the name and known-color
                // state, so a named color and an unnamed one with the same ARGB still count as
                // different and cause a repaint.
                if (backNormalColor == value)
                    return;

                backNormalColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// （清除）按钮前景颜色（常态）
        /// </summary>
        [Description("清除按钮前景色(正常)")]
        [PropertyOrder(-196)]
        [DefaultValue(typeof(Color), "White")]
        public Color ForeNormalColor
        {
            get { return foreNormalColor; }
            set
            {
                if (foreNormalColor == value)
                    return;

                foreNormalColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// （清除）按钮背景颜色（鼠标进入）
        /// </summary>
        [Description("清除按钮背景色(鼠标进入)")]
        [PropertyOrder(-194)]
        [DefaultValue(typeof(Color), "130, 178, 178")]
        public Color BackEnterColor
        {
            get { return backEnterColor; }
            set
            {
                if (backEnterColor == value)
                    return;

                backEnterColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 清除按钮前景颜色（鼠标进入）
        /// </summary>
        [Description("清除按钮前景色(鼠标进入)")]
        [PropertyOrder(-192)]
        [DefaultValue(typeof(Color), "White")]
        public Color ForeEnterColor
        {
            get { return foreEnterColor; }
            set
            {
                if (foreEnterColor == value)
                    return;

                foreEnterColor = value;
                Invalidate();
            }
        }
        #endregion
    }
}

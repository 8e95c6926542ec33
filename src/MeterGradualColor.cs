/*
 * Holds one gradient stop: a Position kept within 0 to 1 and the Color tied to it. Both setters
 * return early when the new value equals the stored one. Neither setter triggers a repaint; only
 * the collection's mutators invalidate the owning meter.
 */
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using QUASAREL.Design;

namespace QUASAREL
{
    /// <summary>
    /// 渐变颜色
    /// </summary>
    [TypeConverter(typeof(PropertyOrderConverter))]
    public class MeterGradualColor
    {
        /// <summary>
        /// 位置
        /// </summary>
        [Description("渐变范围值 0-1")]
        [PropertyOrder(-200)]
        [DefaultValue(0f)]
        public float Position
        {
            get
            {
                return position;
            }
            set
            {
                // Out-of-range input is clamped rather than rejected, so -0.2 is stored as 0 and
                // 1.5 as 1.
                if (value < 0)
                {
                    value = 0;
                }
                if (value > 1)
                {
                    value = 1;
                }
                // The comparison runs after clamping, so setting 1.5 when Position is already 1
                // changes nothing.
                if (position == value)
                {
                    return;
                }
                position = value;
            }
        }

        /// <summary>
        ///  颜色
        /// </summary>
        [Description("渐变范围值对应颜色")]
        [PropertyOrder(-198)]
        [DefaultValue(typeof(Color), "")]
        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                if (color == value)
                {
                    return;
                }
                color = value;
            }
        }


        /// <summary>
        /// A new stop starts at position 0 with Color.Empty, matching the DefaultValue attributes
        /// above.
        /// </summary>
        private float position = 0f;
        private Color color = Color.Empty;
    }
}

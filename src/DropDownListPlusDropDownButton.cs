/*
 * Holds the settings of the drop-down button that DropDownListPlus draws: its normal and
 * mouse-over background and foreground colors, and a DropDownFullArea flag. Every setter skips a
 * value equal to the stored one and otherwise only asks the owner to repaint. Unlike the
 * clear-button and item-style classes, this class has no InitializeInvalidate, so none of its
 * setters makes the owner recompute its rectangles. The owner comes in through the constructor and
 * may be null, in which case changes are stored but not drawn.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;

namespace QUASAREL
{
    [TypeConverter(typeof(PropertyOrderConverter))]
    public class DropDownListPlusDropDownButton
    {
        #region Fields
        /// <summary>
        /// Its Description limits this to single-select mode; the flag is only stored here, and how
        /// it is applied is up to the owner.
        /// </summary>
        private bool dropDownFullArea = false;

        /// <summary>
        /// These defaults are the same colors as the clear button's and must match the DefaultValue
        /// strings on the properties below.
        /// </summary>
        private Color backNormalColor = Color.FromArgb(153, 204, 204);

        private Color foreNormalColor = Color.White;

        private Color backEnterColor = Color.FromArgb(130, 178, 178);

        private Color foreEnterColor = Color.White;
        #endregion

        #region Constructor
        /// <summary>
        /// Set once by the constructor; a null owner turns Invalidate into a no-op.
        /// </summary>
        private DropDownListPlus owner = null;

        public DropDownListPlusDropDownButton(DropDownListPlus owner)
        {
            this.owner = owner;
        }
        #endregion

        #region Public  Method
        /// <summary>
        /// The only refresh path in this class: a repaint without InitializeRectangle.
        /// </summary>
        public void Invalidate()
        {
            if (owner != null)
            {
                owner.Invalidate();
            }
        }
        #endregion

        #region Public  Property
        /// <summary>
        /// 是否全部按钮显示为下拉按钮
        /// </summary>
        [Description("下拉按钮的有效区域是否为整个控件（只限于单选模式）")]
        [PropertyOrder(-194)]
        [DefaultValue(false)]
        public bool DropDownFullArea
        {
            get { return dropDownFullArea; }
            set
            {
                // Changing DropDownFullArea repaints but does not call InitializeRectangle, so any
                // layout the owner derives from the flag is not rebuilt here.
                if (dropDownFullArea == value)
                    return;

                dropDownFullArea = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 下拉按钮背景颜色（常态）
        /// </summary>
        [Description("下拉按钮背景色(正常)")]
        [PropertyOrder(-192)]
        [DefaultValue(typeof(Color), "153, 204, 204")]
        public Color BackNormalColor
        {
            get { return backNormalColor; }
            set
            {
                if (backNormalColor == value)
                    return;

                backNormalColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 下拉按钮前景颜色（常态）
        /// </summary>
        [Description("下拉按钮前景色(正常)")]
        [PropertyOrder(-190)]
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
        /// 下拉按钮背景颜色（鼠标进入）
        /// </summary>
        [Description("下拉按钮背景色(鼠标进入)")]
        [PropertyOrder(-188)]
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
        /// 下拉按钮前景颜色（鼠标进入）
        /// </summary>
        [Description("下拉按钮前景色(鼠标进入)")]
        [PropertyOrder(-186)]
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

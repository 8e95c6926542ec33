/*
 * Holds one breadcrumb entry: its text, a background and text color for each of three states,
 * custom data, and layout fields (BackRectF, TextSize, SymbolRectF, Path) that only this assembly
 * or a subclass can set. Each setter returns early when the value is unchanged. A text change asks
 * the owning BreadcrumbBar to recompute its layout and then repaint, while a color change only
 * repaints. The Owner link is set and cleared by the collection that holds the item, and both
 * refresh helpers check that the owner still lists this item before calling into it. Copy builds a
 * duplicate with no owner, so it can be added to a collection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Linq;

namespace QUASAREL
{
    /// <summary>
    /// BreadcrumbBarItem
    /// </summary>
    [TypeConverter(typeof(PropertyOrderConverter))]
    public class BreadcrumbBarItem
    {
        #region 属性

        //文本
        private string text;
        /// <summary>
        /// 获取或设置锚点标注文本
        /// </summary>
        [Description("文本"), DefaultValue("")]
        [PropertyOrder(- 200)]
        public string Text
        {
            get { return text; }
            set
            {
                // Returning early means assigning the same text again causes no layout pass and no
                // repaint.
                if (text == value) return;
                text = value;
                // Text decides the item's measured size, so the whole bar is laid out again, not
                // just repainted.
                InitializeInvalidate();
            }
        }

        /// <summary>
        /// All six colors start as Color.Empty and their setters only repaint, because a color
        /// never changes an item's size.
        /// </summary>
        private Color backNormalColor = Color.Empty;
        /// <summary>
        /// 背景颜色（正常）
        /// </summary>
        [Description("选项背景颜色（正常）(空值表示采用通用设置)"), DefaultValue(typeof(Color), "")]
        [PropertyOrder( - 198)]
        public Color BackNormalColor
        {
            get { return backNormalColor; }
            set
            {
                if (backNormalColor == value) return;
                backNormalColor = value;
                // Only a repaint is needed, because a color does not affect the layout.
                Invalidate();
            }
        }

        private Color textNormalColor = Color.Empty;

        /// <summary>
        /// 文本颜色（正常）
        /// </summary>
        [Description("选项文本颜色（正常）(空值表示采用通用设置)"), DefaultValue(typeof(Color), "")]
        [PropertyOrder(-196)]
        public Color TextNormalColor
        {
            get { return textNormalColor; }
            set
            {
                if (textNormalColor == value) return;
                textNormalColor = value;
                Invalidate();
            }
        }

        private Color backEnterColor = Color.Empty;
        /// <summary>
        /// 背景颜色（鼠标进入）
        /// </summary>
        [Description("选项背景颜色（鼠标进入）(空值表示采用通用设置)"), DefaultValue(typeof(Color), "")]
        [PropertyOrder(-194)]
        public Color BackEnterColor
        {
            get { return backEnterColor; }
            set
            {
                if (backEnterColor == value) return;
                backEnterColor = value;
                Invalidate();
            }
        }


        private Color textEnterColor = Color.Empty;
        /// <summary>
        /// 文本颜色（鼠标进入）
        /// </summary>
        [Description("选项文本颜色（鼠标进入）(空值表示采用通用设置)"), DefaultValue(typeof(Color), "")]
        [PropertyOrder(-192)]
        public Color TextEnterColor
        {
            get { return textEnterColor; }
            set
            {
                if (textEnterColor == value) return;
                textEnterColor = value;
                Invalidate();
            }
        }

        private Color backSelectedColor = Color.Empty;
        /// <summary>
        /// 背景颜色（选中）
        /// </summary>
        [Description("选项背景颜色（选中）(空值表示采用通用设置)"), DefaultValue(typeof(Color), "")]
        [PropertyOrder(- 190)]
        public Color BackSelectedColor
        {
            get { return backSelectedColor; }
            set
            {
                if (backSelectedColor == value) return;
                backSelectedColor = value;
                Invalidate();
            }
        }

        private Color textSelectedColor = Color.Empty;
        /// <summary>
        /// 文本颜色（选中）
        /// </summary>
        [Description("选项文本颜色（选中）(空值表示采用通用设置)"), DefaultValue(typeof(Color), "")]
        [PropertyOrder(-188)]
        public Color TextSelectedColor
        {
            get { return textSelectedColor; }
            set
            {
                if (textSelectedColor == value) return;
                textSelectedColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Tag is stored without any refresh, since drawing never reads it.
        /// </summary>
        private object tag = null;
        /// <summary>
        /// 自定义数据。
        /// </summary>
        [Description("自定义数据"), DefaultValue(null)]
        [Category("杂项"), Bindable(true)]
        [Localizable(false), TypeConverter(typeof(StringConverter))]
        [PropertyOrder(-187)]
        public virtual object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// Null means the item is in no bar. The collection sets this on add and clears it on
        /// removal, and every add path rejects an item whose Owner is not null.
        /// </summary>
        private BreadcrumbBar owner = null;
        /// <summary>
        /// 所属的容器
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BreadcrumbBar Owner
        {
            get { return owner; }
            // The setter is protected internal, so outside code cannot attach an item to a bar
            // without going through the collection.
            protected internal set { owner = value; }
        }


        /// <summary>
        /// 选项区域
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected internal RectangleF BackRectF { get; set; }

        /// <summary>
        /// 文本区域
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected internal SizeF TextSize { get; set; }

        /// <summary>
        /// 分隔符区域
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected internal RectangleF SymbolRectF { get; set; }

        /// <summary>
        /// 组成整个选项的边框
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected internal GraphicsPath Path { get; set; }

        

        #endregion

        #region 方法

        //刷新
        private void Invalidate()
        {
            // With no owner the new value is only stored; it is drawn once the item is added and
            // the bar repaints.
            if (owner != null)
            {
                // The collection's Contains compares by reference through IndexOf, so this is a
                // linear search on every property change.
                if (owner.Items.Contains(this))
                {
                    owner.Invalidate();
                }
                else
                {
                    // Clearing the link also lets the item pass the collection's Owner check, so
                    // it can be added again.
                    owner = null;//修正一个指向僵尸的指针
                }
            }
        }

        //重新计算布局并刷新
        private void InitializeInvalidate()
        {
            // This makes the same ownership check as Invalidate, but InitializeRectangle runs
            // before the repaint so that the repaint uses the new layout.
            if (owner != null)
            {
                if (owner.Items.Contains(this))
                {
                    owner.InitializeRectangle();
                    owner.Invalidate();
                }
                else
                {
                    owner = null;//修正一个指向僵尸的指针
                }
            }
        }

        #endregion

        /// <summary>
        /// 复制此选项
        /// </summary>
        /// <returns></returns>
        public virtual BreadcrumbBarItem Copy()
        {
            // The initializer runs the setters on an item that has no owner yet, so no refresh
            // happens. Tag is copied as a reference, so both items share one Tag object, and the
            // layout fields keep their defaults.
            BreadcrumbBarItem item = new BreadcrumbBarItem()
            {
                Text = Text,
                BackNormalColor = BackNormalColor,
                TextNormalColor = TextNormalColor,
                BackEnterColor = BackEnterColor,
                TextEnterColor = TextEnterColor,
                BackSelectedColor = BackSelectedColor,
                TextSelectedColor = TextSelectedColor,
                Tag = Tag,
            };

            // The copy's Owner is null, so it can be added to any collection.
            return item;
        }
    }
}

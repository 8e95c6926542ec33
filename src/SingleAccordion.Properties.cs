/*
 * Exposes the accordion's designer settings and hides inherited Control members the control does
 * not use. Setters return early on an unchanged value; otherwise they store it and do the
 * follow-up it needs. BorderVisible rebuilds layout, Multiple collapses every category, and
 * colours and alignment repaint. Nodes and the four style objects are created on first access with
 * a reference to this control and are serialized by content. SelectedNode keeps only content nodes
 * that belong to this control. The enums define alignment and the hover, expand/collapse and
 * tri-state override states used throughout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

namespace QUASAREL
{
    public partial class SingleAccordion : MainThreadAnimationControl
    {
        #region “布局”属性
        /* 布局属性：
         * BorderVisible
         * BorderColor
         * Multiple
         * Alignment
         * Nodes
         * LabelNodeStyle
         * CategoryNodeStyle
         * ContentNodeStyle
         * ScrollStyle
         * SelectedNode
        */

        private bool borderVisible = true;
        /// <summary>
        /// 获取或设置菜单控件是否显示边框
        /// </summary>
        [Description("是否显示边框")]
        [Category("杂项")]
        [PropertyOrder(-200)]
        [DefaultValue(true)]
        public bool BorderVisible
        {
            get { return borderVisible; }
            set
            {
                // Toggling the border changes displayRectangle by one pixel on each side, so every
                // rectangle is recomputed through InitializeRectangle.
                if (borderVisible == value) return;

                borderVisible = value;
                InitializeRectangle();
                Invalidate();
            }
        }

        /// <summary>
        /// The initial colour matches the DefaultValue string below, so the designer serializes it
        /// only when it differs.
        /// </summary>
        private Color borderColor = Color.FromArgb(110, 153, 153);
        /// <summary>
        /// 获取或设置菜单控件的边框颜色
        /// </summary>
        [Description(" 边框颜色")]
        [Category("杂项")]
        [PropertyOrder(-198)]
        [DefaultValue(typeof(Color), "110, 153, 153")]
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                if (borderColor == value) return;

                borderColor = value;
                Invalidate();
            }
        }

        private bool multiple = true;
        /// <summary>
        /// 获取或设置一个值，指示是否允许多个类别同时展开
        /// </summary>
        [Description("是否允许多个同时展开")]
        [Category("杂项")]
        [PropertyOrder(-197)]
        [DefaultValue(true)]
        public bool Multiple
        {
            get { return multiple; }
            set
            {
                if (multiple == value) return;

                // Any change collapses every category without animation. Collapsing is allowed in
                // both modes, so the call always runs, and switching to single mode never starts
                // with several categories open.
                multiple = value;
                ExpandCollapse(false);
            }
        }

        private SingleAccordionAlignments alignment = SingleAccordionAlignments.Left;
        /// <summary>
        /// 获取或设置节点内容的对齐方式。此属性会影响所有类别的节点对齐方式
        /// </summary>
        [Description("内容对其方式")]
        [Category("杂项")]
        [PropertyOrder(-196)]
        [DefaultValue(SingleAccordionAlignments.Left)]
        public SingleAccordionAlignments Alignment
        {
            get { return alignment; }
            set
            {
                if (alignment == value) return;

                alignment = value;
                // Only a repaint is needed, because row rectangles do not depend on alignment.
                // Text, image and fold positions are computed while drawing.
                Invalidate();
            }
        }

        SingleAccordionNodeCollection nodeCollection;
        /// <summary>
        /// 获取包含在菜单控件中的 SingleAccordionCategoryNode、SingleAccordionLabelNode、SingleAccordionContentNode 集合。
        /// </summary>
        [Description("节点集合（SingleAccordionCategoryNode、SingleAccordionLabelNode、SingleAccordionContentNode）")]
        [PropertyOrder(-186)]
        [Category("杂项")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleAccordionNodeCollection Nodes
        {
            get
            {
                // Created on first access with a reference to this control, so the getter never
                // returns null and the designer fills the same instance.
                if (nodeCollection == null) nodeCollection = new SingleAccordionNodeCollection(this);
                return nodeCollection;
            }
        }

        SingleAccordionLabelNodeStyle labelNodeStyle;
        /// <summary>
        /// 获取菜单控件中标签节点的通用样式。
        /// </summary>
        [Description("标签节点样式(通用)")]
        [Category("杂项")]
        [PropertyOrder(-180)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleAccordionLabelNodeStyle LabelNodeStyle
        {
            get
            {
                // The style objects follow the same lazy pattern; the same holds for the category,
                // content and scroll styles below.
                if (labelNodeStyle == null) labelNodeStyle = new SingleAccordionLabelNodeStyle(this);
                return labelNodeStyle;
            }
        }

        SingleAccordionCategoryStyle categoryNodeStyle;
        /// <summary>
        /// 获取菜单控件中类别节点的通用样式。
        /// </summary>
        [Description("类别节点样式(通用)")]
        [Category("杂项")]
        [PropertyOrder(-179)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleAccordionCategoryStyle CategoryNodeStyle
        {
            get
            {
                if (categoryNodeStyle == null) categoryNodeStyle = new SingleAccordionCategoryStyle(this);
                return categoryNodeStyle;
            }
        }

        SingleAccordionContentNodeStyle contentNodeStyle;
        /// <summary>
        /// 获取菜单控件中内容节点的通用样式。
        /// </summary>
        [Description("内容节点样式(通用)")]
        [Category("杂项")]
        [PropertyOrder(-178)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleAccordionContentNodeStyle ContentNodeStyle
        {
            get
            {
                if (contentNodeStyle == null) contentNodeStyle = new SingleAccordionContentNodeStyle(this);
                return contentNodeStyle;
            }
        }

        SingleAccordionScrollStyle scrollStyle;
        /// <summary>
        /// 获取菜单控件中滚动条的通用样式。
        /// </summary>
        [Description("滚动条")]
        [Category("杂项")]
        [PropertyOrder(-176)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleAccordionScrollStyle ScrollStyle
        {
            get
            {
                if (scrollStyle == null) scrollStyle = new SingleAccordionScrollStyle(this);
                return scrollStyle;
            }
        }

        SingleAccordionContentNode selectedNode = null;
        /// <summary>
        /// 获取或设置选中的内容节点。
        /// </summary>
        [Description("选中的内容节点")]
        [Category("杂项")]
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SingleAccordionContentNode SelectedNode
        {
            get { return selectedNode; }
            set
            {
                // The value is kept only if it is a top-level node or a child of a top-level
                // category, compared by reference. Anything else, including null, resolves to null
                // and clears the selection.
                SingleAccordionContentNode vSelectedNode = null;
                if (value != null)
                {
                    foreach (SingleAccordionNode node in this.Nodes)
                    {
                        if (node == value)
                        {
                            vSelectedNode = value;
                            break;
                        }
                        else if (node is SingleAccordionCategoryNode)
                        {
                            SingleAccordionCategoryNode category_node = (SingleAccordionCategoryNode)node;
                            foreach (SingleAccordionContentNode content_node in category_node.Childrens)
                            {
                                if (content_node == value)
                                {
                                    vSelectedNode = value;
                                    break;
                                }
                            }
                        }
                    }
                }

                // No event and no repaint when the resolved selection is unchanged.
                // SelectedNodeChanged is not raised in design mode; the repaint always follows a
                // change.
                if (selectedNode == vSelectedNode) return;

                selectedNode = vSelectedNode;
                if (!DesignMode)
                {
                    OnSelectedNodeChanged(EventArgs.Empty);
                }
                Invalidate();
            }
        }
        #endregion

        #region 新增属性
        /// <summary>
        /// 控件默认大小
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(150, 300);
            }
        }

        /// <summary>
        /// 获取或设置控件背景色默认
        /// </summary>
        [DefaultValue(typeof(Color), "143, 195, 195")]
        public override Color BackColor
        {
            // Forwards to the base. The override carries the DefaultValue that matches the colour
            // set in the constructor.
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
        #endregion

        #region 新隐藏的继承属性
        /// <summary>
        /// 控件默认输入法模式。
        /// </summary>
        protected override ImeMode DefaultImeMode
        {
            get
            {
                // The input method editor is disabled by default for this control.
                return System.Windows.Forms.ImeMode.Disable;
            }
        }

        /// <summary>
        /// 继承 控件内边剧
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Padding Padding
        {
            // The hidden members below forward to the base unchanged. Declaring them with new plus
            // Browsable(false) and EditorBrowsable(Never) removes them from the property grid and
            // IntelliSense, but code holding a Control reference still reaches the base members.
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        /// <summary>
        /// 继承 控件 Tab 键顺序
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new int TabIndex
        {
            get
            {
                return base.TabIndex;
            }
            set
            {
                base.TabIndex = value;
            }
        }

        /// <summary>
        /// 继承 控件 tab键开关
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new bool TabStop
        {
            get
            {
                // DefaultValue(false) matches the constructor, which turns TabStop off.
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }

        /// <summary>
        /// 继承 控件背景图片
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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

        /// <summary>
        /// 继承 控件背景图片布局
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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

        /// <summary>
        /// 继承 控件文本
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            // Text is hidden and not serialized; each node carries its own text.
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// 继承 控件文本颜色
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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

        /// <summary>
        /// 继承 控件对齐方式
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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
        /// 继承 控件输入法模式？
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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
        #endregion

        #region 新继承事件
        /// <summary>
        /// 继承 在 Padding 属性更改时发生。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler PaddingChanged
        {
            // The hidden events forward subscriptions to the base events, so subscribing through
            // either declaration has the same effect.
            add
            {
                base.PaddingChanged += value;
            }
            remove
            {
                base.PaddingChanged -= value;
            }
        }

        /// <summary>
        /// 继承 在 TabIndex 属性值更改时发生。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler TabIndexChanged
        {
            add
            {
                base.TabIndexChanged += value;
            }
            remove
            {
                base.TabIndexChanged -= value;
            }
        }

        /// <summary>
        /// 继承 在 TabStop 属性值更改时发生。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler TabStopChanged
        {
            add
            {
                base.TabStopChanged += value;
            }
            remove
            {
                base.TabStopChanged -= value;
            }
        }

        /// <summary>
        /// 继承 在 BackgroundImage 属性值更改时发生。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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

        /// <summary>
        /// 继承 当 BackgroundImageLayout 属性更改时发生。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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
        /// 继承 在 Text 属性更改时发生。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler TextChanged
        {
            add
            {
                base.TextChanged += value;
            }
            remove
            {
                base.TextChanged -= value;
            }
        }

        /// <summary>
        /// 继承 当 ForeColor 属性更改时发生。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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
        /// 继承 在更改 RightToLeft 属性值后发生。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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
        /// 继承 在 ImeMode 属性值更改时发生。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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

        /// <summary>
        /// Click and DoubleClick are hidden and, with standard click handling off, are not raised
        /// by mouse input. Row clicks arrive through NodeClick instead.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler Click
        {
            add
            {
                base.Click += value;
            }
            remove
            {
                base.Click -= value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event MouseEventHandler MouseClick
        {
            add
            {
                base.MouseClick += value;
            }
            remove
            {
                base.MouseClick -= value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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
        #endregion
    }

    /// <summary>
    /// Left and Right place the image beside the text, show the fold arrow and allow hover sliding.
    /// Center centres the text and hides image and fold arrow.
    /// </summary>
    public enum SingleAccordionAlignments
    {
        /// <summary> 左对齐 </summary>
        [Description("左对齐")]
        Left,

        /// <summary> 中对齐 </summary>
        [Description("中对齐")]
        Center,

        /// <summary> 右对齐 </summary>
        [Description("右对齐")]
        Right
    }

    /// <summary>
    /// MouseEntering and MouseLeaveing are timed transitions kept in mouseAnimationList. MouseEnter
    /// and MouseLeave are rest states, with used time reset to 0 when reached.
    /// </summary>
    public enum SingleAccordionNodeMouseAnimationStatuss
    {
        /// <summary> 鼠标离开 </summary>
        MouseLeave,

        /// <summary> 鼠标进入完毕 </summary>
        MouseEnter,

        /// <summary> 鼠标进入过程 </summary>
        MouseEntering,

        /// <summary> 鼠标离开过程 </summary>
        MouseLeaveing
    }

    /// <summary>
    /// Only Expanding and Collapseing stay in ecAnimationList. Collapseed gives a container height
    /// of 0 and Expanded the full height of all children.
    /// </summary>
    public enum SingleAccordionNodeECAnimationStatuss
    {
        /// <summary> 折叠完毕 </summary>
        Collapseed,

        /// <summary> 展开完毕 </summary>
        Expanded,

        /// <summary> 展开过程 </summary>
        Expanding,

        /// <summary> 折叠过程 </summary>
        Collapseing
    }

    /// <summary>
    /// 节点鼠标移入动画是否启用 (Auto 采用通用样式设置)
    /// </summary>
    public enum SingleAccordionMouseAnimationEnableds
    {
        /// <summary> 采用通用样式设置 </summary>
        Auto,

        /// <summary> 启用 </summary>
        True,

        /// <summary> 不启用 </summary>
        False
    }

    /// <summary>
    /// 节点图片是否显示 (Auto 采用通用样式设置)
    /// </summary>
    public enum SingleAccordionNodeImageVisibles
    {
        /// <summary> 采用通用样式设置 </summary>
        Auto,

        /// <summary> 显示 </summary>
        True,

        /// <summary> 不显示 </summary>
        False
    }
}

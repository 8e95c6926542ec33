using System.ComponentModel;
using System.Drawing;

namespace QUASAREL
{
    /// <summary>
    /// 手风琴菜单类别节点 (可展开折叠子节点的标题行)
    /// </summary>
    public class SingleAccordionCategoryNode : SingleAccordionNode
    {
        public SingleAccordionCategoryNode()
        {
            // The collection is bound to this node, so every child added to it gets this node as
            // Parent and takes this node's Owner.
            childrens = new SingleAccordionContentNodeCollection(this);
        }

        SingleAccordionContentNodeCollection childrens;
        /// <summary>
        /// There is no setter. With Content serialization the designer fills the existing
        /// collection through Add, and the grid does not show it.
        /// </summary>
        [Description("子节点集合（SingleAccordionContentNode）"), Category("杂项"), PropertyOrder(-184)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleAccordionContentNodeCollection Childrens
        {
            get { return childrens; }
        }


        [Description("是否展开"), Category("杂项"), PropertyOrder(-182)]
        [DefaultValue(false)]
        public bool Expand
        {
            // An animation on its way open counts as expanded.
            get { return ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanded || ECAnimationStatus == SingleAccordionNodeECAnimationStatuss.Expanding; }
            // Setting it jumps to the end state without animation; SingleAccordion.ExpandCollapse
            // animates.
            set
            {
                ECAnimationStatus = value ? SingleAccordionNodeECAnimationStatuss.Expanded : SingleAccordionNodeECAnimationStatuss.Collapseed;
                // The elapsed time is reset so that a later animation on this node starts from
                // zero.
                ECAnimationUsedTime = 0;

                if (Owner != null)
                {
                    // Layout runs before the repaint so the repaint uses the new heights. With no
                    // owner the state is only stored, and layout happens once the node is added to
                    // a control.
                    Owner.InitializeRectangle();
                    Owner.Invalidate();
                }
            }
        }


        /// <summary>
        /// The empty string converts to Color.Empty, which matches the field's initial value, so
        /// the designer writes this colour only when it has been set.
        /// </summary>
        [Description("折叠图标颜色（正常）"), Category("杂项"), PropertyOrder(-136)]
        [DefaultValue(typeof(Color), "")]
        public Color FoldNormalColor
        {
            get { return foldNormalColor; }
            set
            {
                if (foldNormalColor == value) { return; }
                foldNormalColor = value;

                Invalidate();
            }
        }
        Color foldNormalColor = Color.Empty;


        [Description("折叠图标颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-135)]
        [DefaultValue(typeof(Color), "")]
        public Color FoldEnterColor
        {
            get { return foldEnterColor; }
            set
            {
                if (foldEnterColor == value) { return; }
                foldEnterColor = value;

                Invalidate();
            }
        }
        Color foldEnterColor = Color.Empty;


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SingleAccordionNodeECAnimationStatuss ECAnimationStatus
        {
            get { return eCAnimationStatus; }
            // Expand/collapse state, written only by the library or a subclass.
            protected internal set { eCAnimationStatus = value; }
        }
        SingleAccordionNodeECAnimationStatuss eCAnimationStatus = SingleAccordionNodeECAnimationStatuss.Collapseed;


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ECAnimationUsedTime
        {
            get { return eCAnimationUsedTime; }
            // This is the elapsed time of the expand/collapse animation. Setting Expand puts it
            // back to 0.
            protected internal set { eCAnimationUsedTime = value; }
        }
        int eCAnimationUsedTime = 0;


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle ContainerRect
        {
            get { return containerRect; }
            // The currently open part below the header, in content coordinates.
            protected internal set { containerRect = value; }
        }
        Rectangle containerRect = Rectangle.Empty;


        /// <summary>
        /// 复制节点；childrens 为 false 时不复制子节点
        /// </summary>
        public override SingleAccordionNode Copy(bool childrens)
        {
            SingleAccordionCategoryNode node = (SingleAccordionCategoryNode)base.Copy(childrens);
            // The copy gets a fresh collection of its own, so children added below get the copy as
            // Parent and the source's collection is left untouched.
            node.childrens = new SingleAccordionContentNodeCollection(node);
            // The copy takes the end state of a running animation: Expanding becomes Expanded,
            // anything else becomes Collapseed. It starts with no elapsed time and no open area.
            node.eCAnimationStatus = Expand ? SingleAccordionNodeECAnimationStatuss.Expanded : SingleAccordionNodeECAnimationStatuss.Collapseed;
            node.eCAnimationUsedTime = 0;
            node.containerRect = Rectangle.Empty;
            if (childrens)
            {
                // The parameter hides the field here. Childrens is still this node's list, and
                // each child is copied without children of its own.
                foreach (SingleAccordionContentNode child in Childrens)
                {
                    node.Childrens.Add((SingleAccordionContentNode)child.Copy(false));
                }
            }
            return node;
        }
    }

    /// <summary>
    /// 手风琴菜单内容节点 (可选中的行)
    /// </summary>
    public class SingleAccordionContentNode : SingleAccordionNode
    {
        [Description(" 背景颜色（选中）"), Category("杂项"), PropertyOrder(-142)]
        [DefaultValue(typeof(Color), "")]
        public Color BackSelectedColor
        {
            get { return backSelectedColor; }
            set
            {
                if (backSelectedColor == value) { return; }
                backSelectedColor = value;

                Invalidate();
            }
        }
        Color backSelectedColor = Color.Empty;


        [Description("文本颜色（选中）"), Category("杂项"), PropertyOrder(-140)]
        [DefaultValue(typeof(Color), "")]
        public Color TextSelectedColor
        {
            get { return textSelectedColor; }
            set
            {
                if (textSelectedColor == value) { return; }
                textSelectedColor = value;

                Invalidate();
            }
        }
        Color textSelectedColor = Color.Empty;
    }

    /// <summary>
    /// 手风琴菜单标签节点 (只触发 NodeClick 的标题行)
    /// </summary>
    public class SingleAccordionLabelNode : SingleAccordionNode
    {
    }
}

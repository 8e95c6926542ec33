/*
 * Holds the display and layout settings of one accordion node and tells the owning control when a
 * setting changes. Most public setters return early when the value has not changed, and many first
 * clamp it so nothing below -1 is stored. After a change they either ask the control to repaint,
 * or, for the top and bottom margin, to recompute its rectangles and then repaint. The control is
 * found by following Parent links to the root and reading the root's owner field, and Level counts
 * those same links. Copy clones a node and cuts the clone loose from its tree, its control and its
 * animation state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using QUASAREL.Design;

namespace QUASAREL
{
    /// <summary>
    /// The converter works with the PropertyOrder value on each property to order them in a
    /// property grid.
    /// </summary>
    [TypeConverter(typeof(PropertyOrderConverter))]
    public abstract class SingleAccordionNode
    {
        [Description("是否启用节点鼠标动画（Auto采用通用设置）"), Category("杂项"), PropertyOrder(-190)]
        [DefaultValue(SingleAccordionMouseAnimationEnableds.Auto)]
        public SingleAccordionMouseAnimationEnableds MouseAnimationEnabled
        {
            get { return mouseAnimationEnabled; }
            set
            {
                // Once the field is updated, the control reached through Owner is told to remove
                // its node mouse animation. A node that is in no control only stores the value.
                if (mouseAnimationEnabled == value) { return; }
                mouseAnimationEnabled = value;

                if (Owner != null)
                {
                    Owner.RemoveNodeMouseAnimation();
                }
            }
        }
        SingleAccordionMouseAnimationEnableds mouseAnimationEnabled = SingleAccordionMouseAnimationEnableds.Auto;


        [Description("左右滑动动画距离（-1采用通用设置）"), Category("杂项"), PropertyOrder(-188)]
        [DefaultValue(-1)]
        public int LRAnimationDistance
        {
            get { return lRAnimationDistance; }
            set
            {
                // Anything below -1 is stored as -1, so -5 becomes -1. Unlike most setters here, a
                // change does not request a repaint.
                if (value < -1) { value = -1; }
                if (lRAnimationDistance == value) { return; }
                lRAnimationDistance = value;
            }
        }
        int lRAnimationDistance = -1;


        [Description("上下外边距"), Category("杂项"), PropertyOrder(-186)]
        [DefaultValue(typeof(TBMargin), "-1, -1")]
        public TBMargin TBMargin
        {
            get { return tBMargin; }
            set
            {
                // Each side is clamped on its own, so (-3, 4) is stored as (-1, 4). The change
                // goes through InitializeInvalidate, which recomputes the control's rectangles
                // before repainting, where the other setters only repaint.
                if (value.Top < -1) { value.Top = -1; }
                if (value.Bottom < -1) { value.Bottom = -1; }
                if (tBMargin == value) { return; }
                tBMargin = value;

                InitializeInvalidate();
            }
        }
        TBMargin tBMargin = new TBMargin(-1, -1);



        [Description("文本左右外边距 （-1采用通用设置）"), Category("杂项"), PropertyOrder(-170)]
        [DefaultValue(typeof(LRMargin), "-1, -1")]
        public LRMargin TextLRMargin
        {
            get { return textLRMargin; }
            set
            {
                // Left and right are clamped separately, so (5, -9) is stored as (5, -1).
                if (value.Left < -1) { value.Left = -1; }
                if (value.Right < -1) { value.Right = -1; }
                if (textLRMargin == value) { return; }
                textLRMargin = value;

                Invalidate();
            }
        }
        LRMargin textLRMargin = new LRMargin(-1, -1);


        [Description("节点文本"), Category("杂项"), PropertyOrder(-168)]
        [DefaultValue("")]
        public string Text
        {
            get { return text; }
            set
            {
                // A null value is stored as it is. The empty string is the default.
                if (text == value) { return; }
                text = value;

                Invalidate();
            }
        }
        string text = "";


        [Description("节点标识"), Category("杂项"), PropertyOrder(-167)]
        [DefaultValue("")]
        public string Key
        {
            get { return key; }
            set
            {
                // Trim runs before the comparison, so assigning " a " to a node whose key is "a"
                // changes nothing. A null value throws at Trim. A key change does not repaint.
                value = value.Trim();
                if (key == value) { return; }
                key = value;
            }
        }
        string key = "";


        [Description("节点自定义数据"), Category("杂项"), PropertyOrder(-166)]
        [DefaultValue(null)]
        [Bindable(true), Localizable(false), TypeConverter(typeof(StringConverter))]
        public object Tag
        {
            get { return tag; }
            // Stored without a comparison or a repaint. A copied node shares this same object.
            set { tag = value; }
        }
        object tag = null;




        [Description(" 背景颜色（正常）"), Category("杂项"), PropertyOrder(-150)]
        [DefaultValue(typeof(Color), "")]
        public Color BackNormalColor
        {
            get
            {
                return backNormalColor;
            }
            set
            {
                // The four colours default to Color.Empty, and that value is stored like any
                // other.
                if (backNormalColor == value) { return; }
                backNormalColor = value;

                Invalidate();
            }
        }
        Color backNormalColor = Color.Empty;



        [Description("文本颜色（正常）"), Category("杂项"), PropertyOrder(-148)]
        [DefaultValue(typeof(Color), "")]
        public Color TextNormalColor
        {
            get
            {
                return textNormalColor;
            }
            set
            {
                if (textNormalColor == value) { return; }
                textNormalColor = value;

                Invalidate();
            }
        }
        Color textNormalColor = Color.Empty;


        [Description(" 背景颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-146)]
        [DefaultValue(typeof(Color), "")]
        public Color BackEnterColor
        {
            get
            {
                return backEnterColor;
            }
            set
            {
                if (backEnterColor == value) { return; }
                backEnterColor = value;

                Invalidate();
            }
        }
        Color backEnterColor = Color.Empty;



        [Description(" 文本颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-144)]
        [DefaultValue(typeof(Color), "")]
        public Color TextEnterColor
        {
            get
            {
                return textEnterColor;
            }
            set
            {
                if (textEnterColor == value) { return; }
                textEnterColor = value;

                Invalidate();
            }
        }
        Color textEnterColor = Color.Empty;



        [Description("是否显示分隔线"), Category("杂项"), PropertyOrder(-138)]
        [DefaultValue(false)]
        public virtual bool SplitterLineVisible
        {
            get
            {
                return splitterLineVisible;
            }
            set
            {
                // Virtual, so a derived node may supply its own value or react differently to a
                // change.
                if (splitterLineVisible == value) { return; }
                splitterLineVisible = value;

                Invalidate();
            }
        }
        bool splitterLineVisible = false;


        [Description(" 分隔线颜色"), Category("杂项"), PropertyOrder(-137)]
        [DefaultValue(typeof(Color), "")]
        [Editor(typeof(Design.AlphaColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color SplitterLineColor
        {
            get
            {
                return splitterLineColor;
            }
            set
            {
                if (splitterLineColor == value) { return; }
                splitterLineColor = value;

                Invalidate();
            }
        }
        Color splitterLineColor = Color.Empty;




        [Description("是否显示图片（Auto采用通用设置）"), Category("杂项"), PropertyOrder(-130)]
        [DefaultValue(SingleAccordionNodeImageVisibles.Auto)]
        public SingleAccordionNodeImageVisibles ImageVisible
        {
            get
            {
                return imageVisible;
            }
            set
            {
                if (imageVisible == value) { return; }
                imageVisible = value;

                Invalidate();
            }
        }
        SingleAccordionNodeImageVisibles imageVisible = SingleAccordionNodeImageVisibles.Auto;



        [Description("图片左右外边距"), Category("杂项"), PropertyOrder(-128)]
        [DefaultValue(typeof(LRMargin), "-1, -1")]
        public LRMargin ImageLRMargin
        {
            get { return imageLRMargin; }
            set
            {
                // Same clamping as the text margins: (-4, 2) becomes (-1, 2).
                if (value.Left < -1) { value.Left = -1; }
                if (value.Right < -1) { value.Right = -1; }
                if (imageLRMargin == value) { return; }
                imageLRMargin = value;

                Invalidate();
            }
        }
        LRMargin imageLRMargin = new LRMargin(-1, -1);


        [Description("图片Size"), Category("杂项"), PropertyOrder(-126)]
        [DefaultValue(typeof(Size), "-1, -1")]
        public Size ImageSize
        {
            get { return imageSize; }
            set
            {
                // Width and height are clamped separately, so (-2, 16) is stored as (-1, 16).
                if (value.Width < -1) { value.Width = -1; }
                if (value.Height < -1) { value.Height = -1; }
                if (imageSize == value) { return; }
                imageSize = value;

                Invalidate();
            }
        }
        Size imageSize = new Size(-1, -1);



        [Description("图片"), Category("杂项"), PropertyOrder(-124)]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public virtual Image Image
        {
            get { return image; }
            set
            {
                // The comparison is by reference, so assigning the same Image object again does
                // not repaint.
                if (image == value) { return; }
                image = value;

                Invalidate();
            }
        }
        Image image = null;



        [Description("父节点(SingleAccordionCategoryNode)")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SingleAccordionNode Parent
        {
            get { return parent; }
            // Only derived classes or code in the same assembly can attach a node under a parent,
            // so the tree shape stays under their control.
            protected internal set { parent = value; }
        }
        SingleAccordionNode parent = null;


        [Description("获取节点所属的控件")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SingleAccordion Owner
        {
            get
            {
                // For node C under B under root A, the loop goes C to B to A, finds that A has no
                // parent, and returns A's owner. Setting Owner writes this node's own field, which
                // the getter reads only when this node is the root.
                SingleAccordionNode n = this;
                while (true)
                {
                    if (n.Parent == null) { return n.owner; }
                    n = n.Parent;
                }
            }
            protected internal set { owner = value; }
        }
        SingleAccordion owner = null;


        [Description("获取节点等级深度（0开始）")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Level
        {
            get
            {
                // A root returns 0, and node C under B under root A returns 2, one per Parent link
                // followed.
                int level = 0;
                SingleAccordionNode n = this;
                while (true)
                {
                    if (n.Parent == null) { return level; }
                    level++;
                    n = n.Parent;
                }
            }
        }


        [Description("鼠标是否进入节点")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsMouseEnter
        {
            get
            {
                SingleAccordion owner = Owner;
                // A node outside any control is never reported as entered. Otherwise the node the
                // control reports is compared with this one by reference.
                if (owner == null) { return false; }
                else { return (owner.GetMouseEnterNode() == this); }
            }
        }





        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle Rect
        {
            get { return rect; }
            // Starts empty and can be set only by derived classes or code in the same assembly.
            // Copy resets it to empty.
            protected internal set { rect = value; }
        }
        Rectangle rect = Rectangle.Empty;




        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SingleAccordionNodeMouseAnimationStatuss MouseAnimationStatus
        {
            get { return mouseAnimationStatus; }
            // Defaults to MouseLeave and, together with MouseAnimationUsedTime at 0, forms the
            // resting state that Copy restores.
            protected internal set { mouseAnimationStatus = value; }
        }
        SingleAccordionNodeMouseAnimationStatuss mouseAnimationStatus = SingleAccordionNodeMouseAnimationStatuss.MouseLeave;


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MouseAnimationUsedTime
        {
            get { return mouseAnimationUsedTime; }
            protected internal set { mouseAnimationUsedTime = value; }
        }
        int mouseAnimationUsedTime = 0;




        /// <summary>
        /// 复制节点 (不属于任何控件和父节点)
        /// </summary>
        /// <param name="childrens">是否同时复制子节点</param>
        public virtual SingleAccordionNode Copy(bool childrens)
        {
            // The settings are copied as they are; the place in a control and the layout and
            // animation state are not.
            SingleAccordionNode node = (SingleAccordionNode)MemberwiseClone();
            // With no parent and no owner, the clone is a root outside any control. Its Owner
            // returns null, and Invalidate and InitializeInvalidate do nothing until it is
            // attached. MemberwiseClone copies references, so Image and Tag stay shared with the
            // source node.
            node.parent = null;
            node.owner = null;
            node.rect = Rectangle.Empty;
            node.mouseAnimationStatus = SingleAccordionNodeMouseAnimationStatuss.MouseLeave;
            node.mouseAnimationUsedTime = 0;
            return node;
        }


        protected internal virtual void Invalidate()
        {
            // This reads the node's own owner field, not the Owner property. A node whose own
            // field is null requests no repaint, even when its root is in a control.
            if (owner != null)
            {
                owner.Invalidate();
            }
        }


        protected internal virtual void InitializeInvalidate()
        {
            // Like Invalidate, this checks only this node's own owner field.
            if (owner != null)
            {
                // The three update calls run before Invalidate, so the repaint draws with the
                // recomputed rectangles and scroll values rather than the old ones.
                owner.UpdateRealityRectangle();
                owner.UpdateAllNodeRectangle();
                owner.UpdateScrollRectangle();

                owner.Invalidate();
            }
        }

    }

}

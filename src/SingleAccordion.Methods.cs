/*
 * Declares the accordion's shared state, its constructor and hit-test helpers, and the
 * event-argument types its painting passes to handlers. The control tracks three animation lists,
 * the display rectangle (client area minus border), a content rectangle whose height is the sum of
 * all rows, the scroll offset realityRectangle_Y, and the press and hover targets. Input,
 * animation and layout code all read and write these fields. The constructor turns on owner-drawn,
 * double-buffered painting and builds the first layout. The three EventArgs classes are fixed
 * snapshots apart from Cancel, carrying the Graphics, the rectangles and the shared brushes and
 * pens used for one node or the background.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace QUASAREL
{
    public partial class SingleAccordion : MainThreadAnimationControl
    {
        /* 内部变量：
         * object mouseenterObject、int mousedownType（没有-1、一般=1、滚动条=2）、object mousedownObject、Point mousedownPoint
         * Rectangle displayRectangle、Rectangle realityRectangle、int realityRectangle_Y
         * bool initializeing
         * List<SingleAccordionNode> mouseAnimationList、List<SingleAccordionCategoryNode> ecAnimationList、List<SingleAccordionCustomAnimation> customAnimationList
        */
        /* 组件末尾方法：
         * GetScrollVisible()
         * HitTestSroll()
         * HitTestCategoryNode()
         */

        private List<SingleAccordionNode> mouseAnimationList = new List<SingleAccordionNode>();
        /// <summary>
        /// Together with mouseAnimationList above, this holds only items in transition. Each
        /// category appears at most once, because every Add is preceded by an IndexOf check.
        /// </summary>
        private List<SingleAccordionCategoryNode> ecAnimationList = new List<SingleAccordionCategoryNode>();
        /// <summary>
        /// Custom animations are identified by a trimmed key plus a target compared by reference.
        /// </summary>
        private List<SingleAccordionCustomAnimation> customAnimationList = new List<SingleAccordionCustomAnimation>();

        /// <summary>
        /// The client area minus a one-pixel border on each side when BorderVisible is set. Every
        /// hit test first checks a point against it.
        /// </summary>
        Rectangle displayRectangle = Rectangle.Empty;
        /// <summary>
        /// Same X, Y and width as displayRectangle; its height is the total height of all rows.
        /// Node Rects are laid out inside it in content coordinates.
        /// </summary>
        Rectangle realityRectangle = Rectangle.Empty;

        /// <summary>
        /// Ranges from display height minus content height up to 0. Content-to-client conversion is
        /// y + realityRectangle_Y, and the reverse is y − realityRectangle_Y.
        /// </summary>
        int realityRectangle_Y = 0;
        /// <summary>
        /// -1 means nothing pressed, 1 a node pressed and 2 the scroll slide pressed.
        /// </summary>
        int mousedownType = -1;
        /// <summary>
        /// The node or ScrollStyle under the left press. OnMouseUp tests it again against the
        /// release point.
        /// </summary>
        object mousedownObject = null;
        Point mousedownPoint = Point.Empty;
        /// <summary>
        /// The scroll offset captured when the slide is pressed. Dragging computes the new offset
        /// from it and the total pointer movement.
        /// </summary>
        int mousedownRealityRectangleY = 0;
        /// <summary>
        /// A node, ScrollStyle or null. Node colours and the slide colour depend on it.
        /// </summary>
        object mouseenterObject = null;
        /// <summary>
        /// While set, InitializeRectangle does nothing, so a batch of changes relayouts once after
        /// the flag is cleared.
        /// </summary>
        bool initializeing = false;
        /// <summary>
        /// Whether the pointer is inside the control. It is consulted only when
        /// ScrollStyle.AutoHide is set.
        /// </summary>
        bool scrollVisible = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SingleAccordion()
        {
            // 启用或禁用控件中的样式位
            SetStyle(ControlStyles.UserPaint, true);
            // All painting happens in WM_PAINT into an off-screen buffer, so OnPaint's full redraw
            // of background, rows, bar and border does not flicker through a separate erase.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // ResizeRedraw repaints the whole control on every size change, since row widths
            // follow the client width.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Standard click handling is turned off, so the inherited Click and DoubleClick events
            // are not raised from mouse input. Clicks on rows are reported through NodeClick from
            // OnMouseUp.
            SetStyle(ControlStyles.StandardClick, false);
            SetStyle(ControlStyles.StandardDoubleClick, false);

            this.SuspendLayout();

            TabStop = false;
            // This colour matches the DefaultValue on the BackColor override, so the designer
            // serializes it only when changed.
            BackColor = Color.FromArgb(143, 195, 195);

            // The first layout runs in the constructor. Nodes is empty at this point, so the
            // content height and offset are both 0.
            InitializeRectangle();

            this.ResumeLayout();
        }

        /// <summary>
        /// 是否需要显示滚动条
        /// </summary>
        private bool GetScrollVisible()
        {
            // The bar is needed only when content is strictly taller than the display. Equal
            // heights show no bar.
            return realityRectangle.Height > displayRectangle.Height;
        }

        /// <summary>
        /// 获取滚动条信息
        /// </summary>
        /// <param name="control_point">控件内的坐标</param>
        internal bool HitTestSroll(Point control_point)
        {
            // True for any point on the bar, track included, and only while the bar is shown.
            return GetScrollVisible() && ScrollStyle.BarRect.Contains(control_point);
        }

        /// <summary>
        /// 获取类别节点信息
        /// </summary>
        /// <param name="control_point">控件内的坐标</param>
        internal SingleAccordionCategoryNode HitTestCategoryNode(Point control_point)
        {
            if (displayRectangle.Contains(control_point))
            {
                Point mouseLocation = new Point(control_point.X, -realityRectangle_Y + control_point.Y);
                foreach (SingleAccordionNode node in Nodes)
                {
                    if (node is SingleAccordionCategoryNode)
                    {
                        SingleAccordionCategoryNode category_node = (SingleAccordionCategoryNode)node;
                        // Unlike the other hit tests, the bottom edge here is exclusive. Only
                        // top-level category headers are returned; children and other node kinds
                        // are skipped.
                        if (category_node.Rect.Top <= mouseLocation.Y && mouseLocation.Y < category_node.Rect.Bottom)
                        {
                            return category_node;
                        }
                    }
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Passed to BackgroundDrawBefore with the whole client rectangle. Cancel is its only writable
    /// member.
    /// </summary>
    public class SingleAccordionBackgroundDrawBeforeEventArgs : EventArgs
    {
        private bool _cancel = false;
        private float _ScaleDpi = 1f;
        private Graphics _graphics;
        private Rectangle _menuRectangle;

        public SingleAccordionBackgroundDrawBeforeEventArgs(float ScaleDpi, Graphics graphics, Rectangle menuRectangle, bool cancel)
        {
            _ScaleDpi = ScaleDpi;
            _graphics = graphics;
            _menuRectangle = menuRectangle;
            _cancel = cancel;
        }

        /// <summary>
        /// 获取控件的 DPI 缩放比例。
        /// </summary>
        public float ScaleDpi
        {
            get { return _ScaleDpi; }
        }

        /// <summary>
        /// 图形对象
        /// </summary>
        public Graphics Graphics
        {
            get { return _graphics; }
        }

        /// <summary>
        /// 完整菜单的矩形
        /// </summary>
        public Rectangle MenuRectangle
        {
            get { return _menuRectangle; }
        }

        /// <summary>
        /// 是否取消本次绘制流程
        /// </summary>
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }

    /// <summary>
    /// Holds everything a Draw...Node method computed for one node before drawing. Rectangles are
    /// in client coordinates; the fold fields are false, empty, 0 and null for label and content
    /// nodes. The brushes and pens are the shared ones from OnPaint, already coloured, and are
    /// disposed when the paint ends.
    /// </summary>
    public class SingleAccordionNodeDrawBeforeEventArgs : EventArgs
    {
        private bool _cancel = false;

        private SingleAccordionNode _node;
        private float _ScaleDpi;
        private Graphics _graphics;
        private int _realityRectangleY;
        private Rectangle _nodeRectangle;
        private SolidBrush _nodeBackSolidBrush;
        private bool _isImageVisible;
        private Rectangle _nodeImageRectangle;
        private Image _nodeImageImage;
        private Rectangle _nodeTextRectangle;
        private SolidBrush _nodeTextSolidBrush;
        private bool _isFoldVisible;
        private Rectangle _nodeEcRectangle;
        private int _nodeEcFlodAngle;
        private Pen _nodeEcFlodPen;
        private bool _isSplitterVisible;
        private Rectangle _nodeSplitterLineRectangle;
        private Pen _nodeSplitterLinePen;

        /// <summary>
        /// 类别、标签、内容节点绘制前的一些数据
        /// </summary>
        public SingleAccordionNodeDrawBeforeEventArgs(
            SingleAccordionNode node,
            float ScaleDpi,
            Graphics graphics,
            int realityRectangleY,
            Rectangle nodeRectangle,
            SolidBrush nodeBackSolidBrush,
            bool isImageVisible,
            Rectangle nodeImageRectangle,
            Image nodeImageImage,
            Rectangle nodeTextRectangle,
            SolidBrush nodeTextSolidBrush,
            bool is_FoldVisible,
            Rectangle nodeEcRectangle,
            int nodeEcFlodAngle,
            Pen nodeEcFlodPen,
            bool isSplitterVisible,
            Rectangle nodeSplitterLineRectangle,
            Pen nodeSplitterLinePen,
            bool cancel
            )
        {
            _node = node;
            _ScaleDpi = ScaleDpi;
            _graphics = graphics;
            _realityRectangleY = realityRectangleY;
            _nodeRectangle = nodeRectangle;
            _nodeBackSolidBrush = nodeBackSolidBrush;
            _isImageVisible = isImageVisible;
            _nodeImageRectangle = nodeImageRectangle;
            _nodeImageImage = nodeImageImage;
            _nodeTextRectangle = nodeTextRectangle;
            _nodeTextSolidBrush = nodeTextSolidBrush;
            _isFoldVisible = is_FoldVisible;
            _nodeEcRectangle = nodeEcRectangle;
            _nodeEcFlodAngle = nodeEcFlodAngle;
            _nodeEcFlodPen = nodeEcFlodPen;
            _isSplitterVisible = isSplitterVisible;
            _nodeSplitterLineRectangle = nodeSplitterLineRectangle;
            _nodeSplitterLinePen = nodeSplitterLinePen;
            _cancel = cancel;
        }

        /// <summary>
        /// 获取节点信息
        /// </summary>
        public SingleAccordionNode Node
        {
            get { return _node; }
        }

        /// <summary>
        /// 获取控件的 DPI 缩放比例。
        /// </summary>
        public float ScaleDpi
        {
            get { return _ScaleDpi; }
        }
        /// <summary>
        /// 图形对象
        /// </summary>
        public Graphics Graphics
        {
            get { return _graphics; }
        }

        /// <summary>
        /// 节点区域坐标（没有计算滚动坐标）
        /// </summary>
        public int RealityRectangleY
        {
            // Adding this value to a node's Rect.Y gives the row's client Y, which is how
            // NodeRectangle was built.
            get { return _realityRectangleY; }
        }

        /// <summary>
        /// 节点位置
        /// </summary>
        public Rectangle NodeRectangle
        {
            get { return _nodeRectangle; }
        }

        /// <summary>
        /// 节点背景画刷
        /// </summary>
        public SolidBrush NodeBackSolidBrush
        {
            get { return _nodeBackSolidBrush; }
        }

        /// <summary>
        /// 节点图标是否可见
        /// </summary>
        public bool IsImageVisible
        {
            get { return _isImageVisible; }
        }

        /// <summary>
        /// 节点图标矩形位置
        /// </summary>
        public Rectangle NodeImageRectangle
        {
            get { return _nodeImageRectangle; }
        }

        /// <summary>
        /// 节点图标图片
        /// </summary>
        public Image NodeImageImage
        {
            get { return _nodeImageImage; }
        }

        /// <summary>
        /// 节点文字矩形位置
        /// </summary>
        public Rectangle NodeTextRectangle
        {
            get { return _nodeTextRectangle; }
        }

        /// <summary>
        /// 节点文字画刷
        /// </summary>
        public SolidBrush NodeTextSolidBrush
        {
            get { return _nodeTextSolidBrush; }
        }

        /// <summary>
        /// 节点折叠图标是否可见
        /// </summary>
        public bool IsFoldVisible
        {
            get { return _isFoldVisible; }
        }

        /// <summary>
        /// 节点折叠图标矩形位置
        /// </summary>
        public Rectangle NodeEcRectangle
        {
            get { return _nodeEcRectangle; }
        }

        /// <summary>
        /// 节点折叠图标角度
        /// </summary>
        public int NodeEcFlodAngle
        {
            get { return _nodeEcFlodAngle; }
        }

        /// <summary>
        /// 节点折叠图标画笔
        /// </summary>
        public Pen NodeEcFlodPen
        {
            get { return _nodeEcFlodPen; }
        }

        /// <summary>
        /// 节点分割线是否可见
        /// </summary>
        public bool IsSplitterVisible
        {
            get { return _isSplitterVisible; }
        }

        /// <summary>
        /// 节点分割线矩形位置
        /// </summary>
        public Rectangle NodeSplitterLineRectangle
        {
            get { return _nodeSplitterLineRectangle; }
        }

        /// <summary>
        /// 节点分割线画笔
        /// </summary>
        public Pen NodeSplitterLinePen
        {
            get { return _nodeSplitterLinePen; }
        }

        /// <summary>
        /// 是否取消本次节点绘制流程
        /// </summary>
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }

    /// <summary>
    /// Carries the same data as the before-arguments and is raised whether or not default drawing
    /// was cancelled. It has no Cancel.
    /// </summary>
    public class SingleAccordionNodeDrawAfterEventArgs : EventArgs
    {
        /// <summary>
        /// Only initialized to false; it has no setter.
        /// </summary>
        private bool _alwaysEventFalse = false;

        private SingleAccordionNode _node;
        private float _ScaleDpi;
        private Graphics _graphics;
        private int _realityRectangleY;
        private Rectangle _nodeRectangle;
        private SolidBrush _nodeBackSolidBrush;
        private bool _isImageVisible;
        private Rectangle _nodeImageRectangle;
        private Image _nodeImageImage;
        private Rectangle _nodeTextRectangle;
        private SolidBrush _nodeTextSolidBrush;
        private bool _isFoldVisible;
        private Rectangle _nodeEcRectangle;
        private int _nodeEcFlodAngle;
        private Pen _nodeEcFlodPen;
        private bool _isSplitterVisible;
        private Rectangle _nodeSplitterLineRectangle;
        private Pen _nodeSplitterLinePen;

        /// <summary>
        /// 类别、标签、内容节点绘制后的一些数据
        /// </summary>
        public SingleAccordionNodeDrawAfterEventArgs(
            SingleAccordionNode node, 
            float ScaleDpi, 
            Graphics graphics,
            int realityRectangleY,
            Rectangle nodeRectangle, 
            SolidBrush nodeBackSolidBrush, 
            bool isImageVisible, 
            Rectangle nodeImageRectangle, 
            Image nodeImageImage, 
            Rectangle nodeTextRectangle, 
            SolidBrush nodeTextSolidBrush, 
            bool is_FoldVisible, 
            Rectangle nodeEcRectangle, 
            int nodeEcFlodAngle, 
            Pen nodeEcFlodPen, 
            bool isSplitterVisible, 
            Rectangle nodeSplitterLineRectangle, 
            Pen nodeSplitterLinePen
            )
        {
            _node = node;
            _ScaleDpi = ScaleDpi;
            _graphics = graphics;
            _realityRectangleY = realityRectangleY;
            _nodeRectangle = nodeRectangle;
            _nodeBackSolidBrush = nodeBackSolidBrush;
            _isImageVisible = isImageVisible;
            _nodeImageRectangle = nodeImageRectangle;
            _nodeImageImage = nodeImageImage;
            _nodeTextRectangle = nodeTextRectangle;
            _nodeTextSolidBrush = nodeTextSolidBrush;
            _isFoldVisible = is_FoldVisible;
            _nodeEcRectangle = nodeEcRectangle;
            _nodeEcFlodAngle = nodeEcFlodAngle;
            _nodeEcFlodPen = nodeEcFlodPen;
            _isSplitterVisible = isSplitterVisible;
            _nodeSplitterLineRectangle = nodeSplitterLineRectangle;
            _nodeSplitterLinePen = nodeSplitterLinePen;
        }

        /// <summary>
        /// 获取节点信息
        /// </summary>
        public SingleAccordionNode Node
        {
            get { return _node; }
        }
        /// <summary>
        /// 获取控件的 DPI 缩放比例。
        /// </summary>
        public float ScaleDpi
        {
            get { return _ScaleDpi; }
        }

        /// <summary>
        /// 图形对象
        /// </summary>
        public Graphics Graphics
        {
            get { return _graphics; }
        }

        /// <summary>
        /// 节点区域坐标（没有计算滚动坐标）
        /// </summary>
        public int RealityRectangleY
        {
            get { return _realityRectangleY; }
        }

        /// <summary>
        /// 节点位置
        /// </summary>
        public Rectangle NodeRectangle
        {
            get { return _nodeRectangle; }
        }

        /// <summary>
        /// 节点背景画刷
        /// </summary>
        public SolidBrush NodeBackSolidBrush
        {
            get { return _nodeBackSolidBrush; }
        }

        /// <summary>
        /// 节点图标是否可见
        /// </summary>
        public bool IsImageVisible
        {
            get { return _isImageVisible; }
        }

        /// <summary>
        /// 节点图标矩形位置
        /// </summary>
        public Rectangle NodeImageRectangle
        {
            get { return _nodeImageRectangle; }
        }

        /// <summary>
        /// 节点图标图片
        /// </summary>
        public Image NodeImageImage
        {
            get { return _nodeImageImage; }
        }

        /// <summary>
        /// 节点文字矩形位置
        /// </summary>
        public Rectangle NodeTextRectangle
        {
            get { return _nodeTextRectangle; }
        }

        /// <summary>
        /// 节点文字画刷
        /// </summary>
        public SolidBrush NodeTextSolidBrush
        {
            get { return _nodeTextSolidBrush; }
        }

        /// <summary>
        /// 节点折叠图标是否可见
        /// </summary>
        public bool IsFoldVisible
        {
            get { return _isFoldVisible; }
        }

        /// <summary>
        /// 节点折叠图标矩形位置
        /// </summary>
        public Rectangle NodeEcRectangle
        {
            get { return _nodeEcRectangle; }
        }

        /// <summary>
        /// 节点折叠图标角度
        /// </summary>
        public int NodeEcFlodAngle
        {
            get { return _nodeEcFlodAngle; }
        }

        /// <summary>
        /// 节点折叠图标画笔
        /// </summary>
        public Pen NodeEcFlodPen
        {
            get { return _nodeEcFlodPen; }
        }

        /// <summary>
        /// 节点分割线是否可见
        /// </summary>
        public bool IsSplitterVisible
        {
            get { return _isSplitterVisible; }
        }

        /// <summary>
        /// 节点分割线矩形位置
        /// </summary>
        public Rectangle NodeSplitterLineRectangle
        {
            get { return _nodeSplitterLineRectangle; }
        }

        /// <summary>
        /// 节点分割线画笔
        /// </summary>
        public Pen NodeSplitterLinePen
        {
            get { return _nodeSplitterLinePen; }
        }

        /// <summary>
        /// 额外属性（没有用）
        /// </summary>
        public bool AlwaysEventFalse
        {
            get { return _alwaysEventFalse; }
        }
    }
}

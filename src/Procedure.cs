using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QUASAREL
{
    /// <summary>
    /// 步骤流程控件：一排步骤，ActiveIndex 及之前的步骤显示为已到达
    /// </summary>
    [Description("步骤流程控件")]
    [DefaultProperty("Items")]
    [ToolboxItem(true)]
    [TypeConverter(typeof(PropertyOrderConverter))]
    [ToolboxBitmap(typeof(Procedure), "Controls.Procedure.Procedure.bmp")]
    public class Procedure : DpiControl
    {
        /// <summary>
        /// 显示步骤提示文本
        /// </summary>
        internal readonly ToolTip toolTip = new ToolTip();
        private ProcedureItem mouseenterItem = null;

        public Procedure()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            items = new ProcedureItemCollection(this);
            BackColor = Color.Transparent;
        }

        #region 属性
        protected override Size DefaultSize { get { return new Size(400, 36); } }

        private readonly ProcedureItemCollection items;
        [Description("步骤集合"), Category("杂项"), PropertyOrder(-200)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ProcedureItemCollection Items { get { return items; } }

        private int activeIndex = -1;
        [Description("已到达的步骤索引（-1为没有）"), Category("杂项"), PropertyOrder(-198), DefaultValue(-1)]
        public int ActiveIndex
        {
            get { return activeIndex; }
            set
            {
                // Clamped to -1..Count-1, so with no items it is always -1. For example, 5 items
                // turn 9 into 4.
                value = Math.Max(-1, Math.Min(value, Items.Count - 1));
                if (activeIndex == value) return;
                activeIndex = value;
                Invalidate();
            }
        }

        private Color reachedBackColor = Color.FromArgb(110, 153, 153);
        [Description("已到达步骤背景颜色"), Category("杂项"), PropertyOrder(-190), DefaultValue(typeof(Color), "110, 153, 153")]
        public Color ReachedBackColor { get { return reachedBackColor; } set { if (reachedBackColor == value) return; reachedBackColor = value; Invalidate(); } }

        private Color reachedTextColor = Color.White;
        [Description("已到达步骤文本颜色"), Category("杂项"), PropertyOrder(-189), DefaultValue(typeof(Color), "White")]
        public Color ReachedTextColor { get { return reachedTextColor; } set { if (reachedTextColor == value) return; reachedTextColor = value; Invalidate(); } }

        private Color pendingBackColor = Color.FromArgb(224, 238, 238);
        [Description("未到达步骤背景颜色"), Category("杂项"), PropertyOrder(-188), DefaultValue(typeof(Color), "224, 238, 238")]
        public Color PendingBackColor { get { return pendingBackColor; } set { if (pendingBackColor == value) return; pendingBackColor = value; Invalidate(); } }

        private Color pendingTextColor = Color.Gray;
        [Description("未到达步骤文本颜色"), Category("杂项"), PropertyOrder(-187), DefaultValue(typeof(Color), "Gray")]
        public Color PendingTextColor { get { return pendingTextColor; } set { if (pendingTextColor == value) return; pendingTextColor = value; Invalidate(); } }
        #endregion

        #region 方法
        /// <summary>
        /// 计算每个步骤的外形 (箭头) 和文本区域：步骤平分控件宽度
        /// </summary>
        internal void InitializeProcedureRectangle()
        {
            // With no items there is nothing to lay out, and the width division would be by zero.
            if (Items.Count == 0) return;
            // For example, width 400 with 4 items at ScaleDpi 1 gives steps 100 wide, height 36,
            // arrow 12 and gap 2. Step 1 then runs from x=100 to right=198.
            float width = (float)ClientRectangle.Width / Items.Count;
            float height = ClientRectangle.Height;
            // The arrow's point reaches a third of the height into the next step, and steps keep a
            // small gap between them.
            float arrow = height / 3f;
            float gap = (float)Math.Ceiling(2 * ScaleDpi);
            for (int i = 0; i < Items.Count; i++)
            {
                float x = ClientRectangle.X + width * i;
                float right = x + width - gap;
                GraphicsPath path = new GraphicsPath();
                // Each step but the first has a notch on its left at the arrow depth, so the
                // previous step's point fits into it. The first step has a flat left edge.
                path.AddPolygon(new PointF[]
                {
                    new PointF(x, 0), new PointF(right - arrow, 0), new PointF(right, height / 2f),
                    new PointF(right - arrow, height), new PointF(x, height), new PointF(x + (i == 0 ? 0 : arrow), height / 2f)
                });
                // The old GraphicsPath is disposed before it is replaced, since it holds a native
                // resource.
                if (Items[i].GP != null) Items[i].GP.Dispose();
                Items[i].GP = path;
                // Text lies between the notch and the start of the point. Step 1 in the example
                // above gets x=112 and width 198-12-100-12=74.
                Items[i].RectF = new RectangleF(x + (i == 0 ? 0 : arrow), 0, right - arrow - x - (i == 0 ? 0 : arrow), height);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            InitializeProcedureRectangle();
        }

        protected override void OnScaleDpiChangedInitialize()
        {
            InitializeProcedureRectangle();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush back_sb = new SolidBrush(PendingBackColor))
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    // Steps without a path have not been laid out yet and are skipped.
                    if (Items[i].GP == null) continue;
                    // Steps up to and including ActiveIndex count as reached. At -1, none are
                    // reached.
                    bool reached = i <= ActiveIndex;
                    back_sb.Color = reached ? ReachedBackColor : PendingBackColor;
                    g.FillPath(back_sb, Items[i].GP);
                    TextRenderer.DrawText(g, Items[i].Text, Font, Rectangle.Round(Items[i].RectF), reached ? ReachedTextColor : PendingTextColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                }
            }
        }

        /// <summary>
        /// 鼠标进入另一个步骤时，在鼠标下方显示该步骤的 TipText；不在步骤上或 TipText 为空时隐藏提示
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ProcedureItem item = null;
            foreach (ProcedureItem procedureItem in Items)
            {
                if (procedureItem.GP != null && procedureItem.GP.IsVisible(e.Location)) item = procedureItem;
            }
            // The tip is only shown again when the hovered step changes, so moving within one step
            // does not make it follow the pointer.
            if (item == mouseenterItem) return;
            mouseenterItem = item;
            if (item == null || string.IsNullOrEmpty(item.TipText))
                toolTip.Hide(this);
            else
                toolTip.Show(item.TipText, this, e.X, e.Y + SystemInformation.CursorSize.Height);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseenterItem = null;
            toolTip.Hide(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The ToolTip is created by this control, so it is disposed with it.
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QUASAREL
{
    /// <summary>
    /// 面包屑导航条：一条路径上的选项，单击选中
    /// </summary>
    [Description("面包屑导航条")]
    [DefaultProperty("Items")]
    [DefaultEvent("ItemOperated")]
    [ToolboxItem(true)]
    [TypeConverter(typeof(PropertyOrderConverter))]
    [ToolboxBitmap(typeof(BreadcrumbBar), "Controls.BreadcrumbBar.BreadcrumbBar.bmp")]
    public class BreadcrumbBar : DpiControl
    {
        #region 事件
        public delegate void ItemOperatingEventHandler(object sender, BreadcrumbBarItemOperatingEventArgs e);
        public delegate void ItemOperatedEventHandler(object sender, BreadcrumbBarItemOperatedEventArgs e);

        /// <summary>
        /// These are the keys for the handlers stored in Events.
        /// </summary>
        private static readonly object EventItemOperating = new object();
        private static readonly object EventItemOperated = new object();

        /// <summary>
        /// 单击选项、选中它之前的事件 (可取消)
        /// </summary>
        [Description("单击选项选中前事件")]
        public event ItemOperatingEventHandler ItemOperating
        {
            add { Events.AddHandler(EventItemOperating, value); }
            remove { Events.RemoveHandler(EventItemOperating, value); }
        }

        /// <summary>
        /// 单击选项、选中它之后的事件
        /// </summary>
        [Description("单击选项选中后事件")]
        public event ItemOperatedEventHandler ItemOperated
        {
            add { Events.AddHandler(EventItemOperated, value); }
            remove { Events.RemoveHandler(EventItemOperated, value); }
        }

        protected virtual void OnItemOperating(BreadcrumbBarItemOperatingEventArgs e)
        {
            ItemOperatingEventHandler handler = Events[EventItemOperating] as ItemOperatingEventHandler;
            if (handler != null) { handler(this, e); }
        }

        protected virtual void OnItemOperated(BreadcrumbBarItemOperatedEventArgs e)
        {
            ItemOperatedEventHandler handler = Events[EventItemOperated] as ItemOperatedEventHandler;
            if (handler != null) { handler(this, e); }
        }
        #endregion

        /// <summary>
        /// This is the item under the mouse, or null when the mouse is over no item or has left the
        /// control.
        /// </summary>
        private BreadcrumbBarItem mouseenterItem = null;

        public BreadcrumbBar()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // The collection is created before anything else can read Items.
            items = new BreadcrumbBarItemCollection(this);
            BackColor = Color.Transparent;
        }

        #region 属性
        protected override Size DefaultSize { get { return new Size(300, 28); } }

        private readonly BreadcrumbBarItemCollection items;
        [Description("选项集合"), Category("杂项"), PropertyOrder(-200)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BreadcrumbBarItemCollection Items { get { return items; } }

        private BreadcrumbBarItem selectedItem = null;
        /// <summary>
        /// 选中的选项 (不在 Items 中的选项不能选中)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BreadcrumbBarItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // An item that is not in Items clears the selection instead of selecting it.
                if (value != null && !Items.Contains(value)) value = null;
                if (selectedItem == value) return;
                selectedItem = value;
                Invalidate();
            }
        }

        private Color backNormalColor = Color.FromArgb(224, 238, 238);
        [Description("选项背景颜色（正常）"), Category("杂项"), PropertyOrder(-190), DefaultValue(typeof(Color), "224, 238, 238")]
        public Color BackNormalColor { get { return backNormalColor; } set { if (backNormalColor == value) return; backNormalColor = value; Invalidate(); } }

        private Color textNormalColor = Color.FromArgb(80, 120, 120);
        [Description("选项文本颜色（正常）"), Category("杂项"), PropertyOrder(-189), DefaultValue(typeof(Color), "80, 120, 120")]
        public Color TextNormalColor { get { return textNormalColor; } set { if (textNormalColor == value) return; textNormalColor = value; Invalidate(); } }

        private Color backEnterColor = Color.FromArgb(170, 208, 208);
        [Description("选项背景颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-188), DefaultValue(typeof(Color), "170, 208, 208")]
        public Color BackEnterColor { get { return backEnterColor; } set { if (backEnterColor == value) return; backEnterColor = value; Invalidate(); } }

        private Color textEnterColor = Color.FromArgb(60, 100, 100);
        [Description("选项文本颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-187), DefaultValue(typeof(Color), "60, 100, 100")]
        public Color TextEnterColor { get { return textEnterColor; } set { if (textEnterColor == value) return; textEnterColor = value; Invalidate(); } }

        private Color backSelectedColor = Color.FromArgb(110, 153, 153);
        [Description("选项背景颜色（选中）"), Category("杂项"), PropertyOrder(-186), DefaultValue(typeof(Color), "110, 153, 153")]
        public Color BackSelectedColor { get { return backSelectedColor; } set { if (backSelectedColor == value) return; backSelectedColor = value; Invalidate(); } }

        private Color textSelectedColor = Color.White;
        [Description("选项文本颜色（选中）"), Category("杂项"), PropertyOrder(-185), DefaultValue(typeof(Color), "White")]
        public Color TextSelectedColor { get { return textSelectedColor; } set { if (textSelectedColor == value) return; textSelectedColor = value; Invalidate(); } }
        #endregion

        #region 方法
        /// <summary>
        /// 测量选项并计算选项背景、外形和分隔符区域
        /// </summary>
        internal void InitializeRectangle()
        {
            // Padding is 8 on each side of the text and a separator is 14 wide, both in 96 DPI
            // units. For example, at ScaleDpi 1 a text 40 wide gives a background 56 wide, then a
            // 14-wide separator, so the next item starts at x 70.
            float padding = 8 * ScaleDpi;
            float symbol = 14 * ScaleDpi;
            float x = ClientRectangle.X;
            for (int i = 0; i < Items.Count; i++)
            {
                BreadcrumbBarItem item = Items[i];
                // A null Text is measured as an empty string.
                item.TextSize = TextRenderer.MeasureText(item.Text ?? "", Font);
                item.BackRectF = new RectangleF(x, ClientRectangle.Y, item.TextSize.Width + padding * 2, ClientRectangle.Height);
                // The separator follows every item but the last.
                item.SymbolRectF = new RectangleF(item.BackRectF.Right, ClientRectangle.Y, i == Items.Count - 1 ? 0 : symbol, ClientRectangle.Height);
                // The previous path is disposed before it is replaced, so measuring again does not
                // leak it.
                if (item.Path != null) item.Path.Dispose();
                item.Path = new GraphicsPath();
                item.Path.AddRectangle(item.BackRectF);
                // The next item starts after this separator. After the last item the separator has
                // zero width.
                x = item.SymbolRectF.Right;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Item heights follow the client height, so a resize measures again.
            InitializeRectangle();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            InitializeRectangle();
            Invalidate();
        }

        protected override void OnScaleDpiChangedInitialize()
        {
            InitializeRectangle();
            Invalidate();
        }

        /// <summary>
        /// 选项颜色为 Color.Empty 时采用控件的颜色
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // One brush is reused for every item, with its colour changed per item.
            using (SolidBrush back_sb = new SolidBrush(BackNormalColor))
            using (Pen symbol_pen = new Pen(TextNormalColor, Math.Max(1f, 1.5f * ScaleDpi)))
            {
                foreach (BreadcrumbBarItem item in Items)
                {
                    Color back, text;
                    // Selection takes precedence over hover, and hover over normal. An item colour
                    // left as Color.Empty falls back to the control's colour.
                    if (item == SelectedItem) { back = item.BackSelectedColor.IsEmpty ? BackSelectedColor : item.BackSelectedColor; text = item.TextSelectedColor.IsEmpty ? TextSelectedColor : item.TextSelectedColor; }
                    else if (item == mouseenterItem) { back = item.BackEnterColor.IsEmpty ? BackEnterColor : item.BackEnterColor; text = item.TextEnterColor.IsEmpty ? TextEnterColor : item.TextEnterColor; }
                    else { back = item.BackNormalColor.IsEmpty ? BackNormalColor : item.BackNormalColor; text = item.TextNormalColor.IsEmpty ? TextNormalColor : item.TextNormalColor; }
                    back_sb.Color = back;
                    g.FillPath(back_sb, item.Path);
                    TextRenderer.DrawText(g, item.Text, Font, Rectangle.Round(item.BackRectF), text, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);

                    RectangleF symbol = item.SymbolRectF;
                    // The last item has a zero-width separator, so no arrow is drawn after it.
                    if (symbol.Width > 0)
                    {
                        // A ">" between this item and the next.
                        float w = symbol.Width / 4f;
                        // The arrow is w wide and 2w tall, with w a quarter of the separator
                        // width. At ScaleDpi 1 that is 3.5 by 7.
                        PointF centre = new PointF(symbol.X + symbol.Width / 2f, symbol.Y + symbol.Height / 2f);
                        // The smoothing mode is saved and restored, so only the arrow is
                        // antialiased.
                        SmoothingMode backup_sm = g.SmoothingMode;
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.DrawLines(symbol_pen, new PointF[] { new PointF(centre.X - w / 2, centre.Y - w), new PointF(centre.X + w / 2, centre.Y), new PointF(centre.X - w / 2, centre.Y + w) });
                        g.SmoothingMode = backup_sm;
                    }
                }
            }
        }

        private BreadcrumbBarItem GetItemAt(Point point)
        {
            foreach (BreadcrumbBarItem item in Items)
            {
                // The path is null until the item has been measured. The separator is not part of
                // the path, so it is never hit.
                if (item.Path != null && item.Path.IsVisible(point)) return item;
            }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            BreadcrumbBarItem item = GetItemAt(e.Location);
            // The control repaints only when the hovered item changes.
            if (item == mouseenterItem) return;
            mouseenterItem = item;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseenterItem = null;
            Invalidate();
        }

        /// <summary>
        /// 单击选项：ItemOperating 未取消时选中它，然后触发 ItemOperated
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            BreadcrumbBarItem item = GetItemAt(e.Location);
            // Right clicks and clicks on a separator or on empty space do nothing.
            if (e.Button != MouseButtons.Left || item == null) return;
            BreadcrumbBarItemOperatingEventArgs operating = new BreadcrumbBarItemOperatingEventArgs(item);
            OnItemOperating(operating);
            // A cancelled click leaves the selection as it was and raises no ItemOperated.
            if (operating.Cancel) return;
            SelectedItem = item;
            // Clicking the item that is already selected still raises both events; only the
            // repaint is skipped.
            OnItemOperated(new BreadcrumbBarItemOperatedEventArgs(item));
        }
        #endregion
    }
}

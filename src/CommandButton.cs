using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUASAREL
{
    /// <summary>
    /// 命令按钮组控件：一排命令，其中一个为选中命令；控件大小由显示的命令决定
    /// </summary>
    [Description("命令按钮组控件")]
    [DefaultProperty("Commands")]
    [DefaultEvent("Selecting")]
    [ToolboxItem(true)]
    [TypeConverter(typeof(PropertyOrderConverter))]
    [ToolboxBitmap(typeof(CommandButton), "Controls.CommandButton.CommandButton.bmp")]
    public class CommandButton : DpiControl
    {
        #region 事件
        public delegate void SelectingEventHandler(object sender, CommandButtonSelectingEventArgs e);

        /// <summary>
        /// This is the key for the Selecting handlers stored in Events.
        /// </summary>
        private static readonly object EventSelecting = new object();

        /// <summary>
        /// 单击另一个命令、选中它之前的事件 (Cancel 保留原选中命令)
        /// </summary>
        [Description("选中命令前事件")]
        public event SelectingEventHandler Selecting
        {
            add { Events.AddHandler(EventSelecting, value); }
            remove { Events.RemoveHandler(EventSelecting, value); }
        }

        protected virtual void OnSelecting(CommandButtonSelectingEventArgs e)
        {
            SelectingEventHandler handler = Events[EventSelecting] as SelectingEventHandler;
            if (handler != null) { handler(this, e); }
        }
        #endregion

        private CommandButtonCommand mouseenterCommand = null;

        public CommandButton()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            commands = new CommandButtonCommandCollection(this);
            // The control is sized at once. With no commands it is 2 pixels wide and one command
            // row plus 2 high.
            InitializeRectangle();
        }

        #region 属性
        private readonly CommandButtonCommandCollection commands;
        [Description("命令集合"), Category("杂项"), PropertyOrder(-200)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CommandButtonCommandCollection Commands { get { return commands; } }

        private CommandButtonCommand selectedCommand = null;
        /// <summary>
        /// 选中的命令：不在 Commands 中或隐藏的命令不能选中 (为 null)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CommandButtonCommand SelectedCommand
        {
            get { return selectedCommand; }
            set
            {
                // A command that is hidden or not in Commands clears the selection instead.
                if (value != null && (!Commands.Contains(value) || !value.Visible)) value = null;
                if (selectedCommand == value) return;
                selectedCommand = value;
                Invalidate();
            }
        }

        private Padding commandPadding = new Padding(10, 6, 10, 6);
        [Description("命令内边距"), Category("杂项"), PropertyOrder(-190), DefaultValue(typeof(Padding), "10, 6, 10, 6")]
        public Padding CommandPadding { get { return commandPadding; } set { if (commandPadding == value) return; commandPadding = value; InitializeRectangle(); } }

        private Color borderColor = Color.FromArgb(110, 153, 153);
        [Description("边框颜色"), Category("杂项"), PropertyOrder(-188), DefaultValue(typeof(Color), "110, 153, 153")]
        public Color BorderColor { get { return borderColor; } set { if (borderColor == value) return; borderColor = value; Invalidate(); } }

        private Color backNormalColor = Color.White;
        [Description("命令背景颜色（正常）"), Category("杂项"), PropertyOrder(-186), DefaultValue(typeof(Color), "White")]
        public Color BackNormalColor { get { return backNormalColor; } set { if (backNormalColor == value) return; backNormalColor = value; Invalidate(); } }

        private Color textNormalColor = Color.FromArgb(80, 120, 120);
        [Description("命令文本颜色（正常）"), Category("杂项"), PropertyOrder(-185), DefaultValue(typeof(Color), "80, 120, 120")]
        public Color TextNormalColor { get { return textNormalColor; } set { if (textNormalColor == value) return; textNormalColor = value; Invalidate(); } }

        private Color backEnterColor = Color.FromArgb(224, 238, 238);
        [Description("命令背景颜色（鼠标进入）"), Category("杂项"), PropertyOrder(-184), DefaultValue(typeof(Color), "224, 238, 238")]
        public Color BackEnterColor { get { return backEnterColor; } set { if (backEnterColor == value) return; backEnterColor = value; Invalidate(); } }

        private Color backSelectedColor = Color.FromArgb(110, 153, 153);
        [Description("命令背景颜色（选中）"), Category("杂项"), PropertyOrder(-183), DefaultValue(typeof(Color), "110, 153, 153")]
        public Color BackSelectedColor { get { return backSelectedColor; } set { if (backSelectedColor == value) return; backSelectedColor = value; Invalidate(); } }

        private Color textSelectedColor = Color.White;
        [Description("命令文本颜色（选中）"), Category("杂项"), PropertyOrder(-182), DefaultValue(typeof(Color), "White")]
        public Color TextSelectedColor { get { return textSelectedColor; } set { if (textSelectedColor == value) return; textSelectedColor = value; Invalidate(); } }
        #endregion

        #region 方法
        /// <summary>
        /// 重新测量命令；控件的大小随之改变
        /// </summary>
        internal void InitializeRectangle()
        {
            // Asking for another size runs SetBoundsCore, which measures the commands.
            SetBounds(Left, Top, Width + 1, Height + 1);
        }

        /// <summary>
        /// Whatever size is asked for, the control takes the size of its visible commands side by
        /// side, so a request one pixel larger only re-measures them.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Every command shares the height of "Ag", so the row height does not depend on which
            // letters a text contains.
            int textHeight = TextRenderer.MeasureText("Ag", Font).Height;
            // Only the padding is scaled by ScaleDpi, because the measured text is already in
            // device pixels. For example, padding 6 + 6 at ScaleDpi 1.5 gives 18, and with a text
            // height of 17 the row is 35.
            int commandHeight = (int)Math.Ceiling((CommandPadding.Top + CommandPadding.Bottom) * ScaleDpi) + textHeight;
            // Commands start at x 1 and y 1, inside the one-pixel border.
            int left = 1;
            foreach (CommandButtonCommand command in Commands)
            {
                if (!command.Visible)
                {
                    // A hidden command gets an empty rectangle and adds no width.
                    command.Rect = Rectangle.Empty;
                    continue;
                }
                command.Text_Size = TextRenderer.MeasureText(command.Text, Font);
                int commandWidth = (int)Math.Ceiling((CommandPadding.Left + CommandPadding.Right) * ScaleDpi) + command.Text_Size.Width;
                command.Rect = new Rectangle(left, 1, commandWidth, commandHeight);
                left += commandWidth;
            }
            // The requested width and height are ignored; only x and y are kept. The width is the
            // last right edge plus 1 for the right border, and the height adds 2 for the top and
            // bottom borders. For example, commands 40 and 50 wide give left 91 and a width of 92.
            base.SetBoundsCore(x, y, left + 1, commandHeight + 2, specified);
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // A new font changes the text sizes, so the commands are measured again.
            InitializeRectangle();
        }

        protected override void OnScaleDpiChangedInitialize()
        {
            InitializeRectangle();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (SolidBrush back_sb = new SolidBrush(BackNormalColor))
            using (Pen border_pen = new Pen(BorderColor))
            {
                g.FillRectangle(back_sb, ClientRectangle);
                foreach (CommandButtonCommand command in Commands)
                {
                    if (!command.Visible) continue;
                    bool selected = command == SelectedCommand;
                    // The selected colour takes precedence over hover, and hover colours only
                    // enabled commands.
                    back_sb.Color = selected ? BackSelectedColor : command == mouseenterCommand && command.Enabled ? BackEnterColor : BackNormalColor;
                    g.FillRectangle(back_sb, command.Rect);
                    // A disabled command shows grey text even when it is selected.
                    Color text = !command.Enabled ? SystemColors.GrayText : selected ? TextSelectedColor : TextNormalColor;
                    TextRenderer.DrawText(g, command.Text, Font, command.Rect, text, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                    // Each command except the first gets a divider on its left edge. The first
                    // starts at x 1, next to the border.
                    if (command.Rect.X > 1)
                    {
                        g.DrawLine(border_pen, command.Rect.X, command.Rect.Y, command.Rect.X, command.Rect.Bottom);
                    }
                }
                // The border is drawn last, over the command fills.
                g.DrawRectangle(border_pen, 0, 0, Width - 1, Height - 1);
            }
        }

        private CommandButtonCommand GetCommandAt(Point point)
        {
            foreach (CommandButtonCommand command in Commands)
            {
                if (command.Visible && command.Rect.Contains(point)) return command;
            }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            CommandButtonCommand command = GetCommandAt(e.Location);
            if (command == mouseenterCommand) return;
            mouseenterCommand = command;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseenterCommand = null;
            Invalidate();
        }

        /// <summary>
        /// 单击另一个启用的命令：Selecting 未取消时选中它
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            CommandButtonCommand command = GetCommandAt(e.Location);
            // Selecting is raised only for a left click on a visible, enabled command that is not
            // already selected.
            if (e.Button != MouseButtons.Left || command == null || !command.Enabled || command == SelectedCommand) return;
            // The event arguments carry both the current and the clicked command.
            CommandButtonSelectingEventArgs selecting = new CommandButtonSelectingEventArgs(SelectedCommand, command);
            OnSelecting(selecting);
            if (!selecting.Cancel)
            {
                // The setter checks again that the command is in Commands and visible.
                SelectedCommand = command;
            }
        }
        #endregion
    }
}

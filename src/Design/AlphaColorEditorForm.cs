using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace QUASAREL.Design
{
    /// <summary>
    /// AlphaColorEditor 的下拉界面：点击色块选择颜色，滑杆设置透明度
    /// </summary>
    [ToolboxItem(false)]
    public class AlphaColorEditorForm : UserControl
    {
        private const int SwatchSize = 14;
        private const int SwatchColumns = 16;

        /// <summary>
        /// The named colours, without the system ones and Transparent.
        /// </summary>
        private static readonly Color[] swatches = Enum.GetValues(typeof(KnownColor)).Cast<KnownColor>()
            .Select(Color.FromKnownColor).Where(c => !c.IsSystemColor && c.A == 255).ToArray();

        private readonly TrackBar alpha_tb;
        private readonly Label alpha_lb;
        private IWindowsFormsEditorService service;
        private Color startColor = Color.Empty;

        /// <summary>
        /// 选择的颜色 (Color.Empty 为未选择)
        /// </summary>
        public Color ColorValue { get; private set; } = Color.Empty;

        /// <summary>
        /// 透明度 0-255
        /// </summary>
        public int ColorAlpha
        {
            get { return alpha_tb.Value; }
        }

        public AlphaColorEditorForm()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            int rows = (swatches.Length + SwatchColumns - 1) / SwatchColumns;
            alpha_tb = new TrackBar() { Minimum = 0, Maximum = 255, Value = 255, TickStyle = TickStyle.None, LargeChange = 16, Location = new Point(0, rows * SwatchSize + 4), Width = SwatchColumns * SwatchSize - 40 };
            alpha_lb = new Label() { Text = "255", TextAlign = ContentAlignment.MiddleCenter, Location = new Point(alpha_tb.Right, alpha_tb.Top), Size = new Size(40, 24) };
            alpha_tb.ValueChanged += (sender, e) =>
            {
                alpha_lb.Text = alpha_tb.Value.ToString();
                // Moving the slider alone is a choice too: it keeps the colour being edited.
                if (ColorValue == Color.Empty)
                {
                    ColorValue = startColor;
                }
            };
            Controls.Add(alpha_tb);
            Controls.Add(alpha_lb);
            Size = new Size(SwatchColumns * SwatchSize, alpha_tb.Bottom);
        }

        /// <summary>
        /// 开始编辑
        /// </summary>
        public void Start(IWindowsFormsEditorService service, object value)
        {
            this.service = service;
            startColor = value is Color color && color.A != 0 ? Color.FromArgb(255, color) : Color.Empty;
            alpha_tb.Value = value is Color alphaColor && alphaColor != Color.Empty ? alphaColor.A : 255;
            ColorValue = Color.Empty;
        }

        /// <summary>
        /// 结束编辑
        /// </summary>
        public void End()
        {
            service = null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < swatches.Length; i++)
            {
                Rectangle rect = GetSwatchRectangle(i);
                using (SolidBrush brush = new SolidBrush(swatches[i]))
                {
                    e.Graphics.FillRectangle(brush, rect);
                }
                e.Graphics.DrawRectangle(swatches[i] == startColor ? Pens.Black : SystemPens.ControlDark, rect);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int i = Enumerable.Range(0, swatches.Length).Where(n => GetSwatchRectangle(n).Contains(e.Location)).DefaultIfEmpty(-1).First();
            if (i >= 0)
            {
                ColorValue = swatches[i];
                service.CloseDropDown();
            }
        }

        private static Rectangle GetSwatchRectangle(int i)
        {
            return new Rectangle(i % SwatchColumns * SwatchSize + 1, i / SwatchColumns * SwatchSize + 1, SwatchSize - 2, SwatchSize - 2);
        }
    }
}

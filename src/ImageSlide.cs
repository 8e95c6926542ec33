using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUASAREL
{
    /// <summary>
    /// 图片轮播控件：显示当前索引的图片，图例栏的每个图例对应一张图片，单击图例显示该图片
    /// </summary>
    [Description("图片轮播控件")]
    [DefaultProperty("Images")]
    [ToolboxItem(true)]
    [TypeConverter(typeof(PropertyOrderConverter))]
    [ToolboxBitmap(typeof(ImageSlide), "Controls.ImageSlide.ImageSlide.bmp")]
    public class ImageSlide : DpiControl
    {
        public ImageSlide()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            legendsBar = new ImageSlideLegendsBar(this);
        }

        #region 属性
        protected override Size DefaultSize { get { return new Size(240, 160); } }

        private Image[] images = new Image[0];
        [Description("图片"), Category("杂项"), PropertyOrder(-200)]
        public Image[] Images
        {
            get { return images; }
            set
            {
                images = value ?? new Image[0];
                // Keeps the index valid for the new array: -1 when empty, otherwise clamped.
                // Math.Max lifts -1 to 0, so the first image shows once images arrive.
                index = images.Length == 0 ? -1 : Math.Min(Math.Max(index, 0), images.Length - 1);
                Invalidate();
            }
        }

        private int index = -1;
        /// <summary>
        /// 显示的图片索引 (没有图片时为 -1)
        /// </summary>
        [Description("显示的图片索引"), Category("杂项"), PropertyOrder(-198), DefaultValue(-1)]
        public int Index
        {
            get { return index; }
            set
            {
                // Out-of-range values are clamped, not rejected. With 3 images, 7 becomes 2 and -5
                // becomes 0.
                value = Images.Length == 0 ? -1 : Math.Max(0, Math.Min(value, Images.Length - 1));
                if (index == value) return;
                index = value;
                Invalidate();
            }
        }

        private readonly ImageSlideLegendsBar legendsBar;
        [Description("图例栏"), Category("杂项"), PropertyOrder(-196)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ImageSlideLegendsBar LegendsBar { get { return legendsBar; } }
        #endregion

        #region 方法
        /// <summary>
        /// 第 i 个图例的区域：图例在底部居中排成一排
        /// </summary>
        internal Rectangle GetLegendRectangle(int i)
        {
            // Rounded up, so a scaled legend is never smaller than its scaled size.
            int size = (int)Math.Ceiling(LegendsBar.Size * ScaleDpi);
            int gap = size / 2;
            // The row is n*(size+gap)-gap wide and is centred. For example, width 240, 3 images
            // and size 10 give gap 5, a row 40 wide, and left=(240-45+5)/2=100.
            int left = (ClientRectangle.Width - Images.Length * (size + gap) + gap) / 2;
            return new Rectangle(left + i * (size + gap), ClientRectangle.Bottom - size - gap, size, size);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (Index >= 0)
            {
                // The image is stretched to the whole client area.
                g.DrawImage(Images[Index], ClientRectangle);
            }
            if (!LegendsBar.Visible) return;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (SolidBrush back_sb = new SolidBrush(LegendsBar.BackNormalColor))
            using (Pen border_pen = new Pen(LegendsBar.BorderColor))
            {
                for (int i = 0; i < Images.Length; i++)
                {
                    Rectangle rect = GetLegendRectangle(i);
                    back_sb.Color = i == Index ? LegendsBar.BackIndexColor : LegendsBar.BackNormalColor;
                    g.FillEllipse(back_sb, rect);
                    g.DrawEllipse(border_pen, rect);
                }
            }
        }

        /// <summary>
        /// 单击图例显示对应的图片
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !LegendsBar.Visible) return;
            for (int i = 0; i < Images.Length; i++)
            {
                // Every legend is tested without breaking, so the last one containing the point
                // wins.
                if (GetLegendRectangle(i).Contains(e.Location))
                {
                    Index = i;
                }
            }
        }
        #endregion
    }
}

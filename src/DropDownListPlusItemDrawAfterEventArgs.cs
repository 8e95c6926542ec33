using System;
using System.Drawing;
using System.Reflection.Emit;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace QUASAREL
{
    /// <summary>
    /// 绘制后事件参数类
    /// </summary>
    public class DropDownListPlusItemDrawAfterEventArgs:EventArgs
    {
        readonly private DropDownListPlusItem item;
        /// <summary>
        /// 子项
        /// </summary>
        public DropDownListPlusItem Item { get { return item; } }

        /// <summary>
        /// Passed through unchanged. Handlers can scale their own sizes by it to match the
        /// control's drawing.
        /// </summary>
        readonly private float dpi;
        /// <summary>
        /// 图形DPI
        /// </summary>
        public float Dpi { get { return dpi; } }
        
        readonly private  Graphics graphics;
        /// <summary>
        /// 图形
        /// </summary>
        public Graphics Graphics { get { return graphics; }}

        /// <summary>
        /// Held as RectangleF but filled from a Rectangle in the constructor. The conversion is
        /// exact, so handlers get whole-number coordinates.
        /// </summary>
        readonly private  RectangleF bounds_C;
        /// <summary>
        /// 子项边界
        /// </summary>
        public RectangleF Bounds_C { get { return bounds_C; } }

        readonly private bool selected;
        /// <summary>
        /// 选中
        /// </summary>
        public bool Selected { get { return selected; } }

        readonly private bool isMouseEnter;
        /// <summary>
        /// 鼠标进入
        /// </summary>
        public bool IsMouseEnter { get { return isMouseEnter; } }

        readonly private  Rectangle imageBounds_C;
        /// <summary>
        /// 子项图片边界
        /// </summary>
        public Rectangle ImageBounds_C { get { return imageBounds_C; } }

        readonly private  Rectangle textBounds_C;
        /// <summary>
        /// 子项文字边界
        /// </summary>
        public Rectangle TextBounds_C { get { return textBounds_C; } }

        /// <summary>
        /// The brushes, pen and Graphics are the ones the control itself uses. Handlers should not
        /// dispose them or keep them after the event returns.
        /// </summary>
        readonly private  SolidBrush backBrush;
        /// <summary>
        /// 背景色画刷
        /// </summary>
        public SolidBrush BackBrush { get { return backBrush; } }

        readonly private SolidBrush foreBrush;
        /// <summary>
        /// 前景色画刷
        /// </summary>
        public SolidBrush ForeBrush { get { return foreBrush; } }

        readonly private Pen splitterPen;
        /// <summary>
        /// 分割线画刷
        /// </summary>
        public Pen SplitterPen { get { return splitterPen; } }//子项分割线画刷

        /// <summary>
        /// Built by the control after it paints an entry and handed to handlers, so they can draw
        /// over the finished entry. The arguments are stored as given, without checks or copies.
        /// </summary>
        public DropDownListPlusItemDrawAfterEventArgs
            (
            DropDownListPlusItem item,
            float dpi,
            Graphics graphics,
            Rectangle bounds_C,
            bool selected,
            bool isMouseEnter,

            Rectangle imageBounds_C,
            Rectangle textBounds_C,

            SolidBrush backBrush,
            SolidBrush foreBrush,
            Pen splitterPen
            )
        {
            this.item = item;
            this.dpi = dpi;
            this.graphics = graphics;
            this.bounds_C = bounds_C;
            // The order of assignment does not matter, since each field is set once from its own
            // argument.
            this.isMouseEnter = isMouseEnter;
            this.selected = selected;

            this.imageBounds_C = imageBounds_C;
            this.textBounds_C = textBounds_C;

            this.backBrush = backBrush;
            this.foreBrush = foreBrush;

            this.splitterPen = splitterPen;
        }
    }
}

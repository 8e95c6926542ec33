using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Text;

namespace QUASAREL
{
    [Description("手风琴菜单控件")]
    [DefaultProperty("Nodes")]
    [DefaultEvent("SelectedNodeChanged")]
    [ToolboxItem(true)]
    [TypeConverter(typeof(PropertyOrderConverter))]
    [ToolboxBitmap(typeof(SingleAccordion), "Controls.SingleAccordion.SingleAccordion.bmp")]
    [Designer(typeof(Design.SingleAccordionDesigner))]
    public partial class SingleAccordion : MainThreadAnimationControl
    {
    }
}

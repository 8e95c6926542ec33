/*
 * Designer for SingleAccordion that draws a dashed outline when the control shows no border, fills
 * a newly added control with two sample categories, and lets clicks on category headers toggle
 * expansion at design time. A left-button down records the category under the cursor in
 * mouseLeftDownObject. The matching button-up toggles Expand only if that same category is still
 * under the cursor. Losing focus clears the record, so a stale press cannot toggle later.
 * GetHitTest uses HitTestSroll to decide which points the designer hands to the control itself.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Collections;

namespace QUASAREL.Design {
    public class SingleAccordionDesigner : ControlDesigner {
        private const int WM_LBUTTONDOWN = 0x0201;  //按下鼠标左键
        private const int WM_LBUTTONUP = 0x0202;    //释放鼠标左键
        /// <summary>
        /// Category that received the last left-button down; null when no press is pending.
        /// </summary>
        private SingleAccordionCategoryNode mouseLeftDownObject = null;
        protected override void OnPaintAdornments(PaintEventArgs pe) {
            base.OnPaintAdornments(pe);//虚线边框
            SingleAccordion sa = (SingleAccordion)Control;
            if(!sa.BorderVisible) {
                // The dash color is darkened on light backgrounds (brightness 0.5 or more) and
                // lightened on dark ones, so the outline stays visible against BackColor.
                Pen p = new Pen(sa.BackColor.GetBrightness() >= 0.5 ? ControlPaint.Dark(sa.BackColor) : ControlPaint.Light(sa.BackColor)) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };
                // Width and height are reduced by one so the right and bottom edges fall inside
                // the client area instead of one pixel past it.
                pe.Graphics.DrawRectangle(p, new Rectangle(sa.ClientRectangle.X, sa.ClientRectangle.Y, sa.ClientRectangle.Width - 1, sa.ClientRectangle.Height - 1));
                p.Dispose();
            }
        }
        /// <summary>
        /// 添加控件进行初始化
        /// </summary>
        /// <param name="defaultValues"></param>
        public override void InitializeNewComponent(IDictionary defaultValues) {
            base.InitializeNewComponent(defaultValues);
            SingleAccordion sa = (SingleAccordion)this.Component;
            SingleAccordionCategoryNode root1 = new SingleAccordionCategoryNode() {
                Text = "类别1"
            };
            root1.Childrens.Add(new SingleAccordionContentNode() { Text = "内容1" });
            root1.Childrens.Add(new SingleAccordionContentNode() { Text = "内容2" });
            SingleAccordionCategoryNode root2 = new SingleAccordionCategoryNode() {
                Text = "类别2"
            };
            root2.Childrens.Add(new SingleAccordionContentNode() { Text = "内容1" });
            root2.Childrens.Add(new SingleAccordionContentNode() { Text = "内容2" });

            // Wrapping the additions to Nodes in ComponentChanging and ComponentChanged lets the
            // designer host see that the Nodes property changed.
            MemberDescriptor memberDescriptor = TypeDescriptor.GetProperties(this.Component)["Nodes"];
            this.RaiseComponentChanging(memberDescriptor);
            sa.Nodes.Add(root1);
            sa.Nodes.Add(root2);
            this.RaiseComponentChanged(memberDescriptor, null, null);
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        /// <param name="component"></param>
        public override void Initialize(IComponent component) {
            base.Initialize(component);
            SingleAccordion sa = component as SingleAccordion;
            if(sa != null) {
                // The handler is attached only when the component really is a SingleAccordion.
                sa.LostFocus += SingleAccordion_LostFocus;
            }
        }
        //命中测试
        protected override bool GetHitTest(Point point) {
            SingleAccordion sa = (SingleAccordion)Control;
            // The designer receives a screen point, which is converted to client coordinates
            // before the control's own hit test.
            return sa.HitTestSroll(Control.PointToClient(point));
        }
        /// <summary>
        /// 消息处理，自处理，阻挡外部消息
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m) {
            if(m.Msg == WM_LBUTTONDOWN) {
                SingleAccordion sa = (SingleAccordion)Control;
                // The cursor position is read when the message arrives and converted to client
                // coordinates; a null result means no category was pressed.
                mouseLeftDownObject = sa.HitTestCategoryNode(sa.PointToClient(Control.MousePosition));//命中获取鼠标左键被按下的节点对象
            }
            else if(m.Msg == WM_LBUTTONUP) {
                SingleAccordion sa = (SingleAccordion)Control;
                // A toggle needs a press and a release over the same category, so releasing over
                // another category or over empty space cancels it.
                if(mouseLeftDownObject != null && mouseLeftDownObject == sa.HitTestCategoryNode(sa.PointToClient(Control.MousePosition))) {
                    mouseLeftDownObject.Expand = !mouseLeftDownObject.Expand;
                }
                // The record is cleared after every button-up, whether or not a toggle happened.
                mouseLeftDownObject = null;
            }
            // Both mouse messages still go on to the base designer after this handling.
            base.WndProc(ref m);
        }

        private void SingleAccordion_LostFocus(object sender, System.EventArgs e) {
            // Drops a pending press, so a button-up that arrives after focus returns cannot toggle
            // a category.
            mouseLeftDownObject = null;
        }
    }
}

/*
 * Registers the control's five custom events in the handler list that every WinForms component
 * inherits. Each event is keyed by its own static object, so add and remove go into that shared
 * list instead of into separate delegate fields. The protected On... raisers in the methods file
 * read handlers back with the same keys. Each key must be the same object instance at
 * registration, removal and lookup, because the list compares keys by reference.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Text;

namespace QUASAREL
{
    public partial class SingleAccordion : MainThreadAnimationControl
    {
        #region 事件声明
        /// <summary>
        /// Each key is a separate object compared by reference, so a new object per event keeps the
        /// five entries in the shared handler list apart. Two events that shared a key would invoke
        /// each other's handlers.
        /// </summary>
        private static readonly object EventBackgroundDrawBefore = new object();
        private static readonly object EventNodeDrawBefore = new object();
        private static readonly object EventNodeDrawAfter = new object();
        private static readonly object EventNodeClick = new object();
        private static readonly object EventSelectedNodeChanged = new object();
        /// <summary>
        /// The drawing handlers receive the Graphics and rectangles already computed by the paint
        /// code. The background and node "before" arguments carry a Cancel flag that the painting
        /// code reads after the handlers return.
        /// </summary>
        public delegate void SingleAccordionBackgroundDrawBeforeEventHandler(object sender, SingleAccordionBackgroundDrawBeforeEventArgs e);
        public delegate void SingleAccordionNodeDrawBeforeEventHandler(object sender, SingleAccordionNodeDrawBeforeEventArgs e);
        public delegate void SingleAccordionNodeDrawAfterEventHandler(object sender, SingleAccordionNodeDrawAfterEventArgs e);
        /// <summary>
        /// NodeClick is raised from OnMouseUp for label, category and content nodes alike.
        /// SelectedNodeChanged uses the plain EventHandler signature because its arguments carry
        /// nothing.
        /// </summary>
        public delegate void NodeClickEventHandler(object sender, SingleAccordionNodeEventArgs e);

        /// <summary>
        /// 背景绘制前触发
        /// </summary>
        [Description("背景绘制前事件")]
        public event SingleAccordionBackgroundDrawBeforeEventHandler BackgroundDrawBefore
        {
            // Adding the same delegate twice combines it twice, so it runs twice per raise. Each
            // removal takes away one occurrence.
            add { Events.AddHandler(EventBackgroundDrawBefore, value); }
            remove { Events.RemoveHandler(EventBackgroundDrawBefore, value); }
        }

        /// <summary>
        /// 节点绘制前触发
        /// </summary>
        [Description("节点绘制前事件")]
        public event SingleAccordionNodeDrawBeforeEventHandler NodeDrawBefore
        {
            add { Events.AddHandler(EventNodeDrawBefore, value); }
            remove { Events.RemoveHandler(EventNodeDrawBefore, value); }
        }

        /// <summary>
        /// 节点绘制后触发
        /// </summary>
        [Description("节点绘制后事件")]
        public event SingleAccordionNodeDrawAfterEventHandler NodeDrawAfter
        {
            add { Events.AddHandler(EventNodeDrawAfter, value); }
            remove { Events.RemoveHandler(EventNodeDrawAfter, value); }
        }

        /// <summary>
        /// 节点单击时触发
        /// </summary>
        [Description("节点单击事件")]
        public event NodeClickEventHandler NodeClick
        {
            add { Events.AddHandler(EventNodeClick, value); }
            remove { Events.RemoveHandler(EventNodeClick, value); }
        }

        /// <summary>
        /// 选中节点发生更改时触发
        /// </summary>
        [Description("选中节点更改事件")]
        public event EventHandler SelectedNodeChanged
        {
            add { Events.AddHandler(EventSelectedNodeChanged, value); }
            remove { Events.RemoveHandler(EventSelectedNodeChanged, value); }
        }
        #endregion
    }
}

/*
 * Holds the text and tip text of one node in a Procedure, and asks the owning Procedure to redraw
 * when either value changes. The owning collection sets Owner. On each change the item first
 * checks that the owner still lists it; if not, it drops the owner reference instead of redrawing.
 * RectF and GP only store computed geometry, and Copy yields an item with no owner.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QUASAREL.Design;
using QUASAREL.ComplexityPropertys;

namespace QUASAREL
{
    [TypeConverter(typeof(PropertyOrderConverter))]
    public class ProcedureItem
    {
        private string text = "";
        /// <summary>
        /// 获得或设置流程节点的文本
        /// </summary>
        [Description("流程节点文本")]
        [PropertyOrder(-200)]
        [DefaultValue("")]
        public string Text
        {
            get { return text; }
            set
            {
                // Equal values return early, so assigning the same text again causes no redraw.
                if (text == value) return;
                text = value;
                Invalidate();
            }
        }
        private string tipText = "";
        /// <summary>
        /// 获得或设置 提示文本
        /// </summary>
        [Description("步骤流程节点提示信息")]
        [PropertyOrder(-198)]
        [DefaultValue("")]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TipText
        {
            get { return tipText; }
            set
            {
                if (tipText == value) return;
                tipText = value;
                Invalidate();
            }
        }
        private Procedure owner = null;
        /// <summary>
        /// 获得或设置管理项的容器
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Procedure Owner { get { return owner; } protected internal set { owner = value; } }

        /// <summary>
        /// 获得或设置计算后的显示文本矩形区域
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal RectangleF RectF { get; set; }

        /// <summary>
        /// 获得或设置显示内容的图形路径
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal System.Drawing.Drawing2D.GraphicsPath GP { get; set; }

        /// <summary>
        /// A redraw is forwarded only while the owner's Items still contain this item. A stale
        /// owner is cleared, so later changes no longer reach it.
        /// </summary>
        private void Invalidate()
        {
            if (owner != null)
            {
                if (owner.Items.Contains(this))
                    owner.Invalidate();
                else owner = null;
            }
        }
        /// <summary>
        /// 创建管理项的副本.
        /// </summary>
        public virtual ProcedureItem Copy()
        {
            // The copy has no owner, so it passes the owner check in the collection's Add and
            // Insert. RectF and GP are not copied.
            ProcedureItem item = new ProcedureItem{ Text = this.Text, TipText = this.TipText};
            return item;
        }
    }
}

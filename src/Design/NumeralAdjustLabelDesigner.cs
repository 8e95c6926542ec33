/*
 * Gives a control design-time selection rules that remove every edge resize handle while the
 * component's AutoSize property reads true, and keeps the base rules otherwise. The constructor
 * turns on AutoResizeHandles.
 */
namespace QUASAREL.Design
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    internal class NumeralAdjustLabelDesigner : ControlDesigner
    {
        /// <summary>
        /// 选择规则
        /// </summary>
        public override SelectionRules SelectionRules
        {
            get
            {
                SelectionRules rules = base.SelectionRules;
                object component = this.Component;
                PropertyDescriptor descriptor = TypeDescriptor.GetProperties(component)["AutoSize"];
                // Components with no AutoSize property keep the base rules unchanged.
                if ((descriptor != null) && ((bool)descriptor.GetValue(component)))
                {
                    rules &= ~(SelectionRules.BottomSizeable | SelectionRules.TopSizeable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable);
                }
                return rules;
            }
        }

        public NumeralAdjustLabelDesigner()
        {
            this.AutoResizeHandles = true;
        }
    }
}

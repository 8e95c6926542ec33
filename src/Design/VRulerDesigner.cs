/*
 * Removes the left and right resize handles, so only the control's height can be changed by
 * dragging.
 */
using System.Windows.Forms.Design;

namespace QUASAREL.Design {
    public class VRulerDesigner : ControlDesigner {
        public override SelectionRules SelectionRules { get { return base.SelectionRules & ~(SelectionRules.LeftSizeable|SelectionRules.RightSizeable); } }
    }
}

/*
 * Removes the top and bottom resize handles, so only the control's width can be changed by
 * dragging in the designer.
 */
using System.Windows.Forms.Design;

namespace QUASAREL.Design {
    public class HRulerDesigner : ControlDesigner {
        public override SelectionRules SelectionRules { get { return base.SelectionRules & ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable); } }
    }
}

/*
 * Removes all four edge resize handles, so the control cannot be resized by dragging in the
 * designer, only moved.
 */
using System.Windows.Forms.Design;

namespace QUASAREL.Design {
    public class ToggleSwitchDesigner : ControlDesigner {
        public override SelectionRules SelectionRules { get { return base.SelectionRules & ~(SelectionRules.TopSizeable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable | SelectionRules.BottomSizeable); } }
    }
}

/*
 * Collection editor for TabPagePlusCollection that suspends layout on the owning TabControlPlus
 * while the base editor writes the edited pages back, then resumes it.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace QUASAREL.Design {
    //选项卡设计器
    internal class TabControlPlusControlsCollectionEditor : CollectionEditor {
        public TabControlPlusControlsCollectionEditor() : base(typeof(TabPagePlusCollection)) { }

        protected override object SetItems(object editValue, object[] value) {
            // If the edited instance is not a TabControlPlus, the layout calls are skipped.
            TabControlPlus tabControlPlus = this.Context.Instance as TabControlPlus;
            if(tabControlPlus != null) tabControlPlus.SuspendLayout();
            object p = base.SetItems(editValue, value);
            if(tabControlPlus != null) tabControlPlus.ResumeLayout();
            return p;
        }
    }
}

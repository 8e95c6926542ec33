using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace QUASAREL.Tests
{
    /// <summary>
    /// The property grid's side of a UITypeEditor: the edited instance and an editor service that
    /// opens the editor's drop-down or dialog by handing it to the test.
    /// </summary>
    internal class EditorService : ITypeDescriptorContext, IWindowsFormsEditorService
    {
        private readonly Action<Control> dropDown;
        private readonly Func<Form, DialogResult> dialog;

        public EditorService(object instance, string property, Action<Control> dropDown = null, Func<Form, DialogResult> dialog = null)
        {
            Instance = instance;
            PropertyDescriptor = TypeDescriptor.GetProperties(instance)[property];
            this.dropDown = dropDown;
            this.dialog = dialog;
        }

        public object Instance { get; }
        public PropertyDescriptor PropertyDescriptor { get; }
        public IContainer Container { get { return null; } }
        public bool OnComponentChanging() { return true; }
        public void OnComponentChanged() { }
        public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
        public void DropDownControl(Control control) { dropDown(control); }
        public void CloseDropDown() { }
        public DialogResult ShowDialog(Form dialogForm) { return dialog(dialogForm); }

        /// <summary>
        /// Edits the property through its own editor and sets the value it returns, as the property grid does.
        /// </summary>
        public object Edit()
        {
            System.Drawing.Design.UITypeEditor editor = (System.Drawing.Design.UITypeEditor)PropertyDescriptor.GetEditor(typeof(System.Drawing.Design.UITypeEditor));
            object value = editor.EditValue(this, this, PropertyDescriptor.GetValue(Instance));
            PropertyDescriptor.SetValue(Instance, value);
            return value;
        }
    }
}

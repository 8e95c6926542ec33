using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace QUASAREL.Design
{
    /// <summary>
    /// 集合编辑器 (显示属性说明栏)
    /// </summary>
    public class CollectionHelpEditor : CollectionEditor
    {
        public CollectionHelpEditor(Type type) : base(type)
        {
        }

        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm form = base.CreateCollectionForm();
            ShowHelp(form.Controls);
            return form;
        }

        /// <summary>
        /// The form's property grid hides its description pane; every grid in the form shows it.
        /// </summary>
        private static void ShowHelp(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control is PropertyGrid grid)
                {
                    grid.HelpVisible = true;
                }
                ShowHelp(control.Controls);
            }
        }
    }

    /// <summary>
    /// 集合编辑器 (显示属性说明栏，列表中以项的 Text 显示)
    /// </summary>
    public class CollectionTextHelpEditor : CollectionHelpEditor
    {
        public CollectionTextHelpEditor(Type type) : base(type)
        {
        }

        protected override string GetDisplayText(object value)
        {
            PropertyDescriptor text = value == null ? null : TypeDescriptor.GetProperties(value)["Text"];
            string display = text == null ? null : text.GetValue(value) as string;
            return string.IsNullOrEmpty(display) ? base.GetDisplayText(value) : display;
        }
    }
}

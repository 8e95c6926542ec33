using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace QUASAREL.Design
{
    /// <summary>
    /// Int角度编辑器 (下拉 0-360 滑杆)；不是 int 的属性值原样返回
    /// </summary>
    public class IntAngleEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return context != null && context.PropertyDescriptor != null && context.PropertyDescriptor.PropertyType != typeof(int) ? UITypeEditorEditStyle.None : UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService edSvc = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null || !(value is int))
            {
                return value;
            }
            using (IntAngleEditorForm editForm = new IntAngleEditorForm())
            {
                editForm.angle_tb.Value = (int)value;
                editForm.angle_lb.Text = editForm.angle_tb.Value.ToString();
                editForm.angle_tb.ValueChanged += (sender, e) => { editForm.angle_lb.Text = editForm.angle_tb.Value.ToString(); };
                edSvc.DropDownControl(editForm);
                return editForm.angle_tb.Value;
            }
        }
    }
}

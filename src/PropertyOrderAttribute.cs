using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace QUASAREL
{
    /// <summary>
    /// 属性在属性窗口中的排列顺序 (数值小的在前)
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        /// <summary>
        /// 排列顺序
        /// </summary>
        public double Order { get; }

        /// <summary>
        /// 构造函数 (int 和 float 参数都转为 double)
        /// </summary>
        public PropertyOrderAttribute(double order)
        {
            Order = order;
        }
    }

    /// <summary>
    /// 按 PropertyOrder 排列属性的可展开对象转换器
    /// </summary>
    public class PropertyOrderConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Lists the properties by their PropertyOrder, then by name. A property without the
        /// attribute counts as 0, so it follows the ordered ones, which all use negative numbers.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value, attributes);
            IEnumerable<PropertyDescriptor> ordered = properties.Cast<PropertyDescriptor>()
                .OrderBy(p => p.Attributes[typeof(PropertyOrderAttribute)] is PropertyOrderAttribute order ? order.Order : 0)
                .ThenBy(p => p.Name, StringComparer.Ordinal);
            return properties.Sort(ordered.Select(p => p.Name).ToArray());
        }
    }
}

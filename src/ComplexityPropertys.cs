using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Linq;
using System.Reflection;
using QUASAREL.ComplexityPropertys;

namespace QUASAREL
{
    /// <summary>
    /// 左右外边距
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ComplexityPropertyConverter<LRMargin>))]
    public struct LRMargin
    {
        /// <summary>
        /// 左右外边距都为 all
        /// </summary>
        public LRMargin(int all) : this(all, all) { }

        public LRMargin(int left, int right)
        {
            this.left = left;
            this.right = right;
        }

        private int left;
        /// <summary>
        /// 左外边距
        /// </summary>
        [Description("左外边距")]
        [PropertyOrder(-200)]
        public int Left { get { return left; } set { left = value; } }

        private int right;
        /// <summary>
        /// 右外边距
        /// </summary>
        [Description("右外边距")]
        [PropertyOrder(-198)]
        public int Right { get { return right; } set { right = value; } }

        public static bool operator ==(LRMargin a, LRMargin b) { return a.left == b.left && a.right == b.right; }
        public static bool operator !=(LRMargin a, LRMargin b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is LRMargin && this == (LRMargin)obj; }
        public override int GetHashCode() { return left ^ (right << 16); }
        public override string ToString() { return left + ", " + right; }
    }

    /// <summary>
    /// 上下外边距
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ComplexityPropertyConverter<TBMargin>))]
    public struct TBMargin
    {
        public TBMargin(int top, int bottom)
        {
            this.top = top;
            this.bottom = bottom;
        }

        private int top;
        /// <summary>
        /// 上外边距
        /// </summary>
        [Description("上外边距")]
        [PropertyOrder(-200)]
        public int Top { get { return top; } set { top = value; } }

        private int bottom;
        /// <summary>
        /// 下外边距
        /// </summary>
        [Description("下外边距")]
        [PropertyOrder(-198)]
        public int Bottom { get { return bottom; } set { bottom = value; } }

        public static bool operator ==(TBMargin a, TBMargin b) { return a.top == b.top && a.bottom == b.bottom; }
        public static bool operator !=(TBMargin a, TBMargin b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is TBMargin && this == (TBMargin)obj; }
        public override int GetHashCode() { return top ^ (bottom << 16); }
        public override string ToString() { return top + ", " + bottom; }
    }

    /// <summary>
    /// 左右内边距
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ComplexityPropertyConverter<LRPadding>))]
    public struct LRPadding
    {
        public LRPadding(int left, int right)
        {
            this.left = left;
            this.right = right;
        }

        private int left;
        /// <summary>
        /// 左内边距
        /// </summary>
        [Description("左内边距")]
        [PropertyOrder(-200)]
        public int Left { get { return left; } set { left = value; } }

        private int right;
        /// <summary>
        /// 右内边距
        /// </summary>
        [Description("右内边距")]
        [PropertyOrder(-198)]
        public int Right { get { return right; } set { right = value; } }

        public static bool operator ==(LRPadding a, LRPadding b) { return a.left == b.left && a.right == b.right; }
        public static bool operator !=(LRPadding a, LRPadding b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is LRPadding && this == (LRPadding)obj; }
        public override int GetHashCode() { return left ^ (right << 16); }
        public override string ToString() { return left + ", " + right; }
    }

    /// <summary>
    /// 浮点坐标
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ComplexityPropertyConverter<PointFR>))]
    public struct PointFR
    {
        /// <summary>
        /// 原点 (0, 0)
        /// </summary>
        public static readonly PointFR Empty = new PointFR();

        public PointFR(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        private float x;
        /// <summary>
        /// X坐标
        /// </summary>
        [Description("X坐标")]
        [PropertyOrder(-200)]
        public float X { get { return x; } set { x = value; } }

        private float y;
        /// <summary>
        /// Y坐标
        /// </summary>
        [Description("Y坐标")]
        [PropertyOrder(-198)]
        public float Y { get { return y; } set { y = value; } }

        /// <summary>
        /// 由整数坐标转换
        /// </summary>
        public static PointFR ConvertFrom(System.Drawing.Point point)
        {
            return new PointFR(point.X, point.Y);
        }

        public static bool operator ==(PointFR a, PointFR b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(PointFR a, PointFR b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is PointFR && this == (PointFR)obj; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 16); }
        public override string ToString() { return x.ToString(CultureInfo.InvariantCulture) + ", " + y.ToString(CultureInfo.InvariantCulture); }
    }
}

namespace QUASAREL.ComplexityPropertys
{
    /// <summary>
    /// 两值属性类型转换器：读写 "4, 4" 形式的文本，展开两个子属性，并经由两参数构造函数为设计器序列化
    /// </summary>
    public class ComplexityPropertyConverter<T> : TypeConverter where T : struct
    {
        /// <summary>
        /// The two-argument constructor; its parameter names, capitalised, name the two properties.
        /// </summary>
        private static readonly ConstructorInfo constructor = typeof(T).GetConstructors().First(c => c.GetParameters().Length == 2);
        private static readonly ParameterInfo[] parameters = constructor.GetParameters();
        private static readonly string[] propertyNames = parameters.Select(p => char.ToUpperInvariant(p.Name[0]) + p.Name.Substring(1)).ToArray();

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            culture = culture ?? CultureInfo.CurrentCulture;
            string[] parts = text.Split(culture.TextInfo.ListSeparator[0]);
            if (parts.Length != 2)
            {
                throw new ArgumentException(typeof(T).Name + ": \"" + text + "\"");
            }
            object[] values = new object[2];
            for (int i = 0; i < 2; i++)
            {
                values[i] = Convert.ChangeType(parts[i].Trim(), parameters[i].ParameterType, culture);
            }
            return constructor.Invoke(values);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is T)
            {
                object[] values = propertyNames.Select(name => typeof(T).GetProperty(name).GetValue(value, null)).ToArray();
                if (destinationType == typeof(string))
                {
                    culture = culture ?? CultureInfo.CurrentCulture;
                    return string.Join(culture.TextInfo.ListSeparator + " ", values.Select(v => Convert.ToString(v, culture)));
                }
                if (destinationType == typeof(InstanceDescriptor))
                {
                    return new InstanceDescriptor(constructor, values);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// A struct's sub-property edited in a PropertyGrid comes back as a new instance built
        /// from both values.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            return constructor.Invoke(propertyNames.Select(name => propertyValues[name]).ToArray());
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(typeof(T), attributes).Sort(propertyNames);
        }
    }
}

using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace ELNERIO.Command
{
    /// <summary>
    /// Shows an enum value as the text of its Description attribute, or as its name when it has
    /// none.
    /// </summary>
    public class EnumDescriptionTypeConverter : EnumConverter
    {
        public EnumDescriptionTypeConverter(Type type) : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                FieldInfo field = value.GetType().GetField(value.ToString());
                if (field != null)
                {
                    DescriptionAttribute description = field.GetCustomAttribute<DescriptionAttribute>();
                    return description != null && !string.IsNullOrEmpty(description.Description) ? description.Description : value.ToString();
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

/*
 * Turns an enum value into display text: the DescriptionAttribute text on the value's field if
 * that text is present and non-empty, otherwise the value's name. A null value gives an empty
 * string, and conversions to types other than string go to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace iPressNG2016.Desktop
{
  public class EnumDescriptionTypeConverter : EnumConverter
  {
    public EnumDescriptionTypeConverter(Type type)
      : base(type)
    {
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string))
      {
        if (value != null)
        {
          // GetField finds a field only when ToString gives a single member name; a combined value
          // such as "A, B" finds none and yields the empty string.
          FieldInfo field = value.GetType().GetField(value.ToString());
          if (field != null)
          {
            DescriptionAttribute[] descriptionAttributeArray = (DescriptionAttribute[]) field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (descriptionAttributeArray.Count() == 0 || string.IsNullOrEmpty(descriptionAttributeArray.First().Description))
              return value.ToString();
            return descriptionAttributeArray.First().Description;
          }
        }
        return string.Empty;
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}

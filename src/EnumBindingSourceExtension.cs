/*
 * Supplies an enum type's values to XAML. The EnumType setter accepts null, an enum type or a
 * Nullable enum type, and rejects anything else. ProvideValue returns Enum.GetValues for a plain
 * enum. For a Nullable enum it returns an array one element longer, with the values copied from
 * index 1 and index 0 left at the enum's zero value.
 */
using System;
using System.Windows.Markup;

namespace iPressNG2016.Desktop
{
  internal class EnumBindingSourceExtension : MarkupExtension
  {
    private Type _enumType;

    public Type EnumType
    {
      get
      {
        return this._enumType;
      }
      set
      {
        if (value != this._enumType)
        {
          if (value != null)
          {
            // Unwraps Nullable<T> so that a Nullable enum type passes the check; the unwrapped
            // type is not stored.
            Type type = Nullable.GetUnderlyingType(value) ?? value;
            if (!type.IsEnum)
              throw new ArgumentException("Type must be for an Enum.");
          }
          this._enumType = value;
        }
      }
    }

    public EnumBindingSourceExtension()
    {
    }

    public EnumBindingSourceExtension(Type enumType)
    {
      this.EnumType = enumType;
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      if (this._enumType == null)
        throw new InvalidOperationException("The EnumType must be specified.");
      Type type = Nullable.GetUnderlyingType(this._enumType) ?? this._enumType;
      Array values = Enum.GetValues(type);
      // The unwrapped type equals the stored type only when EnumType was not a Nullable type.
      if (type == this._enumType)
        return values;
      Array instance = Array.CreateInstance(type, values.Length + 1);
      values.CopyTo(instance, 1);
      return instance;
    }
  }
}

/*
 * Checks how EnumDescriptionTypeConverter turns enum values into display text. It uses the
 * Description attribute when that is set and not empty, otherwise the member name, and gives an
 * empty string for a value the enum does not define. Conversions to any type other than string
 * must match what EnumConverter returns.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Xunit;

namespace iPressNG2016.Desktop.Tests
{
  public class EnumDescriptionTypeConverterTests
  {
    public enum Sample
    {
      [Description("Bar (metrisch)")] Described,
      /// <summary>
      /// An empty description counts as none, so the member name is shown.
      /// </summary>
      [Description("")] EmptyDescription,
      Plain,
    }

    private static object Describe(object value)
    {
      return new EnumDescriptionTypeConverter(typeof(Sample)).ConvertTo(null, CultureInfo.InvariantCulture, value, typeof(string));
    }

    [Fact]
    public void ShowsTheDescription()
    {
      Assert.Equal("Bar (metrisch)", Describe(Sample.Described));
    }

    [Fact]
    public void FallsBackToTheMemberName()
    {
      Assert.Equal("EmptyDescription", Describe(Sample.EmptyDescription));
      Assert.Equal("Plain", Describe(Sample.Plain));
    }

    [Fact]
    public void UndefinedValueGivesAnEmptyString()
    {
      Assert.Equal(string.Empty, Describe((Sample) 42));
    }

    [Fact]
    public void OtherTargetTypesGoToEnumConverter()
    {
      var converter = new EnumDescriptionTypeConverter(typeof(Sample));

      Assert.Equal(new EnumConverter(typeof(Sample)).ConvertTo(Sample.Described, typeof(Enum[])), converter.ConvertTo(Sample.Described, typeof(Enum[])));
    }
  }
}

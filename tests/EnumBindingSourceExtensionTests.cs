/*
 * Checks that EnumBindingSourceExtension hands out an enum's members for binding, adds a leading
 * slot for a nullable enum, and rejects types that are not enums.
 */
using System;
using iPressNG2016.Desktop;
using iPressNG2016.Desktop.Reports;
using Xunit;

namespace iPressNG2016.Desktop.Tests
{
  public class EnumBindingSourceExtensionTests
  {
    [Fact]
    public void ProvidesTheValuesOfTheEnum()
    {
      var values = new EnumBindingSourceExtension(typeof(ReportModel.PressureUnit)).ProvideValue(null);

      Assert.Equal(new[] { ReportModel.PressureUnit.BAR, ReportModel.PressureUnit.PSI }, values);
    }

    [Fact]
    public void NullableEnumGetsAnExtraLeadingSlot()
    {
      // The expected array holds BAR twice, because the extra slot in front compares equal to BAR.
      var values = new EnumBindingSourceExtension(typeof(ReportModel.PressureUnit?)).ProvideValue(null);

      Assert.Equal(new[] { ReportModel.PressureUnit.BAR, ReportModel.PressureUnit.BAR, ReportModel.PressureUnit.PSI }, values);
    }

    [Fact]
    public void NonEnumAndMissingTypeThrow()
    {
      Assert.Throws<ArgumentException>(() => new EnumBindingSourceExtension(typeof(int)));
      // A missing type is detected only when the value is asked for, not at construction.
      Assert.Throws<InvalidOperationException>(() => new EnumBindingSourceExtension().ProvideValue(null));
    }
  }
}

/*
 * Checks the unit conversion of ReportProjectModel and ReportOperatingModel. Most tests read a
 * getter twice before asserting, which would expose a conversion applied to the stored value
 * instead of to a copy. List getters must also round values and pad short lists with placeholder
 * entries up to a fixed length.
 */
using System;
using System.Linq;
using iPressNG2016.Desktop.Reports;
using Xunit;

namespace iPressNG2016.Desktop.Tests
{
  /// <summary>
  /// The report models store bar and hand out the chosen unit, however often a getter is read.
  /// </summary>
  public class ReportModelTests
  {
    /// <summary>
    /// Only StatistikMin varies between calls, so the Total and Delta summaries can be told apart
    /// within one model.
    /// </summary>
    private static ReportModel.Auswertung_struct Summary(float min)
    {
      return new ReportModel.Auswertung_struct { AnzahlPressungen = 12, StatistikMin = min, StatistikMittel = 2f, StatistikMax = 3f, StatistikStandardAbweichung = 0.5f };
    }

    [Theory]
    [InlineData(ReportModel.PressureUnit.BAR, 10f)]
    [InlineData(ReportModel.PressureUnit.PSI, 145.04f)]
    public void DeviceDataConvertsACopy(ReportModel.PressureUnit unit, float expected)
    {
      var model = new ReportOperatingModel(unit) { ReportDevice_Data = new ReportModel.MaschinenDaten_struct { Seriennummer = "A1", MindestSollwertDruck = 10f, DruckEinheit = "bar" } };

      // 10 bar times about 14.5038 psi per bar, rounded to two decimals, gives 145.04.
      Assert.Equal(expected, model.ReportDevice_Data.MindestSollwertDruck);
      Assert.Equal(expected, model.ReportDevice_Data.MindestSollwertDruck);
      Assert.Equal("A1", model.ReportDevice_Data.Seriennummer);
    }

    [Fact]
    public void ProjectSummaryConvertsTheFourStatisticsOfACopy()
    {
      var model = new ReportProjectModel(ReportModel.PressureUnit.PSI) { ReportPressSummary_Data = Summary(1f) };

      _ = model.ReportPressSummary_Data;
      var summary = model.ReportPressSummary_Data;

      // Converted at about 14.5038 psi per bar and rounded to two decimals: 1 gives 14.5, 2 gives
      // 29.01, 3 gives 43.51 and 0.5 gives 7.25. The press count is not a pressure and stays 12.
      Assert.Equal(new[] { 14.5f, 29.01f, 43.51f, 7.25f }, new[] { summary.StatistikMin, summary.StatistikMittel, summary.StatistikMax, summary.StatistikStandardAbweichung });
      Assert.Equal(12u, summary.AnzahlPressungen);
    }

    [Fact]
    public void OperatingSummariesConvertTotalAndDeltaEachOfACopy()
    {
      var model = new ReportOperatingModel(ReportModel.PressureUnit.PSI) { ReportPressSummaryTotal_Data = Summary(1f), ReportPressSummaryDelta_Data = Summary(10f) };

      _ = model.ReportPressSummaryTotal_Data;
      _ = model.ReportPressSummaryDelta_Data;

      Assert.Equal(14.5f, model.ReportPressSummaryTotal_Data.StatistikMin);
      // Delta was given a Min of 10, so 145.04 shows that each summary converts its own data.
      Assert.Equal(145.04f, model.ReportPressSummaryDelta_Data.StatistikMin);
      Assert.Equal(43.51f, model.ReportPressSummaryDelta_Data.StatistikMax);
    }

    [Theory]
    [InlineData(ReportModel.PressureUnit.BAR, 3.3f, -1f)]
    [InlineData(ReportModel.PressureUnit.PSI, 47.3f, -14.5f)]
    public void PressdataListPadsTo100AndRoundsToOneDecimal(ReportModel.PressureUnit unit, float expected, float placeholder)
    {
      var stored = new ReportModel.PressData { Counter = 7, Value = 3.26f };
      // 3.26 bar becomes 3.3 in bar and 47.3 in psi (about 47.28), so list values round to one
      // decimal, unlike the summaries.
      var model = new ReportProjectModel(unit) { PressdataList = new[] { stored } };

      _ = model.PressdataList;
      var list = model.PressdataList;

      Assert.Equal(100, list.Length);
      Assert.Equal(expected, list[0].Value);
      Assert.Equal(7u, list[0].Counter);
      // The 99 padding entries have counter 0, the Unix epoch as timestamp, and -1 bar as value,
      // which is converted like real data to -14.5 psi.
      Assert.All(list.Skip(1), p => Assert.Equal((0u, placeholder, new DateTime(1970, 1, 1)), (p.Counter, p.Value, p.Timestamp)));
      // The caller's PressData still holds 3.26, so the getter converts copies.
      Assert.Equal(3.26f, stored.Value);
    }

    [Fact]
    public void FailListsPadTo5AndConvertEachTheirOwnData()
    {
      // One entry in the first list checks padding to five, and six entries in the second check
      // that a longer list is not cut.
      var model = new ReportOperatingModel(ReportModel.PressureUnit.PSI)
      {
        FailPressDataList_MotorInOperation = new[] { new ReportModel.PressData { Counter = 1, Value = 10f } },
        FailPressDataList_MotorNotInOperation = Enumerable.Range(0, 6).Select(i => new ReportModel.PressData { Counter = 2, Value = 1f }).ToArray()
      };

      _ = model.FailPressDataList_MotorInOperation;
      _ = model.FailPressDataList_MotorNotInOperation;
      var inOperation = model.FailPressDataList_MotorInOperation;
      var notInOperation = model.FailPressDataList_MotorNotInOperation;

      Assert.Equal(5, inOperation.Length);
      // 10 bar gives about 145.04 psi, which rounds to 145 at one decimal.
      Assert.Equal(145f, inOperation[0].Value);
      Assert.All(inOperation.Skip(1), p => Assert.Equal((0u, -14.5f), (p.Counter, p.Value)));
      Assert.Equal(6, notInOperation.Length);
      Assert.All(notInOperation, p => Assert.Equal((2u, 14.5f), (p.Counter, p.Value)));
    }
  }
}

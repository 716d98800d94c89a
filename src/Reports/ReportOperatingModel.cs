/*
 * Data source for the operating report. It stores a total and a delta summary and two lists of
 * failed pressings, for a running and for a stopped motor. On each read the summaries are copied
 * and their statistics converted to psi when required. Each list is padded to five placeholder
 * entries, copied, converted when required and rounded to one decimal. The title getters read
 * localized strings from the application resources.
 */
using System;
using System.Windows;

namespace iPressNG2016.Desktop.Reports
{
  [Serializable]
  public class ReportOperatingModel : ReportModel
  {
    private ReportModel.PressData[] _failPressDataListMotorInOperation;
    private ReportModel.PressData[] _failPressDataListMotorNotInOperation;
    private ReportModel.Auswertung_struct _pressdataTotal;
    private ReportModel.Auswertung_struct _pressdataDelta;

    public ReportOperatingModel(PressureUnit pressureUnit) : base(pressureUnit)
    {
    }

    /// <summary>
    /// Looked up on every access; FindResource throws if the key is missing.
    /// </summary>
    public string ReportTitel { get { return (string)Application.Current.FindResource("Report_Titel_Servicelog"); } }

    /// <summary>
    /// Converts only the four statistics; counts, ampere-hours and hours are not unit-dependent and
    /// pass through unchanged.
    /// </summary>
    public Auswertung_struct ReportPressSummaryTotal_Data
    {
      get
      {
        Auswertung_struct auswertungStruct = _pressdataTotal;
        if (pressureUnit == ReportModel.PressureUnit.PSI)
        {
          // For example, a StatistikMin of 6 bar gives 87.02262 psi, which becomes 87.02.
          auswertungStruct.StatistikMin = PressureBarToPsi(auswertungStruct.StatistikMin);
          auswertungStruct.StatistikMittel = PressureBarToPsi(auswertungStruct.StatistikMittel);
          auswertungStruct.StatistikMax = PressureBarToPsi(auswertungStruct.StatistikMax);
          // The standard deviation scales by the same factor, because the conversion is a plain
          // multiplication.
          auswertungStruct.StatistikStandardAbweichung = PressureBarToPsi(auswertungStruct.StatistikStandardAbweichung);
        }
        return auswertungStruct;
      }
      set
      {
        _pressdataTotal = value;
      }
    }

    public Auswertung_struct ReportPressSummaryDelta_Data
    {
      get
      {
        Auswertung_struct auswertungStruct = _pressdataDelta;
        if (pressureUnit == ReportModel.PressureUnit.PSI)
        {
          auswertungStruct.StatistikMin = PressureBarToPsi(auswertungStruct.StatistikMin);
          auswertungStruct.StatistikMittel = PressureBarToPsi(auswertungStruct.StatistikMittel);
          auswertungStruct.StatistikMax = PressureBarToPsi(auswertungStruct.StatistikMax);
          auswertungStruct.StatistikStandardAbweichung = PressureBarToPsi(auswertungStruct.StatistikStandardAbweichung);
        }
        return auswertungStruct;
      }
      set
      {
        _pressdataDelta = value;
      }
    }

    public ReportModel.PressData[] FailPressDataList_MotorInOperation
    {
      get
      {
        // A list that was never set becomes five placeholders.
        if (_failPressDataListMotorInOperation == null)
          _failPressDataListMotorInOperation = new ReportModel.PressData[5];
        // A shorter array is padded to five entries; a longer one is kept whole, and all of its
        // entries are returned.
        if (_failPressDataListMotorInOperation.Length < 5)
          Array.Resize(ref _failPressDataListMotorInOperation, 5);
        for (int index = 0; index < 5; ++index)
        {
          // Placeholders (counter 0, 1970-01-01, value -1) fill the empty slots; they are written
          // into the stored array itself.
          if (_failPressDataListMotorInOperation[index] == null)
            _failPressDataListMotorInOperation[index] = new ReportModel.PressData()
            {
              Counter = 0U,
              Timestamp = new DateTime(1970, 1, 1),
              Value = -1f
            };
        }
        // Rewrites Value on copies, so the stored PressData objects stay in bar. In psi, 10 bar
        // becomes 145.04, then rounds to 145.0; in bar, 3.26 rounds to 3.3.
        ReportModel.PressData[] pressDataList = Array.ConvertAll(_failPressDataListMotorInOperation, p => p.Copy());
        foreach (PressData pressData in pressDataList)
        {
          if (pressureUnit == ReportModel.PressureUnit.PSI)
            pressData.Value = PressureBarToPsi(pressData.Value);
          pressData.Value = (float) Math.Round(pressData.Value, 1);
        }
        return pressDataList;
      }
      set
      {
        _failPressDataListMotorInOperation = value;
      }
    }

    public ReportModel.PressData[] FailPressDataList_MotorNotInOperation
    {
      get
      {
        // Unset, short and null-slot cases are handled exactly as in
        // FailPressDataList_MotorInOperation.
        if (_failPressDataListMotorNotInOperation == null)
          _failPressDataListMotorNotInOperation = new ReportModel.PressData[5];
        if (_failPressDataListMotorNotInOperation.Length < 5)
          Array.Resize(ref _failPressDataListMotorNotInOperation, 5);
        for (int index = 0; index < 5; ++index)
        {
          if (_failPressDataListMotorNotInOperation[index] == null)
            _failPressDataListMotorNotInOperation[index] = new ReportModel.PressData()
            {
              Counter = 0U,
              Timestamp = new DateTime(1970, 1, 1),
              Value = -1f
            };
        }
        // Copies are converted so the stored values stay in bar; for example, 4 bar gives 58.02
        // psi, which rounds to 58.0.
        ReportModel.PressData[] failPressDataList = Array.ConvertAll(_failPressDataListMotorNotInOperation, p => p.Copy());
        foreach (PressData failPressData in failPressDataList)
        {
          if (pressureUnit == ReportModel.PressureUnit.PSI)
            failPressData.Value = PressureBarToPsi(failPressData.Value);
          // Rounding also applies in bar, so the report always shows one decimal.
          failPressData.Value = (float) Math.Round(failPressData.Value, 1);
        }
        return failPressDataList;
      }
      set
      {
        _failPressDataListMotorNotInOperation = value;
      }
    }

    /// <summary>
    /// Headings for the two fail-press tables, looked up afresh on every read.
    /// </summary>
    public ReportOperatingModel.FailPressListTitle_struct FailPressList_Titels
    {
      get
      {
        return new ReportOperatingModel.FailPressListTitle_struct()
        {
          Titel = (string) Application.Current.FindResource("Report_LetzteDruckunterschreitungen"),
          Zaehlerstand = (string) Application.Current.FindResource("Report_Zaehlerstand"),
          ErreichterDruckStehenderMotor = (string) Application.Current.FindResource("Report_ErreichterDruckStehenderMotor"),
          ErreichterDruckLaufenderMotor = (string) Application.Current.FindResource("Report_ErreichterDruckLaufenderMotor")
        };
      }
    }

    /// <summary>
    /// Label texts filled by FailPressList_Titels.
    /// </summary>
    [Serializable]
    public struct FailPressListTitle_struct
    {
      public string Titel { get; set; }

      public string Zaehlerstand { get; set; }

      public string ErreichterDruckStehenderMotor { get; set; }

      public string ErreichterDruckLaufenderMotor { get; set; }
    }
  }
}

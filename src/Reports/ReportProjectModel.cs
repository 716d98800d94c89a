/*
 * Data source for the project report. It stores one summary and a list of pressings. On each read
 * the summary is copied with its statistics converted to psi when required. The list is padded to
 * 100 placeholder entries, copied, converted when required and rounded to one decimal. The title
 * getters read localized strings from the application resources.
 */
using System;
using System.Windows;

namespace iPressNG2016.Desktop.Reports
{
  [Serializable]
  public class ReportProjectModel : ReportModel
  {
    private ReportModel.Auswertung_struct _pressdata;
    private ReportModel.PressData[] _pressdataList;

    public ReportProjectModel(PressureUnit pressureUnit) : base(pressureUnit)
    {
    }

    /// <summary>
    /// Looked up on every access; FindResource throws if the key is missing.
    /// </summary>
    public string ReportTitel { get { return (string)Application.Current.FindResource("Report_Titel_Projectlog"); } }

    /// <summary>
    /// Reads the same resource keys as ResultHeader_Titels in the base class and returns an equal
    /// struct.
    /// </summary>
    public ReportModel.AuswertungTitel_struct ProjectResultHeader_Titels
    {
      get
      {
        return new AuswertungTitel_struct()
        {
          ProjektAuswertung = (string) Application.Current.FindResource("Report_Projektauswertung"),
          Projektbeginn = (string) Application.Current.FindResource("Report_DatumProjektbeginn"),
          Projektende = (string) Application.Current.FindResource("Report_DatumProjektende"),
          AnzahlPressungen = (string) Application.Current.FindResource("Report_TabelleAnzahlPressungen"),
          Stromaufnahme = (string) Application.Current.FindResource("Report_TabelleStromaufnahme"),
          Betriebsstunden = (string) Application.Current.FindResource("Report_TabelleBetriebsstunden"),
          AnzahlDruckunterschreitungen = (string) Application.Current.FindResource("Report_TabelleAnzahlDruckunterschreitungen"),
          Druckwerte = (string) Application.Current.FindResource("Report_TabelleDruckwerte"),
          StatistikMin = (string) Application.Current.FindResource("Report_TabelleStatistikMin"),
          StatistikMittel = (string) Application.Current.FindResource("Report_TabelleStatistikMittel"),
          StatistikMax = (string) Application.Current.FindResource("Report_TabelleStatistikMax"),
          StatistikStandardAbweichung = (string) Application.Current.FindResource("Report_TabelleStatistikStdAbw"),
          DruckunterschreitungManuell = (string) Application.Current.FindResource("Report_TabelleDruckunterschreitungManuell"),
          DruckunterschreitungMotor = (string) Application.Current.FindResource("Report_TabelleDruckunterschreitungMotor"),
          Fehlerzaehler = (string) Application.Current.FindResource("Report_FehlerKlassen"),
          FehlerTyp2 = (string) Application.Current.FindResource("Report_FehlerTyp2"),
          FehlerTyp1 = (string) Application.Current.FindResource("Report_FehlerTyp1"),
          FehlerTyp3 = (string) Application.Current.FindResource("Report_FehlerTemperatur"),
          Stromwerte = (string) Application.Current.FindResource("Report_TabelleStromwerte")
        };
      }
    }

    /// <summary>
    /// Converts copies of the four statistics only; for example, a StatistikMittel of 3 bar reads
    /// as 43.51 psi.
    /// </summary>
    public ReportModel.Auswertung_struct ReportPressSummary_Data
    {
      get
      {
        Auswertung_struct auswertungStruct = _pressdata;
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
        _pressdata = value;
      }
    }

    /// <summary>
    /// Headings for the list of pressings; every value comes from a resource key that must exist.
    /// </summary>
    public ReportProjectModel.ListePressungenTitel_struct LastPressData_Titels
    {
      get
      {
        return new ReportProjectModel.ListePressungenTitel_struct()
        {
          Titel = (string) Application.Current.FindResource("Report_ListeErreichteDruckwerte"),
          Zaehlerstand = (string) Application.Current.FindResource("Report_Zaehlerstand"),
          ErreichterDruck = (string) Application.Current.FindResource("Report_ErreichterDruck"),
          ErreichterStrom = (string) Application.Current.FindResource("Report_ErreichterStrom")
        };
      }
    }

    public ReportModel.PressData[] PressdataList
    {
      get
      {
        // A list that was never set becomes 100 placeholders.
        if (_pressdataList == null)
          _pressdataList = new ReportModel.PressData[100];
        // A shorter list is padded to 100 entries; a longer one is kept whole, and all of its
        // entries are returned.
        if (_pressdataList.Length < 100)
          Array.Resize(ref _pressdataList, 100);
        for (int index = 0; index < 100; ++index)
        {
          // Fills null slots in the stored array with placeholders (counter 0, 1970-01-01, value
          // -1), so every returned entry is non-null.
          if (_pressdataList[index] == null)
            _pressdataList[index] = new ReportModel.PressData()
            {
              Counter = 0U,
              Timestamp = new DateTime(1970, 1, 1),
              Value = -1f
            };
        }
        // Converts and rounds copies, so the stored objects stay in bar. In psi, 2.5 bar becomes
        // 36.26, then rounds to 36.3; a -1 placeholder becomes -14.5.
        ReportModel.PressData[] pressdataList = Array.ConvertAll(_pressdataList, p => p.Copy());
        foreach (PressData pressdata in pressdataList)
        {
          if (pressureUnit == ReportModel.PressureUnit.PSI)
            pressdata.Value = PressureBarToPsi(pressdata.Value);
          // Rounding to one decimal applies in both units, so a stored 3.26 bar reads as 3.3 in
          // bar.
          pressdata.Value = (float) Math.Round(pressdata.Value, 1);
        }
        return pressdataList;
      }
      set
      {
        // Stores the caller's array as given; padding and null-filling happen on the next read and
        // change that stored array.
        _pressdataList = value;
      }
    }

    [Serializable]
    public struct ListePressungenTitel_struct
    {
      public string Titel { get; set; }

      public string Zaehlerstand { get; set; }

      public string ErreichterDruck { get; set; }

      public string ErreichterStrom { get; set; }
    }
  }
}

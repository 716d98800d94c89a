/*
 * Base class for the objects handed to the report as data sources. It holds the pressure unit
 * chosen at construction. Its title getters read localized strings from the application resources
 * on every access. Its device-data getter returns a copy with the minimum pressure converted to
 * psi when required. The logo getters encode images as byte arrays. The nested structs and the
 * PressData class carry the values, with pressures stored in bar and converted only when they are
 * read.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace iPressNG2016.Desktop.Reports
{
  [Serializable]
  public class ReportModel
  {
    /// <summary>
    /// Internal so that the derived report models can choose between bar and psi in their getters.
    /// </summary>
    internal ReportModel.PressureUnit pressureUnit;
    /// <summary>
    /// Holds the device data exactly as set, with the pressure in bar; ReportDevice_Data converts
    /// only the copy it returns.
    /// </summary>
    private ReportModel.MaschinenDaten_struct _machineData;

    public ReportModel(PressureUnit pressureUnit)
    {
      this.pressureUnit = pressureUnit;
    }

    /// <summary>
    /// Multiplies by 14.50377 psi per bar and rounds to two decimals through decimal; for example,
    /// 10 bar gives 145.0377, which rounds to 145.04.
    /// </summary>
    internal float PressureBarToPsi(float p)
    {
      return (float) Math.Round((Decimal) (p * 14.50377f), 2);
    }

    /// <summary>
    /// Builds a new struct on each access. FindResource throws if a key is missing from the
    /// application resources.
    /// </summary>
    public ReportModel.ProjektDatenTitel_struct ReportHeader_Titels
    {
      get
      {
        return new ReportModel.ProjektDatenTitel_struct()
        {
          Kommentar = (string) Application.Current.FindResource("Report_Kommentar"),
          Bemerkung = (string) Application.Current.FindResource("Report_Bemerkung"),
          Unterschrift = (string) Application.Current.FindResource("Report_Unterschrift"),
          Firma = (string) Application.Current.FindResource("Report_Firma"),
          Bediener = (string) Application.Current.FindResource("Report_Bediener"),
          Projekt = (string) Application.Current.FindResource("Report_Projekt"),
          Uhrzeit = (string) Application.Current.FindResource("Report_Uhrzeit"),
          Kunde = (string) Application.Current.FindResource("Report_Kunde"),
          Datum = (string) Application.Current.FindResource("Report_Datum")
        };
      }
    }

    public ReportModel.HeaderDaten_struct ReportHeader_Data { get; set; }

    public ReportModel.MaschinenDatenTitel_struct MachineDataHeader_Titels
    {
      get
      {
        return new ReportModel.MaschinenDatenTitel_struct()
        {
          Seriennummer = (string) Application.Current.FindResource("Report_Seriennummer"),
          AnzahlPressungen = (string) Application.Current.FindResource("Report_AnzahlPressungen"),
          MindestSollwertDruck = (string) Application.Current.FindResource("Report_MindestSollwertDruck"),
          ServiceIntervall = (string) Application.Current.FindResource("Report_ServiceIntervall"),
          Druckeinheit = (string) Application.Current.FindResource("Report_Druckeinheit")
        };
      }
    }

    public ReportModel.MaschinenDaten_struct ReportDevice_Data
    {
      get
      {
        // Copying the struct keeps _machineData in bar, so repeated reads never convert twice.
        ReportModel.MaschinenDaten_struct machineDataStruct = _machineData;
        if (pressureUnit == ReportModel.PressureUnit.PSI)
          machineDataStruct.MindestSollwertDruck = PressureBarToPsi(machineDataStruct.MindestSollwertDruck);
        return machineDataStruct;
      }
      set
      {
        _machineData = value;
      }
    }

    public ReportModel.AuswertungTitel_struct ResultHeader_Titels
    {
      get
      {
        return new ReportModel.AuswertungTitel_struct()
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
    /// Encodes the "LogoMain" resource as BMP bytes on every read; the resource must exist and be a
    /// BitmapImage.
    /// </summary>
    public byte[] LogoRechts
    {
      get
      {
        BitmapImage bitmapImage = (BitmapImage) Application.Current.FindResource("LogoMain");
        MemoryStream memoryStream = new MemoryStream();
        new BmpBitmapEncoder()
        {
          Frames = {
            BitmapFrame.Create(bitmapImage)
          }
        }.Save(memoryStream);
        return memoryStream.ToArray();
      }
    }

    public byte[] LogoLinks
    {
      get
      {
        MemoryStream memoryStream = new MemoryStream();
        // TryFindResource returns null when the key is missing, whereas FindResource in LogoRechts
        // throws.
        BitmapImage bitmapImage = (BitmapImage) Application.Current.TryFindResource("LogoSecondary");
        if (bitmapImage == null)
        {
          // Without a secondary logo, a 1×1 white GIF takes its place, so the report still
          // receives image bytes.
          Bitmap bitmap = new Bitmap(1, 1);
          bitmap.SetPixel(0, 0, Color.White);
          bitmap.Save(memoryStream, ImageFormat.Gif);
        }
        else
          new BmpBitmapEncoder()
          {
            Frames = {
              BitmapFrame.Create(bitmapImage)
            }
          }.Save(memoryStream);
        return memoryStream.ToArray();
      }
    }

    /// <summary>
    /// One pressing: device counter, pressure value (bar; the report getters convert copies) and
    /// time.
    /// </summary>
    [Serializable]
    public class PressData
    {
      public uint Counter { get; set; }

      public float Value { get; set; }

      public DateTime Timestamp { get; set; }

      /// <summary>
      /// A copy for a report getter to convert and round, so the stored value stays in bar.
      /// </summary>
      internal PressData Copy()
      {
        // Every field is a value type, so the shallow copy can be changed without touching the
        // original.
        return (PressData) MemberwiseClone();
      }
    }

    /// <summary>
    /// Label texts for the report header, filled from resources by ReportHeader_Titels.
    /// </summary>
    [Serializable]
    public struct ProjektDatenTitel_struct
    {
      public string Kommentar { get; set; }

      public string Bemerkung { get; set; }

      public string Unterschrift { get; set; }

      public string Firma { get; set; }

      public string Bediener { get; set; }

      public string Projekt { get; set; }

      public string Uhrzeit { get; set; }

      public string Kunde { get; set; }

      public string Datum { get; set; }
    }

    /// <summary>
    /// Label texts for the device block, filled by MachineDataHeader_Titels.
    /// </summary>
    [Serializable]
    public struct MaschinenDatenTitel_struct
    {
      public string Seriennummer { get; set; }

      public string AnzahlPressungen { get; set; }

      public string MindestSollwertDruck { get; set; }

      public string ServiceIntervall { get; set; }

      public string Druckeinheit { get; set; }
    }

    /// <summary>
    /// Label texts for the evaluation tables, filled by ResultHeader_Titels and
    /// ProjectResultHeader_Titels.
    /// </summary>
    [Serializable]
    public struct AuswertungTitel_struct
    {
      public string ProjektAuswertung { get; set; }

      public string Projektbeginn { get; set; }

      public string Projektende { get; set; }

      public string AnzahlPressungen { get; set; }

      public string Stromaufnahme { get; set; }

      public string Betriebsstunden { get; set; }

      public string AnzahlDruckunterschreitungen { get; set; }

      public string Druckwerte { get; set; }

      public string StatistikMin { get; set; }

      public string StatistikMittel { get; set; }

      public string StatistikMax { get; set; }

      public string StatistikStandardAbweichung { get; set; }

      public string DruckunterschreitungManuell { get; set; }

      public string DruckunterschreitungMotor { get; set; }

      public string Fehlerzaehler { get; set; }

      public string FehlerTyp1 { get; set; }

      public string FehlerTyp2 { get; set; }

      public string FehlerTyp3 { get; set; }

      public string Stromwerte { get; set; }
    }

    /// <summary>
    /// Summary figures for one evaluation; the four statistics are in bar, and the derived models'
    /// getters convert copies of them to psi.
    /// </summary>
    [Serializable]
    public struct Auswertung_struct
    {
      public string Titel;
      public uint AnzahlPressungen;
      public float StromaufnahmeInAh;
      public float Betriebsstunden;
      public uint FehlpressungenStehenderMotor;
      public uint FehlpressungenLaufenderMotor;
      public uint FehlerTyp1;
      public uint FehlerTyp2;
      public uint FehlerTyp3;
      public float StatistikMin;
      public float StatistikMittel;
      public float StatistikMax;
      public float StatistikStandardAbweichung;
      /// <summary>
      /// Start and end are held as ready-made strings and pass to the report unchanged.
      /// </summary>
      public string ProjektStartDatumUhrzeit;
      public string ProjektEndeDatumUhrzeit;
    }

    /// <summary>
    /// Header values that the caller sets directly; no getter changes them.
    /// </summary>
    [Serializable]
    public struct HeaderDaten_struct
    {
      public string Firma;
      public string Bediener;
      public string Projekt;
      public string Kunde;
      public string ReportDatum;
      public string ReportUhrzeit;
      public string Kommentar;
      public string Bemerkung;
    }

    /// <summary>
    /// Device values; only MindestSollwertDruck is unit-dependent and is converted by
    /// ReportDevice_Data.
    /// </summary>
    [Serializable]
    public struct MaschinenDaten_struct
    {
      public string Seriennummer;
      public uint AnzahlPressungen;
      public float MindestSollwertDruck;
      public uint ServiceIntervall;
      public string DruckEinheit;
    }

    /// <summary>
    /// BAR leaves the stored values as they are; PSI makes the getters convert copies with
    /// PressureBarToPsi.
    /// </summary>
    public enum PressureUnit
    {
      BAR,
      PSI,
    }
  }
}

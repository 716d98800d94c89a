// Stand-in for Microsoft's ReportViewer (namespace Microsoft.Reporting.WinForms), which the package
// registry here does not serve: only what ReportGenerator calls. It is a renderer, so it lays
// nothing out; Render writes the report's data, one line per field of each data set, into a plain PDF.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
  public enum ProcessingMode
  {
    Local,
  }

  public class ReportViewer
  {
    public ProcessingMode ProcessingMode { get; set; }

    public LocalReport LocalReport { get; } = new LocalReport();
  }

  public class ReportDataSource
  {
    public string Name { get; set; }

    public object Value { get; set; }
  }

  public class Warning
  {
  }

  public class LocalReport
  {
    public string ReportPath { get; set; }

    public Collection<ReportDataSource> DataSources { get; } = new Collection<ReportDataSource>();

    /// <summary>
    /// Nothing is kept between renders, so there is nothing to refresh.
    /// </summary>
    public void Refresh()
    {
    }

    /// <summary>
    /// Loads the .rdlc at ReportPath and takes each DataSet in it with the data source of the same
    /// name. For each item of that source it writes one line per Field: the field's name and the
    /// item's property that the field's DataField names.
    /// </summary>
    public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
    {
      var lines = new List<string>();
      foreach (XElement dataSet in XDocument.Load(ReportPath).Descendants().Where(e => e.Name.LocalName == "DataSet"))
      {
        string name = (string) dataSet.Attribute("Name");
        ReportDataSource source = DataSources.FirstOrDefault(s => s.Name == name);
        if (source == null)
          throw new InvalidOperationException("No data source was supplied for the data set '" + name + "'.");
        foreach (object item in (IEnumerable) source.Value)
        {
          foreach (XElement field in dataSet.Descendants().Where(e => e.Name.LocalName == "Field"))
          {
            string dataField = field.Elements().First(e => e.Name.LocalName == "DataField").Value;
            AddLines(lines, (string) field.Attribute("Name"), item.GetType().GetProperty(dataField).GetValue(item));
          }
        }
      }
      mimeType = "application/pdf";
      encoding = null;
      fileNameExtension = "pdf";
      streams = new string[0];
      warnings = new Warning[0];
      return WritePdf(lines);
    }

    /// <summary>
    /// A byte array (an image) is written as its length, a list as one line per element, a struct
    /// as one line per member, anything else as its text.
    /// </summary>
    private static void AddLines(List<string> lines, string name, object value)
    {
      if (value is byte[] bytes)
        lines.Add(name + ": " + bytes.Length + " bytes");
      else if (value is IEnumerable list && !(value is string))
      {
        int index = 0;
        foreach (object element in list)
          lines.Add(name + "[" + index++ + "]: " + string.Join(", ", Members(element).Select(m => m.Key + " " + m.Value)));
      }
      else if (value != null && value.GetType().IsValueType && Type.GetTypeCode(value.GetType()) == TypeCode.Object)
      {
        foreach (KeyValuePair<string, object> member in Members(value))
          lines.Add(name + "." + member.Key + ": " + member.Value);
      }
      else
        lines.Add(name + ": " + value);
    }

    private static IEnumerable<KeyValuePair<string, object>> Members(object value)
    {
      Type type = value.GetType();
      return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => new KeyValuePair<string, object>(f.Name, f.GetValue(value)))
        .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(p => new KeyValuePair<string, object>(p.Name, p.GetValue(value))));
    }

    /// <summary>
    /// A4 pages of 60 lines in the standard Helvetica font, so no font file is embedded.
    /// </summary>
    private static byte[] WritePdf(List<string> lines)
    {
      const int linesPerPage = 60;
      Encoding winAnsi = Encoding.GetEncoding(1252);
      var pages = new List<string>();
      for (int start = 0; start == 0 || start < lines.Count; start += linesPerPage)
      {
        var content = new StringBuilder("BT /F1 9 Tf 12 TL 40 800 Td\n");
        foreach (string line in lines.Skip(start).Take(linesPerPage))
          content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '\n");
        pages.Add(content.Append("ET").ToString());
      }
      // Object 1 is the catalog, 2 the page tree, 3 the font; then each page and its content.
      var objects = new List<string>
      {
        "<< /Type /Catalog /Pages 2 0 R >>",
        "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((page, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
        "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
      };
      for (int i = 0; i < pages.Count; i++)
      {
        objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
        objects.Add("<< /Length " + winAnsi.GetByteCount(pages[i]) + " >>\nstream\n" + pages[i] + "\nendstream");
      }
      var pdf = new MemoryStream();
      Action<string> write = text =>
      {
        byte[] data = winAnsi.GetBytes(text);
        pdf.Write(data, 0, data.Length);
      };
      var offsets = new List<long>();
      write("%PDF-1.4\n");
      for (int i = 0; i < objects.Count; i++)
      {
        offsets.Add(pdf.Position);
        write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
      }
      long xref = pdf.Position;
      write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n" + string.Concat(offsets.Select(offset => offset.ToString("D10") + " 00000 n \n")));
      write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
      return pdf.ToArray();
    }
  }
}

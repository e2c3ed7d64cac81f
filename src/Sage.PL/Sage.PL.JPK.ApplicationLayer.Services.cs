// Sage.PL.JPK.ApplicationLayer.Services: the JPK export to an XML file.
using System;
using System.Globalization;
using System.Xml;
using Sage.PL.JPK.ApplicationLayer.Domain;
using Sage.PL.JPK.ApplicationLayer.Schema;

namespace Sage.PL.JPK.ApplicationLayer.Services
{
    /// <summary>
    /// Turns an ExportDataContainer's records into one XML file. The container is read but not
    /// cleared, so a second export writes the same rows again, plus any records closed since.
    /// </summary>
    public class ExportJpkToXmlService
    {
        private readonly ExportDataContainer container;

        public ExportJpkToXmlService(ExportDataContainer container)
        {
            this.container = container;
        }

        public bool ShowGui { get; set; } = true;

        // Writes the container's records to the file that the parameters name (an element a record, a child a
        // field) and returns its path.
        public string ExportJpkToXmlFile_WithoutParamsWindow(JpkExportParams exportParams)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            // XmlWriter.Create on a path replaces any existing file there. The using block closes
            // the writer before the path is returned, so the caller gets a complete file.
            using (XmlWriter writer = XmlWriter.Create(exportParams.FilePath, settings))
            {
                writer.WriteStartElement("JPK");
                foreach (var record in container.Records)
                {
                    writer.WriteStartElement("Wiersz");
                    foreach (JpkFieldValue field in record)
                        writer.WriteElementString(field.Name, FormatValue(field.Value));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return exportParams.FilePath;
        }

        private static string FormatValue(object value)
        {
            // Case order matters: DateTime is IFormattable, so testing it later would write the
            // full date and time instead of yyyy-MM-dd. Booleans go to XmlConvert and come out as
            // lowercase true/false. Numbers use the invariant culture, so 1234.50m gives "1234.50"
            // under any regional setting.
            switch (value)
            {
                case DateTime date:
                    return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case bool flag:
                    return XmlConvert.ToString(flag);
                case IFormattable number:
                    return number.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}

/*
 * Writes one converter as a power_module XML element that carries its order number in mlfb and its
 * name in name.
 */
using System.Xml;

namespace Desktop.Converter.Infrastructure.ProjectExport
{
    public interface IConverterExportFormatter
    {
        void FormatExport(string converterName, string converterOrderNumber, XmlElement xmlParent);
    }

    public class ConverterExportFormatter : IConverterExportFormatter
    {
        public void FormatExport(string converterName, string converterOrderNumber, XmlElement xmlParent)
        {
            // The element is created through the parent's OwnerDocument so it belongs to the same
            // document and can be appended directly.
            var converterXmlElement = xmlParent.OwnerDocument.CreateElement("power_module");
            converterXmlElement.SetAttribute("mlfb", converterOrderNumber);
            converterXmlElement.SetAttribute("name", converterName);

            xmlParent.AppendChild(converterXmlElement);
        }
    }
}

/*
 * Adds one named axis element beneath a parent XML element and returns it.
 */
using System.Xml;

namespace Desktop.Axis.Infrastructure.ProjectExport
{
    public class AxisExportFormatter : IAxisExportFormatter
    {
        public XmlElement FormatExport(XmlElement xmlParent, string axisName)
        {
            // Created through the parent's owning document so it can be appended there.
            var xml = xmlParent.OwnerDocument.CreateElement("axis");
            xml.SetAttribute("name", axisName);
            xmlParent.AppendChild(xml);
            return xml;
        }
    }

    public interface IAxisExportFormatter
    {
        XmlElement FormatExport(XmlElement xmlParent, string axisName);
    }
}

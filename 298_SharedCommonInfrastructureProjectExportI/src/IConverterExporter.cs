using System.Xml;

namespace Shared.Common.Infrastructure.ProjectExport.Interfaces
{
    /// <summary>
    /// Appends the converter (power module) of one axis to the given parent element.
    /// </summary>
    public interface IConverterExporter
    {
        void Export(XmlElement xmlParent);
    }

    public interface IConverterExporterFactory
    {
        IConverterExporter Create(string axisId);
    }
}

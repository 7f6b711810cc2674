using System.Xml;

namespace Shared.Common.Infrastructure.ProjectExport.Interfaces
{
    /// <summary>
    /// Appends the export of one axis (with its motor and converter) to the given parent element.
    /// </summary>
    public interface IAxisExporter
    {
        void Export(XmlElement xmlParent);
    }

    public interface IAxisExporterFactory
    {
        IAxisExporter Create(string axisId);
    }
}

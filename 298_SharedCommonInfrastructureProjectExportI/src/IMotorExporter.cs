using System.Xml;

namespace Shared.Common.Infrastructure.ProjectExport.Interfaces
{
    /// <summary>
    /// Appends the selected motor of one axis to the given parent element.
    /// </summary>
    public interface IMotorExporter
    {
        void Export(XmlElement xmlParent);
    }

    public interface IMotorExporterFactory
    {
        IMotorExporter Create(string axisId);
    }
}

/*
 * Exports one axis, looked up by id in the project, as an XML element, then nests its motor and
 * converter exports inside that element. Motor and converter exporters come from factories keyed
 * by the same axis id, and their output is appended in motor-then-converter order.
 */
using System.Xml;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.ProjectExport.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.Infrastructure.ProjectExport
{
    public class AxisExporter : IAxisExporter
    {
        private IProject _projectAdapter;
        private string _axisId;
        private IAxisExportFormatter _formatter;
        private IMotorExporterFactory _motorExporterFactory;
        private IConverterExporterFactory _converterExporterFactory;

        public AxisExporter(IProject projectAdapter, string axisId, IAxisExportFormatter formatter, IMotorExporterFactory motorExporterFactory,
            IConverterExporterFactory converterExporterFactory)
        {
            _projectAdapter = projectAdapter;
            _axisId = axisId;
            _formatter = formatter;
            _motorExporterFactory = motorExporterFactory;
            _converterExporterFactory = converterExporterFactory;
        }

        public void Export(XmlElement xmlParent)
        {
            // A blank id, or an id the project cannot resolve, ends the export silently and adds
            // nothing to the parent.
            if (string.IsNullOrWhiteSpace(_axisId)) return;
            var axis = _projectAdapter.GetAxis(_axisId);
            if (axis == null) return;

            // The axis is cast to its named interface only to read the name written as the
            // element's attribute.
            var axisXmlElement = _formatter.FormatExport(xmlParent, ((IReadOnlyNamedIdentifiable)axis).Name);

            // Both child exports receive the new axis element, so they nest inside it rather than
            // beside it.
            ExportMotor(axisXmlElement);
            ExportConverter(axisXmlElement);
        }

        private void ExportMotor(XmlElement xmlParent)
        {            
            _motorExporterFactory.Create(_axisId).Export(xmlParent);
        }

        private void ExportConverter(XmlElement xmlParent)
        {
            _converterExporterFactory.Create(_axisId).Export(xmlParent);
        }
    }
}

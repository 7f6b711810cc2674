/*
 * Builds one axis exporter per axis id, handing each the project adapter and the motor and
 * converter exporter factories this factory was constructed with.
 */
using Shared.Common.Infrastructure.ProjectExport.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.Infrastructure.ProjectExport
{
    public class AxisExporterFactory : IAxisExporterFactory
    {
        private IProject _projectAdapter;
        private IMotorExporterFactory _motorExporterFactory;
        private IConverterExporterFactory _converterExporterFactory;

        public AxisExporterFactory(IProject projectAdapter, IMotorExporterFactory motorExporterFactory, IConverterExporterFactory converterExporterFactory)
        {
            _projectAdapter = projectAdapter;
            _motorExporterFactory = motorExporterFactory;
            _converterExporterFactory = converterExporterFactory;
        }

        public IAxisExporter Create(string axisId)
        {
            // Each exporter gets its own new formatter. The id is not checked here, so a blank or
            // unknown one makes Export write nothing.
            return new AxisExporter(_projectAdapter, axisId, new AxisExportFormatter(),
                _motorExporterFactory, _converterExporterFactory);
        }
    }
}

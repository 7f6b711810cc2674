/*
 * Builds one converter exporter per axis id, sharing the project adapter given at construction and
 * giving each exporter its own new formatter; the axis is only read later, when Export runs.
 */
using Shared.Common.Infrastructure.ProjectExport.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.ProjectExport
{
    public class ConverterExporterFactory : IConverterExporterFactory
    {
        public IConverterExporter Create(string axisId)
        {
            return new ConverterExporter(_projectAdapter, axisId, new ConverterExportFormatter());
        }

         public ConverterExporterFactory(IProject projectAdapter)
         {
             _projectAdapter = projectAdapter;
         }

         private IProject _projectAdapter;
    }
}

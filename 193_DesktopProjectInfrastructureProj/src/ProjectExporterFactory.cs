/*
 * Produces project exporters that share the injected project and axis exporter factory. Each
 * exporter gets its own default XML formatter.
 */
using Shared.Common.Infrastructure.ProjectExport.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;


namespace Desktop.Project.Infrastructure.ProjectExport
{
    public class ProjectExporterFactory : IProjectExporterFactory
    {
        private IProject m_project;
        private IAxisExporterFactory m_axisExporterFactory;

        public ProjectExporterFactory(
            IProject projectAdapter,
            IAxisExporterFactory axisExporterFactory)
        {
            this.m_project = projectAdapter;
            this.m_axisExporterFactory = axisExporterFactory;
        }

        public IProjectExporter Create()
        {
            // Every call returns a new exporter with a new formatter, so exporters share no
            // document state.
            return new ProjectExporter(this.m_project, new ProjectExportFormatter(), this.m_axisExporterFactory);
        }
    }
}

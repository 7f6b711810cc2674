namespace Shared.Common.Infrastructure.ProjectExport.Interfaces
{
    /// <summary>
    /// Exports the whole project (all axes) to an XML file chosen by the user.
    /// </summary>
    public interface IProjectExporter
    {
        void Export();
    }

    public interface IProjectExporterFactory
    {
        IProjectExporter Create();
    }
}

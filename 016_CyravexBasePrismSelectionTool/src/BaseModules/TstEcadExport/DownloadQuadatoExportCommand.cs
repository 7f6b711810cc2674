// DownloadQuadatoExportCommand: fetches a finished cloud ECAD export (written from QuadatoExportTaskViewModel).
using System;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    /// <summary>Resolves the download address of the export task and hands it to the system's browser, which downloads it.</summary>
    public class DownloadQuadatoExportCommand : ApplicationCommand
    {
        public override void Execute(object parameter)
        {
            if (parameter is Guid taskId)
            {
                _ = ExecuteAsync(taskId);
            }
        }

        public Task ExecuteAsync(Guid taskId)
        {
            var exportService = ServiceLocator.GetInstance<ITstEcadExportService>();
            var url = exportService.ResolveDownloadUrl(taskId);
            if (!string.IsNullOrEmpty(url))
            {
                ProcessHelper.StartProcess(url);
            }

            return Task.CompletedTask;
        }
    }
}

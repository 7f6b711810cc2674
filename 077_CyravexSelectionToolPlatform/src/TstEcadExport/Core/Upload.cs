/*
 * Tracks one upload of an export task to the cloud. StartUpload sets State to InProgress, reports
 * fixed progress values and ends in Succeeded or Failed depending on the communication service's
 * boolean result. Every change to state or progress raises Change with this instance.
 */
using System;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

namespace Cyravex.SelectionTool.Platform.TstEcadExport.Core;

public class Upload : IUpload
{
    private readonly ITstEcadExportCloudCommunicationService _tstEcadExportCloudCommunicationService;
    public UploadState State { get; private set; } 
    public double Progress { get; private set; }
    /// <summary>
    /// Start returns at once; the upload runs on a thread-pool task that the caller cannot await.
    /// </summary>
    public void Start() => Task.Run(async () => await StartUpload());
    public event EventHandler<UploadChangedEventArgs>? Change;
    public IQuadatoExportTask ExportTask { get; private set; }

    private void UpdateProgress(double progress)
    {
        Progress = progress;
        Change?.Invoke(this, new UploadChangedEventArgs(this));
    }

    private void UpdateState(UploadState state)
    {
        State = state;
        Change?.Invoke(this, new UploadChangedEventArgs(this));
    }

    public Upload(IQuadatoExportTask task, ITstEcadExportCloudCommunicationService communicationService)
    {
        ExportTask = task;
        _tstEcadExportCloudCommunicationService = communicationService;
    }
    
    private async Task StartUpload()
    {
        UpdateState(UploadState.InProgress);
        // Progress moves only in fixed steps, 20 and then 80. On failure it stays at 20.
        UpdateProgress(20);
        if (await _tstEcadExportCloudCommunicationService.UploadFileAndCreateTask(ExportTask))
        {
            UpdateProgress(80);
            UpdateState(UploadState.Succeeded);
        }
        else
        {
            UpdateState(UploadState.Failed);
        }
    }
}

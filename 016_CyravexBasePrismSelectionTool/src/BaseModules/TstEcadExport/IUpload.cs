/*
 * One upload tied to an export task, with a state, a numeric progress, a Start call and a Change
 * event.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    public interface IUpload
    {
        UploadState State { get; }
        double Progress { get; }

        void Start();

        IQuadatoExportTask ExportTask { get; }

        event EventHandler<UploadChangedEventArgs> Change;
    }
}

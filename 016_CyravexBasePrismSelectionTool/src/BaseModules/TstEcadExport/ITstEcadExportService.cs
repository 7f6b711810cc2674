/*
 * Front-facing export service that checks availability, validates exports against the quota,
 * creates tasks, resolves download URLs and tracks uploads, with events for changes to the task
 * list, to a single task and to availability.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.TstEcad;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    public interface ITstEcadExportService
    {
        event EventHandler QuadatoExportTasksChanged;
        event EventHandler<QuadatoExportTaskChangedEventArgs> QuadatoExportTaskChanged;
        event EventHandler<LoginChangedEventArgs> ServiceAvailabilityChanged;

        bool IsServiceAvailable();

        Task<bool> IsAvailableInCurrentLocation();
        /// <summary>
        /// The async overload has no contingent argument, while the synchronous one below takes an
        /// IContingentInfo, so a caller that already holds a quota snapshot can validate without
        /// awaiting.
        /// </summary>
        Task<IEnumerable<IQuadatoExportInfo>> ExportStates(bool disclaimerAccepted, ISolutionGraph solutionGraph);
        IEnumerable<IQuadatoExportInfo> ExportStates(bool disclaimerAccepted, ISolutionGraph solutionGraph, IContingentInfo contingent);
        Task<IQuadatoExportTask> CreateExportTask(string projectName, bool disclaimerAccepted, byte[] tiaFileContent, string solutionId);
        string ResolveDownloadUrl(Guid taskId);
        Task<IList<IQuadatoExportTask>> GetExportTasks();

        /// <summary>
        /// Unlike GetExportTasks, this property returns a collection typed to raise item change
        /// events.
        /// </summary>
        IQuadatoExportTaskCollection NotifyingExportTasks { get; }
        bool IsUploading();
        void RefreshDownloadsAndNotifications();
        void CancelAll();
        double GetUploadProgress();
    }
}

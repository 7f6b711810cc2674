/*
 * Coordinates export tasks for the UI. It checks availability and runs validation handlers that
 * produce ordered messages. It also creates tasks, books quota for them and starts their uploads.
 * Task states are kept up to date from upload progress and cloud pushes. Two separate task
 * collections are kept: every known task, and the tasks that carry a notification. The constructor
 * wires the handlers for upload changes, task changes, mall connection changes and pushed state
 * updates. Each of those paths ends by raising a change event, so views reload from the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Helpers;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Handlers;
using Cyravex.Base.Services;
using Cyravex.Base.Web;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Platform.TstEcadExport.Core
{
    public class TstEcadExportService : ITstEcadExportService
    {
        private readonly ICommercialService _commercialService;
        private readonly ITextProvider<string> _textProvider;

        private readonly IGroupService _groupService;
        private readonly IProductService _productService;
        
        private readonly ITstEcadExportCloudCommunicationService _tstEcadExportCloudCommunicationService;
        private readonly IStatisticsService _statisticsService;
        private readonly IUrlService _urlService;

        private readonly IQuadatoExportTaskCollection _exportTaskCollection;
        private readonly IUploadCollection _uploadCollection;

        public TstEcadExportService(ICommercialService commercialService, ITextProvider<string> textProvider, IGroupService groupService
            , IProductService productService
            , ITstEcadExportCloudCommunicationService tstEcadExportCloudCommunicationService
            , IStatisticsService statisticsService
            , IUrlService urlService)
        {
            // NotifyingExportTasks and _exportTaskCollection are separate instances, so clearing
            // one leaves the other intact.
            NotifyingExportTasks = new ExportTaskCollection();
            _statisticsService = statisticsService;
            _commercialService = commercialService;
            _textProvider = textProvider;
            _groupService = groupService;
            _productService = productService;
            _tstEcadExportCloudCommunicationService = tstEcadExportCloudCommunicationService;
            _urlService = urlService;

            _exportTaskCollection = new ExportTaskCollection();
            _uploadCollection = new UploadCollection();
            _uploadCollection.ItemChange += UploadCollectionOnItemChange;
            _exportTaskCollection.ItemChange += ExportTaskCollectionOnItemChange;
            _commercialService.MallConnectionChanged += CommercialServiceOnMallConnectionChanged;
            _tstEcadExportCloudCommunicationService.OnUpdateTaskState += OnTaskStateUpdateBySignalR;
        }

        public event EventHandler? QuadatoExportTasksChanged;
        public event EventHandler<QuadatoExportTaskChangedEventArgs>? QuadatoExportTaskChanged;
        public event EventHandler<LoginChangedEventArgs>? ServiceAvailabilityChanged;

        public IQuadatoExportTaskCollection NotifyingExportTasks { get; }

        public Task<bool> IsAvailableInCurrentLocation()
        {
            return _tstEcadExportCloudCommunicationService.IsExportAvailableInCurrentLocationAsync();
        }

        public virtual bool IsServiceAvailable()
        {
            // Availability depends only on the mall sign-in and not on whether the backend can be
            // reached. That network check is IsAvailableInCurrentLocation.
            return _commercialService.IsSignedInToMall();
        }

        public IEnumerable<IQuadatoExportInfo> ExportStates(bool disclaimerAccepted, ISolutionGraph solutionGraph,
            IContingentInfo contingent)
        {
            // StateHandlers is a lazy iterator, so each handler is created as the loop reaches it.
            // The messages are then grouped by type in OrderByInfoType.
            var stateHandlers = StateHandlers(disclaimerAccepted, solutionGraph, contingent);
            var messages = new List<IQuadatoExportInfo>();
            foreach (var stateHandler in stateHandlers)
            {
                var handlerMessages = stateHandler.Execute();
                messages.AddRange(handlerMessages);
            }

            return OrderByInfoType(messages);
        }

        public async Task<IEnumerable<IQuadatoExportInfo>> ExportStates(bool disclaimerAccepted,
            ISolutionGraph solutionGraph)
        {
            // The quota is fetched fresh for each call. The communication service returns null
            // when that request fails.
            var contingent = await _tstEcadExportCloudCommunicationService.GetContingentInfo();
            var stateHandlers = StateHandlers(disclaimerAccepted, solutionGraph, contingent);
            var messages = new List<IQuadatoExportInfo>();
            foreach (var stateHandler in stateHandlers)
            {
                var handlerMessages = stateHandler.Execute();
                messages.AddRange(handlerMessages);
            }

            return OrderByInfoType(messages);
        }

        /// <summary>
        /// The quota is booked (Increase) before the task exists. If anything here throws, a local
        /// Failed-state task with a random id and empty content is returned instead of null, and the
        /// booked quota is not returned by this path.
        /// </summary>
        public virtual async Task<IQuadatoExportTask?> CreateExportTask(string projectName, bool disclaimerAccepted,
            byte[] tiaFileContent, string solutionId)
        {
            try
            {
                await UpdateContingent(ContingentNumberChangingMode.Increase);
                // The statistics call is not awaited, so recording it neither delays nor stops
                // task creation.
                _statisticsService.RecordAsync(GlobalConstants.StatisticsEventIds.CreateEcadExportTask);
                var id = await _tstEcadExportCloudCommunicationService.GetNewGuid();
                // The file is sent as base64 text inside the JSON task. For example, 3 bytes
                // become 4 characters, so the request grows by about a third.
                var tiaFileContentString = Convert.ToBase64String(tiaFileContent);
                // The task starts in Uploading and expires 14 days after creation. Created and
                // last-changed times use the same local clock.
                var task = new QuadatoExportTask(id,
                    projectName,
                    DateTime.Now,
                    DateTime.Now.AddDays(14),
                    QuadatoExportState.Uploading, disclaimerAccepted,
                    DateTime.Now,
                    tiaFileContentString,
                    solutionId);
                var upload = new Upload(task, _tstEcadExportCloudCommunicationService);
                _uploadCollection.Add(upload);
                // The upload is started before the task is added to the export collection, so a
                // quick upload change may find the task not yet listed.
                upload.Start();
                _exportTaskCollection.Add(task);
                InvokeTasksChanged();
                return task;
            }
            catch (Exception e)
            {
                GLog.Error(this, e);
                return new QuadatoExportTask(Guid.NewGuid(), projectName, DateTime.Now, DateTime.Now,
                    QuadatoExportState.Failed,
                    true,
                    DateTime.Now,
                    "", "");
            }
        }

        public string ResolveDownloadUrl(Guid taskId)
        {
            var route = $"api/quadato-export/{taskId}";
            return _urlService.GetTstCloudUrl(route);
        }

        public async Task<IList<IQuadatoExportTask>> GetExportTasks()
        {
            // When signed out, the cached tasks are dropped and an empty snapshot is returned
            // without calling the cloud.
            if (!IsServiceAvailable())
            {
                _exportTaskCollection.Clear();
                return _exportTaskCollection.ToList();
            }

            try
            {
                var loadedTasks = await _tstEcadExportCloudCommunicationService.GetExportTasks();
                // Loaded tasks are added to the existing collection, which is not cleared first.
                // What repeated calls return depends on how the collection treats tasks it already
                // holds.
                loadedTasks.ForEach(_exportTaskCollection.Add);
            }
            catch (Exception e)
            {
                GLog.Error(this, e);
            }

            // ToList returns a snapshot, so later changes to the collection don't show in the
            // returned list.
            return _exportTaskCollection.ToList();
        }

        public bool IsUploading()
        {
            return _uploadCollection.Running;
        }

        public void RefreshDownloadsAndNotifications()
        {
            // Only the notification list is cleared. The full task list and running uploads stay
            // as they are.
            NotifyingExportTasks.Clear();
            InvokeTasksChanged();
        }

        public void CancelAll()
        {
            if (!IsUploading())
            {
                return;
            }

            // Clearing the upload collection is the only cancel path here. Any resulting Cancelled
            // states reach the task through UploadCollectionOnItemChange.
            _uploadCollection.Clear();
        }

        public double GetUploadProgress()
        {
            return _uploadCollection.Progress;
        }

        public async Task UpdateContingent(ContingentNumberChangingMode numberChangingMode)
        {
            await _tstEcadExportCloudCommunicationService.UpdateContingent(numberChangingMode);
        }

        protected void InvokeTasksChanged()
        {
            QuadatoExportTasksChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The quota handlers are added only when this flag mode differs from EnabledMode and the
        /// contingent is Limited.
        /// </summary>
        private bool IsContingentVisible =>
            Cyravex.Shared.FeatureFlag.FeatureFlags.Service.GetMode(TstEcadContingentFeature.Instance) != TstEcadContingentFeature.EnabledMode;

        private void CommercialServiceOnMallConnectionChanged()
        {
            // On sign-out, the task-changed event is raised first so views can reload, then
            // availability is reported with the current sign-in state.
            if (!IsServiceAvailable())
            {
                InvokeTasksChanged();
            }

            ServiceAvailabilityChanged?.Invoke(this, new LoginChangedEventArgs(IsServiceAvailable()));
        }

        private static IEnumerable<IQuadatoExportInfo> OrderByInfoType(IEnumerable<IQuadatoExportInfo> source)
        {
            // OrderBy is stable, so within each type the handlers' order is kept. For example,
            // [Error A, Info B, Error C] becomes [Info B, Error A, Error C], and other types come
            // last.
            return source.OrderBy(x =>
            {
                if (x is QuadatoExportInfo)
                {
                    return 1;
                }

                if (x is QuadatoExportError)
                {
                    return 2;
                }

                return 3;
            });
        }

        private void ExportTaskCollectionOnItemChange(object? sender, QuadatoExportTaskChangedEventArgs e)
        {
            var task = e.ChangedTask;
            if (task.State == QuadatoExportState.Failed)
            {
                // A task entering Failed gives its quota back with the Decrease mode. This is
                // fire-and-forget, so failures are only logged inside the communication service.
                _ = Task.Run(() => UpdateContingent(ContingentNumberChangingMode.Decrease));
            }

            // Only tasks flagged with a notification go into NotifyingExportTasks. Every change
            // still raises the tasks-changed event.
            if (e.HasNotification)
            {
                NotifyingExportTasks.Add(task);
            }

            InvokeTasksChanged();
        }

        private void UploadCollectionOnItemChange(object? sender, UploadChangedEventArgs e)
        {
            var upload = e.Upload;
            // Upload states not listed leave the task unchanged, but the tasks-changed event is
            // still raised.
            switch (upload.State)
            {
                case UploadState.InProgress:
                    upload.ExportTask.UpdateState(QuadatoExportState.Uploading);
                    break;
                // A cancelled or failed upload fails the task, which gives its quota back in
                // ExportTaskCollectionOnItemChange.
                case UploadState.Cancelled:
                case UploadState.Failed:
                    upload.ExportTask.UpdateState(QuadatoExportState.Failed);
                    break;
                // An uploaded task is converted by the cloud, which pushes the following states.
                case UploadState.Succeeded:
                    upload.ExportTask.UpdateState(QuadatoExportState.Converting);
                    break;
            }

            InvokeTasksChanged();
        }

        private void OnTaskStateUpdateBySignalR(object? sender, UpdateTaskStateEventArgs args)
        {
            // A push for an id that is not in the collection leaves the task null. The event is
            // still raised with a null task and a null sender.
            var task = _exportTaskCollection?.FirstOrDefault(x=> x.Id == args.Guid);
            task?.UpdateState(args.State);
            QuadatoExportTaskChanged?.Invoke(null, new QuadatoExportTaskChangedEventArgs(task));
        }

        private IEnumerable<IExportStateHandler> StateHandlers(bool disclaimerAccepted,
            ISolutionGraph solutionGraph, IContingentInfo currentContingent)
        {
            // One helper instance is shared by the handlers that need it, so they work against the
            // same solution graph and group service.
            var quadatoExportHelper = new QuadatoExportHelper(_groupService, solutionGraph);

            yield return new NoArticlesToExportHandler(_textProvider, quadatoExportHelper);
            yield return new DisclaimerNotAcceptedHandler(_textProvider, disclaimerAccepted);
            yield return new NonExportableArticlesHandler(_textProvider, solutionGraph, _productService,
                quadatoExportHelper);

            if (IsContingentVisible && currentContingent.Limited)
            {
                yield return new ExportQuotaHandler(_textProvider, currentContingent);
                yield return new ConcurrentExportsHandler(_textProvider, currentContingent);
            }
        }
    }
}

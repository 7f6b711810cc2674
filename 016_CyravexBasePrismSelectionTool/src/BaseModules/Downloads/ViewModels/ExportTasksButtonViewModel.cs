/*
 * Drives the export tasks button. Its visibility follows service availability, and its pending,
 * progress and finished indicators are recomputed from the export service whenever a single task
 * or the task list changes. The constructor subscribes to the service events and then runs Init,
 * so the state is already correct before any event arrives. IsInFinishedState also depends on
 * whether the module state service reports that the export tasks view is open.
 */
using System;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads.ViewModels
{
    public class ExportTasksButtonViewModel : ViewModelBase, IExportTasksPresenter
    {
        private readonly ITstEcadExportService _tstEcadExportService;
        private readonly IQuadatoExportModuleStateService _moduleStateService;
        private bool _hasPendingUploads;
        private bool _isVisible;
        private double _uploadProgress;
        private bool _isInFinishedState;

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public bool HasPendingUploads
        {
            get => _hasPendingUploads;
            private set
            {
                _hasPendingUploads = value;
                OnPropertyChanged(nameof(HasPendingUploads));
            }
        }

        public double UploadProgress
        {
            get => _uploadProgress;
            set
            {
                // Changes smaller than 0.1 are dropped to limit notifications; for example, going
                // from 0.5 to 0.55 keeps 0.5 and raises nothing, while going from 0.5 to 0.7
                // updates.
                if (Math.Abs(_uploadProgress - value) < 0.1) return;
                _uploadProgress = value;
                OnPropertyChanged();
            }
        }

        public bool IsInFinishedState
        {
            get => _isInFinishedState;
            set
            {
                if (_isInFinishedState == value) return;
                _isInFinishedState = value;
                OnPropertyChanged();
            }
        }

        public ExportTasksButtonViewModel(ITstEcadExportService exportService, IQuadatoExportModuleStateService moduleStateService)
        {
            _tstEcadExportService = exportService;
            _moduleStateService = moduleStateService;

            _tstEcadExportService.QuadatoExportTaskChanged += OnTaskChange;
            _tstEcadExportService.QuadatoExportTasksChanged += (_, __) => RefreshUploadState();
            _tstEcadExportService.ServiceAvailabilityChanged += OnServiceAvailabilityChanged;


            Init();
        }

        public void RefreshUploadState()
        {
            // Both values are read fresh from the service on every refresh rather than tracked
            // step by step.
            HasPendingUploads = _tstEcadExportService.IsUploading();
            UploadProgress = _tstEcadExportService.GetUploadProgress();

            if (!_moduleStateService.IsInExportTasksView() &&
                !_tstEcadExportService.NotifyingExportTasks.All(task => task.State != QuadatoExportState.Succeeded))
            {
                IsInFinishedState = true;
            } 
            else
            {
                IsInFinishedState = false;
            }
        }

        public override void Dispose()
        {
            // Detaches the task-changed and availability handlers so the service stops updating
            // this instance.
            _tstEcadExportService.QuadatoExportTaskChanged -= OnTaskChange;
            _tstEcadExportService.ServiceAvailabilityChanged -= OnServiceAvailabilityChanged;

            base.Dispose();
        }

        private void Init()
        {
            // Visibility starts from the current availability; later it is set from the IsLoggedIn
            // flag of ServiceAvailabilityChanged.
            IsVisible = _tstEcadExportService.IsServiceAvailable();
            RefreshUploadState();
        }

        private void OnServiceAvailabilityChanged(object sender, LoginChangedEventArgs args)
        {
            IsVisible = args.IsLoggedIn;
        }

        private void OnTaskChange(object sender, QuadatoExportTaskChangedEventArgs args)
        {
            RefreshUploadState();
        }
    }
}

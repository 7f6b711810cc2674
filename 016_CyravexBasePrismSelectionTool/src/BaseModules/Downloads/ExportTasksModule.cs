/*
 * Wires the ECAD export task UI into the application, but only when the export feature is switched
 * away from its default mode. In that case Initialize hooks application shutdown and mall
 * connection changes, and registers an "ExportTasks" view model with navigation. The constructor
 * builds its own module state service and view model factory from the injected dependencies rather
 * than receiving them. On shutdown the termination observer is told whether closing may go ahead,
 * which depends on running uploads and on the user's answer to a prompt.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.ViewModel;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Windows.ApplicationTermination;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using System;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads
{
    public class ExportTasksModule : IModule
    {
        private readonly IFeatureService _featureService;
        private readonly IApplicationTerminationService _applicationTerminationService;
        private readonly IPopupService _popupService;
        private readonly ITstEcadExportService _tstEcadExportService;
        private readonly IQuadatoExportModuleStateService _moduleStateService;
        private readonly ICommercialService _commercialService;
        private readonly INavigationManager _navigationManager;
        private readonly IQuadatoExportViewModelFactory _quadatoExportViewModelFactory;

        /// <summary>
        /// Null until Initialize runs with the feature active; OnCloseApplication is only
        /// subscribed in that case, so it can dereference this without a check.
        /// </summary>
        private IApplicationTerminationObserver? _observer;

        public ExportTasksModule(
            IFeatureService featureService,
            IApplicationTerminationService applicationTerminationService,
            IPopupService popupService,
            ITstEcadExportService tstEcadExportService,
            ICommercialService commercialService,
            INavigationManager navigationManager,
            ICultureProvider cultureProvider,
            ITextProvider<string> textProvider,
            IStateMachineClientApplication stateMachineClientApplication,
            IMessenger messenger)
        {
            _featureService = featureService;
            _applicationTerminationService = applicationTerminationService;
            _popupService = popupService;
            _tstEcadExportService = tstEcadExportService;
            // Built here rather than injected, so this module holds its own instance, and that
            // instance is the one OnMallConnectionChanged consults.
            _moduleStateService = new QuadatoExportModuleStateService(stateMachineClientApplication, messenger);
            _commercialService = commercialService;
            _navigationManager = navigationManager;
            _quadatoExportViewModelFactory = new QuadatoExportViewModelFactory(cultureProvider, textProvider, _popupService);
        }

        public void Initialize()
        {
            // With the feature in its default mode nothing is subscribed or registered, so the
            // ExportTasks view is never registered and this module does not intercept close
            // requests.
            if (!IsTstEcadAwsExportFeatureActive()) return;

            // The observer is stored before subscribing because OnCloseApplication, raised through
            // it, answers the close request by calling Terminate on it.
            _observer = _applicationTerminationService.CreateObserver();
            _observer.PublisherNotification += OnCloseApplication;
            _applicationTerminationService.Subscribe(_observer);

            _commercialService.MallConnectionChanged += OnMallConnectionChanged;

            _navigationManager.RegisterModule(
                "ExportTasks",
                new ViewModels.ExportTasksViewModel(
                    _tstEcadExportService,
                    _quadatoExportViewModelFactory));
        }

        private bool IsTstEcadAwsExportFeatureActive()
        {
            // Any mode other than the feature's DefaultMode counts as active.
            return _featureService.GetMode(TstEcadAwsExportFeature.Instance) !=
                   TstEcadAwsExportFeature.DefaultMode;
        }

        private void OnMallConnectionChanged()
        {
            // Leaves the view only when the user is on the export tasks view and the service is no
            // longer available; connection changes while elsewhere are ignored.
            if (_moduleStateService.IsInExportTasksView() &&
                !_tstEcadExportService.IsServiceAvailable())
            {
                _moduleStateService.GoToStartView();
            }
        }

        private void OnCloseApplication()
        {
            // With no upload running, closing goes ahead at once without any prompt.
            if (!_tstEcadExportService.IsUploading())
            {
                _observer.Terminate(true);
                return;
            }

            // If _popupService is null, popupResult is null, the cancel check below is false, and
            // so all uploads are cancelled and closing goes ahead.
            var popupResult = _popupService?.ShowModal<TstEcadExport.View.CloseDuringExportPopup>(
                new CloseDuringExportPopupViewModel());

            var popupWasCanceled = popupResult?.ResultState == PopupCloseStates.Canceled;
            if (popupWasCanceled)
            {
                // Cancel keeps the application open and shows the downloads view with the running
                // uploads; Terminate(false) vetoes the close.
                new ShowDownloadsCommand().Execute(null);
                _observer.Terminate(false);
                return;
            }

            // Any popup result other than Canceled aborts all uploads before the close is allowed.
            _tstEcadExportService.CancelAll();
            _observer.Terminate(true);
        }
    }
}

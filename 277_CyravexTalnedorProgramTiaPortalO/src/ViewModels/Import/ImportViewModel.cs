/*
 * Hosts the import configurator in a popup and finishes the import when the service wrapper raises
 * DevicesCreated. Refresh builds a new ImportConfiguratorMainViewModel as ContentPresenter, and
 * SuccessfullyLoaded refreshes or resets that presenter. On DevicesCreated the handler records an
 * ImportAml statistic, writes and shows the import log when a log path is set, and then closes the
 * popup. Reset resets the presenter and detaches the handler, which only the constructor attaches.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications.ValueObjects;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Logging;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core;
using Cyravex.Talnedor.Program.TiaPortalOpenness.ImportConfigurator.ViewModels;
using Cyravex.Talnedor.Program.TiaPortalOpenness.ViewModels.Import.Popups;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Views.Import.Popups;
using Enh = Cyravex.Business.GlobalConstants.StatisticsEventIds;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ViewModels.Import
{
    public class ImportViewModel : MasterViewModel
    {
        private ViewModelBase _contentPresenter;
        private bool _successfullyLoaded;
        
        public ImportViewModel(TiaPortalOpennessMetaInfo metaInfo, ServiceWrapper serviceWrapper) 
            : base(metaInfo, serviceWrapper)
        {
            ServiceWrapper.DevicesCreated += OnDevicesCreated;
        }

        public ViewModelBase ContentPresenter
        {
            get => _contentPresenter;
            set
            {
                _contentPresenter = value;
                RaisePropertyChanged(nameof(ContentPresenter));
            }
        }

        public bool SuccessfullyLoaded
        {
            get => _successfullyLoaded;
            set
            {
                // There is no equality check, so assigning the same value again repeats the
                // presenter Refresh or Reset and the notification.
                _successfullyLoaded = value;
                if (_successfullyLoaded)
                {
                    ContentPresenter?.Refresh();
                }
                if (!_successfullyLoaded)
                {
                    ContentPresenter?.Reset();
                }
                RaisePropertyChanged(nameof(SuccessfullyLoaded));
            }
        }

        private void Init()
        {
            // Replaces any earlier presenter without resetting it; only Reset resets the current
            // presenter.
            ContentPresenter =
                new ImportConfiguratorMainViewModel(ApplicationModuleName, ServiceWrapper.UserSelectionService,
                    ServiceWrapper);
        }

        /// <summary>
        /// Order matters: the modal log popup blocks until it is dismissed, and only then is this
        /// popup closed.
        /// </summary>
        private void OnDevicesCreated()
        {
            SetStatistics();
            ShowImportLogPopup();
            ClosePopup();
        }

        public override void Refresh()
        {
            base.Refresh();
            Init();
        }

        public override void Reset()
        {
            ContentPresenter?.Reset();
            // A later Refresh does not subscribe again, so after this, DevicesCreated no longer
            // closes the popup.
            ServiceWrapper.DevicesCreated -= OnDevicesCreated;
            base.Reset();
        }

        private void SetStatistics()
        {
            string source = ServiceWrapper.HeaderInfos;

            if (string.IsNullOrEmpty(source)) 
                return;

            // Exceptions thrown by the call are logged as a warning wrapped in
            // TiaPortalOpennessException instead of leaving the DevicesCreated handler. The
            // returned task is not awaited.
            try
            {
                Dictionary<string, string> statisticsDic =
                    new Dictionary<string, string> { { "Source", source } };
                ServiceWrapper.StatisticsService.RecordAsync(Enh.ImportAml, statisticsDic);
            }
            catch (Exception ex)
            {
                GLog.Warning(this,
                    new TiaPortalOpennessException($"Create statistics failed. Look at inner exception: {ex}", ex));
            }
        }

        private void ShowImportLogPopup()
        {
            string logFilePath = MetaInfo.ImportLogFilePath;
            // Without a log path, neither the log file nor the popup is produced.
            if (string.IsNullOrEmpty(logFilePath))
                return;

            ISolutionGraph differences = ServiceWrapper.LocalSolutionGraph;
            
            // The local solution graph is logged before the popup is built. The popup's open
            // command is enabled only while the file exists.
            ServiceWrapper.AmlProjectImportExportService.LogResultGraph(differences, logFilePath, ServiceWrapper.ApcVersion);

            var viewModel = new ImportLogViewModel(logFilePath);
            viewModel.Refresh();
            ServiceWrapper.PopupService?.ShowModal<ImportLogPopup>(viewModel);
            viewModel.Reset();
        }
    }
}

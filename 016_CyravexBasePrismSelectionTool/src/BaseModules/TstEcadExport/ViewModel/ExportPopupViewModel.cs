/*
 * Backs the export popup. It validates the project name through IDataErrorInfo, shows the export
 * states from the service as info view models, and enables export only when no state is an error,
 * the disclaimer is accepted and the name is valid. Accepting the disclaimer reloads the states.
 * Exporting closes the popup, checks location availability, saves the project to a file and
 * uploads its bytes. It then deletes the file's folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Controls;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.View;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.ViewModel
{
    internal class ExportPopupViewModel : BasePopupViewModel, IDataErrorInfo
    {
        private readonly ShowDownloadsCommand _showUploadsCommand;
        private readonly ITstEcadExportService _exportService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IPopupService _popupService;
        private readonly ITextProvider<string> _textProvider;
        private IEnumerable<QuadatoExportInfoViewModel> _exportInfos;
        private bool _disclaimerAccepted;
        private string _projectName;

        public DelegateCommand ReadDisclaimerCommand { get; }
        public AsyncCommand EcadExportCommand { get; }
        public Microsoft.Practices.Prism.Commands.DelegateCommand<string> OpenHyperlinkCommand { get; }
        public string Error { get; private set; }

        /// <summary>
        /// Called by WPF binding once per property. Only ProjectName is validated, and a query for
        /// any other column resets Error to empty. Each call also re-raises the export command's
        /// CanExecute, because Error is part of that check.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var rule = new QuadatoExportProjectNameValidationRule(_textProvider);
                Error = string.Empty;

                if (columnName == nameof(ProjectName))
                {
                    var result = rule.Validate(ProjectName, CultureInfo.CurrentCulture);
                    if (!result.IsValid)
                    {
                        Error = result.ErrorContent as string ?? string.Empty;
                    }
                }

                EcadExportCommand.RaiseCanExecuteChanged();
                
                return Error;
            }
        }

        public IEnumerable<QuadatoExportInfoViewModel> ExportInfos
        {
            get => _exportInfos;
            set
            {
                _exportInfos = value;
                OnPropertyChanged(nameof(ExportInfos));
            }
        }

        public string ProjectName
        {
            get => _projectName;
            set
            {
                // Skipping unchanged values avoids redundant change notifications and the
                // revalidation they trigger.
                if (_projectName == value) return;
                _projectName = value;
                OnPropertyChanged(nameof(ProjectName));
            }
        }

        public bool DisclaimerAccepted
        {
            get => _disclaimerAccepted;
            // Only set to true, and only after the disclaimer dialog closes with YesNoOk.
            private set
            {
                if (_disclaimerAccepted == value) return;

                _disclaimerAccepted = value;
                OnPropertyChanged(nameof(DisclaimerAccepted));
            }
        }

        public ExportPopupViewModel(IPopupService popupService, IProductService productService, IPluginGraphAccessorFactory pluginGraphAccessorFactory,
            IPluginRepository pluginRepository, ITextProvider<string> textProvider, ITstEcadExportService exportService, ISolutionGraph solutionGraph)
        {
            _popupService = popupService;
            _textProvider = textProvider;
            _exportService = exportService;
            _solutionGraph = solutionGraph;
            _showUploadsCommand = new ShowDownloadsCommand();

            Error = string.Empty;
            // All fields and commands are assigned before ProjectName and the state load below,
            // because the indexer uses EcadExportCommand and ExportStates uses the service and the
            // graph.
            SaveDataCommand = new SaveQuadatoExportCommand(productService, pluginGraphAccessorFactory, pluginRepository, solutionGraph);
            
            ReadDisclaimerCommand = new DelegateCommand(OnReadAgreementCommandExecute, OnReadAgreementCommandCanExecute);
            EcadExportCommand = new AsyncCommand(OnExportCommandExecute, OnExportCommandCanExecute);
            OpenHyperlinkCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<string>(OnOpenHyperlink);
            
            ProjectName = CurrentProjectName(solutionGraph);
            
            GetCurrentExportStates();
        }

        public async Task ExecuteAsync()
        {
            // The popup closes before anything else, so a geo-block or a save failure returns
            // without reopening it.
            ClosePopup(PopupCloseStates.Ok);

            if (!await IsAvailableInCurrentLocationAsync()) return;
            
            _showUploadsCommand.Execute(this);

            try
            {
                await SaveDataCommand.ExecuteAsync(ProjectName);
            }
            catch (Exception e)
            {
                GLog.Error(e.Message, SaveDataCommand);
                return;
            }
            
            var filePath = SaveDataCommand.ResultFile;
            var solutionId = _solutionGraph.GetSolution().Id;
            
            // The whole saved file is read into memory and passed to the service along with the
            // project name and solution Id. An exception here is not caught, so the cleanup below
            // does not run.
            await _exportService.CreateExportTask(ProjectName, true, await File.ReadAllBytesAsync(filePath), solutionId);
            
            // Deletes the result file's entire parent directory recursively, so anything else
            // stored beside the file is removed too.
            var parentDirectory = Directory.GetParent(filePath)?.FullName;
            if (parentDirectory != null)
            {
                Directory.Delete(parentDirectory, true);
            }
        }

        private async Task<bool> IsAvailableInCurrentLocationAsync()
        {
            var waitingPopup = ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>();
            waitingPopup.StartWaitingPopUp("Dt.WebClient.Waiting", _textProvider);
            var availableInCurrentLocation = await _exportService.IsAvailableInCurrentLocation();
            if (!availableInCurrentLocation)
            {
                waitingPopup.StopWaitingPopUp();
                ShowGeoBlockingMessage();
                return false;
            }
            // The waiting popup is stopped on both the available path and the blocked path before
            // the method returns.
            waitingPopup.StopWaitingPopUp();
            return true;
        }

        private static void OnOpenHyperlink(object parameter)
        {
            // A parameter that is null or not a string is ignored.
            var uri = parameter as string;
            if (uri is null) return;

            ProcessHelper.StartProcess(uri);
        }

        private static string CurrentProjectName(ISolutionGraph solutionGraph)
        {
            // A null graph or a null solution yields an empty project name.
            var solution = solutionGraph?.GetSolution();
            return solution != null ? solution.Name : string.Empty;
        }

        private void GetCurrentExportStates()
        {
            var exportStates = ExportStates();
            ExportInfos = exportStates.AsEnumerable();
        }

        private IEnumerable<QuadatoExportInfoViewModel> ExportStates()
        {
            // Task.Run moves the async service call onto the thread pool and blocks until it
            // finishes. The constructor and the CanExecute checks get the states synchronously,
            // without the call resuming on the UI context they are waiting on.
            var states = Task.Run(() => _exportService.ExportStates(DisclaimerAccepted, _solutionGraph)).ConfigureAwait(false).GetAwaiter().GetResult();
            // Select is lazy, so every enumeration of the result creates new view model objects.
            return states.Select(state => new QuadatoExportInfoViewModel(state));
        }

        private async Task OnExportCommandExecute() => await ExecuteAsync();

        private void ShowGeoBlockingMessage()
        {
            _popupService.ShowMessage(_textProvider.GetText("InformationPopup.Title"),
                _textProvider.GetText("TstEcadExport.GeoBlockingPopup.Message"),
                PopupButtons.Close);
        }

        private void OnReadAgreementCommandExecute()
        {
            var viewModel = _popupService?.ShowModal<DisclaimerPopup>(new DisclaimerPopupViewModel());
            
            if (viewModel is null || viewModel.ResultState != PopupCloseStates.YesNoOk)
            {
                return;
            }

            DisclaimerAccepted = true;
            
            // The states are reloaded with DisclaimerAccepted now true, so the service can drop
            // its disclaimer warning from the list.
            GetCurrentExportStates();
            EcadExportCommand.RaiseCanExecuteChanged();
        }

        private bool OnReadAgreementCommandCanExecute() => HasStateErrors == false;

        /// <summary>
        /// All three conditions must hold. For example, an accepted disclaimer with a non-empty
        /// name error still disables export.
        /// </summary>
        private bool OnExportCommandCanExecute() => HasStateErrors == false && DisclaimerAccepted && string.IsNullOrEmpty(Error);

        /// <summary>
        /// Queries the service synchronously on every evaluation, so each CanExecute check fetches
        /// the states afresh.
        /// </summary>
        public bool HasStateErrors => ExportStates().Any(x => x.InfoType == QuadatoExportInfoType.Error);

        private SaveQuadatoExportCommand SaveDataCommand { get; }
    }
}

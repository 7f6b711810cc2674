/*
 * Imports a load cycle from an XML or CSV file chosen by the user, shows it read-only and draws
 * its discretized curve. A load command opens a file dialog, and a reload command re-reads the
 * stored file name. ReloadImportFile calls ReadFile, which reports failures through message boxes
 * and the _lastReadFailed flag. A successful read is assigned to the controller. CSV data is then
 * sent to the calculation service, while XML data saves the mechanical system, and the view is
 * refreshed. A third command writes a CSV template through the controller.
 */
using Microsoft.Win32;
using System;
using Desktop.Common.Infrastructure.Inputformats.Csv;
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle;
using Desktop.Load.UI.Backend.LoadCycle;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Frontend;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.UI.Frontend.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Microsoft.Practices.Prism.Commands;
using System.Xml;
using System.IO;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Load.UI.Frontend.LoadCycle.ViewModels
{
    public class LoadCycleImportViewModel : LoadCycleViewModelBase
    {
        #region"#region Fields"

        /// <summary>
        /// The base controller typed as LoadCycleImportController, for FileName and the import and
        /// template methods.
        /// </summary>
        private readonly LoadCycleImportController _castedController;
        private string _loadCycleName;
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly ISizerPluginPopUpService _pluginPopupService;
        private readonly ISizerLogger _logger;
        /// <summary>
        /// Set by ReadFile. It is true when no path was chosen, the file was missing, or parsing
        /// threw a handled exception. ReloadImportFile checks it because ReadFile returns an empty
        /// LoadCycleData rather than null on failure.
        /// </summary>
        private bool _lastReadFailed;

        #endregion "#region Fields"

        #region"#region Constructor"

        public LoadCycleImportViewModel(
            IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult> calculateDiscretizedLoad,
            IServiceBase<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult> calculateLoad,
            ISizerGlobalization sizerGlobalization,
            IAxis axis,
            ISizerPluginPopUpService pluginPopupService,
            ISizerLogging sizerLogging,
            ISizerNavigator navigator,
            IChangeObserver changeObserver,
            ILoadDiscretizerFactory loadDiscretizerFactory) :
            base(axis, new LoadCycleImportController(calculateDiscretizedLoad, calculateLoad, axis, changeObserver, sizerLogging.GetLogger("Controller"), loadDiscretizerFactory), navigator, SizerModule.LoadCycleImportConfigure)
        {
            _castedController = _controller as LoadCycleImportController;
            _logger = sizerLogging.GetLogger("LoadCycleImport");

            // Read-only table. It is filled from the controller's load cycle on each LoadCycle
            // change.
            LoadCycModel = new ReadonlyTableEditorViewModel();

            LoadImportFileCommand = new DelegateCommand(OnLoadImportFileCommandExecute);
            ReloadImportFileCommand = new DelegateCommand(OnReloadImportFileCommandExecute);
            GenerateTemplateCommand = new DelegateCommand(OnGenerateTemplateCommandExecute);

            _sizerGlobalization = sizerGlobalization;
            _pluginPopupService = pluginPopupService;

            var loadCycle = axis.GetLoadAdapter().GetLoadGroup().GetLoadCycle();
            loadCycle.TryGetTransmission(out var transmission);

            GearRatioViewModel = new TransmissionViewModel(loadCycle, transmission, _sizerGlobalization, changeObserver);
        }

        #endregion "#region Constructor"

        #region Properties

        public DelegateCommand LoadImportFileCommand { get; }
        public DelegateCommand ReloadImportFileCommand { get; }
        public DelegateCommand GenerateTemplateCommand { get; }

        public ReadonlyTableEditorViewModel LoadCycModel { get; }

        #endregion Properties

        #region Methods
        protected override void _controller_ControllerChanged(object sender, string propertyName)
        {
            switch (propertyName)
            {
                // The import view redraws from the controller's discretized load and then syncs
                // the busy indicator with the controller's service state.
                case nameof(_controller.DiscretizedLoad):
                    CreateCuvesForImport();
                    SetProgressState(_controller.DiscretizationSearchServiceState);
                    break;

                case nameof(_controller.LoadCycle):
                    // The name is read through the concrete LoadCycleBaseController class, so any
                    // other controller type yields a null name.
                    LoadCycleName = (_controller as LoadCycleBaseController)?.LoadCycle?.Load?.LoadName;
                    // A load cycle without a Load shows no error.
                    ErrorVisible = _controller.LoadCycle?.Load?.IsValid == false;
                    LoadCycModel.LoadCycleDataChange((_controller as LoadCycleBaseController)?.LoadCycle);
                    CreateCuvesForImport();
                    break;

                case nameof(_controller.GearboxRatio):
                    GearBoxRatio = _controller.GearboxRatio;
                    CreateCuvesForImport();
                    break;

                case nameof(_controller.Transmission):
                    var transmission = _controller.Transmission;
                    GearRatioViewModel.LoadTransmission(transmission);
                    break;

                case nameof(_controller.DiscretizationSearchServiceState):
                    SetProgressState(_controller.DiscretizationSearchServiceState);
                    break;
            }
        }

        /// <summary>
        /// Passing no file name makes ReadFile open the file dialog.
        /// </summary>
        private void OnLoadImportFileCommandExecute()
        {
            ReloadImportFile();
        }

        /// <summary>
        /// Re-reads the last stored file without a dialog. It does nothing when no file has been
        /// stored yet.
        /// </summary>
        private void OnReloadImportFileCommandExecute()
        {
            if (!string.IsNullOrEmpty(_castedController.FileName))
            {
                ReloadImportFile(_castedController.FileName);
                SetProgressState(_controller.DiscretizationSearchServiceState);
            }
        }

        /// <summary>
        /// The path is passed by ref so that a path picked in the dialog comes back here and its
        /// extension can choose the follow-up step. For example, "cycle.CSV" is read by the CSV
        /// importer and then calculated, while "cycle.xml" is read from XML and then saved.
        /// </summary>
        internal void ReloadImportFile(string fileName = null)
        {
            var loadCycleData = ReadFile(ref fileName);

            // A cancelled or failed read leaves the existing load cycle untouched.
            if (loadCycleData == null || _lastReadFailed)
            {
                SetProgressState(_controller.DiscretizationSearchServiceState);
                return;
            }

            _controller.LoadCycle = loadCycleData;

            // The extension comparison ignores case, so ".CSV" is calculated like ".csv".
            if (string.Equals(Path.GetExtension(fileName), ".csv", StringComparison.OrdinalIgnoreCase))
            {
                _controller.CallCalculateLoadService(loadCycleData);
            }
            else
            {
                _controller.SaveMechanicalSystem();
            }

            // Clears the busy indicator. CurveVisible then depends on whether Curves holds any
            // series.
            SetProgressState(SearchServiceState.ServiceSucceeded);

            // Runs the same refresh as a LoadCycle notification, so the name, error flag, table
            // and curves reflect the imported data.
            _controller_ControllerChanged(this, nameof(_controller.LoadCycle));
        }

        /// <summary>
        /// A null path opens the file dialog, and the chosen path is stored on the controller for
        /// later reloads. An empty path returns an empty LoadCycleData and marks the read as
        /// failed. A missing file clears the stored name and shows a translated message. The
        /// handled exceptions are logged or shown in a message box. Exceptions of any other type
        /// propagate to the caller.
        /// </summary>
        internal LoadCycleData ReadFile(ref string filePath)
        {
            if (filePath == null)
            {
                SetProgressState(SearchServiceState.ServiceFailed);
                filePath = FileSelection();
                _castedController.FileName = filePath;
            }

            if (string.IsNullOrEmpty(filePath))
            {
                _lastReadFailed = true;
                return new LoadCycleData();
            }

            LoadCycleData loadCycle = null;

            try
            {
                if (File.Exists(filePath))
                {
                    // This check is case-sensitive. Any path whose extension is not exactly ".xml"
                    // goes to the CSV importer.
                    if (Path.GetExtension(filePath) == ".xml")
                    {
                        loadCycle = _castedController.ImportFromXml(filePath);
                    }
                    else
                    {
                        loadCycle = _castedController.ImportFromCsv(filePath);
                    }
                }
                else
                {
                    // Forgets the stored name so that Reload does not retry a file that no longer
                    // exists.
                    _castedController.DeleteFilename();

                    var message = _sizerGlobalization.GetTranslatedText("ID_Bad_LoadCycleXmlCannotLoadFile",
                        _sizerGlobalization.GetCurrentCulture());

                    ShowMessage(string.Format(message, Path.GetFileName(filePath)));
                }
            }
            catch (CsvException csvex)
            {
                _logger.Warning(csvex.Message);
                ShowMessage("Csv error: " + csvex.Message);
            }
            catch (CsvParseException csvparseex)
            {
                _logger.Warning(csvparseex.Message);

                var parseMessage = _sizerGlobalization.GetTranslatedText("ID_LoadCycleImport_CsvParseError",
                        _sizerGlobalization.GetCurrentCulture());

                ShowMessage(string.Format(parseMessage, csvparseex.Row, csvparseex.Cell));
            }
            catch (IOException)
            {
                var message = _sizerGlobalization.GetTranslatedText("ID_LoadCycleImport_CsvOpenError",
                        _sizerGlobalization.GetCurrentCulture());

                ShowMessage(message);
            }
            catch (Exception ex) when (ex is InvalidOperationException or XmlException)
            {
                _logger.Warning(ex.Message);

                var message = _sizerGlobalization.GetTranslatedText("ID_Bad_LoadCycleXmlFormat",
                        _sizerGlobalization.GetCurrentCulture());

                ShowMessage(message);
            }

            // Any path that reaches here without a parsed result counts as failed. This covers a
            // missing file as well as each caught exception.
            _lastReadFailed = loadCycle == null;
            return loadCycle ?? new LoadCycleData();
        }

        /// <summary>
        /// Opens the dialog in the stored file's folder when that folder exists. If the dialog is
        /// cancelled, the method returns the stored file name, or an empty string when none is
        /// stored, and resets the progress display.
        /// </summary>
        private string FileSelection()
        {
            var fileDialog = new OpenFileDialog { DefaultExt = "*.xml;*.csv", Filter = "Xml and Csv|*.xml;*.csv|Xml files|*.xml|Csv files|*.csv" };

            var filepath = string.Empty;
            if (!string.IsNullOrEmpty(_castedController.FileName))
            {
                filepath = _castedController.FileName;
                var initialPath = Path.GetDirectoryName(_castedController.FileName);
                if (Directory.Exists(initialPath))
                {
                    fileDialog.InitialDirectory = initialPath;
                    fileDialog.FileName = Path.GetFileName(_castedController.FileName);
                }
            }

            if (fileDialog.ShowDialog() == true)
            {
                filepath = fileDialog.FileName;
            }
            else
            {
                SetProgressState(_controller.DiscretizationSearchServiceState);
            }

            return filepath;
        }

        /// <summary>
        /// The error title is passed as a translation key, while the message arrives already
        /// formatted.
        /// </summary>
        private void ShowMessage(string message)
        {
            var sizerMessageBoxDefintion = new SizerMessageBoxDefinition
            {
                FooterButtons = SizerMessageBoxFooterButtons.Ok,
                Icon = SizerMessageBoxIcons.Error,
                Message = message,
                Title = "ID_LoadCycleImportErrorTitle"
            };

            _pluginPopupService.ShowMessageBox(sizerMessageBoxDefintion);
        }

        public string LoadCycleName
        {
            get => _loadCycleName;
            set => SetProperty(ref _loadCycleName, value);
        }

        #endregion Methods

        #region CommandMethods

        /// <summary>
        /// Offers a save dialog preset to a CSV template name. Any exception from template
        /// generation is logged and shown as a translated error instead of propagating.
        /// </summary>
        private void OnGenerateTemplateCommandExecute()
        {
            var save = new SaveFileDialog();
            save.DefaultExt = ".csv";
            save.Filter = "Csv files|*.csv";
            save.FileName = "Loadcycle-import-template.csv";

            if (save.ShowDialog() == true)
            {
                try
                {
                    _castedController.GenerateCsvTemplate(save.FileName);
                }
                catch (Exception ex)
                {
                    _logger.Warning(ex.Message);
                    var sizerMessageBoxDefintion = new SizerMessageBoxDefinition
                    {
                        FooterButtons = SizerMessageBoxFooterButtons.Ok,
                        Icon = SizerMessageBoxIcons.Error,
                        Message = "ID_LoadCycleImport_CreateCSVError",
                        Title = "ID_LoadCycleImportErrorTitle"
                    };

                    _pluginPopupService.ShowMessageBox(sizerMessageBoxDefintion);
                }
            }
        }
        #endregion CommandMethods
    }
}

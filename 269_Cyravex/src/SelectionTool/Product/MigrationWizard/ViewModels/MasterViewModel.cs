/*
 * Drives the migration wizard popup as an ordered list of pages: a start page, one page per device
 * type marked for migration, and a summary page. Refresh builds the rules engine and its
 * InfoManager first, then the pages that use them, and subscribes to model and device events;
 * Reset undoes all of that and disposes the pages. Checking or unchecking a device's MigrateDevice
 * flag rebuilds every page after the start page. Confirming the popup turns the summary's results
 * into a CreateMigratedDevicesCommand and then writes a migration log and shows it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Tracking;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.IO;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.SelectionTool.Product.MigrationWizard.Core;
using Cyravex.SelectionTool.Product.MigrationWizard.Helper;
using Cyravex.SelectionTool.Product.MigrationWizard.ViewModels.Popups;
using Cyravex.SelectionTool.Product.MigrationWizard.Views.Popups;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels
{
    public class MasterViewModel : BasePopupViewModel
    {
        public const string ApplikationModuleName = "MigrationWizard";
        
        /// <summary>
        /// The doubled braces leave a literal {0} placeholder in the file name, which
        /// WriteMigrationLog fills with the timestamp.
        /// </summary>
        private static readonly string MigrationLogFile = $"Migration_{{0}}{FileConstants.Extensions.Log}";

        private const string MigrationLogFolder = "Logging";
        private readonly IDialogService _dialogService;
        private readonly MigrationWizardModel _model;
        private readonly IPopupService _popupService;
        private ICalculationServiceLocator _calculationServiceLocator;
        private InfoManager _infoManager;
        private ObservableCollection<MigrationAreaViewModelBase> _migrationAreas;
        private RulesEngine _migrationRulesEngine;
        private MigrationAreaViewModelBase _selectedMigrationArea;
        private bool _showTechnicalCompare;
        private StartPageViewModel _startPageArea;
        private SummaryViewModel _summaryArea;
        private bool _targetCpuUpdatedFromTechCompare;

        public MasterViewModel(MigrationWizardModel model, IDialogService dialogService, IPopupService popupService)
        {
            // Resolved here and again in InitializeMigrationRulesEngine when null, because Reset
            // clears it.
            _calculationServiceLocator = ServiceLocator.Current.GetInstance<ICalculationServiceLocator>();
            _model = model;
            _dialogService = dialogService;
            _popupService = popupService;
        }

        public IEnumerable<Device> Devices => _model.Devices;

        public ObservableCollection<MigrationAreaViewModelBase> MigrationAreas =>
            _migrationAreas ?? (_migrationAreas = new ObservableCollection<MigrationAreaViewModelBase>());

        private Option OptionRequestingTechnicalCompare { get; set; }

        public MigrationAreaViewModelBase SelectedMigrationArea
        {
            get => _selectedMigrationArea;
            set
            {
                // The outgoing page is reset before the new one is refreshed, so at most one page
                // holds refreshed state at a time.
                _selectedMigrationArea?.Reset();

                _selectedMigrationArea = value;

                _selectedMigrationArea?.Refresh();
                RaisePropertyChanged(nameof(SelectedMigrationArea));
                RefreshCommands();
            }
        }

        public bool ShowTechnicalCompare
        {
            get => _showTechnicalCompare;
            set
            {
                if (_showTechnicalCompare.Equals(value))
                    return;

                _showTechnicalCompare = value;
                RaisePropertyChanged(nameof(ShowTechnicalCompare));
            }
        }

        public bool TargetCpuUpdatedFromTechCompare
        {
            get => _targetCpuUpdatedFromTechCompare;
            set
            {
                if (value.Equals(_targetCpuUpdatedFromTechCompare))
                    return;
                _targetCpuUpdatedFromTechCompare = value;
                RaisePropertyChanged(nameof(TargetCpuUpdatedFromTechCompare));
            }
        }

        private void AddCandidatesToSolution(IEnumerable<MigrationCandidate> migrationCandidates,
            bool createNewProject,
            string newProjectName)
        {
            // Materialized once because the candidates are enumerated twice below; an empty result
            // returns before any command is built.
            var migrationCandidateList = migrationCandidates.ToList();

            if (migrationCandidateList.Count == 0)
                return;

            // Uses the same _infoManager the rules engine was given, which WriteMigrationLog later
            // passes to the protocol.
            MigrationStatusHelper.MigrationInfosToProperties(_infoManager);

            var command = new CreateMigratedDevicesCommand();

            foreach (var deviceCandidate in migrationCandidateList)
            {
                var deviceProject = _model.SolutionGraph.GetParent<Project>(deviceCandidate.Source);

                foreach (var device in MigrationHelper.GetDeviceGraphs(deviceCandidate.SolutionGraph))
                {
                    var subGraphMetaInfo = new SubGraphMetaInfo
                    {
                        SubGraph = device,
                        Target   = (Identifiable)(createNewProject ? null : deviceProject)
                    };

                    command.SubGraphMetaInfos.Add(subGraphMetaInfo);
                }
            }

            var deviceCandidates = migrationCandidateList.Select(c => c.Source).ToList();
            var firstCandidate   = deviceCandidates.First();

            var commonParent = MigrationHelper.GetClosestCommonParent(_model.SolutionGraph,
                deviceCandidates,
                firstCandidate);

            //The parent of the new device must not contain old devices,
            //otherwise the new device couldn't show up in the project tree.
            //That's why we search for a proper grandparent.
            if (commonParent != null
             && _model.SolutionGraph.GetDirectChildren(commonParent, false).Intersect(deviceCandidates).Any())
                commonParent = _model.SolutionGraph.GetParent<Project>(commonParent);

            // Runs before Execute so the network mapping is built from the summary results that
            // are being migrated.
            command.DeviceToNetworkMap   = AddSourceNetworkMappings();
            command.DoNotAdjustProjectName = true;
            command.KeepProfibus         = _model.KeepProfibus;
            command.NewProjectNameId     = createNewProject ? newProjectName : null;
            command.NewProjectParent     = createNewProject ? commonParent : null;

            command.Execute();
        }

        /// <summary>
        /// Returns an empty map when network migration is switched off, so the command always
        /// receives a non-null dictionary.
        /// </summary>
        private Dictionary<string, IEnumerable<LogicalConnection>> AddSourceNetworkMappings()
            => _model.MigrateNetworks
                ? NetworkMigrationHelper.MigrateExistingProfinetNetworks(_model.SolutionGraph,
                    _summaryArea.MigrationResults)
                : new Dictionary<string, IEnumerable<LogicalConnection>>();

        private void DefineMigrationAreas()
        {
            _startPageArea = new StartPageViewModel(_model);
            MigrationAreas.Add(_startPageArea);

            _summaryArea = new SummaryViewModel(_migrationRulesEngine, _model);
            _summaryArea.MigrationCandidatesChanged += OnMigrationCandidatesChanged;

            // With no devices only the start page exists: no summary is added and no page is
            // selected.
            if (Devices is null || !Devices.Any())
                return;

            UpdateDeviceTypeAreas();

            SelectedMigrationArea = _startPageArea;
        }

        /// <summary>
        /// Publishes the lookup through a static delegate, which Reset sets back to null.
        /// </summary>
        private void DefineMigrationWizardHelper()
            => MigrationWizardHelper.GetNextLocalizedMigrationAreaName = GetNextLocalizedMigrationAreaName;

        [SuppressMessage("ReSharper", "RedundantBoolCompare")]
        [SuppressMessage("ReSharper", "ConvertIfStatementToConditionalTernaryExpression")]
        private string GetNextLocalizedMigrationAreaName(object basisObject)
        {
            // Returns the title of the page after basisObject. With pages [start, type A, type B,
            // summary], start gives type A's localized id text, type B gives the summary title,
            // and the summary gives null because index 3 + 1 is not below the count of 4.
            if (MigrationAreas.Contains(basisObject) == false)
                return null;

            var index = MigrationAreas.IndexOf(basisObject as MigrationAreaViewModelBase);

            if (index + 1 >= MigrationAreas.Count)
                return null;

            var nextMigrationArea = MigrationAreas[index + 1];

            if (nextMigrationArea is DeviceTypeViewModel deviceTypeViewModel)
                return _model.ProductService.GetIdText(deviceTypeViewModel.DeviceTypeId,
                    _model.LocaleAppComponent.CurrentCulture,
                    false);

            if (nextMigrationArea is SummaryViewModel)
                return _model.TextAppComponent.GetText("Migration.Summary.Title");

            return null;
        }

        /// <summary>
        /// Must run before DefineMigrationAreas, because the summary and device-type pages are
        /// built with _migrationRulesEngine.
        /// </summary>
        private void InitializeMigrationRulesEngine()
        {
            _infoManager = new InfoManager();
            _calculationServiceLocator = _calculationServiceLocator
                ?? ServiceLocator.Current.GetInstance<ICalculationServiceLocator>();

            _migrationRulesEngine = MigrationWizardHelper.GetRulesEngine(_model.ProductService,
                    _model.SolutionGraph,
                    _model.LocaleAppComponent,
                    _calculationServiceLocator,
                    _model.TextAppComponent,
                    _infoManager,
                    _model.ProductApplicationService,
                    _model.DeviceFactoryService);

            MigrationRuleHelper.AddRulesForDevices(Devices, _migrationRulesEngine);
        }

        private void OnActiveMigrationPageChanged(object newMigrationPage) => RefreshCommands();

        /// <summary>
        /// Only the MigrateDevice flag changes which pages exist; other property changes are
        /// ignored.
        /// </summary>
        private void OnDeviceChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(MigratableDevice.MigrateDevice))
                return;

            UpdateDeviceTypeAreas();
        }

        private void OnMigrationCandidatesChanged() => RefreshCommands();

        /// <summary>
        /// The summary page is added only when at least one device is marked for migration, so OK
        /// stays disabled until then and while the summary is disabled.
        /// </summary>
        protected override bool OnOkCommandCanExecute()
        {
            var summary = MigrationAreas.OfType<SummaryViewModel>().FirstOrDefault();
            return summary != null && summary.IsEnabled;
        }

        /// <summary>
        /// The solution is changed first so the log written next reflects the migration; the base
        /// call then runs the normal OK handling.
        /// </summary>
        protected override void OnOkCommandExecute()
        {
            AddCandidatesToSolution(_summaryArea.MigrationResults,
                _summaryArea.CreateNewProject,
                _summaryArea.NewProjectName);
            WriteMigrationLog();

            base.OnOkCommandExecute();
        }

        /// <summary>
        /// Sources that are not devices, or device types without a page, leave the current page
        /// unchanged.
        /// </summary>
        private void OnSwitchToDeviceType(MigrationCandidate migrationCandidate)
        {
            if (!(migrationCandidate.Source is Device sourceDevice))
                return;

            var sourceDeviceTypeId = sourceDevice.DeviceTypeId;
            var deviceTypeArea = MigrationAreas.OfType<DeviceTypeViewModel>()
                .FirstOrDefault(dtvm => dtvm.DeviceTypeId == sourceDeviceTypeId);

            if (deviceTypeArea != null)
                SelectedMigrationArea = deviceTypeArea;
        }

        /// <summary>
        /// The flag is cleared before the modal opens so it only reports a CPU picked by this
        /// comparison; the popup result is read as the chosen MLFB string.
        /// </summary>
        private void OnTechnicalCompareRequested(IEnumerable<string> mlfbsToCompare, Option selectedList)
        {
            var vm = new TechnicalCompareWrapperViewModel(_dialogService);
            vm.Refresh(mlfbsToCompare, true);
            
            TargetCpuUpdatedFromTechCompare = false;
            ShowTechnicalCompare            = true;
            var result = _model.PopupService?.ShowModal<TechnicalComparePopup>(vm);
            var resultInfos = result?.ResultInfos as string;
            vm.Reset();
            OptionRequestingTechnicalCompare = selectedList;
            PreSelectTechnicalCompareMlfb(resultInfos);
        }

        /// <summary>
        /// Only a single-selection list can be preselected. The first value whose TextId contains
        /// the MLFB is chosen; with no match, ShowTechnicalCompare stays true and nothing is
        /// selected.
        /// </summary>
        private void PreSelectTechnicalCompareMlfb(string selectedItemMlfb)
        {
            if (!(OptionRequestingTechnicalCompare is SingleSelectionListOption targetCpuOption))
                return;

            if (string.IsNullOrEmpty(selectedItemMlfb))
                return;

            var matchingOption = targetCpuOption.Values.FirstOrDefault(val => val.TextId.Contains(selectedItemMlfb));

            if (matchingOption == null)
                return;

            targetCpuOption.SelectedOption   = matchingOption;
            ShowTechnicalCompare             = false;
            TargetCpuUpdatedFromTechCompare = true;
        }

        public override void Refresh()
        {
            base.Refresh();
            DefineMigrationWizardHelper();
            InitializeMigrationRulesEngine();
            DefineMigrationAreas();

            _model.ActiveMigrationPageChanged += OnActiveMigrationPageChanged;

            _model.TechnicalCompareRequested += OnTechnicalCompareRequested;
            _model.SwitchToDeviceType        += OnSwitchToDeviceType;

            // Unsubscribing before subscribing keeps a repeated Refresh from attaching the handler
            // twice.
            _model.MigratableDevices.ForEach(m => m.PropertyChanged -= OnDeviceChanged);
            _model.MigratableDevices.ForEach(m => m.PropertyChanged += OnDeviceChanged);
        }

        public override void Reset()
        {
            // Mirrors Refresh: handlers are detached before the pages are disposed and the
            // collection is dropped, so the next read of MigrationAreas creates a new, empty list.
            _model.MigratableDevices.ForEach(m => m.PropertyChanged -= OnDeviceChanged);

            _calculationServiceLocator = null;
            _migrationRulesEngine      = null;
            _infoManager               = null;

            _model.TechnicalCompareRequested -= OnTechnicalCompareRequested;

            _model.ActiveMigrationPageChanged -= OnActiveMigrationPageChanged;
            _model.SwitchToDeviceType         -= OnSwitchToDeviceType;

            if (_summaryArea != null)
                _summaryArea.MigrationCandidatesChanged -= OnMigrationCandidatesChanged;

            foreach (var migrationArea in MigrationAreas)
                migrationArea.Dispose();

            _migrationAreas    = null;
            _selectedMigrationArea = null;

            MigrationWizardHelper.GetNextLocalizedMigrationAreaName = null;
            _model.ResetEvents();

            base.Reset();
        }

        private void UpdateDeviceTypeAreas()
        {
            // Groups the devices marked for migration by DeviceTypeId, highest key first. Devices
            // of types 5, 3 and 5 give the pages start, type 5 (two devices), type 3 and summary.
            var migratedDeviceGroups = from m in _model.MigratableDevices
                where m.MigrateDevice
                select m.Device
                into device
                group device by device.DeviceTypeId
                into s
                orderby s.Key descending
                select s;

            var deviceGroupList = migratedDeviceGroups.ToList();

            // Remove all device area besides start page
            for (var i = MigrationAreas.Count - 1; i > 0; i--)
                MigrationAreas.RemoveAt(i);

            // Every device-type page is built anew with the current rules engine, so state on the
            // earlier pages is not carried over.
            foreach (var deviceTypeGroup in deviceGroupList)
            {
                var deviceTypeArea = new DeviceTypeViewModel(deviceTypeGroup.Key,
                    deviceTypeGroup,
                    _migrationRulesEngine,
                    _model,
                    _dialogService,
                    _popupService);
                MigrationAreas.Add(deviceTypeArea);
            }

            if (deviceGroupList.Any())
                MigrationAreas.Add(_summaryArea);
        }

        /// <summary>
        /// The sortable "s" format has its colons and the T replaced by dashes, giving
        /// yyyy-MM-dd-HH-mm-ss, which is valid in a file name. The file goes into the Logging
        /// folder under the assembly directory. Without a text component nothing is written or
        /// shown.
        /// </summary>
        private void WriteMigrationLog()
        {
            var timestamp = DateTime.Now.ToString("s",
                    CultureInfo.InvariantCulture.DateTimeFormat)
                .Replace(":", "-")
                .Replace("T", "-");

            var assemblyDirectory = ServiceLocator
                .Current
                .GetInstance<IAppAssemblyService>()
                .AssemblyDirectory;

            var fileName = string.Format(MigrationLogFile, timestamp);
            var fullPath = Path.Combine(assemblyDirectory, MigrationLogFolder, fileName);

            if (_model.TextAppComponent == null)
                return;

            MigrationProtocol protocol = new MigrationProtocol(_infoManager, _model.SolutionGraph, _model.TextAppComponent);
            protocol.WriteFile(fullPath);

            var migrationLogVM = new MigrationLogViewModel(fullPath);
            migrationLogVM.Refresh();
            _model.PopupService?.ShowModal<MigrationLogPopup>(migrationLogVM);
            migrationLogVM.Reset();
        }
    }
}

/*
 * Drives the multi-axis DC link arrangement screen. It wires an arrangement controller and a state
 * machine over one shared strategy, then mirrors the controller state into bindable rack item
 * rows, a toolbar, a selection, a reinforced-bridge suitability panel and a capacitor module
 * count. The child view models for braking resistors, regenerative power, capacitance suitability
 * and sidebar details are built in the constructor, started in Initialize and stopped in
 * Deinitialize. Each arrangement state change rebuilds the items before it resolves the selection
 * against them, so the order of steps in OnArrangementStateChanged matters. User edits flow the
 * other way, from property setters into controller calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.UI.Backend.Arrangement;
using Desktop.DCLink.UI.Frontend.Models;
using Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;
using Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RegenerativePower;
using Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.Toolbar;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.ApplicationServices.SS_GetBrakingModuleCatalogData;
using Shared.DCLink.ApplicationServices.SS_GetBrakingResistorConfigData;
using Shared.DCLink.ApplicationServices.SS_GetCapacitorModule;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Arrangement.Operation;
using Shared.DCLink.DomainServices.Arrangement.Validation;
using Shared.DCLink.DomainServices.Helpers;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement
{
    public sealed class MultiAxisArrangementViewModel : SingleAxisArrangementViewModel
    {
        #region Constants and Fields

        /// <summary>
        /// Handed to the articles controller, the child view models, the strategy and the
        /// controller, so all of them share one change observer.
        /// </summary>
        private readonly IChangeObserver _changeObserver;

        private readonly ArticlesController _articlesController;
        private readonly ToolbarItemViewModelFactory _toolbarItemVmFactory;
        private readonly ICsmTemporaryIdProvider _csmTemporaryIdProvider;
        private readonly IFeatureToggleState _featureToggle;
        private readonly IServiceBase<GetCapacitorModuleInput, GetCapacitorModuleResult> _getCapacitorModule;

        private RackItemSidebarDetailsViewModel _rackItemSidebarDetailsViewModel;
        private ReinforcedDcLinkSuitabilityViewModel _reinforcedDcLinkSuitabilityViewModel;
        /// <summary>
        /// Nested rows of rack item view models built from the nested controller state items. The
        /// whole outer list is replaced on rebuild rather than edited in place.
        /// </summary>
        private BindingList<BindingList<RackItemViewModel>> _itemViewModels;
        private BindingList<ToolbarItemViewModel> _toolbarItemViewModels;
        /// <summary>
        /// Written directly by UpdateSelectedItem as well as through the setter, so not every
        /// change of this field reaches the controller.
        /// </summary>
        private RackItemViewModel _selectedItemViewModel;

        private BrakingResistorsEditorViewModel _brakingResistorsEditorViewModel;
        private RegenerativePowerDetailsViewModel _regenerativePowerDetailsViewModel;
        private bool _showPowerComponents;
        private bool _isPowerComponentsConfigured;
        private DcLinkCapacitanceSuitabilityViewModel _dcLinkCapacitanceSuitabilityViewModel;
        private ProductArticlesInformation _articlesInfo;
        private IDownloadableDatasheet _downloadableDatasheetLink;
        /// <summary>
        /// Backing value for the capacitor module input, an integer from 0 to 99. It is written
        /// directly when the controller reports a change, so the setter does not echo that change
        /// back.
        /// </summary>
        private NumericInputValue _capacitorModules;

        #endregion

        #region Public Properties

        public RackItemSidebarDetailsViewModel RackItemSidebarDetailsViewModel
        {
            get => _rackItemSidebarDetailsViewModel;
            private set => SetProperty(ref _rackItemSidebarDetailsViewModel, value);
        }

        public ReinforcedDcLinkSuitabilityViewModel ReinforcedDcLinkSuitabilityViewModel
        {
            get => _reinforcedDcLinkSuitabilityViewModel;
            private set => SetProperty(ref _reinforcedDcLinkSuitabilityViewModel, value);
        }

        public BindingList<BindingList<RackItemViewModel>> ItemViewModels
        {
            get => _itemViewModels;
            private set => SetProperty(ref _itemViewModels, value);
        }

        public BindingList<ToolbarItemViewModel> ToolbarItemViewModels
        {
            get => _toolbarItemViewModels;
            private set => SetProperty(ref _toolbarItemViewModels, value);
        }

        public RackItemViewModel SelectedItemViewModel
        {
            get => _selectedItemViewModel;
            set
            {
                // Only a real change is pushed to the controller. Selections that come from the
                // controller bypass this setter entirely.
                if (SetProperty(ref _selectedItemViewModel, value))
                {
                    OnItemSelected(value);
                }
            }
        }

        public BrakingResistorsEditorViewModel BrakingResistorsEditorViewModel
        {
            get => _brakingResistorsEditorViewModel;
            private set => SetProperty(ref _brakingResistorsEditorViewModel, value);
        }

        public RegenerativePowerDetailsViewModel RegenerativePowerDetailsViewModel
        {
            get => _regenerativePowerDetailsViewModel;
            private set => SetProperty(ref _regenerativePowerDetailsViewModel, value);
        }

        public bool ShowPowerComponents
        {
            get => _showPowerComponents;
            set
            {
                // Forwarded only on change. OnArrangementStateChanged also assigns this property
                // from the controller, so in that case the same value goes back to the controller.
                if (SetProperty(ref _showPowerComponents, value))
                {
                    _controller.SetShowPowerComponents(value);
                }
            }
        }

        public bool IsPowerComponentsConfigured
        {
            get => _isPowerComponentsConfigured;
            private set => SetProperty(ref _isPowerComponentsConfigured, value);
        }

        public DcLinkCapacitanceSuitabilityViewModel DcLinkCapacitanceSuitabilityViewModel
        {
            get => _dcLinkCapacitanceSuitabilityViewModel;
            private set => SetProperty(ref _dcLinkCapacitanceSuitabilityViewModel, value);
        }

        /// <summary>
        /// Reads through the current articles object and is null when that object is null. The
        /// constructor seeds an empty one.
        /// </summary>
        public string ProductNumbers => _articlesInfo?.ProductNumbers;

        public ProductArticlesInformation ArticlesInfo
        {
            get => _articlesInfo;
            set => SetProperty(ref _articlesInfo, value);
        }

        public IDownloadableDatasheet DownloadableDatasheetLink
        {
            get => _downloadableDatasheetLink;
            set => SetProperty(ref _downloadableDatasheetLink, value);
        }

        public string CapacitorModulesTooltip { get; }

        public NumericInputValue NumberOfCapacitorModules
        {
            get => _capacitorModules;
            set
            {
                // Null inputs and inputs without a domain value are ignored, which keeps the last
                // valid count. The controller is called only when the stored value actually
                // changes.
                if (value is not null)
                {
                    if (value.DomainValue.HasValue && SetProperty(ref _capacitorModules, value))
                    {
                        _controller.SetNumberOfCapacitorModules((int)_capacitorModules.DomainValue.Value.Value);
                    }
                }
            }
        }

        #endregion

        #region Ctors

        public MultiAxisArrangementViewModel(
        IChangeObserver changeObserver,
        IProject project,
        string deviceId,
        ISS_GetDcLinkArrangement getDcLinkArrangementService,
        IServiceBase<GetConfigurationInput, GetConfigurationResult> ssGetConfiguration,
        IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> ssChangeConfiguration,
        ISS_GetBrakingResistorConfigData getBrakingResistorConfigDataService,
        ISS_GetBrakingModuleCatalogData getBrakingModuleCatalogDataService,
        IDBAdapterForFreqConv dbAdapterForFreqConv,
        IUnitGlobalization unitGlobalization,
        IUnitConverter unitConverter,
        ISizerDesktopGlobalization globalization,
        IDownloadableDatasheet downloadableDatasheetLink,
        ISizerPluginPopUpService popupService,
        ISizerLogger logger,
        IFeatureToggleState featureToggle,
        ICsmTemporaryIdProvider csmTemporaryIdProvider,
        IArrangementInputCollector inputCollector,
        IServiceBase<GetCapacitorModuleInput, GetCapacitorModuleResult> ssGetCapacitorModule,
        IDimSpecProviderFactory dimSpecProviderFactory) :
            base(
                    changeObserver,
                    project,
                    deviceId,
                    getDcLinkArrangementService,
                    globalization,
                    logger,
                    csmTemporaryIdProvider,
                    featureToggle,
                    inputCollector)
        {
            // A null project gives a null dcLink, which is still passed on to the articles
            // controller and the child view models below.
            var dcLink = project?.GetDCLinkById(deviceId);

            _changeObserver = changeObserver;
            // Its ArticlesHaveChanged event feeds ArticlesInfo once Initialize has attached the
            // handler.
            _articlesController = new ArticlesController(
                   _changeObserver,
                   dcLink);

            _rackItemSidebarDetailsViewModel = new RackItemSidebarDetailsViewModel();
            _reinforcedDcLinkSuitabilityViewModel = new ReinforcedDcLinkSuitabilityViewModel(globalization);
            _brakingResistorsEditorViewModel = new BrakingResistorsEditorViewModel(changeObserver, project, dcLink, ssGetConfiguration, ssChangeConfiguration, getBrakingResistorConfigDataService, dbAdapterForFreqConv, dimSpecProviderFactory, globalization, logger);
            _regenerativePowerDetailsViewModel = new RegenerativePowerDetailsViewModel(changeObserver, dcLink, globalization, unitGlobalization, unitConverter, getBrakingModuleCatalogDataService, logger);
            _dcLinkCapacitanceSuitabilityViewModel = new DcLinkCapacitanceSuitabilityViewModel(changeObserver, dcLink, globalization, unitGlobalization);

            _toolbarItemVmFactory = new ToolbarItemViewModelFactory(popupService, globalization);

            ItemViewModels = new BindingList<BindingList<RackItemViewModel>>();
            ToolbarItemViewModels = new BindingList<ToolbarItemViewModel>();
            DownloadableDatasheetLink = downloadableDatasheetLink;
            _featureToggle = featureToggle;
            _csmTemporaryIdProvider = csmTemporaryIdProvider;
            CapacitorModulesTooltip = globalization?.GetTranslatedText("Sizer_ID_CapacitorModule_NumericUpDown_Tooltip");
            _getCapacitorModule = ssGetCapacitorModule;
            // Starts with empty articles so bindings have an object before the first
            // ArticlesHaveChanged event.
            _articlesInfo = new ProductArticlesInformation(string.Empty, string.Empty, Array.Empty<ArticleInformation>());
        }

        #endregion

        #region Management

        protected override void CreateStrategyAndController()
        {
            // One strategy instance is shared by the state machine and the controller, so both
            // work from the same way of fetching and interpreting the arrangement.
            var controllerStrategy = new GetMultiAxisArrangementControllerStrategy(
                _changeObserver,
                _project,
                DeviceId,
                _inputCollector);

            _getArrangementStateMachine = new ControllerStateMachine<ISS_GetDcLinkArrangement, GetDcLinkArrangementInput, GetDcLinkArrangementResult>(
                _getDcLinkArrangementService,
                controllerStrategy,
                Logger);

            _controller = new ArrangementController(
            _changeObserver,
            _project,
            DeviceId,
            controllerStrategy,
            _csmTemporaryIdProvider,
            _featureToggle,
            _getCapacitorModule);

            // The dimension specification reads and writes through the same controller as this
            // view model.
            _dimensionSpecificationViewModel = new MultiAxisDimensionSpecificationViewModel(
            _sizerGlobalization,
            _controller);
        }

        public override void Initialize()
        {
            // Handlers are attached before the children are initialized, so any change raised
            // during their startup is caught.
            _articlesController.ArticlesHaveChanged += OnArticlesChanged;
            _brakingResistorsEditorViewModel.PropertyChanged += OnResistorChanged;

            _articlesController.Initialize();
            _rackItemSidebarDetailsViewModel.Initialize();
            _reinforcedDcLinkSuitabilityViewModel.Initialize();
            _brakingResistorsEditorViewModel.Initialize();
            _regenerativePowerDetailsViewModel.Initialize();
            _dcLinkCapacitanceSuitabilityViewModel.Initialize();
            base.Initialize();

            // The controller event and the starting module count are read only after
            // base.Initialize. From then on this class relies on _controller.
            _controller.NumberOfCapacitorModulesChanged += OnNumberOfCapacitorModulesChanged;

            // Same range and type as in OnNumberOfCapacitorModulesChanged. For example, a
            // controller count of 4 becomes a unitless integer value of 4, bounded to 0 to 99.
            _capacitorModules = new NumericInputValue(
                (SZDouble)_controller.GetNumberOfCapacitorModules(),
                UnitId.None,
                UnitGroupId.None,
                0d,
                99d,
                false,
                NumberType.Integer,
                null,
                null);
        }

        private void OnResistorChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change of the braking resistor editor, whatever its name, reloads the
            // regenerative power catalog data.
            _regenerativePowerDetailsViewModel.UpdateCatalogData();
        }

        public override void Deinitialize()
        {
            // Detaches the handlers attached in Initialize before the children are stopped.
            _articlesController.ArticlesHaveChanged -= OnArticlesChanged;
            _brakingResistorsEditorViewModel.PropertyChanged -= OnResistorChanged;

            _rackItemSidebarDetailsViewModel.Deinitialize();
            _reinforcedDcLinkSuitabilityViewModel.Deinitialize();
            _articlesController.Deinitialize();
            _brakingResistorsEditorViewModel?.Deinitialize();
            _regenerativePowerDetailsViewModel?.Deinitialize();
            _dcLinkCapacitanceSuitabilityViewModel.Deinitialize();
            base.Deinitialize();
        }

        #endregion

        #region Private methods

        protected override void OnArrangementStateChanged(object sender, EventArgs e)
        {
            // Components are shown once the state holds at least one row.
            ComponentsIsVisible = _controller.State.Items.Count > 0;
            // Items must be rebuilt before the selection is resolved, because UpdateSelectedItem
            // searches the current ItemViewModels.
            UpdateItems();
            IsPowerComponentsConfigured = _controller.State.HasConfiguredPowerComponent;
            ShowPowerComponents = _controller.GetShowPowerComponents();
            UpdateSelectedItem();
            UpdateToolbar();
            UpdateDcLinkBridgeSuitability();
        }

        private void UpdateDcLinkBridgeSuitability()
        {
            // Called both on state changes and on validation result changes, so the pending flag
            // and the bridge counts are read fresh each time.
            _reinforcedDcLinkSuitabilityViewModel.Refresh(
                _controller.ValidationIsPending,
                _controller.State.ReinforcedBridges);
        }

        private void UpdateItems()
        {
            // Flattens the displayed items and the domain items and compares their combined hash
            // codes. When they match, the existing view models are kept, and with them the
            // selected instance.
            var currentRackItems = ItemViewModels
                .SelectMany(row => row.Select(vm => vm.Item));
            var domainRackItems = _controller.State.Items.SelectMany(row => row).ToArray();
            if (currentRackItems.GetEnumerableHashCode() == domainRackItems.GetEnumerableHashCode())
            {
                return;
            }

            // The visual info is updated from the new state first, and the view models are then
            // created from that same state.
            _rackItemViewModelFactory.UpdateArrangementVisualInfo(_controller.State.Items);

            var rackItemViewModels = _rackItemViewModelFactory
                .CreateRackItemViewModels(_controller.State.Items)
                .ToArray();

            // Replacing the whole list through the property raises one change notification for the
            // grid.
            ItemViewModels = new BindingList<BindingList<RackItemViewModel>>(rackItemViewModels);
        }

        private void UpdateSelectedItem()
        {
            // Stays null when the state has no selection, has an empty id, or has an id not found
            // in the rows. In each of these cases both the selection and the sidebar are cleared.
            RackItemViewModel newSelectedVm = null;
            var selectedItemId = _controller.State.Selection?.ItemId;
            if (!string.IsNullOrEmpty(selectedItemId))
            {
                newSelectedVm = ItemViewModels
                    .SelectMany(rowItems => rowItems)
                    .FirstOrDefault(itemVm => itemVm.Item.Id == selectedItemId);
            }

            // Setting null first makes SetProperty report a change even when the same view model
            // is selected again, so the view re-applies it. The field is written directly to skip
            // OnItemSelected, which avoids sending the selection back to the controller.
            if (newSelectedVm != null)
            {
                SetProperty(ref _selectedItemViewModel, null);
            }

            SetProperty(ref _selectedItemViewModel, newSelectedVm);
            _rackItemSidebarDetailsViewModel.RackItem = newSelectedVm;
        }

        private void UpdateToolbar()
        {
            // Each toolbar operation becomes one view model bound to the current state and to the
            // controller callback that applies its result. The list is rebuilt on every state
            // change.
            var currentToolbarItems = _controller.GetToolbarOperations()
                .Select(op => _toolbarItemVmFactory.Create(_controller.State, op, _controller.ApplyToolbarOperationResult));

            var newItems = new List<ToolbarItemViewModel>();

            newItems.AddRange(currentToolbarItems);
            ToolbarItemViewModels = new BindingList<ToolbarItemViewModel>(newItems);
        }


        private void OnItemSelected(RackItemViewModel selectedItemVm)
        {
            // Clearing the selection passes a null id to the controller.
            _controller.UpdateSelection(selectedItemVm?.Item.Id);
        }

        private void OnArticlesChanged(object sender, EventArgs eventArgs)
        {
            // Assigned through the property so the view is notified.
            ArticlesInfo = _articlesController.ArticlesInfo;
        }

        private void OnNumberOfCapacitorModulesChanged(object sender, EventArgs eventArgs)
        {
            var modules = _controller.GetNumberOfCapacitorModules();
            // The field is written directly and the change is then raised by name, so the view
            // gets the new count without the setter pushing it back to the controller.
            _capacitorModules = new NumericInputValue(
                (SZDouble)modules,
                UnitId.None,
                UnitGroupId.None,
                0d,
                99d,
                false,
                NumberType.Integer,
                null,
                null);

            OnPropertyChanged(nameof(NumberOfCapacitorModules));
        }

        protected override void OnArrangementValidationResultChanged(object sender, EventArgs e)
        {
            // After the base handling, the bridge suitability is refreshed so it reflects the
            // controller's current pending flag.
            base.OnArrangementValidationResultChanged(sender, e);
            UpdateDcLinkBridgeSuitability();
        }

        protected override void Dispose(bool disposing)
        {
            // The braking resistor editor is the only child disposed here. The other children are
            // only deinitialized.
            _brakingResistorsEditorViewModel.Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }
}

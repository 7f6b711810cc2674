/*
 * Provides a view model that lists suitable line module base types, lets the user pick one and
 * applies it through a SetBaseTypeController. One LineModuleSuitableSolutionsControllerStrategy is
 * shared by the base-type list controller and a ControllerStateMachine that runs the
 * find-suitable-line-modules service. The base class calls back into OnBaseTypesStateChanged and
 * OnBaseTypesChanged to turn search states and results into list content, progress and error
 * display. InitializeVM attaches handlers and starts the controllers. DeinitializeVM detaches and
 * stops them in reverse, and Dispose releases only the state machine.
 */
using Microsoft.Practices.Prism.Commands;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Converter.UI.Frontend.LineModule.Models;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;
using Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using System.Collections.ObjectModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
    public class LineModuleBaseTypeListViewModel : BaseBaseTypeListViewModel, IDisposable
    {
        #region Attributes

        /// <summary>
        /// Runs the suitable-solutions search service against the shared strategy; created in the
        /// constructor and started in InitializeVM.
        /// </summary>
        private readonly ControllerStateMachine<ISS_FindSuitableLineModules, FindSuitableLineModulesInput, FindSuitableLineModulesResult> _suitableSolutionsControllerStateMachine;
        private BaseBasetype4UI _selectedBaseType;
        private readonly SetBaseTypeController _setBaseTypeController;
        private readonly string _dcLinkId;

        #endregion Attributes



        #region Properties

        public BaseBasetype4UI SelectedBaseType
        {
            get => _selectedBaseType;
            set
            {
                // Side effects fire only when SetProperty reports a real change, so setting the
                // same item twice raises no event.
                if (SetProperty(ref _selectedBaseType, value))
                {
                    ((DelegateCommand)SelectCommand).RaiseCanExecuteChanged();
                    // The 'as' cast passes null in the event args when the selection is cleared or
                    // is not a LineModuleBaseType4UI.
                    LineModuleSelectionChanged?.Invoke(this, new BasetypeSelectionChangedEventArgs(_selectedBaseType as LineModuleBaseType4UI));
                }
            }
        }

        private int _activeFilterCount;

        public int ActiveFilterCount
        {
            get => _activeFilterCount;
            set => SetProperty(ref _activeFilterCount, value);
        }

        private bool _filterIsVisible;
        public bool FilterIsVisible
        {
            get => _filterIsVisible;
            set => SetProperty(ref _filterIsVisible, value);
        }


        private LineModuleFilterViewModel _filterViewModel;
        public LineModuleFilterViewModel FilterViewModel
        {
            get => _filterViewModel;
            set => SetProperty(ref _filterViewModel, value);
        }




        #endregion Properties



        #region Events

        public event EventHandler LineModuleSelectionChanged;

        #endregion Events



        #region Constructors

        public LineModuleBaseTypeListViewModel(IChangeObserver changeObserver, IProject project, IDCLink dcLink, ILineModule lineModule, ISizerGlobalization globalization, IStatisticService statisticService, ISizerPluginPopUpService pluginPopupService, ISS_FindSuitableLineModules findSuitableLineModules, ILineModuleDataFactory? lineModuleDataFactory, IDCLinkForLineModuleFactory? dcLinkForLineModuleFactory, IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration, ISizerNavigationService navigationService, ISizerModuleNameResolver moduleNameResolver, ISS_GetProductSeriesFilter seriesFilterService, IConfigInputBuilderFactory configInputBuilderFactory, ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory, IDimensioningSpecificationsFactory dimensioningSpecificationsFactory, IMotorModuleDataForLineModuleCombiFactory? motorModuleDataForLineModuleCombiFactory, IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory, IMotorModuleDataForCombiFactory? motorModuleDataForCombiFactory, ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory, ISizerLogger logger) : base(globalization, statisticService, pluginPopupService, navigationService, moduleNameResolver)
        {
            // The strategy is created first because both the list controller and the state machine
            // below are built around this same instance.
            SuitableSolutionsControllerStrategy = new LineModuleSuitableSolutionsControllerStrategy(changeObserver, project, dcLink, lineModule, lineModuleDataFactory, dcLinkForLineModuleFactory, motorModuleDataForLineModuleCombiFactory, configInputBuilderFactory, dimensioningSpecificationsFactory, motorData4ConverterDimensioningFactory, motorModuleDataForCombiFactory, cpuPulseFrequencyLimitForConverterFactory, globalization);
            BaseTypeListController = new LineModuleBaseTypeListController(SuitableSolutionsControllerStrategy);
            this._setBaseTypeController = new SetBaseTypeController(lineModule, startConfiguration, lineModuleConfigInputBuilderFactory, globalization.GetCurrentCulture(), logger);
            // The cast requires SuitableSolutionsControllerStrategy to still be a
            // LineModuleSuitableSolutionsControllerStrategy; a different assignment before this
            // line would throw InvalidCastException.
            _suitableSolutionsControllerStateMachine = new ControllerStateMachine<ISS_FindSuitableLineModules, FindSuitableLineModulesInput, FindSuitableLineModulesResult>(findSuitableLineModules, (LineModuleSuitableSolutionsControllerStrategy)SuitableSolutionsControllerStrategy, logger);

            IsFilterLinkVisible = true;
            FilterViewModel = new LineModuleFilterViewModel(changeObserver, lineModule, dcLink, dcLinkForLineModuleFactory, seriesFilterService);

            DeviceType = ProductType.LineModule;
            // Only the id is kept, for later navigation to the DC link properties.
            _dcLinkId = dcLink.Id;
        }


        #endregion Constructors



        #region Methods

        /// <summary>
        /// Handlers are attached before the controllers are initialized, so state or filter-count
        /// changes raised during initialization are not missed.
        /// </summary>
        protected override void InitializeVM()
        {
            _setBaseTypeController.LineModuleConfigurationStateChanged += OnLineModuleConfigurationStateChanged;
            ((LineModuleBaseTypeListController)BaseTypeListController).ActiveFilterCount += OnActiveFilterCountChanged;

            _setBaseTypeController.Initialize();
            _suitableSolutionsControllerStateMachine.Initialize();
            FilterViewModel.Initialize();
        }

        /// <summary>
        /// This undoes InitializeVM: handlers are detached before the controllers are stopped, and
        /// the filter view model is guarded with ?. in case it was never set.
        /// </summary>
        protected override void DeinitializeVM()
        {
            ((LineModuleBaseTypeListController)BaseTypeListController).ActiveFilterCount -= OnActiveFilterCountChanged;
            _setBaseTypeController.LineModuleConfigurationStateChanged -= OnLineModuleConfigurationStateChanged;
            _setBaseTypeController.Deinitialize();
            _suitableSolutionsControllerStateMachine.Deinitialize();
            _filterViewModel?.Deinitialize();
        }

        /// <summary>
        /// Builds a fresh row list from the last search result. A null result or one with no
        /// solutions yields an empty BaseTypes collection rather than keeping old rows.
        /// </summary>
        protected override void OnBaseTypesChanged(object sender, EventArgs e)
        {
            if (BaseTypeListController == null)
            {
                return;
            }

            var newBaseTypes = new List<LineModuleBaseType4UI>();
            var lineModel = BaseTypeListController.FindSuitableSolutionsResult as FindSuitableLineModulesResult;
            var numberOfParallelConnections = ((LineModuleBaseTypeListController)BaseTypeListController).NumberOfParallelConnections;

            if (lineModel != null && lineModel.BaseTypeSolutions.Any())
            {
                foreach (var item in lineModel.BaseTypeSolutions)
                {
                    // A solution whose DimensioningStatus is not a LineModuleDimensioningStatus
                    // makes this line throw NullReferenceException.
                    var parallel = (item.DimensioningStatus as LineModuleDimensioningStatus).DimensioningStatusMisc.LineModuleMaxParallelStatus == ValidationResult.Error;
                    // The connection count shown depends on the max-parallel check. If it is Error
                    // and NumberOfParallelConnections is 3, the row shows 3; any other status
                    // shows 1.
                    newBaseTypes.Add(new LineModuleBaseType4UI(item, item.OrderNumber, parallel ? numberOfParallelConnections : 1, Globalization));
                }
            }

            // BaseTypes is replaced wholesale, not edited in place, so bindings see a new
            // collection.
            BaseTypes = new ObservableCollection<BaseBasetype4UI>(newBaseTypes.Cast<BaseBasetype4UI>());
        }

        protected override bool OnSelectCommandCanExecute()
        {
            return SelectedBaseType != null;
        }

        public void ClearSelection() => SelectedBaseType = null;

        /// <summary>
        /// The select button is disabled while SetBaseTypeSolution runs and enabled again
        /// afterwards. Nothing is applied if no solution matches.
        /// </summary>
        protected override void OnSelectCommandExecute()
        {
            if (SelectedBaseType != null)
            {
                SelectButtonIsEnabled = false;
                var baseTypeBaseData = BaseTypeListController.FindSuitableSolutionsResult.BaseTypeSolutions
                    .FirstOrDefault(x => x.OrderNumber.Equals(SelectedBaseType.OrderNumber.Replace("-", string.Empty)));

                if (baseTypeBaseData != null)
                {
                    _setBaseTypeController.SetBaseTypeSolution(baseTypeBaseData);
                }
                SelectButtonIsEnabled = true;
            }
        }

        /// <summary>
        /// The event args are ignored; the current count is read from the strategy instead.
        /// </summary>
        private void OnActiveFilterCountChanged(object sender, EventArgs e)
        {
            ActiveFilterCount = ((LineModuleSuitableSolutionsControllerStrategy)SuitableSolutionsControllerStrategy).ActiveFilterCount;
        }

        /// <summary>
        /// Each call toggles the filter panel between shown and hidden.
        /// </summary>
        protected override void OnFilterCommandExecute()
        {
            FilterIsVisible = !FilterIsVisible;
        }

        protected override void OnDeleteAllFilterCommandExecute()
        {
            _filterViewModel.DeleteAllProductFiltersAndSetToAdapter();
        }

        protected override void OnGotoPortfolioSelectionCommandExecute()
        {
        }

        protected override void OnGotoMotorCommandExecute()
        {
        }

        /// <summary>
        /// Navigation happens only with a non-empty DC link id. A null navigation service or name
        /// resolver leads to no navigation, or to a null module name.
        /// </summary>
        protected override void OnGotoDcLinkCommandExecute()
        {
            if (!string.IsNullOrEmpty(_dcLinkId))
                NavigationService?.Navigate(_dcLinkId, ModuleNameResolver?.ResolveFullName(SizerModule.DcLinkProperties));
        }

        /// <summary>
        /// Reacts to the state of applying a chosen base type. User input is blocked while it runs,
        /// but only if something is selected. Failure shows a warning before input is released, and
        /// success just releases input. Message and Title are resource keys, and any other state is
        /// ignored.
        /// </summary>
        private void OnLineModuleConfigurationStateChanged(object sender, EventArgs e)
        {
            switch (_setBaseTypeController.LineModuleConfigurationState)
            {
                case SearchServiceState.ServiceIsRunning:
                    if (_selectedBaseType != null)
                    {
                        PluginPopupService.BlockUserInput();
                    }
                    break;
                case SearchServiceState.ServiceFailed:
                    PluginPopupService.ShowMessageBox(new SizerMessageBoxDefinition()
                    {
                        FooterButtons = SizerMessageBoxFooterButtons.Ok,
                        Icon = SizerMessageBoxIcons.Warning,
                        Message = "ID_ConfigurationErrorLineModuleSelectBaseTypeMessage",
                        Title = "ID_ConfigurationErrorMessageBoxTitle"
                    });
                    PluginPopupService.ReleaseUserInput();
                    break;
                case SearchServiceState.ServiceSucceeded:
                    PluginPopupService.ReleaseUserInput();
                    break;
            }
        }

        /// <summary>
        /// Only the state machine is disposed here; detaching handlers and stopping the other
        /// controllers happens in DeinitializeVM.
        /// </summary>
        public void Dispose()
        {
            _suitableSolutionsControllerStateMachine?.Dispose();
        }

        /// <summary>
        /// All three flags are cleared first, so each state below only turns on what it needs and
        /// none from a previous state stays visible.
        /// </summary>
        protected override void OnBaseTypesStateChanged(object sender, EventArgs e)
        {
            BaseTypeListIsBusy = false;
            ProgressIsVisible = false;
            ErrorMessageIsVisible = false;

            switch (SuitableSolutionsControllerStrategy.State)
            {
                case SearchServiceState.Pending:
                    // Pending, running and failed all clear the list, so no results from an
                    // earlier search remain on screen.
                    BaseTypes = new();
                    BaseTypeListIsBusy = true;
                    break;
                case SearchServiceState.ServiceIsRunning:
                    BaseTypes = new();
                    ProgressIsVisible = true;
                    // Progress is copied once per state-change callback, so the shown value
                    // advances only as often as the strategy raises state changes.
                    Progress = SuitableSolutionsControllerStrategy.Progress;

                    break;
                case SearchServiceState.ServiceFailed:
                    BaseTypes = new();
                    ErrorMessageIsVisible = true;

                    break;
                // On success this only adjusts links and error text; the rows themselves are
                // filled by OnBaseTypesChanged.
                case SearchServiceState.ServiceSucceeded:
                    // An empty success is treated like an error: the no-converter message is
                    // shown, and the filter and motor links are hidden because there is nothing to
                    // filter or follow.
                    if (BaseTypeListController?.FindSuitableSolutionsResult == null || !BaseTypeListController.FindSuitableSolutionsResult.BaseTypeSolutions.Any())
                    {
                        ErrorMessageIsVisible = true;
                        ErrorMessage = NoConverterAvailable;
                        IsFilterLinkVisible = false;
                        MotorLinkIsVisible = false;
                    }
                    else
                    {
                        IsFilterLinkVisible = true;
                    }
                    break;
            }
        }

        #endregion Methods
    }
}

/*
 * View model for a list of combi line module base types that the user picks from. Assignment
 * changes, detail-result changes and filter changes all lead to RaiseSuitableSolutionService. That
 * method collects the assigned slots and their portfolio settings and hands them, with the filter
 * settings, to the suitable-solutions strategy. The strategy is shared with the list controller
 * and the controller state machine. The OnBaseTypes* overrides turn the strategy's state and
 * result into the visible list and its busy, progress and error flags, and a confirmed selection
 * is written back to the assignment controller. Event subscriptions are made in InitializeVM and
 * removed in DeinitializeVM, and Dispose releases the state machine.
 */
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Combi;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Converter.UI.Frontend.LineModule.Models;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Backend;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels.Combi;

public class BaseTypeListViewModel : BaseBaseTypeListViewModel, IDisposable
{
    private readonly AssignmentController _assignmentController;
    private readonly IMotorModulePortfolioSelectionSettingsProvider _modulePortfolioSelectionSettingsProvider;
    /// <summary>
    /// Runs the find-suitable-line-modules service against the same strategy instance that the list
    /// controller reads, so the state and results it produces are what OnBaseTypesStateChanged and
    /// OnBaseTypesChanged see.
    /// </summary>
    private readonly ControllerStateMachine<Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules.ISS_FindSuitableLineModules, FindSuitableLineModulesInput, FindSuitableLineModulesResult> _suitableSolutionsControllerStateMachine;
    private readonly CombiDimSpecsController _dimSpecsController;
    private BaseBasetype4UI _selectedBaseType;
    /// <summary>
    /// Raised only when SelectedBaseType actually changes; clearing the selection raises it with a
    /// null base type.
    /// </summary>
    public event EventHandler CombiSelectionChanged;
    /// <summary>
    /// Captured once in the constructor; OnGotoDcLinkCommandExecute uses it as the navigation
    /// target.
    /// </summary>
    private readonly string _dcLinkId;

    public BaseBasetype4UI SelectedBaseType
    {
        get => _selectedBaseType;
        set
        {
            // SetProperty returns false when the value is unchanged, so assigning the same base
            // type again neither re-evaluates the select command nor raises CombiSelectionChanged.
            if (SetProperty(ref _selectedBaseType, value))
            {
                ((DelegateCommand)SelectCommand).RaiseCanExecuteChanged();
                CombiSelectionChanged?.Invoke(this, new BasetypeSelectionChangedEventArgs((CombiBaseType4UI)_selectedBaseType));
            }
        }
    }

    public BaseTypeListViewModel(
        AssignmentController assignmentController,
        CombiProductFilterController productFilterController,
        IReadOnlyProject project,
        IDCLink dcLink,
        ILineModule lineModule,
        ISizerGlobalization globalization,
        IStatisticService statisticService,
        ISizerPluginPopUpService pluginPopupService,
        ISS_FindSuitableLineModules findSuitableLineModules,
        ILineModuleDataFactory lineModuleDataFactory,
        IDCLinkForLineModuleFactory dcLinkForLineModuleFactory,
        ISizerNavigationService navigationService,
        IMotorModuleDataForLineModuleCombiFactory motorModuleDataForLineModuleCombiFactory,
        IMotorModulePortfolioSelectionSettingsProvider modulePortfolioSelectionSettingsProvider,
        IConfigInputBuilderFactory configInputBuilderFactory,
        IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
        IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
        IMotorModuleDataForCombiFactory motorModuleDataForCombiFactory,
        ISizerModuleNameResolver moduleNameResolver,
        ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory,
        CombiDimSpecsController dimSpecsController,
        ISizerLogger logger)
        : base(globalization, statisticService, pluginPopupService, navigationService, moduleNameResolver)
    {
        _assignmentController = assignmentController;
        _modulePortfolioSelectionSettingsProvider = modulePortfolioSelectionSettingsProvider;
        _dimSpecsController = dimSpecsController;
        // One strategy instance is created here and passed to both the list controller and the
        // state machine below, so all three work on shared search state.
        SuitableSolutionsControllerStrategy = new CombiSuitableSolutionsControllerStrategy(project, dcLink, lineModule, lineModuleDataFactory, dcLinkForLineModuleFactory,
            motorModuleDataForLineModuleCombiFactory, configInputBuilderFactory, dimensioningSpecificationsFactory,
            motorData4ConverterDimensioningFactory, motorModuleDataForCombiFactory, cpuPulseFrequencyLimitForConverterFactory, globalization);
        BaseTypeListController = new CombiBaseTypeListController(SuitableSolutionsControllerStrategy);
        _suitableSolutionsControllerStateMachine =
            new ControllerStateMachine<Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules.ISS_FindSuitableLineModules, FindSuitableLineModulesInput, FindSuitableLineModulesResult>(
                findSuitableLineModules, (CombiSuitableSolutionsControllerStrategy)SuitableSolutionsControllerStrategy, logger);

        // The filter link starts visible; OnBaseTypesStateChanged hides it after a successful
        // search that returns no types.
        IsFilterLinkVisible = true;
        FilterViewModel = new CombiFilterViewModel(productFilterController);
        DeviceType = ProductType.LineModule;
        // Only the id is kept, not the DC link itself.
        _dcLinkId = dcLink.Id;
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

    private CombiFilterViewModel _filterViewModel;
    public CombiFilterViewModel FilterViewModel
    {
        get => _filterViewModel;
        set => SetProperty(ref _filterViewModel, value);
    }

    /// <summary>
    /// Each handler is subscribed before the component that could raise its event is initialized,
    /// so an event raised during the state machine or filter Initialize call is already handled.
    /// </summary>
    protected override void InitializeVM()
    {
        _assignmentController.DetailsResultChanged += OnGetDetailsResultChanged;
        _assignmentController.AssignmentInputChanged += OnAssignmentInputChanged;

        ((CombiBaseTypeListController)BaseTypeListController).ActiveFilterCount += OnActiveFilterCountChanged;

        _suitableSolutionsControllerStateMachine.Initialize();

        _filterViewModel.FilterSelectionChanged += OnFilterChanged;
        _filterViewModel.Initialize();
    }

    /// <summary>
    /// Mirrors InitializeVM so that no handler of this view model stays attached to the
    /// longer-lived controllers after deinitialization.
    /// </summary>
    protected override void DeinitializeVM()
    {
        _assignmentController.DetailsResultChanged -= OnGetDetailsResultChanged;
        _assignmentController.AssignmentInputChanged -= OnAssignmentInputChanged;

        ((CombiBaseTypeListController)BaseTypeListController).ActiveFilterCount -= OnActiveFilterCountChanged;

        _suitableSolutionsControllerStateMachine.Deinitialize();

        _filterViewModel.FilterSelectionChanged -= OnFilterChanged;
        _filterViewModel?.Deinitialize();
    }

    private void OnGetDetailsResultChanged(object sender, EventArgs e)
    {
        // Continues only for DetailsResultChangedEventArgs whose IsDetailsHighlighting is false;
        // other argument types and highlighting updates leave the list and selection alone.
        if (e is not DetailsResultChangedEventArgs { IsDetailsHighlighting: false })
        {
            return;
        }

        // The selection is cleared before the new search so that a base type from the previous
        // result cannot stay selected.
        ClearSelection();
        RaiseSuitableSolutionService();
    }

    private void OnAssignmentInputChanged(object sender, EventArgs e)
    {
        RaiseSuitableSolutionService();
    }

    private void OnFilterChanged(object sender, EventArgs e)
    {
        RaiseSuitableSolutionService();
    }

    /// <summary>
    /// Starts a new search from the current temporary slots, using only slots with a selected axis.
    /// Each slot's settings go into the internal or external dictionary according to its slot type,
    /// keyed by slot type and axis id. For example, an internal slot with axis "X" becomes key
    /// (internal type, "X") in the first dictionary.
    /// </summary>
    private void RaiseSuitableSolutionService()
    {
        IDictionary<CombiSlotId, MotorModulePortfolioSelectionSettings> internalSlotsPortfolioSelectionSettings = new Dictionary<CombiSlotId, MotorModulePortfolioSelectionSettings>();
        IDictionary<CombiSlotId, MotorModulePortfolioSelectionSettings> externalSlotsPortfolioSelectionSettings = new Dictionary<CombiSlotId, MotorModulePortfolioSelectionSettings>();

        foreach (CombiAssignmentSlot slot in _assignmentController.TempSlots.Where(x => !string.IsNullOrEmpty(x.SelectedAxisId)).ToArray())
        {
            CombiSlotId combiSlotId = new CombiSlotId(slot.Type, slot.SelectedAxisId);

            if (slot.Type.IsInternal())
            {
                // Dictionary.Add throws if two slots produce the same slot type and axis id.
                internalSlotsPortfolioSelectionSettings.Add(combiSlotId, _modulePortfolioSelectionSettingsProvider.GetPortfolioSelectionSettings(combiSlotId.AxisId));
            }
            else
            {
                externalSlotsPortfolioSelectionSettings.Add(combiSlotId, _modulePortfolioSelectionSettingsProvider.GetPortfolioSelectionSettings(combiSlotId.AxisId));
            }
        }

        ((CombiSuitableSolutionsControllerStrategy)SuitableSolutionsControllerStrategy).RaiseService(
            _filterViewModel.GetActualProductFilterSettings(),
            _assignmentController.TempSlots.Where(x => !string.IsNullOrEmpty(x.SelectedAxisId)).ToArray(),
            internalSlotsPortfolioSelectionSettings,
            externalSlotsPortfolioSelectionSettings,
            _dimSpecsController.ConsiderLowOutputFrequency);
    }

    /// <summary>
    /// Rebuilds the list from the controller's latest result. A null or empty result yields an
    /// empty collection rather than keeping the old entries.
    /// </summary>
    protected override void OnBaseTypesChanged(object sender, EventArgs e)
    {
        if (BaseTypeListController == null)
        {
            return;
        }

        List<CombiBaseType4UI> bt4UIs = new List<CombiBaseType4UI>();
        if (BaseTypeListController.FindSuitableSolutionsResult != null && BaseTypeListController.FindSuitableSolutionsResult.BaseTypeSolutions.Any())
        {
            foreach (BaseBaseTypeData bt in BaseTypeListController.FindSuitableSolutionsResult.BaseTypeSolutions)
            {
                bt4UIs.Add(new CombiBaseType4UI(bt, bt.Series, bt.OrderNumber, Globalization));
            }
        }

        // A new collection replaces the old one instead of being changed in place, so bindings see
        // a single property change.
        BaseTypes = new ObservableCollection<BaseBasetype4UI>(bt4UIs.Cast<BaseBasetype4UI>());
    }

    /// <summary>
    /// The select command is enabled exactly when a base type is selected; the SelectedBaseType
    /// setter re-queries this.
    /// </summary>
    protected override bool OnSelectCommandCanExecute()
    {
        return SelectedBaseType != null;
    }

    /// <summary>
    /// Goes through the setter, so if something was selected the select command is re-evaluated and
    /// CombiSelectionChanged is raised with null.
    /// </summary>
    public void ClearSelection()
    {
        SelectedBaseType = null;
    }

    protected override void OnSelectCommandExecute()
    {
        if (SelectedBaseType != null)
        {
            SelectCombi(SelectedBaseType.OrderNumber);
        }
    }

    /// <summary>
    /// Hyphens are stripped only from the argument before an exact, case-sensitive comparison, so
    /// "AB-12" matches a solution stored as "AB12". If nothing matches, SelectedCombi keeps its
    /// previous value. If the match is not CombiBaseTypeData, the as-cast sets SelectedCombi to
    /// null. The select button is disabled while this runs and re-enabled afterwards.
    /// </summary>
    internal void SelectCombi(string orderNumber)
    {
        SelectButtonIsEnabled = false;
        BaseBaseTypeData d = BaseTypeListController.FindSuitableSolutionsResult.BaseTypeSolutions.FirstOrDefault(x => x.OrderNumber.Equals(orderNumber.Replace("-", string.Empty)));
        if (d != null)
        {
            _assignmentController.SelectedCombi = d as CombiBaseTypeData;
        }
        SelectButtonIsEnabled = true;
    }

    private void OnActiveFilterCountChanged(object sender, EventArgs e)
    {
        // The event carries no count, so the value is read from the strategy each time the
        // controller reports a change.
        ActiveFilterCount = ((CombiSuitableSolutionsControllerStrategy)SuitableSolutionsControllerStrategy).ActiveFilterCount;
    }

    protected override void OnFilterCommandExecute()
    {
        // Toggles the filter panel; ActiveFilterCount is unaffected.
        FilterIsVisible = !FilterIsVisible;
    }

    protected override void OnDeleteAllFilterCommandExecute()
    {
        // Clearing the filters is left to the filter view model; any resulting
        // FilterSelectionChanged reaches OnFilterChanged and so starts a new search.
        _filterViewModel.DeleteAllProductFilters();
    }

    protected override void OnGotoDcLinkCommandExecute()
    {
        // Without a DC link id nothing happens. If the navigation service is null the call is
        // skipped, and if the resolver is null a null module name is passed.
        if (!string.IsNullOrEmpty(_dcLinkId))
        {
            NavigationService?.Navigate(_dcLinkId, ModuleNameResolver?.ResolveFullName(Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule.DcLinkProperties));
        }
    }

    public void Dispose()
    {
        // Only the state machine is released here; event subscriptions are removed in
        // DeinitializeVM, not here.
        _suitableSolutionsControllerStateMachine?.Dispose();
    }

    /// <summary>
    /// The busy, progress and error flags are reset first, so each state only has to switch on its
    /// own indicators. The Initial state leaves the current list untouched.
    /// </summary>
    protected override void OnBaseTypesStateChanged(object sender, EventArgs e)
    {
        BaseTypeListIsBusy = false;
        ProgressIsVisible = false;
        ErrorMessageIsVisible = false;
        switch (SuitableSolutionsControllerStrategy.State)
        {
            case SearchServiceState.Initial:
                break;
            case SearchServiceState.Pending:
                // Pending, ServiceIsRunning and ServiceFailed each replace the list with an empty
                // collection, so results from an earlier search are not shown while a new one runs
                // or after it fails.
                BaseTypes = new ObservableCollection<BaseBasetype4UI>();
                BaseTypeListIsBusy = true;
                break;
            case SearchServiceState.ServiceIsRunning:
                BaseTypes = new ObservableCollection<BaseBasetype4UI>();
                ProgressIsVisible = true;
                // Progress is copied only when the state changes, so it is refreshed only as often
                // as the strategy reports a state change.
                Progress = SuitableSolutionsControllerStrategy.Progress;
                break;
            case SearchServiceState.ServiceFailed:
                BaseTypes = new ObservableCollection<BaseBasetype4UI>();
                ErrorMessageIsVisible = true;
                break;
            case SearchServiceState.ServiceSucceeded:
                // An empty result is shown as an error with the no-converter text. The filter and
                // motor links are hidden in that case; the filter link is shown again once a result
                // has types.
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
}

/*
 * Lists the frequency-converter base types that suit the current axis and hands the one the user
 * picks on for configuration. The constructor builds a single suitable-solutions strategy, shared
 * by the list controller and the search state machine. It also builds three start-configuration
 * strategies, shared by the set-base-type controller and three state machines that all run the
 * same start-configuration service. When the strategy's result changes, OnBaseTypesChanged
 * rebuilds BaseTypes. The select command finds the matching solution by DataId and passes it to
 * the set-base-type controller. InitializeVM must run before use so events are wired, and
 * DeinitializeVM and Dispose undo that wiring and release the state machines.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Converter.UI.Frontend.FrequencyConverter.Models;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.Common.SS_FindSuitableSolutions;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindSuitableFreqConvs;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels;

/// <summary>
/// View model for the base-type list, extending the common base-type list with a filter panel, an
/// active filter count, selection events and handling of the configuration state.
/// </summary>
public class BaseTypeListViewModel : BaseBaseTypeListViewModel, IDisposable
{
    /// <summary>
    /// Axis passed to every strategy, controller and filter view model built in the constructor, so
    /// all of them work on the same axis.
    /// </summary>
    private readonly IAxis _axis;

    /// <summary>
    /// Takes the chosen solution and drives the converter and motor configuration, reporting
    /// progress through the two state-changed events handled below.
    /// </summary>
    private readonly SetBaseTypeController _setBaseTypeController;

    /// <summary>
    /// Runs the suitable-converter search service against the shared suitable-solutions strategy.
    /// </summary>
    private readonly ControllerStateMachine<IServiceBase<FindSuitableFreqConvsInput, FindSuitableFreqConvsResult>,
        FindSuitableFreqConvsInput, FindSuitableFreqConvsResult> _findSuitableFreqConvControllerStateMachine;

    /// <summary>
    /// Runs the start-configuration service for the converter selector strategy.
    /// </summary>
    private readonly
        ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
            StartConfigurationInput, StartConfigurationResult> _freqConvStartConfigurationStateMachine;

    /// <summary>
    /// Runs the same start-configuration service, but with the motor strategy instance.
    /// </summary>
    private readonly
        ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
            StartConfigurationInput, StartConfigurationResult> _motorStartConfigurationStateMachine;

    /// <summary>
    /// Runs the same start-configuration service with a second, separate
    /// StartMotorWithFreqConvConfigurationControllerStrategy instance, the one given to the
    /// set-base-type controller as its third strategy.
    /// </summary>
    private readonly ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
        StartConfigurationInput, StartConfigurationResult> _adapterGearboxStartConfigurationStateMachine;

    /// <summary>
    /// Current selection; null means nothing is selected, which disables the select command and
    /// stops the running-state handlers from blocking input.
    /// </summary>
    private FrequencyConverterBasetype4UI _selectedBaseType;

    /// <summary>
    /// One service instance shared by all three start-configuration state machines.
    /// </summary>
    private readonly IServiceBase<StartConfigurationInput, StartConfigurationResult> _startConfiguration;

    /// <summary>
    /// Mirrors the controller strategy's ActiveFilterCount and is refreshed only through
    /// OnActiveFilterCountChanged.
    /// </summary>
    private int _activeFilterCount;

    /// <summary>
    /// Toggled by the filter command to show or hide the filter panel.
    /// </summary>
    private bool _filterIsVisible;

    private ProductFilterViewModel _filterViewModel;

    #region ################## events #######################

    /// <summary>
    /// Raised after SelectedBaseType really changes, including when it is cleared to null, with the
    /// new value in BasetypeSelectionChangedEventArgs.
    /// </summary>
    public event EventHandler SelectionChanged;

    #region ####################### constructor #################

    /// <summary>
    /// Wires the object graph but subscribes to no events; that happens in InitializeVM.
    /// </summary>
    public BaseTypeListViewModel(IChangeObserver changeObserver,
        IServiceBase<FindSuitableFreqConvsInput, FindSuitableFreqConvsResult> findSuitableFreqConvs,
        IAxis axis,
        ISizerGlobalization globalization,
        IStatisticService statisticService,
        IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
        ISizerPluginPopUpService pluginPopupService,
        ISizerNavigationService navigationService,
        ISizerModuleNameResolver moduleNameResolver,
        IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
        IFreqConvDataFactory converterDataFactory,
        IAxisDataForFCFactory axisDataForFcFactory,
        IUpdatedMotorBaseTypeProviderFactory updatedSelectedMotorBaseTypeFactory,
        IDBAdapterForFreqConv dbAdapterForFreqConv,
        IDBAdapterForPortfolioSelection dbAdapterForPortfolio,
        IServiceBase<GetProductSeriesFilterInput,GetProductSeriesFilterResult> seriesFilterService,
        Shared.Converter.Infrastructure.Factories.Interfaces.IConfigInputBuilderFactory configInputBuilderFactory4Converter,
        Shared.Motor.Infrastructure.Interfaces.Factories.IConfigInputBuilderFactory configInputBuilderFactory4Motor,
        IDimensioningSpecificationsFactory dimingSpecificationsFactory,
        IPortfolioSelectionSettingsProviderFactory portfolioSelectionSettingsProviderFactory,
        ISizerLogger logger)
        : base(globalization, statisticService, pluginPopupService, navigationService, moduleNameResolver)
    {
        _startConfiguration = startConfiguration;
        _axis = axis;

        IsFilterLinkVisible = true;
        DeviceType = ProductType.FrequencyConverter;

        // Stored in the base class property and cast back to its concrete type wherever its Result
        // or ActiveFilterCount is read.
        SuitableSolutionsControllerStrategy =
            new SuitableFrequencyConvertersControllerStrategy(
                changeObserver,
                _axis,
                motorData4ConverterDimensioningFactory,
                axisDataForFcFactory,
                dimingSpecificationsFactory,
                converterDataFactory);

        // Shares the same strategy instance, so the controller's search results and the strategy's
        // Result describe the same search.
        BaseTypeListController =
            new BaseTypeListController(changeObserver, _axis,
                (SuitableFrequencyConvertersControllerStrategy)SuitableSolutionsControllerStrategy);

        // The culture is taken once here, so each start-configuration strategy keeps the culture
        // current at construction.
        StartConfigurationFreqConvSelectorControllerStrategy startConfigurationFreqConvSelectorControllerStrategy = new (_axis, configInputBuilderFactory4Converter, Globalization.GetCurrentCulture());
        // Declared through the interface and cast back to the concrete type when passed on; the
        // motor and adapter-gearbox paths get two distinct instances of the same class.
        IControllerStrategy<StartConfigurationInput, StartConfigurationResult>
            startMotorWithFreqConvConfigurationControllerStrategy = new StartMotorWithFreqConvConfigurationControllerStrategy(
                _axis, dbAdapterForFreqConv, configInputBuilderFactory4Motor,
                Globalization.GetCurrentCulture());
        IControllerStrategy<StartConfigurationInput, StartConfigurationResult>
            startAdapterGearboxWithFreqConvConfigurationControllerStrategy = new StartMotorWithFreqConvConfigurationControllerStrategy(
                _axis, dbAdapterForFreqConv, configInputBuilderFactory4Motor,
                Globalization.GetCurrentCulture());
        // The same strategy instances are later handed to the state machines, so the controller
        // and the state machines share the strategies' state.
        _setBaseTypeController = new SetBaseTypeController(_axis,
            startConfigurationFreqConvSelectorControllerStrategy,
            (StartMotorWithFreqConvConfigurationControllerStrategy)startMotorWithFreqConvConfigurationControllerStrategy,
            (StartMotorWithFreqConvConfigurationControllerStrategy)startAdapterGearboxWithFreqConvConfigurationControllerStrategy, updatedSelectedMotorBaseTypeFactory,
            dbAdapterForFreqConv, dbAdapterForPortfolio, portfolioSelectionSettingsProviderFactory);

        // Pairs the search service with the shared strategy and logger.
        _findSuitableFreqConvControllerStateMachine =
            new ControllerStateMachine<IServiceBase<FindSuitableFreqConvsInput, FindSuitableFreqConvsResult>,
                FindSuitableFreqConvsInput, FindSuitableFreqConvsResult>(findSuitableFreqConvs,
                (SuitableFrequencyConvertersControllerStrategy)SuitableSolutionsControllerStrategy, logger);

        _freqConvStartConfigurationStateMachine =
            new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
                StartConfigurationInput, StartConfigurationResult>(_startConfiguration,
                startConfigurationFreqConvSelectorControllerStrategy, logger);
        _motorStartConfigurationStateMachine =
            new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
                StartConfigurationInput, StartConfigurationResult>(_startConfiguration,
                (StartMotorWithFreqConvConfigurationControllerStrategy)startMotorWithFreqConvConfigurationControllerStrategy, logger);
        _adapterGearboxStartConfigurationStateMachine =
            new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
                StartConfigurationInput, StartConfigurationResult>(_startConfiguration,
                (StartMotorWithFreqConvConfigurationControllerStrategy)startAdapterGearboxWithFreqConvConfigurationControllerStrategy, logger);

        // The filter view model works on the same change observer and axis and loads series
        // filters through the given service.
        FilterViewModel = new ProductFilterViewModel(
            changeObserver,
            _axis,
            seriesFilterService);
    }

    #endregion

    #region  ##################### public properties ####################

    /// <summary>
    /// Base type bound to the list selection.
    /// </summary>
    public FrequencyConverterBasetype4UI SelectedBaseType
    {
        get
        {
            return _selectedBaseType;
        }
        set
        {
            // SetProperty returns false when the value is unchanged, so re-setting the same item
            // neither re-evaluates the command nor raises SelectionChanged.
            if (!SetProperty(ref _selectedBaseType, value))
            {
                return;
            }

            ((Microsoft.Practices.Prism.Commands.DelegateCommand)SelectCommand).RaiseCanExecuteChanged();

            // Raised after the command refresh, so handlers see the command's new can-execute
            // state.
            SelectionChanged?.Invoke(this, new BasetypeSelectionChangedEventArgs(_selectedBaseType));
        }
    }

    /// <summary>
    /// Number of filters currently active, shown next to the filter link.
    /// </summary>
    public int ActiveFilterCount
    {
        get
        {
            return _activeFilterCount;
        }
        set
        {
            SetProperty(ref _activeFilterCount, value);
        }
    }

    public bool FilterIsVisible
    {
        get
        {
            return _filterIsVisible;
        }
        set
        {
            SetProperty(ref _filterIsVisible, value);
        }
    }

    public ProductFilterViewModel FilterViewModel
    {
        get
        {
            return _filterViewModel;
        }
        set
        {
            SetProperty(ref _filterViewModel, value);
        }
    }

    #endregion

    #region  ################## public methods #######################

    /// <summary>
    /// Setting null goes through the setter, so SelectionChanged fires with null and the select
    /// command turns off, unless nothing was selected already.
    /// </summary>
    public void ClearSelection()
    {
        SelectedBaseType = null;
    }

    #endregion

    /// <inheritdoc/>
    protected override void OnFilterCommandExecute()
    {
        // Only toggles visibility; the filters themselves stay as they are.
        FilterIsVisible = !FilterIsVisible;
    }

    /// <inheritdoc/>
    protected override void OnDeleteAllFilterCommandExecute()
    {
        // Delegates to the filter view model, which clears the filters and writes the result back
        // to the adapter.
        _filterViewModel.DeleteAllProductFiltersAndSetToAdapter();
    }

    /// <inheritdoc/>
    protected override bool OnSelectCommandCanExecute()
    {
        // Re-checked each time SelectedBaseType changes, through RaiseCanExecuteChanged in the
        // setter.
        return SelectedBaseType != null;
    }

    /// <inheritdoc/>
    protected override void OnSelectCommandExecute()
    {
        // Guards against calls made without the command's can-execute check.
        if (SelectedBaseType == null)
        {
            return;
        }

        // Disables the button while the hand-over runs; the state-changed handlers also re-enable
        // it when a configuration fails.
        SelectButtonIsEnabled = false;
        
        // Matches by DataId against the controller's last search result; with duplicate ids the
        // first match wins, and with no match nothing is passed on.
        var solution =
            BaseTypeListController.FindSuitableSolutionsResult.BaseTypeSolutions.FirstOrDefault(
                x => ((FreqConvBasetypeData)x).DataId.Equals(SelectedBaseType.DataId));
        
        if (solution != null)
        {
            _setBaseTypeController.SetBaseTypeSolution(solution);
        }

        SelectButtonIsEnabled = true;
    }

    /// <summary>
    /// Copies the strategy's count into the bindable property whenever the controller signals a
    /// change.
    /// </summary>
    private void OnActiveFilterCountChanged(object sender, EventArgs e)
    {
        ActiveFilterCount = ((SuitableFrequencyConvertersControllerStrategy)SuitableSolutionsControllerStrategy).ActiveFilterCount;
    }

    /// <summary>
    /// Rebuilds the whole BaseTypes collection from the strategy's latest result instead of
    /// patching it.
    /// </summary>
    protected override void OnBaseTypesChanged(object sender, EventArgs e)
    {
        // Returns without touching BaseTypes if the strategy has not been created yet.
        if (SuitableSolutionsControllerStrategy == null)
        {
            return;
        }

        // If the result is null or has no solutions, this stays empty, so BaseTypes becomes an
        // empty list and IsServoMotor keeps its old value.
        List<FrequencyConverterBasetype4UI> viewModelCollection = new List<FrequencyConverterBasetype4UI>();

        if (((SuitableFrequencyConvertersControllerStrategy)SuitableSolutionsControllerStrategy)?.Result != null &&
            ((BaseResult)((SuitableFrequencyConvertersControllerStrategy)SuitableSolutionsControllerStrategy).Result).BaseTypeSolutions.Any())
        {
            foreach (var baseBaseTypeData in ((BaseResult)(((SuitableFrequencyConvertersControllerStrategy)SuitableSolutionsControllerStrategy).Result)).BaseTypeSolutions)
            {
                // Entries that are not FreqConvBasetypeData are skipped; for example, three
                // solutions of which two are converter entries give two rows.
                if (baseBaseTypeData is FreqConvBasetypeData freqConvBasetypeData)
                {
                    viewModelCollection.Add(new FrequencyConverterBasetype4UI(freqConvBasetypeData, ((BaseBaseTypeData)freqConvBasetypeData).OrderNumber,
                        Globalization, Globalization.GetCurrentCulture()));
                }
            }

            // The servo flag comes from the same result, so it is set only when at least one
            // solution exists.
            IsServoMotor = ((ConverterBaseResult)((SuitableFrequencyConvertersControllerStrategy)SuitableSolutionsControllerStrategy).Result).IsServoSolution;
        }

        // A new ObservableCollection is assigned, so bindings see a property change rather than
        // item changes.
        BaseTypes =
            new ObservableCollection<BaseBasetype4UI>(viewModelCollection.Cast<BaseBasetype4UI>());
    }

    #region ###################### IInitializable ####################

    /// <summary>
    /// Subscribes to the controller events before calling Initialize on the controller and the
    /// state machines, so no state change raised during setup is missed.
    /// </summary>
    protected override void InitializeVM()
    {
        _setBaseTypeController.FreqConvConfigurationStateChanged += OnFreqConvConfigurationStateChanged;
        _setBaseTypeController.MotorConfigurationStateChanged += OnMotorConfigurationStateChanged;
        _setBaseTypeController.Initialize();

        ((BaseTypeListController)BaseTypeListController).ActiveFilterCount += OnActiveFilterCountChanged;
        _findSuitableFreqConvControllerStateMachine.Initialize();
        _freqConvStartConfigurationStateMachine.Initialize();
        _motorStartConfigurationStateMachine.Initialize();
        _adapterGearboxStartConfigurationStateMachine.Initialize();
        _filterViewModel.Initialize();
    }

    /// <summary>
    /// Unwinds InitializeVM: state machines deinitialized, handlers removed and controllers
    /// deinitialized, with the filter view model last and null-checked.
    /// </summary>
    protected override void DeinitializeVM()
    {
        _freqConvStartConfigurationStateMachine.Deinitialize();
        _motorStartConfigurationStateMachine.Deinitialize();
        _adapterGearboxStartConfigurationStateMachine.Deinitialize();
        _setBaseTypeController.FreqConvConfigurationStateChanged -= OnFreqConvConfigurationStateChanged;
        _setBaseTypeController.MotorConfigurationStateChanged -= OnMotorConfigurationStateChanged;
        _setBaseTypeController.Deinitialize();

        ((BaseTypeListController)BaseTypeListController).ActiveFilterCount -= OnActiveFilterCountChanged;
        _findSuitableFreqConvControllerStateMachine.Deinitialize();
        _filterViewModel?.Deinitialize();
    }

    #endregion

    #endregion

    /// <summary>
    /// Reacts to the converter configuration state; states other than running and failed leave user
    /// input as it is.
    /// </summary>
    private void OnFreqConvConfigurationStateChanged(object sender, EventArgs e)
    {
        switch (_setBaseTypeController.FreqConvConfigurationState)
        {
            case SearchServiceState.ServiceIsRunning:
                // Input is blocked only when the user has a base type selected.
                if (_selectedBaseType != null)
                {
                    PluginPopupService.BlockUserInput();
                }
                break;
            case SearchServiceState.ServiceFailed:
                // On failure, input is released when no motor is selected, the motor is linear or
                // the axis has an alien motor; otherwise this handler leaves input blocked and the
                // motor-state handler releases it.
                if (!_setBaseTypeController.IsMotorSelected || _setBaseTypeController.IsMotorLinear || _setBaseTypeController.IsAxisWithAlienMotor)
                {
                    PluginPopupService.ReleaseUserInput();
                    SelectButtonIsEnabled = true;
                }

                break;
        }
    }

    /// <summary>
    /// Same pattern for the motor configuration state.
    /// </summary>
    private void OnMotorConfigurationStateChanged(object sender, EventArgs e)
    {
        switch (_setBaseTypeController.MotorConfigurationState)
        {
            case SearchServiceState.ServiceIsRunning:
                if (_selectedBaseType != null)
                {
                    PluginPopupService.BlockUserInput();
                }

                break;
            case SearchServiceState.ServiceFailed:
                // Releases input on failure only when a motor is selected, the case the converter
                // handler leaves blocked when the motor is neither linear nor alien.
                if (_setBaseTypeController.IsMotorSelected)
                {
                    PluginPopupService.ReleaseUserInput();
                    SelectButtonIsEnabled = true;
                }

                break;
        }
    }
    #region ###################### IDisposable ####################

    /// <summary>
    /// Disposes the four state machines; event unsubscription and deinitialization are left to
    /// DeinitializeVM.
    /// </summary>
    public void Dispose()
    {
        _adapterGearboxStartConfigurationStateMachine?.Dispose();
        _findSuitableFreqConvControllerStateMachine?.Dispose();
        _freqConvStartConfigurationStateMachine?.Dispose();
        _motorStartConfigurationStateMachine?.Dispose();
    }

    #endregion
}
